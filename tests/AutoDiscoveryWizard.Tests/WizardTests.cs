/*
 * The wizard's jobs, run through the form as a user runs them: the start on the welcome page, a
 * new discovery against stand-in arrays on loopback, the checks of the address list page, the
 * editing of an existing IP listing file, and Exit, About and Help.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using AutoDiscovery;
using MDAutoDiscovery;
using Xunit;

namespace AutoDiscoveryWizard.Tests
{
    /// <summary>
    /// Each test resets the shared discovery state and runs the form through Ui.Run, on a thread
    /// with its own message loop. Pages and controls are private fields reached by name.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// Null content returns a path without creating a file, for an output that the wizard
        /// itself must create.
        /// </summary>
        private static string TempFile(string content)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return path;
        }

        /// <summary>
        /// Shows the wizard, chooses to edit an existing file, and opens file with Next.
        /// </summary>
        private static void StartEdit(AutoDiscovery form, DialogAnswerer answers, string file)
        {
            form.Show();
            Ui.Field<RadioButton>(Ui.Field<WelcomePage>(form, "m_CntrlMainFrm"), "rdoEditExisting").Checked = true;
            // The name is queued before Next is clicked, because Next opens the file dialog that
            // DialogAnswerer answers from its queue.
            answers.Files.Enqueue(file);
            Ui.Click(form, "btnNext");
        }

        [Fact]
        public void WizardOpensOnWelcomePageAndChoiceReachesDiscoveryData()
        {
            Ui.ResetDiscoveryState();
            Ui.Run(() =>
            {
                using (AutoDiscovery form = new AutoDiscovery())
                {
                    form.Show();
                    // On the first page, only Next is enabled.
                    Assert.True(Ui.Field<WelcomePage>(form, "m_CntrlMainFrm").Visible);
                    Assert.True(Ui.Field<Button>(form, "btnNext").Enabled);
                    Assert.False(Ui.Field<Button>(form, "btnBack").Enabled);
                    Assert.False(Ui.Field<Button>(form, "btnFinish").Enabled);
                    WelcomePage welcome = Ui.Field<WelcomePage>(form, "m_CntrlMainFrm");
                    // Checking a radio button writes the choice straight into DiscoveryData: 0 for
                    // editing an existing file, 1 for a new discovery. The reset had set 1, so the
                    // first assertion shows a real change.
                    Ui.Field<RadioButton>(welcome, "rdoEditExisting").Checked = true;
                    Assert.Equal(0, DiscoveryData.GetInstance().welcomePageSelection);
                    Ui.Field<RadioButton>(welcome, "rdoNewDiscovery").Checked = true;
                    Assert.Equal(1, DiscoveryData.GetInstance().welcomePageSelection);
                }
            });
        }

        [Fact]
        public void ExitAsksFirstAndEndsTheWizardOnYes()
        {
            Ui.ResetDiscoveryState();
            Ui.Run(() =>
            {
                using (DialogAnswerer answers = new DialogAnswerer())
                using (AutoDiscovery form = new AutoDiscovery())
                {
                    form.Show();
                    // Answering No leaves the wizard open, with exactly one confirmation recorded.
                    answers.MessageBoxAnswer = DialogResult.No;
                    Ui.Click(form, "btnExit");
                    Assert.Equal(new[] { "Are you sure you want to exit?" }, answers.Messages);
                    Assert.True(form.Visible);

                    // The loop returns only when Exit ends the wizard. The click is not followed
                    // by Ui.Click's DoEvents, which would take the loop's quit message.
                    answers.MessageBoxAnswer = DialogResult.Yes;
                    // BeginInvoke queues the click so that it runs inside the loop that
                    // Application.Run starts next; answering Yes ends that loop and lets Run
                    // return.
                    form.BeginInvoke((Action)Ui.Field<Button>(form, "btnExit").PerformClick);
                    Application.Run(form);
                    // The second confirmation is the one answered Yes.
                    Assert.Equal(2, answers.Messages.Count);
                }
            });
        }

        [Fact]
        public void AboutShowsProductAndVersion()
        {
            Ui.ResetDiscoveryState();
            Ui.Run(() =>
            {
                using (DialogAnswerer answers = new DialogAnswerer())
                using (AutoDiscovery form = new AutoDiscovery())
                {
                    form.Show();
                    // DialogAnswerer records the About dialog's product label and closes it with
                    // OK; the label holds the name and the version on two lines.
                    Ui.Click(form, "linkAbout");
                    Assert.Equal(new[] { "TelvoLio\nVersion 1.0.0" }, answers.Messages);
                    Assert.True(form.Visible);
                }
            });
        }

        [Fact]
        public void HelpOpensTheHelpFileInTheViewer()
        {
            Ui.ResetDiscoveryState();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string viewer = Path.Combine(folder, "viewer");
            string argument = Path.Combine(folder, "argument");
            string oldViewer = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
            Directory.CreateDirectory(folder);
            // The script writes its first argument, with a newline, to the argument file, which
            // shows what the wizard asked the viewer to open.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > \"" + argument + "\"\n");
            // The wait makes sure the script is executable before the wizard can run it.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            // The old value is kept so that the finally block can restore it for any later test in
            // the process.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            try
            {
                Ui.Run(() =>
                {
                    using (AutoDiscovery form = new AutoDiscovery())
                    {
                        form.Show();
                        Ui.Click(form, "linkHelp");
                        // Waiting for the trailing newline avoids reading a half-written file.
                        Ui.WaitUntil(() => File.Exists(argument) && File.ReadAllText(argument).EndsWith("\n"));
                    }
                });
                // The viewer gets the help file's bare name; the next line checks that this file
                // sits in the program's folder.
                Assert.Equal("TelvoLio.chm\n", File.ReadAllText(argument));
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelvoLio.chm")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", oldViewer);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void NewDiscoveryWritesFoundArraysAndSavesConfiguration()
        {
            Ui.ResetDiscoveryState();
            // The output file is not created here, so it exists only if the wizard writes it.
            string output = TempFile(null);
            // Listeners on the management port at .2 and .4 only; the entries added below also
            // cover .1, .3, .5 and .9, which get no listener.
            TcpListener[] arrays = { new TcpListener(IPAddress.Parse("127.0.0.2"), DiscoveryManager.MANAGEMENT_PORT), new TcpListener(IPAddress.Parse("127.0.0.4"), DiscoveryManager.MANAGEMENT_PORT) };
            try
            {
                foreach (TcpListener array in arrays)
                {
                    array.Start();
                }
                Ui.Run(() =>
                {
                    using (AutoDiscovery form = new AutoDiscovery())
                    {
                        form.Show();
                        // A new discovery is the choice the reset left, so Next leads to the
                        // address list page.
                        Ui.Click(form, "btnNext");
                        EditIPListPage list = Ui.Field<EditIPListPage>(form, "m_CntrlEditIPList");
                        // The Remove button lies inside the page, which checks that the page fills
                        // the panel as WizardPage sets it to.
                        Assert.True(list.ClientRectangle.Contains(Ui.Field<Button>(list, "m_Remove").Bounds));
                        // Range mode is the default, so the From and To boxes are used; Add
                        // appends one range entry.
                        Ui.Field<TextBox>(list, "m_txtIPAddressFrm").Text = "127.0.0.1";
                        Ui.Field<TextBox>(list, "m_txtIPAddressTo").Text = "127.0.0.5";
                        Ui.Click(list, "Add");
                        // Single-address mode reads from its own text box.
                        Ui.Field<RadioButton>(list, "rdoIPAddress").Checked = true;
                        Ui.Field<TextBox>(list, "m_txtIPAddress").Text = "127.0.0.9";
                        Ui.Click(list, "Add");
                        Ui.Click(form, "btnNext");
                        SummaryPage summary = Ui.Field<SummaryPage>(form, "m_CntrlSummary");
                        // The summary shows the two entries as added, not the six addresses they
                        // expand to.
                        Assert.Equal(2, Ui.Field<ListBox>(summary, "lstSummary").Items.Count);
                        Ui.Field<TextBox>(summary, "txtOutputFile").Text = output;
                        // Next leads to the discovery page, and Finish starts the discovery there.
                        Ui.Click(form, "btnNext");
                        Ui.Click(form, "btnFinish");
                        Label status = Ui.Field<Label>(Ui.Field<DiscoveryPage>(form, "m_CntrlDiscovery"), "lblStatus");
                        // WaitUntil keeps pumping messages, so the page can update while discovery
                        // runs.
                        Ui.WaitUntil(() => status.Text == "Discovery completed");
                        ProgressBar progress = Ui.Field<ProgressBar>(Ui.Field<DiscoveryPage>(form, "m_CntrlDiscovery"), "m_ProgressBar");
                        // 6 matches the six addresses that the two entries expand to: .1 to .5,
                        // and .9.
                        Ui.WaitUntil(() => progress.Value == 6);
                    }
                });
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.4" }, File.ReadAllText(output).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(ip => ip));

                // The next start shows the saved list and output file.
                DiscoveryData.GetInstance().IPAddressnRanges.Clear();
                Ui.Run(() =>
                {
                    using (AutoDiscovery form = new AutoDiscovery())
                    {
                        form.Show();
                        ListBox list = Ui.Field<ListBox>(Ui.Field<EditIPListPage>(form, "m_CntrlEditIPList"), "lstAddedIPRange");
                        // The list shows the entries as they were added, the range still whole.
                        Assert.Equal(new object[] { new IPAddressRange(IPAddress.Parse("127.0.0.1"), IPAddress.Parse("127.0.0.5")), IPAddress.Parse("127.0.0.9") }, list.Items.Cast<object>());
                        Assert.Equal(output, Ui.Field<TextBox>(Ui.Field<SummaryPage>(form, "m_CntrlSummary"), "txtOutputFile").Text);
                    }
                });
            }
            finally
            {
                foreach (TcpListener array in arrays)
                {
                    array.Stop();
                }
                File.Delete(output);
            }
        }

        [Fact]
        public void AddressListAndSummaryPagesRefuseBadInput()
        {
            Ui.ResetDiscoveryState();
            Ui.Run(() =>
            {
                using (DialogAnswerer answers = new DialogAnswerer())
                using (AutoDiscovery form = new AutoDiscovery())
                {
                    form.Show();
                    // The first Next leads from the welcome page to the address list page.
                    Ui.Click(form, "btnNext");
                    EditIPListPage page = Ui.Field<EditIPListPage>(form, "m_CntrlEditIPList");
                    ListBox list = Ui.Field<ListBox>(page, "lstAddedIPRange");
                    TextBox from = Ui.Field<TextBox>(page, "m_txtIPAddressFrm");
                    TextBox to = Ui.Field<TextBox>(page, "m_txtIPAddressTo");

                    // Next with an empty list is refused, and the page stays.
                    Ui.Click(form, "btnNext");
                    // An incomplete From address is refused first.
                    from.Text = "192.168.1.";
                    to.Text = "192.168.1.5";
                    Ui.Click(page, "Add");
                    // A reversed range is refused as a range, since both ends are valid on their
                    // own.
                    from.Text = "10.0.0.9";
                    to.Text = "10.0.0.1";
                    Ui.Click(page, "Add");
                    // In IPv6 mode both ends must be in extended form; the compressed From is
                    // refused, with a hint to use that form.
                    Ui.Field<RadioButton>(page, "rdoIPV6").Checked = true;
                    from.Text = "fe80::1";
                    to.Text = "fe80:0:0:0:0:0:0:5";
                    Ui.Click(page, "Add");
                    Assert.Equal(new[]
                    {
                        "Please add IP Address / IP Address range to discover",
                        "Invalid (From) IP Address ",
                        "Invalid IP Address range",
                        "Invalid (From) IP Address. Enter Extended IPv6 address",
                    }, answers.Messages);
                    // None of the refused entries reached the list, and the page is still showing.
                    Assert.Empty(list.Items);
                    Assert.True(page.Visible);

                    // Once the From address is written out in full, the range is accepted; the To
                    // address was already in that form.
                    from.Text = "fe80:0:0:0:0:0:0:1";
                    Ui.Click(page, "Add");
                    Ui.Click(form, "btnNext");
                    // Leaving the summary without an output file is refused, and the summary page
                    // stays.
                    Ui.Click(form, "btnNext");
                    Assert.Equal("Please specify the IP listing file to save the discovered IP Addresses", answers.Messages.Last());
                    Assert.True(Ui.Field<SummaryPage>(form, "m_CntrlSummary").Visible);
                }
            });
        }

        [Fact]
        public void EditExistingListFileUpdatesDeletesAndWritesIt()
        {
            Ui.ResetDiscoveryState();
            // Entries are split on semicolons and newlines; the invalid one is dropped, which
            // leaves three addresses in the list.
            string file = TempFile("127.0.0.2;127.0.0.3;\nfe80::1;\nnot-an-address;\n");
            List<string> messages = null;
            try
            {
                Ui.Run(() =>
                {
                    using (DialogAnswerer answers = new DialogAnswerer())
                    using (AutoDiscovery form = new AutoDiscovery())
                    {
                        messages = answers.Messages;
                        StartEdit(form, answers, file);
                        EditExistingIPListPage page = Ui.Field<EditExistingIPListPage>(form, "m_CntrlEditExistIPList");
                        Assert.True(page.Visible);
                        // Both buttons lie inside the page, so it fills the panel too.
                        Assert.True(page.ClientRectangle.Contains(Ui.Field<Button>(page, "btnUpdate").Bounds));
                        Assert.True(page.ClientRectangle.Contains(Ui.Field<Button>(page, "btnDeleteAll").Bounds));
                        CheckedListBox list = Ui.Field<CheckedListBox>(page, "chkLstIPAddress");
                        Assert.Equal(3, list.Items.Count);

                        TextBox address = Ui.Field<TextBox>(page, "txtIPAddress");
                        // The first entry is selected for editing; an octet over 255 gives
                        // "Invalid IP Address".
                        list.SelectedIndex = 0;
                        address.Text = "127.0.0.300";
                        Ui.Click(page, "btnUpdate");
                        // An address already in the list is refused, and the entry is left as it
                        // was.
                        address.Text = "127.0.0.3";
                        Ui.Click(page, "btnUpdate");
                        // A new address replaces the selected entry, so .2 disappears. The check
                        // sorts the list because the position of the updated entry is not
                        // asserted.
                        address.Text = "127.0.0.7";
                        Ui.Click(page, "btnUpdate");
                        Assert.Equal(new object[] { IPAddress.Parse("127.0.0.3"), IPAddress.Parse("127.0.0.7"), IPAddress.Parse("fe80::1") }, list.Items.Cast<object>().OrderBy(ip => ip.ToString()));

                        // Two entries are checked and a third is only selected; the file written
                        // later keeps just the selected one, so Delete All removes the checked
                        // entries.
                        list.SetItemChecked(list.Items.IndexOf(IPAddress.Parse("127.0.0.3")), true);
                        list.SetItemChecked(list.Items.IndexOf(IPAddress.Parse("fe80::1")), true);
                        list.SelectedIndex = list.Items.IndexOf(IPAddress.Parse("127.0.0.7"));
                        Ui.Click(page, "btnDeleteAll");

                        // A folder in the file's place fails the write; cancelling the offered
                        // replacement file keeps the wizard and its edits.
                        File.Delete(file);
                        Directory.CreateDirectory(file);
                        answers.Files.Enqueue(null);
                        Ui.Click(form, "btnFinish");
                        // With the folder gone, the second Finish writes the file and reports
                        // success.
                        Directory.Delete(file);
                        Ui.Click(form, "btnFinish");
                    }
                });
                Assert.Equal(new[] { "Invalid IP Address", "IP Address already exists", "The file " + file + "\nis either not present or is \"Read-only\" or is being used by another process. Specify another file.", "IP Listing file is updated with your changes." }, messages);
                // Only the surviving address is written, followed by its semicolon.
                Assert.Equal("127.0.0.7;", File.ReadAllText(file));
            }
            finally
            {
                // The folder remains if the test stopped between creating it and deleting it.
                if (Directory.Exists(file))
                {
                    Directory.Delete(file);
                }
                File.Delete(file);
            }
        }

        [Fact]
        public void EditExistingRefusesFileWithoutAddressesAndKeepsAnUnchangedFile()
        {
            Ui.ResetDiscoveryState();
            // This file holds nothing but an invalid entry.
            string empty = TempFile("not-an-address;\n");
            string unchanged = TempFile("127.0.0.2;\n127.0.0.3;\n");
            List<string> messages = null;
            try
            {
                Ui.Run(() =>
                {
                    using (DialogAnswerer answers = new DialogAnswerer())
                    using (AutoDiscovery form = new AutoDiscovery())
                    {
                        messages = answers.Messages;
                        StartEdit(form, answers, empty);
                        // A file without valid addresses is refused, and the wizard stays on the
                        // welcome page.
                        Assert.True(Ui.Field<WelcomePage>(form, "m_CntrlMainFrm").Visible);
                        answers.Files.Enqueue(unchanged);
                        // Next opens the file dialog again, which is answered with the second
                        // file.
                        Ui.Click(form, "btnNext");
                        // Finish without edits reports that no changes were made.
                        Ui.Click(form, "btnFinish");
                    }
                });
                Assert.Equal(new[] { "The selected file does not contain valid IP Addresses", "No changes made to the IP Listing file." }, messages);
                // The original text, newlines included, is still there; a rewrite in the form seen
                // in the previous test would have written the addresses without them.
                Assert.Equal("127.0.0.2;\n127.0.0.3;\n", File.ReadAllText(unchanged));
            }
            finally
            {
                File.Delete(empty);
                File.Delete(unchanged);
            }
        }
    }
}
