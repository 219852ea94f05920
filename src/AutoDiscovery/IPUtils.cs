/*
 * Address rules of the wizard: which texts are complete IPv4 or IPv6 addresses, the clean-up of
 * typed text, the extended form of IPv6 addresses (eight groups of four hex digits, no "::"),
 * and the order of addresses that decides whether two ends make a range.
 */
using System.Net;
using System.Net.Sockets;

namespace AutoDiscovery
{
    public class IPUtils
    {
        /// <summary>
        /// True for four dot-separated decimal parts of 0-255 each, or for an IPv6 address; ip is
        /// the parsed address, or null when the text is not valid.
        /// </summary>
        public static bool isIPAddressValid(string text, out IPAddress ip)
        {
            ip = null;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            if (text.Contains(":"))
            {
                return IPAddress.TryParse(text, out ip) && ip.AddressFamily == AddressFamily.InterNetworkV6;
            }
            string[] parts = text.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (string part in parts)
            {
                int value;
                if (part.Length == 0 || part.Length > 3 || !int.TryParse(part, System.Globalization.NumberStyles.None, null, out value) || value > 255)
                {
                    return false;
                }
            }
            return IPAddress.TryParse(text, out ip);
        }

        /// <summary>
        /// The text with its spaces removed.
        /// </summary>
        public static string GetMaskedIPAddress(string text)
        {
            return text.Replace(" ", "");
        }

        /// <summary>
        /// For IPv6 text, its extended form; any other text comes back unchanged.
        /// </summary>
        public static string getMEFAddress(string text)
        {
            IPAddress ip;
            if (!text.Contains(":") || !IPAddress.TryParse(text, out ip) || ip.AddressFamily != AddressFamily.InterNetworkV6)
            {
                return text;
            }
            byte[] bytes = ip.GetAddressBytes();
            string[] groups = new string[8];
            for (int group = 0; group < 8; group++)
            {
                groups[group] = ((bytes[2 * group] << 8) | bytes[2 * group + 1]).ToString("x4");
            }
            return string.Join(":", groups);
        }

        /// <summary>
        /// True when IPv6 text is written out in eight groups, with no "::".
        /// </summary>
        public static bool isMEFAddress(string text)
        {
            IPAddress ip;
            return !text.Contains("::") && text.Split(':').Length == 8 && isIPAddressValid(text, out ip);
        }

        /// <summary>
        /// True when both ends are of one family and from is not above to.
        /// </summary>
        public static bool isIPAddressRangeValid(IPAddress from, IPAddress to)
        {
            return from.AddressFamily == to.AddressFamily
                && compareAddressBytes(from.GetAddressBytes(), to.GetAddressBytes()) <= 0;
        }

        /// <summary>
        /// Orders two addresses of one family, given as their bytes in network order: negative,
        /// zero or positive as the first is below, equal to or above the second.
        /// </summary>
        internal static int compareAddressBytes(byte[] first, byte[] second)
        {
            for (int index = 0; index < first.Length; index++)
            {
                if (first[index] != second[index])
                {
                    return first[index] - second[index];
                }
            }
            return 0;
        }
    }
}
