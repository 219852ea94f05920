/*
 * The rules that discovery rests on: which texts are addresses, how ranges expand, the saved
 * configuration, the IP listing file, and the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using AutoDiscovery;
using MDAutoDiscovery;
using Xunit;

namespace AutoDiscoveryWizard.Tests
{
    /// <summary>
    /// Several tests change DiscoveryData.GetInstance(), the single shared instance that the wizard
    /// also reads, and they clear what they set.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void IPUtilsTellsCompleteAddressesAndExtendedIPv6()
        {
            IPAddress ip;
            Assert.True(IPUtils.isIPAddressValid("192.168.1.10", out ip));
            Assert.Equal(IPAddress.Parse("192.168.1.10"), ip);
            // A trailing dot is refused, as is a missing fourth part, even though IPAddress.Parse
            // alone accepts the three-part short form.
            Assert.False(IPUtils.isIPAddressValid("192.168.1.", out ip));
            Assert.False(IPUtils.isIPAddressValid("192.168.1", out ip));
            Assert.False(IPUtils.isIPAddressValid("192.168.1.256", out ip));
            Assert.True(IPUtils.isIPAddressValid("fe80::1", out ip));
            Assert.False(IPUtils.isIPAddressValid("fe80::1::2", out ip));

            // Spaces inside and around the text are removed before it is returned.
            Assert.Equal("10.0.0.1", IPUtils.GetMaskedIPAddress(" 10. 0.0.1 "));
            // A compressed IPv6 address is written out as eight four-digit groups; text that is
            // not an address comes back unchanged.
            Assert.Equal("fe80:0000:0000:0000:0000:0000:0000:0001", IPUtils.getMEFAddress("fe80::1"));
            Assert.Equal("not-an-address", IPUtils.getMEFAddress("not-an-address"));
            // The extended form only needs all eight groups written out, not four digits in each;
            // the "::" shorthand fails.
            Assert.True(IPUtils.isMEFAddress("fe80:0:0:0:0:0:0:1"));
            Assert.False(IPUtils.isMEFAddress("fe80::1"));

            Assert.True(IPUtils.isIPAddressRangeValid(IPAddress.Parse("10.0.0.9"), IPAddress.Parse("10.0.1.1")));
            Assert.False(IPUtils.isIPAddressRangeValid(IPAddress.Parse("10.0.1.1"), IPAddress.Parse("10.0.0.9")));
            Assert.False(IPUtils.isIPAddressRangeValid(IPAddress.Parse("10.0.0.1"), IPAddress.Parse("fe80::1")));
        }

        [Fact]
        public void RangesExpandInclusivelyAcrossByteBoundaries()
        {
            // Expansion takes no argument; it reads the ranges from this shared instance.
            DiscoveryData data = DiscoveryData.GetInstance();
            data.IPAddressnRanges.Clear();
            data.IPAddressnRanges.Add(new IPAddressRange(IPAddress.Parse("10.0.0.254"), IPAddress.Parse("10.0.1.1")));
            data.IPAddressnRanges.Add(IPAddress.Parse("10.9.9.9"));
            // The IPv6 carry works the same way: fe80::ffff plus one is fe80::1:0.
            data.IPAddressnRanges.Add(new IPAddressRange(IPAddress.Parse("fe80::ffff"), IPAddress.Parse("fe80::1:0")));
            // A range that ends at the highest IPv4 address has to stop there; the expected list
            // has nothing after 255.255.255.255.
            data.IPAddressnRanges.Add(new IPAddressRange(IPAddress.Parse("255.255.255.254"), IPAddress.Parse("255.255.255.255")));
            // Results keep the order of the list, and a single address yields just itself.
            Assert.Equal(new[] { "10.0.0.254", "10.0.0.255", "10.0.1.0", "10.0.1.1", "10.9.9.9", "fe80::ffff", "fe80::1:0", "255.255.255.254", "255.255.255.255" },
                DiscoveryUtils.GetIPsFromRangeList().Select(ip => ip.ToString()));
            data.IPAddressnRanges.Clear();
        }

        [Fact]
        public void DiscoveryConfigurationRoundTripsAndAMissingOneIsEmpty()
        {
            DiscoveryData data = DiscoveryData.GetInstance();
            // The saved list mixes ranges and single addresses, both IPv4 and IPv6.
            object[] entries = { new IPAddressRange(IPAddress.Parse("127.0.0.1"), IPAddress.Parse("127.0.0.5")), IPAddress.Parse("127.0.0.9"), new IPAddressRange(IPAddress.Parse("fe80::1"), IPAddress.Parse("fe80::9")) };
            data.IPAddressnRanges.Clear();
            data.IPAddressnRanges.AddRange(entries);
            data.OutPutFilePath = "/tmp/arrays.cfg";
            DiscoveryUtils.SaveDiscoveryConfig();
            data.IPAddressnRanges.Clear();
            // Clearing the list and the path first means that any values present after the load
            // can only have come from the saved file.
            data.OutPutFilePath = null;
            DiscoveryUtils.LoadDiscoveryConfig();
            Assert.Equal(entries, data.IPAddressnRanges.ToArray());
            Assert.Equal("/tmp/arrays.cfg", data.OutPutFilePath);

            // The reset deletes the saved file, and the load inside it then yields an empty list
            // and no output path.
            Ui.ResetDiscoveryState();
            Assert.Empty(data.IPAddressnRanges);
            Assert.Null(data.OutPutFilePath);
        }

        [Fact]
        public void SaveIPsToFileWritesTheListOrReportsFailure()
        {
            string file = Path.GetTempFileName();
            // An MDArray is written as its address; every entry is followed by a semicolon,
            // including the last one.
            Assert.True(DiscoveryUtils.SaveIPsToFile(new object[] { new MDArray(IPAddress.Parse("127.0.0.2")), IPAddress.Parse("fe80::1") }, file));
            Assert.Equal("127.0.0.2;fe80::1;", File.ReadAllText(file));
            File.Delete(file);
            // A path below an existing file cannot be created, so the save fails and reports false
            // instead of throwing.
            Assert.False(DiscoveryUtils.SaveIPsToFile(new object[] { IPAddress.Parse("127.0.0.2") }, Path.Combine(file, "missing-folder", "arrays.cfg")));
        }

        [Fact]
        public void LoggerWritesAgainAfterCloseLogFile()
        {
            string marker = Guid.NewGuid().ToString();
            // Closing first and then logging shows that logMessage opens the log again; the second
            // close comes before the file is read.
            Logger.getInstance().closeLogFile();
            Logger.getInstance().logMessage(Logger.WARNING, marker);
            Logger.getInstance().closeLogFile();
            // Each entry carries the level name, then a space, then the message.
            Assert.Contains("WARNING " + marker, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoDiscovery.log")));
        }
    }
}
