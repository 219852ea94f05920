/*
 * Entry point. It chooses wizard mode or command-line mode from a first argument of "noui"
 * (case-insensitive), requires membership in the built-in Administrators group, and uses a named
 * mutex so that only one instance runs. The constructor creates the mutex. isSingleAppInstance
 * runs the chosen mode only if it can take the mutex without waiting, and releases it when that
 * mode returns. Wizard mode runs the form's message loop, while command-line mode loads the saved
 * configuration and runs discovery directly.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using MDAutoDiscovery;
using CommandLineDiscoveryInterface;

namespace AutoDiscoveryWizard
{
    internal class Program
    {
        /// <summary>
        /// Checks the current Windows token. Under UAC, a non-elevated token of an administrator
        /// account fails this test.
        /// </summary>
        bool isAdminRole()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();

            WindowsPrincipal principal = new WindowsPrincipal(identity);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);

        }


        const int WIZARD = 0;
        const int COMMAND_LINE = 1;
        /// <summary>
        /// Static so that Main's catch block can reach it. Because it is named after the product
        /// name, every instance of the product shares it.
        /// </summary>
        static Mutex m_Mutex;
        /// <summary>
        /// A native export of MDAutoDiscovery.dll, with the string marshalled as ANSI. The first
        /// call loads the library, so a missing DLL throws DllNotFoundException, which Main shows
        /// in a message box.
        /// </summary>
        [DllImport("MDAutoDiscovery.dll")]
        static extern int isDllValid([MarshalAs(UnmanagedType.LPStr)] string dummyString);
        
        public Program()
        {
            // Requests initial ownership. Ownership is granted only if this call creates the
            // mutex, so when another instance holds it, this thread does not own it.
            m_Mutex = new Mutex(true, System.Windows.Forms.Application.ProductName);
            return;
        }
        /// <summary>
        /// Returns false only when another process holds the mutex. Otherwise it blocks for the
        /// whole run of the chosen mode and returns true. WaitOne with a zero timeout returns
        /// immediately, and it succeeds for a thread that already owns the mutex.
        /// </summary>
        bool isSingleAppInstance(int appType)
        {
            if (m_Mutex.WaitOne(TimeSpan.Zero, false))
            {
                isDllValid("DummyString");
                if (appType == WIZARD)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new AutoDiscovery());
                }
                else if (appType == COMMAND_LINE)
                {
                    Logger.getInstance().logMessage(Logger.INFORMATIONAL, "Starting Autodiscovery in commandline mode");
                    DiscoveryUtils.LogConsoleMessage("Starting Autodiscovery in commandline mode");
                    DiscoveryUtils.LoadDiscoveryConfig();
                    CommandLineDiscovery discInterface = new CommandLineDiscovery();
                    discInterface.Discover();
                }
                m_Mutex.ReleaseMutex();
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Windows Forms, and the file and message dialogs, need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(String[] arg)
        {
            Program appObject;
            // By Default start Application in WIZARD mode (i.e GUI)
            int appType = WIZARD;
            try
            {

                appObject = new Program();
                // Any first argument other than "noui" starts the wizard, and further arguments
                // are ignored.
                if (arg.Length > 0 && "noui".Equals(arg[0], StringComparison.InvariantCultureIgnoreCase))
                {
                    appType = COMMAND_LINE;
                }
                else
                {
                    appType = WIZARD;
                }
                if (appObject.isAdminRole())
                {
                    if (appObject.isSingleAppInstance(appType) == false)
                    {
                        if (appType == WIZARD)
                        {
                            MessageBox.Show("Another instance of this application is running", DiscoveryUtils.MESSAGE_TITLE);
                            Application.Exit();
                        }
                        else if (appType == COMMAND_LINE)
                        {
                            DiscoveryUtils.LogConsoleMessage("Another instance of this application is running.");
                        }
                    }
                }
                else
                {
                    // A non-administrator gets the message in the form that suits the mode
                    // (message box or console) before exiting.
                    Logger.getInstance().logMessage(Logger.CRITICAL, "Logged in user is NOT  an Administrator");
                    if (appType == WIZARD)
                    {
                        MessageBox.Show("You need to be an Administrator to run this application.", DiscoveryUtils.MESSAGE_TITLE);
                    }
                    else if (appType == COMMAND_LINE)
                    {
                        DiscoveryUtils.LogConsoleMessage("You need to be an Administrator to run this application.");
                    }
                    Logger.getInstance().closeLogFile();
                    Application.Exit();
                }
            }
            catch (System.InvalidOperationException ex)
            {
                // This catch handles InvalidOperationException, for example when releasing a mutex
                // this thread does not own. The mutex is released if this thread still owns it,
                // and the original message is shown either way.
                try
                {
                    m_Mutex.ReleaseMutex();
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, DiscoveryUtils.MESSAGE_TITLE);
                Application.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DiscoveryUtils.MESSAGE_TITLE);
                Application.Exit();
            }
        }
    }
}
