/*
 * The first page of the wizard: a new discovery, or the editing of an existing IP listing file.
 * Each change of the choice is written to DiscoveryData, where the wizard reads it on Next.
 */
using System;
using System.Windows.Forms;
using MDAutoDiscovery;

namespace AutoDiscoveryWizard
{
    public class WelcomePage : WizardPage
    {
        /// <summary>
        /// The values of DiscoveryData.welcomePageSelection, as the wizard compares them.
        /// </summary>
        private const int EXISTING = 0, NEW = 1;
        private Label lblWelcome;
        private RadioButton rdoNewDiscovery;
        private RadioButton rdoEditExisting;

        public WelcomePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the new-discovery button is wired, but the two buttons share a container, so
        /// checking either one unchecks it and raises this handler.
        /// </summary>
        private void rdoNewDiscovery_CheckedChanged(object sender, EventArgs e)
        {
            DiscoveryData.GetInstance().welcomePageSelection = rdoNewDiscovery.Checked ? NEW : EXISTING;
        }

        /// <summary>
        /// Checking the new-discovery button after its handler is attached writes NEW into
        /// DiscoveryData while the page is built, matching its starting value.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblWelcome = new Label();
            this.rdoNewDiscovery = new RadioButton();
            this.rdoEditExisting = new RadioButton();
            this.SuspendLayout();
            this.lblWelcome.Location = new System.Drawing.Point(13, 17);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(500, 40);
            this.lblWelcome.Text = "This wizard discovers the storage arrays at the IP Addresses you enter and writes them to an IP listing file. Select what you want to do and click Next.";
            this.rdoNewDiscovery.AutoSize = true;
            this.rdoNewDiscovery.Location = new System.Drawing.Point(30, 80);
            this.rdoNewDiscovery.Name = "rdoNewDiscovery";
            this.rdoNewDiscovery.TabIndex = 0;
            this.rdoNewDiscovery.Text = "Discover storage arrays and create a new IP listing file";
            this.rdoNewDiscovery.CheckedChanged += new EventHandler(this.rdoNewDiscovery_CheckedChanged);
            this.rdoEditExisting.AutoSize = true;
            this.rdoEditExisting.Location = new System.Drawing.Point(30, 110);
            this.rdoEditExisting.Name = "rdoEditExisting";
            this.rdoEditExisting.TabIndex = 1;
            this.rdoEditExisting.Text = "Edit an existing IP listing file";
            this.rdoNewDiscovery.Checked = true;
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.rdoNewDiscovery);
            this.Controls.Add(this.rdoEditExisting);
            this.Name = "WelcomePage";
            this.Size = new System.Drawing.Size(530, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
