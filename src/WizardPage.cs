/*
 * The base of every wizard page. The wizard shows one page at a time in its panel, and asks the
 * current page's doNext whether it may move on. Every page fills that panel, so a page stays
 * whole when the form scales the panel with its font.
 */
using System.Windows.Forms;

namespace AutoDiscoveryWizard
{
    public class WizardPage : UserControl
    {
        /// <summary>
        /// The designer code's Size is the panel's unscaled size; filling the panel replaces it.
        /// </summary>
        public WizardPage()
        {
            this.Dock = DockStyle.Fill;
        }

        public void ShowPage()
        {
            this.Visible = true;
        }

        public void HidePage()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Returns whether the wizard may leave this page for the next one; a page that checks or
        /// keeps its input overrides it.
        /// </summary>
        public virtual bool doNext()
        {
            return true;
        }
    }
}
