/*
 * A From-To range of addresses as the user entered it in the wizard. Two ranges with the same
 * ends are equal, so the list box does not take the same range twice.
 */
using System.Net;

namespace AutoDiscovery
{
    public class IPAddressRange
    {
        private IPAddress m_IPAddressFrom;
        private IPAddress m_IPAddressTo;

        public IPAddressRange(IPAddress from, IPAddress to)
        {
            m_IPAddressFrom = from;
            m_IPAddressTo = to;
        }

        public IPAddress IPAddressFrom
        {
            get { return m_IPAddressFrom; }
        }

        public IPAddress IPAddressTo
        {
            get { return m_IPAddressTo; }
        }

        public override bool Equals(object obj)
        {
            IPAddressRange other = obj as IPAddressRange;
            return other != null && m_IPAddressFrom.Equals(other.m_IPAddressFrom) && m_IPAddressTo.Equals(other.m_IPAddressTo);
        }

        public override int GetHashCode()
        {
            return m_IPAddressFrom.GetHashCode() ^ m_IPAddressTo.GetHashCode();
        }

        /// <summary>
        /// The text that the list boxes show.
        /// </summary>
        public override string ToString()
        {
            return m_IPAddressFrom + " - " + m_IPAddressTo;
        }
    }
}
