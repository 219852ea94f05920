/*
 * Loads IP addresses from a semicolon-separated file into a sorted checked list, lets the user
 * replace the selected address or remove the checked ones, and hands the final list back as an
 * IPAddress array. The caller sets InputFile and then calls LoadIPAddressList, which fills the
 * list and returns its size. The list box is the only store of addresses: the Update and Delete
 * handlers edit it directly, and getEditedIPRangeArray reads it back. Every entry the code adds is
 * an IPAddress, and the final array copy relies on that. The modified flag records whether any
 * edit went through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Net;
using AutoDiscovery;
using MDAutoDiscovery;

namespace AutoDiscoveryWizard
{
    public partial class EditExistingIPListPage : WizardPage
    {
        /// <summary>
        /// Empty means no file, and LoadIPAddressList then leaves the list empty and returns 0.
        /// </summary>
        private string m_filePath = string.Empty;
        /// <summary>
        /// Set by a successful update or delete and never cleared here, not even by reloading.
        /// </summary>
        private bool modified = false;

        public string InputFile
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }
        public EditExistingIPListPage()
        {
            InitializeComponent();
        }

        private void EditExistingIPListPage_Load(object sender, EventArgs e)
        {
            
        }
        public bool isModified()
        {
            return modified;
        }
        /// <summary>
        /// Resets the page controls, then reads every line. Each line is split on ';', so one line
        /// may hold several addresses, and empty pieces, such as the one after a trailing ';', are
        /// skipped. Any read error is logged and swallowed, so the returned count can be that of a
        /// partly read file.
        /// </summary>
        public int LoadIPAddressList()
        {
            btnUpdate.Enabled = false;
            btnDeleteAll.Enabled = false;
            txtIPFilePath.Text = m_filePath;
            StreamReader inputFile = null;
            chkLstIPAddress.Items.Clear();
            txtIPAddress.Text = string.Empty;
            try
            {
                if (m_filePath != string.Empty)
                {
                    inputFile = new StreamReader(m_filePath);
                    string strLine = string.Empty;
                    while ((strLine = inputFile.ReadLine()) != null)
                    {
                        string[] arrIPAddress = strLine.Split(';');
                        IPAddress ip;
                        foreach (string ipEntry in arrIPAddress)
                        {
                            // Each entry goes through getMEFAddress and then GetMaskedIPAddress
                            // before validation, and only entries that pass are added, as parsed
                            // IPAddress objects.
                            if (ipEntry != string.Empty && IPUtils.isIPAddressValid(IPUtils.GetMaskedIPAddress(IPUtils.getMEFAddress(ipEntry)), out ip))
                            {
                                chkLstIPAddress.Items.Add(ip);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "EditExistingIPListPage::LoadIPAddressList() " + ex.Message);
            }
            finally
            {
                // Closing is wrapped separately, so a failure here is logged rather than thrown
                // out of the finally block.
                try
                {
                    if (inputFile != null)
                        inputFile.Close();
                }
                catch (Exception ex)
                {
                    Logger.getInstance().logMessage(Logger.CRITICAL, "EditExistingIPListPage::LoadIPAddressList() " + ex.Message);
                }
            }
            return chkLstIPAddress.Items.Count;
        }

        private void chkLstIPAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (chkLstIPAddress.SelectedItem != null)
            {
                // The box shows the item's text passed through getMEFAddress, while the list keeps
                // the IPAddress object.
                txtIPAddress.Text = IPUtils.getMEFAddress(chkLstIPAddress.SelectedItem.ToString());
                btnUpdate.Enabled = true;
            }
            else
            {
                txtIPAddress.Text = string.Empty;
                btnUpdate.Enabled = false;
            }
        }

        public override bool doNext()
        {
            return true;
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                CheckedListBox.CheckedItemCollection items = chkLstIPAddress.CheckedItems;
                int totItems = items.Count;
                // Refuses when every item is checked, which keeps at least one address. With 3
                // items and 3 checked, nothing is removed; with 5 items and 2 checked, 3 remain.
                // On this path the button stays enabled, because the return skips the last line.
                if (chkLstIPAddress.Items.Count == totItems)
                {
                    MessageBox.Show("Cannot delete all IP Addresses", DiscoveryUtils.MESSAGE_TITLE);
                    return;
                }
                // The checked items are copied out first because removing from the list also
                // changes CheckedItems, which would break iteration over it.
                object[] arrItems = new object[totItems];
                items.CopyTo(arrItems, 0);

                for (int count = 0; count < totItems; count++)
                {
                    int index = chkLstIPAddress.Items.IndexOf(arrItems[count]);
                    chkLstIPAddress.Items.RemoveAt(index);
                }
                modified = true;
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "EditExistingIPListPage::btnUpdate_Click() " + ex.Message);
            }
            btnDeleteAll.Enabled = false;
        }
        public IPAddress[] getEditedIPRangeArray()
        {
            IPAddress[] editedIPRangeArray = new IPAddress[chkLstIPAddress.Items.Count];
            chkLstIPAddress.Items.CopyTo(editedIPRangeArray, 0);
            return editedIPRangeArray;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            IPAddress ip;
            string ipAddress=txtIPAddress.Text;
            try
            {
                // The typed text is checked the same way as file entries, except that it does not
                // pass through getMEFAddress.
                if (IPUtils.isIPAddressValid(IPUtils.GetMaskedIPAddress(ipAddress), out ip) == false)
                {
                    MessageBox.Show("Invalid IP Address", DiscoveryUtils.MESSAGE_TITLE);
                    return;
                }
                // Contains compares IPAddress values, so re-entering the selected address
                // unchanged counts as a duplicate and shows the message. Replacing at
                // SelectedIndex relies on Update being enabled only while an item is selected.
                if (chkLstIPAddress.Items.Contains(ip) == false)
                {
                    chkLstIPAddress.Items[chkLstIPAddress.SelectedIndex] = ip;
                    modified = true;
                }
                else
                {
                    MessageBox.Show("IP Address already exists", DiscoveryUtils.MESSAGE_TITLE);
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "EditExistingIPListPage::btnUpdate_Click() " + ex.Message);
            }
        }

        private void chkLstIPAddress_SelectedValueChanged(object sender, EventArgs e)
        {

            enableDeleteAll();
            
        }
        /// <summary>
        /// Delete Selected is enabled exactly when at least one item is checked.
        /// </summary>
        private void enableDeleteAll()
        {
            CheckedListBox.CheckedItemCollection items = chkLstIPAddress.CheckedItems;
            int totItems = items.Count;
            if (totItems > 0)
                btnDeleteAll.Enabled = true;
            else
                btnDeleteAll.Enabled = false;
        }

        /// <summary>
        /// Space toggles the check on the focused item without changing the selection, so the check
        /// count is read again when the key is released.
        /// </summary>
        private void chkLstIPAddress_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                enableDeleteAll();
            }

        }
    }
}
