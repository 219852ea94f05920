/*
 * Helpers shared by the wizard and command-line mode: the message title, console output, the
 * saved discovery configuration, the expansion of ranges into single addresses, and the writing
 * of IP listing files. The configuration is a plain text file in the program's folder, one entry
 * a line: "OutputFile=<path>", "IP=<address>" or "Range=<from>-<to>".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using AutoDiscovery;

namespace MDAutoDiscovery
{
    public class DiscoveryUtils
    {
        /// <summary>
        /// The title of every message box, the same as the wizard's title.
        /// </summary>
        public const string MESSAGE_TITLE = "TelvoLio";
        private const string CONFIG_FILE_NAME = "DiscoveryConfig.txt";
        private const string OUTPUT_FILE_KEY = "OutputFile", IP_KEY = "IP", RANGE_KEY = "Range";

        private static string ConfigFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE_NAME); }
        }

        public static void LogConsoleMessage(string text)
        {
            Console.WriteLine(text);
        }

        /// <summary>
        /// Replaces DiscoveryData's addresses, ranges and output file with the saved ones. A
        /// missing file leaves them empty, and a line that does not parse is logged and skipped.
        /// </summary>
        public static void LoadDiscoveryConfig()
        {
            DiscoveryData data = DiscoveryData.GetInstance();
            data.IPAddressnRanges.Clear();
            data.OutPutFilePath = null;
            try
            {
                if (!File.Exists(ConfigFilePath))
                {
                    Logger.getInstance().logMessage(Logger.INFORMATIONAL, "DiscoveryUtils::LoadDiscoveryConfig() no saved configuration");
                    return;
                }
                foreach (string line in File.ReadAllLines(ConfigFilePath))
                {
                    string[] entry = line.Split(new char[] { '=' }, 2);
                    string value = entry.Length == 2 ? entry[1] : string.Empty;
                    string[] ends = value.Split('-');
                    IPAddress ip, ipTo;
                    if (entry[0] == OUTPUT_FILE_KEY)
                    {
                        data.OutPutFilePath = value;
                    }
                    else if (entry[0] == IP_KEY && IPUtils.isIPAddressValid(value, out ip))
                    {
                        data.IPAddressnRanges.Add(ip);
                    }
                    else if (entry[0] == RANGE_KEY && ends.Length == 2 && IPUtils.isIPAddressValid(ends[0], out ip)
                        && IPUtils.isIPAddressValid(ends[1], out ipTo))
                    {
                        data.IPAddressnRanges.Add(new IPAddressRange(ip, ipTo));
                    }
                    else if (line.Trim() != string.Empty)
                    {
                        Logger.getInstance().logMessage(Logger.WARNING, "DiscoveryUtils::LoadDiscoveryConfig() skipped line: " + line);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "DiscoveryUtils::LoadDiscoveryConfig() " + ex.Message);
            }
        }

        /// <summary>
        /// Writes DiscoveryData's addresses, ranges and output file over the saved configuration.
        /// </summary>
        public static void SaveDiscoveryConfig()
        {
            DiscoveryData data = DiscoveryData.GetInstance();
            StringBuilder config = new StringBuilder();
            try
            {
                if (data.OutPutFilePath != null)
                {
                    config.AppendLine(OUTPUT_FILE_KEY + "=" + data.OutPutFilePath);
                }
                foreach (object entry in data.IPAddressnRanges)
                {
                    IPAddressRange range = entry as IPAddressRange;
                    if (range != null)
                    {
                        config.AppendLine(RANGE_KEY + "=" + range.IPAddressFrom + "-" + range.IPAddressTo);
                    }
                    else
                    {
                        config.AppendLine(IP_KEY + "=" + entry);
                    }
                }
                File.WriteAllText(ConfigFilePath, config.ToString());
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "DiscoveryUtils::SaveDiscoveryConfig() " + ex.Message);
            }
        }

        /// <summary>
        /// Every address to discover: single addresses as they are, and each range from its first
        /// to its last address inclusive.
        /// </summary>
        public static List<IPAddress> GetIPsFromRangeList()
        {
            List<IPAddress> ipAddressList = new List<IPAddress>();
            foreach (object entry in DiscoveryData.GetInstance().IPAddressnRanges)
            {
                IPAddressRange range = entry as IPAddressRange;
                if (range == null)
                {
                    ipAddressList.Add((IPAddress)entry);
                    continue;
                }
                byte[] current = range.IPAddressFrom.GetAddressBytes();
                byte[] last = range.IPAddressTo.GetAddressBytes();
                while (IPUtils.compareAddressBytes(current, last) <= 0)
                {
                    ipAddressList.Add(new IPAddress(current));
                    // Adds one with carry; a carry out of the first byte means the last address of
                    // the family has been listed.
                    int index = current.Length - 1;
                    while (index >= 0 && ++current[index] == 0)
                    {
                        index--;
                    }
                    if (index < 0)
                    {
                        break;
                    }
                }
            }
            return ipAddressList;
        }

        /// <summary>
        /// Replaces the file with each item's address text followed by ';'. Returns false when the
        /// file cannot be written.
        /// </summary>
        public static bool SaveIPsToFile(Object[] items, string file)
        {
            StringBuilder ipList = new StringBuilder();
            foreach (Object item in items)
            {
                ipList.Append(item).Append(';');
            }
            try
            {
                File.WriteAllText(file, ipList.ToString());
                return true;
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "DiscoveryUtils::SaveIPsToFile() " + file + " " + ex.Message);
                return false;
            }
        }
    }
}
