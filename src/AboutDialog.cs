/*
 * The About box that the wizard's About link opens: the product name and version, and OK to
 * close it.
 */
using System.Windows.Forms;

namespace AutoDiscoveryWizard
{
    public class AboutDialog : Form
    {
        private Label lblProduct;
        private Button btnOK;

        public AboutDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Name and version come from the running application; OK closes with DialogResult.OK and
        /// also answers the Enter key.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblProduct.Location = new System.Drawing.Point(12, 15);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(260, 40);
            this.lblProduct.Text = Application.ProductName + "\nVersion " + Application.ProductVersion;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(105, 65);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 23);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(284, 100);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About " + Application.ProductName;
            this.ResumeLayout(false);
        }
    }
}
