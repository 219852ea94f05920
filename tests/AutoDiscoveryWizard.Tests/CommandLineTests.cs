/*
 * Command-line mode, run as a user runs it: the built program started with "noui" as a child
 * process, on a configuration that the test writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MDAutoDiscovery;
using Xunit;

namespace AutoDiscoveryWizard.Tests
{
    /// <summary>
    /// Both tests start the built executable under mono as a child process. The configuration file
    /// that the first test writes sits next to that executable, in the same folder that
    /// Ui.ResetDiscoveryState clears for the other test classes.
    /// </summary>
    public class CommandLineTests
    {
        private static readonly string ProgramFolder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Returns everything the child wrote to standard output, and fails the test if the child
        /// has not ended within 60 seconds.
        /// </summary>
        private static string Run(string command, string arguments, string folder)
        {
            ProcessStartInfo start = new ProcessStartInfo(command, arguments);
            start.WorkingDirectory = folder;
            // Redirecting a child's streams is only allowed when the shell is not used to start
            // it.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            // Kept off the runner's console: a user without the display's key sees Mono's
            // complaints there.
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                // Standard error is read asynchronously and thrown away, so the child cannot stall
                // on a full error pipe while this thread waits on standard output.
                process.ErrorDataReceived += (sender, e) => { };
                process.BeginErrorReadLine();
                // ReadToEnd returns only once the child closes its output, which normally means it
                // is exiting, so the wait that follows is short.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        [Fact]
        public void NouiDiscoversTheSavedConfiguration()
        {
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");
            File.WriteAllText(Path.Combine(ProgramFolder, "DiscoveryConfig.txt"), "OutputFile=" + output + "\nRange=127.0.0.1-127.0.0.5\nIP=127.0.0.9\n");
            // Of the six configured addresses, only .2 and .4 get a listener on the management
            // port, and the assertions below expect exactly those two.
            TcpListener[] arrays = { new TcpListener(IPAddress.Parse("127.0.0.2"), DiscoveryManager.MANAGEMENT_PORT), new TcpListener(IPAddress.Parse("127.0.0.4"), DiscoveryManager.MANAGEMENT_PORT) };
            try
            {
                foreach (TcpListener array in arrays)
                {
                    array.Start();
                }
                Assert.Contains("2 storage arrays discovered", Run("mono", "AutoDiscoveryWizard.exe noui", ProgramFolder));
                // Addresses in the output file end with a semicolon, so empty pieces are dropped;
                // sorting makes the check independent of the order of discovery.
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.4" }, File.ReadAllText(output).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(ip => ip));
            }
            finally
            {
                foreach (TcpListener array in arrays)
                {
                    array.Stop();
                }
                File.Delete(output);
                // Deletes the DiscoveryConfig.txt written above and reloads, leaving an empty
                // configuration for the tests that follow.
                Ui.ResetDiscoveryState();
            }
        }

        [Fact]
        public void NouiRefusesWithoutConfigurationOrAdministrator()
        {
            Ui.ResetDiscoveryState();
            // The configuration is gone after the reset, and the upper-case argument is expected
            // to get the command-line answer too.
            Assert.Contains("There is nothing to discover.", Run("mono", "AutoDiscoveryWizard.exe NOUI", ProgramFolder));

            // A copy where any user can read it, wherever the tests were built.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // Only the executable is copied, so the copy has no configuration beside it either.
            File.Copy(Path.Combine(ProgramFolder, "AutoDiscoveryWizard.exe"), Path.Combine(folder, "AutoDiscoveryWizard.exe"));
            try
            {
                // runuser switches to the unprivileged nobody account, which needs the test itself
                // to run as root; the administrator refusal is the expected answer.
                Assert.Contains("You need to be an Administrator to run this application.", Run("runuser", "-u nobody -- mono AutoDiscoveryWizard.exe noui", folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
