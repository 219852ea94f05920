/*
 * The last page of a new discovery: the status that the wizard sets, and a progress bar that
 * moves one step for each address that reports back from the DiscoveryManager.
 */
using System.Windows.Forms;
using MDAutoDiscovery;

namespace AutoDiscoveryWizard
{
    public class DiscoveryPage : WizardPage
    {
        private Label lblStatus;
        private ProgressBar m_ProgressBar;

        public DiscoveryPage()
        {
            InitializeComponent();
        }

        public void setStatusText(string text)
        {
            lblStatus.Text = text;
        }

        /// <summary>
        /// Starts the bar over with n steps, one for each address queued for discovery.
        /// </summary>
        public void SetMaxProgressValue(int n)
        {
            m_ProgressBar.Maximum = n;
            m_ProgressBar.Value = 0;
            DiscoveryManager.getInstance().discoveryCompleteEvent += DeviceReported;
        }

        /// <summary>
        /// Runs on a probe thread, so the step is made on the UI thread.
        /// </summary>
        private void DeviceReported(MDArray mdArray)
        {
            this.BeginInvoke(new MethodInvoker(m_ProgressBar.PerformStep));
        }

        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.m_ProgressBar = new ProgressBar();
            this.SuspendLayout();
            this.lblStatus.Location = new System.Drawing.Point(13, 100);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(501, 20);
            this.lblStatus.Text = "Click Discover to start the discovery";
            this.m_ProgressBar.Location = new System.Drawing.Point(13, 130);
            this.m_ProgressBar.Name = "m_ProgressBar";
            this.m_ProgressBar.Size = new System.Drawing.Size(501, 23);
            this.m_ProgressBar.Step = 1;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.m_ProgressBar);
            this.Name = "DiscoveryPage";
            this.Size = new System.Drawing.Size(530, 300);
            this.ResumeLayout(false);
        }
    }
}
