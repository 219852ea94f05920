/*
 * The state that the wizard pages, the discovery configuration and command-line mode share: the
 * addresses and ranges to discover, the IP listing file to write, and the welcome page's choice.
 * One instance serves the whole program.
 */
using System.Collections;

namespace MDAutoDiscovery
{
    public class DiscoveryData
    {
        private static readonly DiscoveryData m_Instance = new DiscoveryData();
        private ArrayList m_IPAddressnRanges = new ArrayList();
        private string m_OutPutFilePath;
        /// <summary>
        /// 1 for a new discovery, 0 for editing an existing IP listing file; a new discovery is
        /// chosen at start.
        /// </summary>
        private int m_welcomePageSelection = 1;

        private DiscoveryData()
        {
        }

        public static DiscoveryData GetInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// IPAddress and IPAddressRange objects, in the order the user listed them.
        /// </summary>
        public ArrayList IPAddressnRanges
        {
            get { return m_IPAddressnRanges; }
        }

        public string OutPutFilePath
        {
            get { return m_OutPutFilePath; }
            set { m_OutPutFilePath = value; }
        }

        public int welcomePageSelection
        {
            get { return m_welcomePageSelection; }
            set { m_welcomePageSelection = value; }
        }
    }
}
