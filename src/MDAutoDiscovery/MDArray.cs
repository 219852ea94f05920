/*
 * One storage array found by discovery, known by the address at which it answered. Two reports
 * from the same address are the same array.
 */
using System.Net;

namespace MDAutoDiscovery
{
    public class MDArray
    {
        private IPAddress m_IPAddress;

        public MDArray(IPAddress ipAddress)
        {
            m_IPAddress = ipAddress;
        }

        public override bool Equals(object obj)
        {
            MDArray other = obj as MDArray;
            return other != null && m_IPAddress.Equals(other.m_IPAddress);
        }

        public override int GetHashCode()
        {
            return m_IPAddress.GetHashCode();
        }

        /// <summary>
        /// The address text, which is what the IP listing file holds for the array.
        /// </summary>
        public override string ToString()
        {
            return m_IPAddress.ToString();
        }
    }
}
