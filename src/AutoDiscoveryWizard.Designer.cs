namespace AutoDiscoveryWizard
{
    partial class AutoDiscovery
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel pnlControlHolder;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.LinkLabel linkAbout;
        private System.Windows.Forms.LinkLabel linkHelp;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoDiscovery));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlControlHolder = new System.Windows.Forms.Panel();
            this.m_CntrlSummary = new SummaryPage();
            this.m_CntrlMainFrm = new WelcomePage();
            this.m_CntrlEditIPList = new EditIPListPage();
            this.m_CntrlEditExistIPList = new EditExistingIPListPage();
            this.m_CntrlDiscovery = new DiscoveryPage();
            this.btnFinish = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkAbout = new System.Windows.Forms.LinkLabel();
            this.linkHelp = new System.Windows.Forms.LinkLabel();
            this.pnlControlHolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(0, 368);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(531, 4);
            this.groupBox1.TabIndex = 39;
            this.groupBox1.TabStop = false;
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(217, 383);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(72, 23);
            this.btnBack.TabIndex = 11;
            this.btnBack.Text = "< &Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(445, 383);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(72, 23);
            this.btnExit.TabIndex = 12;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(293, 383);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(72, 23);
            this.btnNext.TabIndex = 10;
            this.btnNext.Text = "&Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pnlControlHolder
            // 
            this.pnlControlHolder.Controls.Add(this.m_CntrlSummary);
            this.pnlControlHolder.Controls.Add(this.m_CntrlMainFrm);
            this.pnlControlHolder.Controls.Add(this.m_CntrlEditIPList);
            this.pnlControlHolder.Controls.Add(this.m_CntrlEditExistIPList);
            this.pnlControlHolder.Controls.Add(this.m_CntrlDiscovery);
            this.pnlControlHolder.Location = new System.Drawing.Point(0, 63);
            this.pnlControlHolder.Name = "pnlControlHolder";
            this.pnlControlHolder.Size = new System.Drawing.Size(530, 300);
            this.pnlControlHolder.TabIndex = 0;
            // 
            // m_CntrlSummary
            // 
            this.m_CntrlSummary.Location = new System.Drawing.Point(0, 0);
            this.m_CntrlSummary.Name = "m_CntrlSummary";
            this.m_CntrlSummary.Size = new System.Drawing.Size(530, 300);
            this.m_CntrlSummary.TabIndex = 4;
            this.m_CntrlSummary.Visible = false;
            // 
            // m_CntrlMainFrm
            // 
            this.m_CntrlMainFrm.Location = new System.Drawing.Point(0, 0);
            this.m_CntrlMainFrm.Name = "m_CntrlMainFrm";
            this.m_CntrlMainFrm.Size = new System.Drawing.Size(530, 300);
            this.m_CntrlMainFrm.TabIndex = 1;
            this.m_CntrlMainFrm.Visible = false;
            // 
            // m_CntrlEditIPList
            // 
            this.m_CntrlEditIPList.Location = new System.Drawing.Point(0, 0);
            this.m_CntrlEditIPList.Name = "m_CntrlEditIPList";
            this.m_CntrlEditIPList.Size = new System.Drawing.Size(530, 300);
            this.m_CntrlEditIPList.TabIndex = 2;
            this.m_CntrlEditIPList.Visible = false;
            // 
            // m_CntrlEditExistIPList
            // 
            this.m_CntrlEditExistIPList.InputFile = "";
            this.m_CntrlEditExistIPList.Location = new System.Drawing.Point(0, 0);
            this.m_CntrlEditExistIPList.Name = "m_CntrlEditExistIPList";
            this.m_CntrlEditExistIPList.Size = new System.Drawing.Size(530, 300);
            this.m_CntrlEditExistIPList.TabIndex = 2;
            this.m_CntrlEditExistIPList.Visible = false;
            // 
            // m_CntrlDiscovery
            // 
            this.m_CntrlDiscovery.Location = new System.Drawing.Point(0, 0);
            this.m_CntrlDiscovery.Margin = new System.Windows.Forms.Padding(0);
            this.m_CntrlDiscovery.Name = "m_CntrlDiscovery";
            this.m_CntrlDiscovery.Size = new System.Drawing.Size(530, 300);
            this.m_CntrlDiscovery.TabIndex = 5;
            this.m_CntrlDiscovery.Visible = false;
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(369, 383);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(72, 23);
            this.btnFinish.TabIndex = 40;
            this.btnFinish.Text = "Discover";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.ErrorImage")));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(530, 63);
            this.pictureBox1.TabIndex = 35;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.WaitOnLoad = true;
            // 
            // linkAbout
            // 
            this.linkAbout.AutoSize = true;
            this.linkAbout.Location = new System.Drawing.Point(12, 388);
            this.linkAbout.Name = "linkAbout";
            this.linkAbout.Size = new System.Drawing.Size(35, 13);
            this.linkAbout.TabIndex = 42;
            this.linkAbout.TabStop = true;
            this.linkAbout.Text = "About";
            this.linkAbout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAbout_LinkClicked);
            // 
            // linkHelp
            // 
            this.linkHelp.AutoSize = true;
            this.linkHelp.Location = new System.Drawing.Point(51, 388);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(29, 13);
            this.linkHelp.TabIndex = 43;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Help";
            this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // AutoDiscovery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 416);
            this.Controls.Add(this.linkHelp);
            this.Controls.Add(this.linkAbout);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.pnlControlHolder);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AutoDiscovery";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TelvoLio";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.pnlControlHolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
