namespace AutoDiscoveryWizard
{
    partial class EditExistingIPListPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.txtIPFilePath = new System.Windows.Forms.TextBox();
            this.chkLstIPAddress = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(0, 77);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(531, 4);
            this.groupBox2.TabIndex = 36;
            this.groupBox2.TabStop = false;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(218, 270);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 28;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(13, 17);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(284, 17);
            this.textBox1.TabIndex = 33;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Click Finish to save the changes on the selected IP listing file.";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(13, 270);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(199, 20);
            this.txtIPAddress.TabIndex = 27;
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Enabled = false;
            this.btnDeleteAll.Location = new System.Drawing.Point(422, 270);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(92, 22);
            this.btnDeleteAll.TabIndex = 29;
            this.btnDeleteAll.Text = "&Delete Selected";
            this.btnDeleteAll.UseVisualStyleBackColor = true;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // txtIPFilePath
            // 
            this.txtIPFilePath.Location = new System.Drawing.Point(13, 49);
            this.txtIPFilePath.Name = "txtIPFilePath";
            this.txtIPFilePath.ReadOnly = true;
            this.txtIPFilePath.Size = new System.Drawing.Size(426, 20);
            this.txtIPFilePath.TabIndex = 29;
            this.txtIPFilePath.TabStop = false;
            // 
            // chkLstIPAddress
            // 
            this.chkLstIPAddress.CheckOnClick = true;
            this.chkLstIPAddress.FormattingEnabled = true;
            this.chkLstIPAddress.Location = new System.Drawing.Point(13, 91);
            this.chkLstIPAddress.Name = "chkLstIPAddress";
            this.chkLstIPAddress.ScrollAlwaysVisible = true;
            this.chkLstIPAddress.Size = new System.Drawing.Size(501, 169);
            this.chkLstIPAddress.Sorted = true;
            this.chkLstIPAddress.TabIndex = 26;
            this.chkLstIPAddress.SelectedIndexChanged += new System.EventHandler(this.chkLstIPAddress_SelectedIndexChanged);
            this.chkLstIPAddress.KeyUp += new System.Windows.Forms.KeyEventHandler(this.chkLstIPAddress_KeyUp);
            this.chkLstIPAddress.SelectedValueChanged += new System.EventHandler(this.chkLstIPAddress_SelectedValueChanged);
            // 
            // EditExistingIPListPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.btnDeleteAll);
            this.Controls.Add(this.txtIPFilePath);
            this.Controls.Add(this.chkLstIPAddress);
            this.Name = "EditExistingIPListPage";
            this.Size = new System.Drawing.Size(530, 300);
            this.Load += new System.EventHandler(this.EditExistingIPListPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.Button btnDeleteAll;
        private System.Windows.Forms.TextBox txtIPFilePath;
        private System.Windows.Forms.CheckedListBox chkLstIPAddress;
    }
}
