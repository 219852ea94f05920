/*
 * Test helpers: run a piece of the wizard on a thread of its own with a message loop, reach the
 * form's private controls, and answer the message boxes and dialogs that it opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MDAutoDiscovery;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoDiscoveryWizard.Tests
{
    internal static class Ui
    {
        /// <summary>
        /// Runs body on a new STA thread, so that Application.Exit in the wizard ends only that
        /// thread's loop, and rethrows what it threw.
        /// </summary>
        public static void Run(Action body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A wizard stuck in a dialog must not keep the runner from ending.
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the wizard did not finish in time");
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        /// <summary>
        /// A private field of owner's class or of one of its bases.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Clicks a button, or a link label's link, and lets the wizard handle it.
        /// </summary>
        public static void Click(object owner, string button)
        {
            Control control = Field<Control>(owner, button);
            Assert.True(control.Enabled, button + " is disabled");
            if (control is LinkLabel link)
            {
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            }
            else
            {
                ((Button)control).PerformClick();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Pumps messages until the condition holds, for at most 20 seconds.
        /// </summary>
        public static void WaitUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>
        /// A fresh start: no saved configuration and an empty DiscoveryData.
        /// </summary>
        public static void ResetDiscoveryState()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DiscoveryConfig.txt"));
            DiscoveryUtils.LoadDiscoveryConfig();
            DiscoveryData.GetInstance().welcomePageSelection = 1;
        }
    }

    /// <summary>
    /// While it lives, answers every message box of its thread with MessageBoxAnswer, recording
    /// the text, every file dialog with the next of Files (null cancels it), and the About dialog with OK, recording
    /// what it shows.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Files = new Queue<string>();
        public DialogResult MessageBoxAnswer = DialogResult.OK;
        /// <summary>
        /// A dialog stays open for a few ticks after it is answered; it is answered once.
        /// </summary>
        private readonly HashSet<Form> m_Answered = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();

        public DialogAnswerer()
        {
            m_Timer.Interval = 50;
            m_Timer.Tick += Answer;
            m_Timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            // Forms of other threads, left by an earlier test, are not this thread's to answer.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Visible && m_Answered.Add(f)).ToList())
            {
                string type = form.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    Messages.Add(Ui.Field<string>(form, "msgbox_text"));
                    form.DialogResult = MessageBoxAnswer;
                }
                else if (type == "DialogForm")
                {
                    FileDialog dialog = Ui.Field<FileDialog>(form, "owner");
                    string file = Files.Dequeue();
                    if (file == null)
                    {
                        Ui.Field<Button>(dialog, "cancelButton").PerformClick();
                        continue;
                    }
                    Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = file;
                    Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
                }
                else if (form is AboutDialog)
                {
                    Messages.Add(Ui.Field<Label>(form, "lblProduct").Text);
                    Ui.Field<Button>(form, "btnOK").PerformClick();
                }
            }
        }

        public void Dispose()
        {
            m_Timer.Dispose();
        }
    }
}
