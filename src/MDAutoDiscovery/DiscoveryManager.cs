/*
 * Probes addresses for storage arrays in the background. Each queued address is probed on a
 * thread-pool thread by opening a TCP connection to the array management port; a connection made
 * within the timeout means an array is there. Every queued address raises discoveryCompleteEvent
 * exactly once, with the MDArray found or with null.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MDAutoDiscovery
{
    public delegate void DiscoveryCompleteHandler(MDArray mdArray);

    public class DiscoveryManager
    {
        /// <summary>
        /// The port on which a storage array accepts management connections.
        /// </summary>
        public const int MANAGEMENT_PORT = 5988;
        private const int CONNECT_TIMEOUT_MS = 3000;
        private static readonly DiscoveryManager m_Instance = new DiscoveryManager();

        public event DiscoveryCompleteHandler discoveryCompleteEvent;

        private DiscoveryManager()
        {
        }

        public static DiscoveryManager getInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// Queues one address for a probe and returns whether it was queued.
        /// </summary>
        public bool addDevice2Discver(IPAddress ipAddress)
        {
            return ThreadPool.QueueUserWorkItem(ProbeDevice, ipAddress);
        }

        private void ProbeDevice(object state)
        {
            IPAddress ipAddress = (IPAddress)state;
            MDArray mdArray = null;
            try
            {
                using (TcpClient client = new TcpClient(ipAddress.AddressFamily))
                {
                    IAsyncResult result = client.BeginConnect(ipAddress, MANAGEMENT_PORT, null, null);
                    if (result.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT_MS))
                    {
                        // EndConnect throws when the connection was refused.
                        client.EndConnect(result);
                        mdArray = new MDArray(ipAddress);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.INFORMATIONAL, "DiscoveryManager::ProbeDevice() " + ipAddress + " " + ex.Message);
            }
            try
            {
                DiscoveryCompleteHandler handler = discoveryCompleteEvent;
                if (handler != null)
                {
                    handler(mdArray);
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "DiscoveryManager::ProbeDevice() " + ex.Message);
            }
        }
    }
}
