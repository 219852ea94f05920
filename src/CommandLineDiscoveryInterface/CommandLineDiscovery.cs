/*
 * Command-line mode ("noui"): discovers every address of the saved configuration, which Program
 * has loaded into DiscoveryData, waits until each one has reported, and writes the storage arrays
 * found to the configured IP listing file, as the wizard does. What happens is told both on the
 * console and in the log.
 */
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using MDAutoDiscovery;

namespace CommandLineDiscoveryInterface
{
    public class CommandLineDiscovery
    {
        /// <summary>
        /// Arrays reported by discovery, without duplicates.
        /// </summary>
        private List<MDArray> m_MdArrays = new List<MDArray>();
        private int m_nTotalDevicesToDiscover;
        private int m_nProgress;
        /// <summary>
        /// Set by the report that completes the count.
        /// </summary>
        private ManualResetEvent m_DiscoveryDone = new ManualResetEvent(false);

        /// <summary>
        /// Returns only when discovery is over and the file is written, or when there is nothing
        /// to discover.
        /// </summary>
        public void Discover()
        {
            string filename = DiscoveryData.GetInstance().OutPutFilePath;
            List<IPAddress> ipAddressList = DiscoveryUtils.GetIPsFromRangeList();
            if (ipAddressList.Count == 0)
            {
                Report(Logger.WARNING, "No IP Addresses are configured. There is nothing to discover.");
                return;
            }
            if (string.IsNullOrEmpty(filename))
            {
                Report(Logger.WARNING, "No IP listing file is configured. There is nothing to discover.");
                return;
            }
            Report(Logger.INFORMATIONAL, "Discovering " + ipAddressList.Count + " IP Addresses");
            DiscoveryManager discManager = DiscoveryManager.getInstance();
            m_nTotalDevicesToDiscover = ipAddressList.Count;
            discManager.discoveryCompleteEvent += DiscHandler;
            foreach (IPAddress ipAddress in ipAddressList)
            {
                if (!discManager.addDevice2Discver(ipAddress))
                {
                    // An address that could not be queued never reports, so it is counted here.
                    Logger.getInstance().logMessage(Logger.WARNING, "Failed to queue task  " + ipAddress);
                    DiscHandler(null);
                }
            }
            m_DiscoveryDone.WaitOne();
            discManager.discoveryCompleteEvent -= DiscHandler;
            if (m_MdArrays.Count == 0)
            {
                Report(Logger.INFORMATIONAL, "No storage arrays discovered. The IP listing file is not written.");
            }
            else if (DiscoveryUtils.SaveIPsToFile(m_MdArrays.ToArray(), filename))
            {
                Report(Logger.INFORMATIONAL, m_MdArrays.Count + " storage arrays discovered. IP listing file written: " + filename);
            }
            else
            {
                Report(Logger.CRITICAL, "The file " + filename + " is either not present or is \"Read-only\" or is being used by another process.");
            }
        }

        /// <summary>
        /// Counts one report from a probe thread, and keeps the array if one was found.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        private void DiscHandler(MDArray mdarray)
        {
            if (mdarray != null && !m_MdArrays.Contains(mdarray))
            {
                m_MdArrays.Add(mdarray);
            }
            m_nProgress++;
            if (m_nProgress == m_nTotalDevicesToDiscover)
            {
                m_DiscoveryDone.Set();
            }
        }

        private static void Report(int level, string text)
        {
            Logger.getInstance().logMessage(level, "CommandLineDiscovery::Discover() " + text);
            DiscoveryUtils.LogConsoleMessage(text);
        }
    }
}
