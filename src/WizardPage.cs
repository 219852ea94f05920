/*
 * The base of every wizard page. The wizard shows one page at a time in its panel, and asks the
 * current page's doNext whether it may move on.
 */
using System.Windows.Forms;

namespace AutoDiscoveryWizard
{
    public class WizardPage : UserControl
    {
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
