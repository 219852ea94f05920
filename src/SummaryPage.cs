/*
 * The page before discovery: it lists the addresses and ranges about to be discovered, as they
 * stand in DiscoveryData each time the page is shown, and takes the IP listing file that
 * discovery writes, typed or chosen with Browse. doNext keeps that file in DiscoveryData.
 */
using System;
using System.Windows.Forms;
using MDAutoDiscovery;

namespace AutoDiscoveryWizard
{
    public class SummaryPage : WizardPage
    {
        private Label lblSummary;
        private ListBox lstSummary;
        private Label lblOutputFile;
        private TextBox txtOutputFile;
        private Button btnBrowse;

        public SummaryPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puts the saved IP listing file into the box.
        /// </summary>
        public void LoadFromConfig()
        {
            // A null path, as after loading a configuration with no OutputFile line, leaves the
            // box empty, so doNext refuses it until one is given.
            txtOutputFile.Text = DiscoveryData.GetInstance().OutPutFilePath;
        }

        /// <summary>
        /// Refuses an empty file box; otherwise keeps the file for discovery.
        /// </summary>
        public override bool doNext()
        {
            // Blank or space-only text counts as empty, and the trimmed text is what gets stored,
            // so outer spaces never reach DiscoveryData.
            if (txtOutputFile.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please specify the IP listing file to save the discovered IP Addresses", DiscoveryUtils.MESSAGE_TITLE);
                return false;
            }
            DiscoveryData.GetInstance().OutPutFilePath = txtOutputFile.Text.Trim();
            return true;
        }

        /// <summary>
        /// VisibleChanged fires on hiding as well as showing; only showing refills the list, from
        /// the entries current at that moment, each shown by its ToString, so a range reads as
        /// "from - to".
        /// </summary>
        private void SummaryPage_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                lstSummary.Items.Clear();
                lstSummary.Items.AddRange(DiscoveryData.GetInstance().IPAddressnRanges.ToArray());
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // Only .cfg files are offered, and the chosen name is just copied into the box; the
            // file itself is not created here.
            dlg.Filter = "(*.cfg)|*.cfg";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtOutputFile.Text = dlg.FileName;
            }
        }

        private void InitializeComponent()
        {
            this.lblSummary = new Label();
            this.lstSummary = new ListBox();
            this.lblOutputFile = new Label();
            this.txtOutputFile = new TextBox();
            this.btnBrowse = new Button();
            this.SuspendLayout();
            this.lblSummary.AutoSize = true;
            this.lblSummary.Location = new System.Drawing.Point(13, 17);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Text = "IP Addresses / Ranges to discover";
            this.lstSummary.HorizontalScrollbar = true;
            this.lstSummary.Location = new System.Drawing.Point(13, 37);
            this.lstSummary.Name = "lstSummary";
            this.lstSummary.Size = new System.Drawing.Size(501, 173);
            this.lstSummary.TabIndex = 0;
            this.lblOutputFile.AutoSize = true;
            this.lblOutputFile.Location = new System.Drawing.Point(13, 225);
            this.lblOutputFile.Name = "lblOutputFile";
            this.lblOutputFile.Text = "IP listing file to save the discovered IP Addresses";
            this.txtOutputFile.Location = new System.Drawing.Point(13, 245);
            this.txtOutputFile.Name = "txtOutputFile";
            this.txtOutputFile.Size = new System.Drawing.Size(420, 20);
            this.txtOutputFile.TabIndex = 1;
            this.btnBrowse.Location = new System.Drawing.Point(439, 243);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "&Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.lstSummary);
            this.Controls.Add(this.lblOutputFile);
            this.Controls.Add(this.txtOutputFile);
            this.Controls.Add(this.btnBrowse);
            this.Name = "SummaryPage";
            this.Size = new System.Drawing.Size(530, 300);
            this.VisibleChanged += new EventHandler(this.SummaryPage_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
