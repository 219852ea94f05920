/*
 * Runs a page-based wizard. A dictionary maps each page index to a WizardPage control, and Next
 * and Back move one index through it, asking the current page's doNext before moving forward. The
 * welcome page's choice rebuilds the dictionary in one of two ways: welcome, edit-list, summary
 * and discovery pages for a new discovery, or welcome and edit-existing pages for editing a .cfg
 * file. In new mode, the last button queues every IP address with the discovery manager. Callbacks
 * are counted until all have reported, and then the found arrays are written on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using MDAutoDiscovery;

namespace AutoDiscoveryWizard
{
    public partial class AutoDiscovery : Form
    {
        /// <summary>
        /// These values are compared both with nWIZARD_MODE and with the welcome page's selection,
        /// so a selection of 0 means editing an existing file.
        /// </summary>
        private const int EXISTING = 0, NEW = 1;
        /// <summary>
        /// The ampersand makes the following letter the final button's keyboard access key.
        /// </summary>
        private const String START_DISCOVERY = "&Discover";
        private const String SAVE_IPLIST = "&Finish";
        /// <summary>
        /// Index into m_Wizard of the visible page. Back and Next move it by one and never check
        /// the bounds themselves, because EnableWizardButtons disables them at either end.
        /// </summary>
        private int nCurrentPage;
        private int nWIZARD_MODE;
        /// <summary>
        /// Together these choose which exit prompt btnExit_Click shows. disCompleted is set in
        /// DiscHandler only after the save has run.
        /// </summary>
        private bool disCompleted;
        private bool disStarted;
        /// <summary>
        /// Holds only the welcome page until the first Next rebuilds it for the chosen mode. Its
        /// Count tells EnableWizardButtons which page is the last one.
        /// </summary>
        private Dictionary<int, WizardPage> m_Wizard;
        /// <summary>
        /// Arrays reported by discovery, with duplicates dropped by Contains (which uses Equals).
        /// SaveMDArrayIPList writes this list.
        /// </summary>
        private List<MDArray> m_MdArrays;
        private DiscoveryPage m_CntrlDiscovery;
        private SummaryPage m_CntrlSummary;
        private WelcomePage m_CntrlMainFrm;
        private EditIPListPage m_CntrlEditIPList;
        private EditExistingIPListPage m_CntrlEditExistIPList;
        private delegate void DiscoveryComplete();
        /// <summary>
        /// Expected callbacks against received callbacks. When they are equal, the save starts. For
        /// example, with 3 addresses queued, the third callback sets nprogress to 3 and saves, even
        /// if some callbacks carried null.
        /// </summary>
        private int ntotalDevicesToDiscover;
        private int nprogress;
        private DiscoveryComplete discoveryComplete;
        public AutoDiscovery()
        {
            nCurrentPage = 0;
            InitializeComponent();
            m_Wizard = new Dictionary<int, WizardPage>();
            m_MdArrays = new List<MDArray>();
            nWIZARD_MODE = NEW;
            // A parameterless delegate, so DiscHandler can marshal the save to the UI thread
            // through Control.Invoke.
            discoveryComplete = SaveMDArrayIPList;
        }

        private void InitializeWizardPages()
        {
            m_Wizard.Add(0, this.m_CntrlMainFrm);
        }
        #region EVENT HANDLERS
        private void frmMain_Load(object sender, EventArgs e)
        {
            // The welcome page must be in m_Wizard before showPage(0), because showPage
            // dereferences whatever TryGetValue returns.
            this.InitializeWizardPages();
            EnableWizardButtons();
            nCurrentPage = 0;
            showPage(nCurrentPage, -1);
            DiscoveryUtils.LoadDiscoveryConfig();
            // The saved discovery configuration is loaded first, so these pages can fill
            // themselves from it.
            m_CntrlEditIPList.LoadFromConfig();
            m_CntrlSummary.LoadFromConfig();
        }
        #endregion
        #region PRIVATE METHODS

        /// <summary>
        /// Shows the new page before hiding the old one. An oldPage of -1 means there is nothing to
        /// hide. An index missing from m_Wizard leaves the page null and throws
        /// NullReferenceException.
        /// </summary>
        private void showPage(int newPage, int oldPage)
        {
            WizardPage wizPage;
            m_Wizard.TryGetValue(newPage, out wizPage);
            wizPage.ShowPage();
            if (oldPage != -1)
            {
                WizardPage oldWizPage;
                m_Wizard.TryGetValue(oldPage, out oldWizPage);
                oldWizPage.HidePage();
            }
        }

        /// <summary>
        /// Runs on the UI thread, called through Invoke from DiscHandler. The list is copied into
        /// an array because saveIpList takes Object[]. When nothing was found or no output path is
        /// set, it only logs, but it still forces a full collection.
        /// </summary>
        private void SaveMDArrayIPList()
        {
            String filename = DiscoveryData.GetInstance().OutPutFilePath;
            m_CntrlDiscovery.setStatusText("Discovery completed");
            if (m_MdArrays.Count != 0 && filename != null)
            {
                MDArray[] mdarr = new MDArray[m_MdArrays.Count];
                m_MdArrays.CopyTo(mdarr);
                saveIpList(mdarr, filename);
            }
            else Logger.getInstance().logMessage(Logger.INFORMATIONAL, "AutoDisoverDialog::DiscHandler() No MDArrays discovered");
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Synchronized locks this instance, so callbacks from several threads update nprogress and
        /// m_MdArrays one at a time. A null result still counts toward progress. Invoke blocks
        /// until the save finishes, so disCompleted turns true only after the file is written,
        /// while the lock is still held. Exceptions are logged and swallowed, so the caller never
        /// sees them.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        private void DiscHandler(MDArray mdarray)
        {
            try
            {
                nprogress++;
                if (mdarray != null)
                {
                    if (!m_MdArrays.Contains(mdarray))
                    {
                        m_MdArrays.Add(mdarray);
                    }
                }
                if (nprogress == ntotalDevicesToDiscover)
                {
                    this.Invoke(discoveryComplete);
                    this.disCompleted = true;
                }
            }
            catch (Exception exc)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "AutoDisoverDialog::DiscHandler() " + exc.Message);
            }
            
        }
        /// <summary>
        /// Takes Object[] so that both MDArray[] and IPAddress[] can be passed, through array
        /// covariance. It repeats until SaveIPsToFile returns true. Each failure shows a message
        /// and a .cfg save dialog, and the chosen file becomes the new target. Cancel leaves
        /// without saving anything and returns false.
        /// </summary>
        private bool saveIpList(Object[] ipaddress, String filename)
        {
            while (!MDAutoDiscovery.DiscoveryUtils.SaveIPsToFile(ipaddress, filename))
            {
                MessageBox.Show("The file " + filename + "\nis either not present or is \"Read-only\" or is being used by another process. Specify another file.",
                                                 MDAutoDiscovery.DiscoveryUtils.MESSAGE_TITLE);
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "(*.cfg)|*.cfg";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    filename = dlg.FileName;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        # region CLICK EVENT HANDLER
        /// <summary>
        /// The page map is not rebuilt here. Going back to page 0 and pressing Next again runs the
        /// rebuild in btnNext_Click for whichever mode is then selected.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            int oldPageNdx = nCurrentPage;
            nCurrentPage--;
            showPage(nCurrentPage, oldPageNdx);
            EnableWizardButtons();

        }

        /// <summary>
        /// Asks for confirmation when discovery has neither started nor finished, and also while it
        /// is running. Once discovery has completed, it exits without asking. The log is closed
        /// before Application.Exit.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            if (!(disCompleted || disStarted))
            {
                if (MessageBox.Show("Are you sure you want to exit?", DiscoveryUtils.MESSAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            else if (!disCompleted && disStarted)
            {
                if (MessageBox.Show("Discovery is in progress.\nAre you sure you want to exit?", DiscoveryUtils.MESSAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            Logger.getInstance().logMessage(Logger.INFORMATIONAL, "Exiting application");
            Logger.getInstance().closeLogFile();
            Application.Exit();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                int oldPageNdx = nCurrentPage;
                // Page 0 is the only place the mode is chosen, so only here is the page map
                // rebuilt.
                if (nCurrentPage == 0)
                {
                    if (DiscoveryData.GetInstance().welcomePageSelection == EXISTING)
                    {
                        // In edit mode the file must be chosen and must parse to at least one
                        // address before the welcome page's doNext is asked. Cancelling the dialog
                        // or choosing a file with no valid addresses leaves the wizard on page 0.
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.Filter = "(*.cfg)|*.cfg";
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            m_CntrlEditExistIPList.InputFile = dlg.FileName;
                            int count = m_CntrlEditExistIPList.LoadIPAddressList();
                            if (count <= 0)
                            {
                                MessageBox.Show("The selected file does not contain valid IP Addresses", DiscoveryUtils.MESSAGE_TITLE);
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }

                        WizardPage wizpage;
                        m_Wizard.TryGetValue(nCurrentPage, out wizpage);
                        if (wizpage.doNext() == false)
                        {
                            return;
                        }
                        // The map is cleared and refilled so that Count matches the mode: 2 pages
                        // here, 4 in new mode. EnableWizardButtons relies on this to find the last
                        // page.
                        m_Wizard.Clear();
                        m_Wizard.Add(0, this.m_CntrlMainFrm);
                        m_Wizard.Add(1, this.m_CntrlEditExistIPList);
                        nCurrentPage++;
                        nWIZARD_MODE = EXISTING;
                        showPage(nCurrentPage, oldPageNdx);
                    }
                    else
                    {
                        WizardPage wizpage;
                        m_Wizard.TryGetValue(nCurrentPage, out wizpage);
                        if (wizpage.doNext() == false)
                        {
                            return;
                        }
                        m_Wizard.Clear();
                        m_Wizard.Add(0, this.m_CntrlMainFrm);
                        m_Wizard.Add(1, this.m_CntrlEditIPList);
                        m_Wizard.Add(2, this.m_CntrlSummary);
                        m_Wizard.Add(3, this.m_CntrlDiscovery);
                        nCurrentPage++;
                        nWIZARD_MODE = NEW;
                        showPage(nCurrentPage, oldPageNdx);
                    }
                }
                else
                {
                    // Past page 0, the pages are already in place, and the current page only has
                    // to accept with doNext.
                    WizardPage wizpage;
                    m_Wizard.TryGetValue(nCurrentPage, out wizpage);
                    if (wizpage.doNext() == false)
                    {
                        return;
                    }
                    nCurrentPage++;
                    showPage(nCurrentPage, oldPageNdx);
                }
                EnableWizardButtons();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so a failing page leaves the wizard on its current
                // page.
                Logger.getInstance().logMessage(Logger.WARNING, "AutoDiscoveryDialog::btnNext_Click() " + ex.Message);
            }
        }

        /// <summary>
        /// Expands the saved ranges into single addresses and subscribes DiscHandler. It disables
        /// Next, Back and the final button, leaving only Exit usable. The total is stored before
        /// any address is queued, so callbacks that arrive during queuing compare against the right
        /// count. An address that fails to be queued never reports, so it is logged and counted
        /// here.
        /// </summary>
        private void Discover()
        {
            List<IPAddress> ipAddressList = DiscoveryUtils.GetIPsFromRangeList();
            DiscoveryManager discManager = DiscoveryManager.getInstance();

            discManager.discoveryCompleteEvent += DiscHandler;
            this.btnNext.Enabled = false;
            this.btnBack.Enabled = false;
            btnFinish.Enabled = false;
            this.m_CntrlDiscovery.setStatusText("Discovery is in progress");
            this.m_CntrlDiscovery.SetMaxProgressValue(ipAddressList.Count);
            if (ipAddressList != null && ipAddressList.Count > 0)
            {
                ntotalDevicesToDiscover = ipAddressList.Count;
                foreach (IPAddress ipAddress in ipAddressList)
                {
                    bool isQued = discManager.addDevice2Discver(ipAddress);
                    if (isQued == true)
                    {
                        Logger.getInstance().logMessage(Logger.INFORMATIONAL, "Successfully queued task  " + ipAddress);
                    }
                    else
                    {
                        Logger.getInstance().logMessage(Logger.WARNING, "Failed to queue task  " + ipAddress);
                        DiscHandler(null);
                    }
                }
            }
            else
            {
                Logger.getInstance().logMessage(Logger.INFORMATIONAL, "AutoDiscoverDialog::Discover() either ipAddressList is null or no IPAddress to discover");

            }
        }

        /// <summary>
        /// Page 0 enables only Next. The last page, index Count-1, enables Back and the final
        /// button, labelled Discover in new mode and Finish in edit mode. Pages in between enable
        /// Back and Next. For example, in new mode with 4 pages, index 3 gets the final button.
        /// </summary>
        private void EnableWizardButtons()
        {
            if (nCurrentPage == 0)
            {
                btnNext.Enabled = true;
                btnBack.Enabled = false;
                btnFinish.Enabled = false;
            }
            else if (nCurrentPage + 1 == m_Wizard.Count)
            {
                if (nWIZARD_MODE == NEW)
                {
                    btnFinish.Text = START_DISCOVERY;
                }
                else
                {
                    btnFinish.Text = SAVE_IPLIST;
                }
                btnNext.Enabled = false;
                btnBack.Enabled = true;
                btnFinish.Enabled = true;
            }
            else
            {
                btnBack.Enabled = true;
                btnFinish.Enabled = false;
                btnNext.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the edited addresses back to the same file that was opened. If that write fails,
        /// saveIpList asks for another file. Returns false when nothing was written.
        /// </summary>
        private bool SaveIPAddressInEditMode()
        {
            IPAddress[] ipAddressList = m_CntrlEditExistIPList.getEditedIPRangeArray();
            return saveIpList(ipAddressList, m_CntrlEditExistIPList.InputFile);
        }
 
        /// <summary>
        /// In new mode, it saves the discovery configuration, then starts discovery. disStarted is
        /// set only if Discover returns without throwing. In edit mode, it writes the file only
        /// when the page reports changes, then exits, unless the write was cancelled: then the
        /// wizard stays on the edit page with its edits.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            try
            {
                if (nWIZARD_MODE == NEW)
                {
                    DiscoveryUtils.SaveDiscoveryConfig();
                    Discover();
                    this.disStarted = true;
                }
                else if (nWIZARD_MODE == EXISTING)
                {
                    if (m_CntrlEditExistIPList.isModified() == true)
                    {
                        if (!SaveIPAddressInEditMode())
                        {
                            return;
                        }
                        MessageBox.Show("IP Listing file is updated with your changes.", DiscoveryUtils.MESSAGE_TITLE);
                        Logger.getInstance().logMessage(Logger.INFORMATIONAL, "Exiting application");
                        Logger.getInstance().closeLogFile(); Application.Exit();
                    }
                    else
                    {
                        MessageBox.Show("No changes made to the IP Listing file.", DiscoveryUtils.MESSAGE_TITLE);
                        Logger.getInstance().logMessage(Logger.INFORMATIONAL, "Exiting application");
                        Logger.getInstance().closeLogFile(); Application.Exit();
                    }
                    this.btnNext.Enabled = false;
                    this.btnBack.Enabled = false;
                    btnFinish.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "AutoDisocverDialog::btnFinish_Click() " + ex.Message);
            }
            return;
        }
        # endregion
        /// <summary>
        /// Opens the help file with no parent window, resolved against the current directory.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowHelp(null, "AutoDiscoveryUtility.chm");
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start opens the help file through its shell file association. A missing
                // file or missing association is reported in a message box.
                System.Diagnostics.Process.Start("AutoDiscoveryUtility.chm");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DiscoveryUtils.MESSAGE_TITLE);
            }
        }

        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The wizard is the owner of the help window.
                Help.ShowHelp(this, "TelvoLio.chm");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DiscoveryUtils.MESSAGE_TITLE);
            }
        }

        private void linkAbout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Modal, so the wizard stays blocked until the About dialog closes.
            AboutDialog about = new AboutDialog();
            about.ShowDialog();
        }
    }
}
