/*
 * Builds a list of single addresses and From–To ranges of the family picked by the IPv4/IPv6
 * radios, and hands that list to the shared DiscoveryData singleton when the wizard moves on. Text
 * boxes are checked on Leave through IPUtils and flagged with the ErrorProvider. Add_Click then
 * checks everything again before it puts an IPAddress or IPAddressRange object into
 * lstAddedIPRange. Edit moves a listed entry back into the input boxes and takes it out of the
 * list; Remove only takes it out. The list box is the working copy: LoadFromConfig fills it from
 * DiscoveryData, and doNext copies it back only when it holds at least one entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

using MDAutoDiscovery;
using AutoDiscovery;
using System;

namespace AutoDiscoveryWizard
{
    /// <summary>
    /// Wizard step whose list box holds a mix of IPAddress and IPAddressRange objects; every method
    /// that reads the list tests the runtime type of each item instead of assuming one kind.
    /// </summary>
    public class EditIPListPage : WizardPage
    {
        /// <summary>
        /// Container that owns m_ErrorProvider, which is created with it, so disposing this
        /// container in Dispose also releases the error provider.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_Remove;
        private System.Windows.Forms.Button m_Edit;
        private System.Windows.Forms.Button Add;
        private System.Windows.Forms.RadioButton rdoIPAddress;
        private System.Windows.Forms.RadioButton rdoIPRange;
        private System.Windows.Forms.ListBox lstAddedIPRange;
        private System.Windows.Forms.GroupBox grpNetwork;
        private System.Windows.Forms.RadioButton rdoIPV4;
        private System.Windows.Forms.RadioButton rdoIPV6;
        private System.Windows.Forms.GroupBox grpIPAddressRange;
        /// <summary>
        /// Range start box; it sits at the same position as m_txtIPAddress, so DisableIPRangeCntrl
        /// must keep exactly one of the two visible.
        /// </summary>
        private System.Windows.Forms.TextBox m_txtIPAddressFrm;
        private System.Windows.Forms.TextBox m_txtIPAddressTo;
        private System.Windows.Forms.TextBox m_txtIPAddress;
        /// <summary>
        /// Shows the per-box error icons set by the Leave handlers; clearIpAdrress resets all three
        /// boxes at once.
        /// </summary>
        private System.Windows.Forms.ErrorProvider m_ErrorProvider;
        private IPUtils m_IPUtils;

        /// <summary>
        /// InitializeComponent must run first, because every handler and helper below reads the
        /// controls it creates.
        /// </summary>
        public EditIPListPage()
        {
            this.InitializeComponent();
            m_IPUtils = new IPUtils();
        }

        /// <summary>
        /// Copies the list box into the shared DiscoveryData list, keeping the display order and
        /// the mix of IPAddress and IPAddressRange objects.
        /// </summary>
        private void AddIPRangeFromListBox()
        {
            System.Collections.IEnumerator enumerator = this.lstAddedIPRange.Items.GetEnumerator();
            System.Collections.ArrayList IPAddressesAndRanges = DiscoveryData.GetInstance().IPAddressnRanges;
            try
            {
                // Clearing first makes the shared list mirror the list box exactly, so entries
                // removed on this page do not linger from an earlier pass.
                IPAddressesAndRanges.Clear();
                while (enumerator.MoveNext())
                {
                    IPAddressesAndRanges.Add(enumerator.Current);
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.CRITICAL, "AddIPRangeFromListBox() " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the startup state: range mode with From/To visible, and IPv4 as the family.
        /// </summary>
        private void EditIPListPage_Load(object sender, System.EventArgs e)
        {
            DisableIPRangeCntrl(false);
            rdoIPRange.Checked = true;
            // Checking IPv4 raises rdoIPV4_CheckedChanged when the value actually changes, which
            // clears all boxes and error icons before the user types.
            rdoIPV4.Checked = true;
        }
        /// <summary>
        /// Despite the name, this only switches visibility. True shows the single-address box and
        /// hides From, To and the "To" label; false does the reverse.
        /// </summary>
        private void DisableIPRangeCntrl(bool flag)
        {
            if (flag)
            {
                m_txtIPAddress.Visible = true;
                m_txtIPAddressFrm.Visible = false;
                m_txtIPAddressTo.Visible = false;
                lblTo.Visible = false;
            }
            else
            {
                m_txtIPAddress.Visible = false;
                m_txtIPAddressFrm.Visible = true;
                m_txtIPAddressTo.Visible = true;
                lblTo.Visible = true;
            }
        }

        /// <summary>
        /// Runs both when this radio becomes checked and when it becomes unchecked.
        /// enableAddbuttonOnRange tests rdoIPRange.Checked itself, so on uncheck it leaves the Add
        /// button alone.
        /// </summary>
        private void rdoIPRange_CheckedChanged(object sender, System.EventArgs e)
        {
            DisableIPRangeCntrl(false);
            this.enableAddbuttonOnRange();
        }

        /// <summary>
        /// Same pattern as the range handler: runs on check and uncheck, and
        /// enableAddbuttonOnSingleIp acts only while rdoIPAddress is checked.
        /// </summary>
        private void rdoIPAddress_CheckedChanged(object sender, System.EventArgs e)
        {
            DisableIPRangeCntrl(true);
            this.enableAddbuttonOnSingleIp();
        }

        /// <summary>
        /// Gives immediate feedback when focus leaves the single-address box. It sets or clears the
        /// error icon only and never blocks focus or changes the list.
        /// </summary>
        private void m_txtIPAddress_Leave(object sender, System.EventArgs e)
        {
            string strIPAddress = string.Empty;
            try
            {
                strIPAddress = this.m_txtIPAddress.Text.Replace(" ", "");
                if (strIPAddress.Trim() != string.Empty)
                {
                    // Clears any earlier error first, so a corrected entry loses its icon before
                    // the new checks run.
                    m_ErrorProvider.SetError(m_txtIPAddress, "");
                    System.Net.IPAddress objIP;
                    if (!IPUtils.isIPAddressValid(strIPAddress, out objIP))
                    {
                        m_ErrorProvider.SetError(m_txtIPAddress, "Invalid IPAddress");
                        return;
                    }
                    // Family rule: in IPv4 mode the parsed address must be InterNetwork; in IPv6
                    // mode it must be InterNetworkV6. A valid address of the other family still
                    // gets an error.
                    if (rdoIPV4.Checked)
                    {
                        if (objIP.AddressFamily == AddressFamily.InterNetwork)
                        {

                            m_ErrorProvider.SetError(m_txtIPAddress, "");
                        }
                        else
                        {
                            m_ErrorProvider.SetError(m_txtIPAddress, "Invalid IPv4 IPAddress");
                            return;
                        }
                    }
                    else if (objIP.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        m_ErrorProvider.SetError(m_txtIPAddress, "");
                    }
                    else
                    {
                        m_ErrorProvider.SetError(m_txtIPAddress, "Invalid IPv6 IPAddress");
                        return;
                    }
                }
                else
                {
                    // A blank box is not an error here; Add stays disabled for a blank box through
                    // the TextChanged helpers.
                    m_ErrorProvider.SetError(m_txtIPAddress, "");
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "Error occured in EditIPListPage.cs file ,m_txtIPAddress_Leave() method :" + ex.Message);
            }
        }

        /// <summary>
        /// Checks the current input and adds one entry to the list. Every failure shows a message
        /// and returns early, leaving the boxes filled so the user can correct them; only success
        /// or a silently skipped duplicate reaches the clearing step at the end.
        /// </summary>
        private void Add_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (rdoIPRange.Checked)
                {
                    string ipFrom = string.Empty;
                    string ipTo = string.Empty;

                    // Both ends pass through IPUtils.GetMaskedIPAddress before parsing, and all
                    // later checks work on that result rather than on the raw box text.
                    ipFrom = IPUtils.GetMaskedIPAddress(m_txtIPAddressFrm.Text);
                    ipTo = IPUtils.GetMaskedIPAddress(m_txtIPAddressTo.Text);

                    IPAddress ipFromAddr;
                    IPAddress ipToAddr;

                    // Checks run in a fixed order: From parses, From IPv6 notation, To parses, To
                    // IPv6 notation, family of both ends, then the range itself. The first failure
                    // decides the message and which box gets focus.
                    bool bValidIPAddress = IPUtils.isIPAddressValid(ipFrom, out ipFromAddr);
                    if (!bValidIPAddress)
                    {
                        MessageBox.Show("Invalid (From) IP Address ", DiscoveryUtils.MESSAGE_TITLE);
                        m_txtIPAddressFrm.Focus();
                        return;
                    }

                    // The isMEFAddress test applies only to IPv6 range ends; the single-address
                    // branch below does not run it.
                    if (rdoIPV6.Checked && (!IPUtils.isMEFAddress(ipFrom)))
                    {
                        MessageBox.Show("Invalid (From) IP Address. Enter Extended IPv6 address", DiscoveryUtils.MESSAGE_TITLE);
                        m_txtIPAddressFrm.Focus();
                        return;
                    }

                    bValidIPAddress = IPUtils.isIPAddressValid(ipTo, out ipToAddr);
                    if (!bValidIPAddress)
                    {
                        MessageBox.Show("Invalid (To) IP Address ", DiscoveryUtils.MESSAGE_TITLE);
                        m_txtIPAddressTo.Focus();
                        return;
                    }
                    if (rdoIPV6.Checked && (!IPUtils.isMEFAddress(ipTo)))
                    {
                        MessageBox.Show("Invalid (To) IP Address. Enter Extended IPv6 address", DiscoveryUtils.MESSAGE_TITLE);
                        m_txtIPAddressTo.Focus();
                        return;
                    }

                    if (rdoIPV4.Checked)
                    {
                        if (ipFromAddr.AddressFamily != AddressFamily.InterNetwork)
                        {
                            MessageBox.Show("Invalid (From) IP Address.Enter IPv4 address", DiscoveryUtils.MESSAGE_TITLE);
                            m_txtIPAddressFrm.Focus();
                            return;
                        }
                        else if (ipToAddr.AddressFamily != AddressFamily.InterNetwork)
                        {
                            MessageBox.Show("Invalid (To) IP Address.Enter IPv4 address", DiscoveryUtils.MESSAGE_TITLE);
                            m_txtIPAddressTo.Focus();
                            return;
                        }
                    }
                    if (rdoIPV6.Checked)
                    {
                        if (ipFromAddr.AddressFamily != AddressFamily.InterNetworkV6)
                        {
                            MessageBox.Show("Invalid (From) IP Address.Enter IPv6 address", DiscoveryUtils.MESSAGE_TITLE);
                            m_txtIPAddressFrm.Focus();
                            return;
                        }
                        else if (ipToAddr.AddressFamily != AddressFamily.InterNetworkV6)
                        {
                            MessageBox.Show("Invalid (To) IP Address.Enter IPv6 address", DiscoveryUtils.MESSAGE_TITLE);
                            m_txtIPAddressTo.Focus();
                            return;
                        }
                    }

                    // isIPAddressRangeValid decides whether the two ends form an acceptable range;
                    // when it fails, nothing is added and the boxes keep their text.
                    IPAddressRange ipRange = new IPAddressRange(ipFromAddr, ipToAddr);
                    if (IPUtils.isIPAddressRangeValid(ipFromAddr, ipToAddr))
                    {
                        // An entry already in the list is skipped without a message, and the boxes
                        // are still cleared afterwards.
                        if (!lstAddedIPRange.Items.Contains(ipRange))
                        {
                            lstAddedIPRange.Items.Add(ipRange);
                            // Selecting the new item raises SelectedIndexChanged, which enables
                            // Edit and Remove, so focus can then move to the Edit button.
                            lstAddedIPRange.SelectedItem = ipRange;
                            m_Edit.Focus();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid IP Address range", DiscoveryUtils.MESSAGE_TITLE);
                        return;
                    }
                }
                else if (rdoIPAddress.Checked)
                {
                    string ipAdd = string.Empty;

                    ipAdd = IPUtils.GetMaskedIPAddress(m_txtIPAddress.Text);

                    IPAddress ipAddress;
                    // IPAddress overrides Equals to compare address values, so the Contains check
                    // below skips re-adding the same address even when it is a different object.
                    if (IPUtils.isIPAddressValid(ipAdd, out ipAddress))
                    {
                        // In IPv4 mode the address must be InterNetwork; otherwise it must be
                        // InterNetworkV6. Either mismatch refocuses the single-address box.
                        if (rdoIPV4.Checked)
                        {
                            if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
                            {
                                MessageBox.Show("Invalid IP Address.Enter IPv4 address", DiscoveryUtils.MESSAGE_TITLE);
                                m_txtIPAddress.Focus();
                                return;
                            }
                        }
                        else if (ipAddress.AddressFamily != AddressFamily.InterNetworkV6)
                        {
                            MessageBox.Show("Invalid IP Address.Enter IPv6 address", DiscoveryUtils.MESSAGE_TITLE);
                            m_txtIPAddress.Focus();
                            return;
                        }
                        if (!lstAddedIPRange.Items.Contains(ipAddress))
                        {
                            lstAddedIPRange.Items.Add(ipAddress);
                            lstAddedIPRange.SelectedItem = ipAddress;
                            m_Edit.Focus();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid IP Address", DiscoveryUtils.MESSAGE_TITLE);
                        return;
                    }
                }

                // Reached after a successful add or a skipped duplicate. Clearing the boxes raises
                // TextChanged, but Add is disabled explicitly as well, whichever mode is active.
                clearIpAdrress();
                Add.Enabled = false;
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "EditIPListPage::Add_Click() " + ex.Message);
            }
        }

        /// <summary>
        /// Empties all three input boxes and removes their error icons; used after a successful add
        /// and whenever the IPv4/IPv6 choice changes.
        /// </summary>
        private void clearIpAdrress()
        {
            m_txtIPAddressFrm.Text = string.Empty;
            m_txtIPAddressTo.Text = string.Empty;
            m_txtIPAddress.Text = string.Empty;
            m_ErrorProvider.SetError(m_txtIPAddressFrm, "");
            m_ErrorProvider.SetError(m_txtIPAddressTo, "");
            m_ErrorProvider.SetError(m_txtIPAddress, "");
        }

        /// <summary>
        /// Same checks as the single-address Leave handler, applied to the range end box. It uses
        /// the generic "Invalid IPAddress" text for every failure instead of family-specific
        /// wording.
        /// </summary>
        private void m_txtIPAddressTo_Leave(object sender, System.EventArgs e)
        {
            string strIPAddress = string.Empty;
            try
            {
                // Spaces are removed before parsing, as in the other Leave handlers.
                strIPAddress = this.m_txtIPAddressTo.Text.Replace(" ", "");
                if (strIPAddress.Trim() != string.Empty)
                {
                    m_ErrorProvider.SetError(m_txtIPAddressTo, "");
                    System.Net.IPAddress objIP;
                    if (!IPUtils.isIPAddressValid(strIPAddress, out objIP))
                    {
                        m_ErrorProvider.SetError(m_txtIPAddressTo, "Invalid IPAddress");
                        return;
                    }
                    if (rdoIPV4.Checked)
                    {
                        if (objIP.AddressFamily == AddressFamily.InterNetwork)
                        {

                            m_ErrorProvider.SetError(m_txtIPAddressTo, "");
                        }
                        else
                        {
                            m_ErrorProvider.SetError(m_txtIPAddressTo, "Invalid IPAddress");
                            return;
                        }
                    }
                    else if (objIP.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        m_ErrorProvider.SetError(m_txtIPAddressTo, "");
                    }
                    else
                    {
                        m_ErrorProvider.SetError(m_txtIPAddressTo, "Invalid IPAddress");
                        return;
                    }
                }
                else
                {
                    m_ErrorProvider.SetError(m_txtIPAddressTo, "");
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "Error occured in EditIPListPage.cs file ,m_txtIPAddressTo_Leave() method :" + ex.Message);
            }
        }

        private void PopulateToAddress()
        {
            // Acts only when From has text and To is completely empty, so a To value the user
            // already typed is never overwritten.
            if (m_txtIPAddressFrm.Text != string.Empty && m_txtIPAddressTo.Text.Equals(string.Empty))
            {
                if (rdoIPV4.Checked)
                {
                    // LastIndexOf finds the final dot, and Substring keeps the text before it; the
                    // dot is then appended back.
                    m_txtIPAddressTo.Text = (m_txtIPAddressFrm.Text).Substring(0, m_txtIPAddressFrm.Text.LastIndexOf('.')) + ".";
                }
                else
                {
                    m_txtIPAddressTo.Text = (m_txtIPAddressFrm.Text).Substring(0, m_txtIPAddressFrm.Text.LastIndexOf(':')) + ":";
                }
            }
        }

        /// <summary>
        /// Checks the From box when focus leaves it. Only when the address fits the selected family
        /// does it call PopulateToAddress, so an invalid From never seeds the To box.
        /// </summary>
        private void m_txtIPAddressFrm_Leave(object sender, System.EventArgs e)
        {
            string strIPAddress = string.Empty;
            try
            {
                strIPAddress = this.m_txtIPAddressFrm.Text.Replace(" ", "");
                if (strIPAddress.Trim() != string.Empty)
                {
                    m_ErrorProvider.SetError(m_txtIPAddressFrm, "");
                    System.Net.IPAddress objIP;
                    if (!IPUtils.isIPAddressValid(strIPAddress, out objIP))
                    {
                        m_ErrorProvider.SetError(m_txtIPAddressFrm, "Invalid IPAddress");
                        return;
                    }
                    // The family must match before To is filled, which keeps the separator used in
                    // PopulateToAddress, dot or colon, in line with the parsed address.
                    if (rdoIPV4.Checked)
                    {
                        if (objIP.AddressFamily == AddressFamily.InterNetwork)
                        {
                            m_ErrorProvider.SetError(m_txtIPAddressFrm, "");
                            PopulateToAddress();
                        }
                        else
                        {
                            m_ErrorProvider.SetError(m_txtIPAddressFrm, "Invalid IPv4 IPAddress");
                            return;
                        }
                    }
                    else if (objIP.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        m_ErrorProvider.SetError(m_txtIPAddressFrm, "");
                        PopulateToAddress();
                    }
                    else
                    {
                        m_ErrorProvider.SetError(m_txtIPAddressFrm, "Invalid IPv6 IPAddress");
                        return;
                    }
                }
                else
                {
                    m_ErrorProvider.SetError(m_txtIPAddressFrm, "");
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "Error occured in EditIPListPage.cs file ,m_txtIPAddressFrm_Leave() method :" + ex.Message);
            }
        }

        /// <summary>
        /// Appends every entry from the shared DiscoveryData list to the list box without clearing
        /// it first, so the result adds to whatever the box already holds.
        /// </summary>
        public void LoadFromConfig()
        {
            try
            {
                System.Collections.ArrayList IPAddressAndRanges = DiscoveryData.GetInstance().IPAddressnRanges;
                System.Collections.IEnumerator enumerator = IPAddressAndRanges.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    lstAddedIPRange.Items.Add(enumerator.Current);
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "EditIPListPage::LoadFromConfig() " + ex.Message);
            }
        }

        /// <summary>
        /// Moves the selected entry into the input boxes and takes it out of the list; it returns
        /// to the list only if Add is pressed again.
        /// </summary>
        private void m_Edit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lstAddedIPRange.Items.Count > 0)
                {
                    if (lstAddedIPRange.SelectedIndex != -1)
                    {
                        object selectedObject = lstAddedIPRange.SelectedItem;
                        // The object's runtime type decides which input mode is restored:
                        // IPAddressRange goes to From/To, IPAddress to the single box.
                        if (selectedObject is IPAddressRange)
                        {
                            IPAddress ipFrom = ((IPAddressRange)selectedObject).IPAddressFrom;
                            IPAddress ipTo = ((IPAddressRange)selectedObject).IPAddressTo;
                            if (ipFrom.AddressFamily == AddressFamily.InterNetworkV6)
                            {
                                // The family radio is set before any text is written, because a
                                // change of family raises clearIpAdrress, which would otherwise
                                // wipe the text just filled in.
                                rdoIPV6.Checked = true;                                
                                // IPv6 ends are shown through IPUtils.getMEFAddress, while IPv4
                                // ends below use plain ToString.
                                m_txtIPAddressFrm.Text = IPUtils.getMEFAddress(ipFrom.ToString());
                                m_txtIPAddressTo.Text = IPUtils.getMEFAddress(ipTo.ToString());
                            }
                            else
                            {
                                rdoIPV4.Checked = true;
                                m_txtIPAddressFrm.Text = ipFrom.ToString();
                                m_txtIPAddressTo.Text = ipTo.ToString();
                            }                           
                            DisableIPRangeCntrl(false);
                            // Switching to range mode after the text is in place is safe:
                            // rdoIPRange_CheckedChanged only changes visibility and the Add
                            // button, and does not clear boxes.
                            rdoIPRange.Checked = true;                            
                            m_txtIPAddressFrm.SelectAll();
                            m_txtIPAddressFrm.Focus();
                        }
                        else if (selectedObject is IPAddress)
                        {
                            IPAddress ip = (IPAddress)selectedObject;
                            if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                            {
                                rdoIPV6.Checked = true;
                                m_txtIPAddress.Text = IPUtils.getMEFAddress(ip.ToString());
                            }
                            else
                            {
                                rdoIPV4.Checked = true;
                                m_txtIPAddress.Text = ip.ToString();
                            }                          
                            DisableIPRangeCntrl(true);
                            // As with ranges, the mode radio comes after the text; its handler
                            // shows the single box and enables Add because the box is now filled.
                            rdoIPAddress.Checked = true;                            
                            m_txtIPAddress.SelectAll();
                            m_txtIPAddress.Focus();
                        }
                        // SelectedIndex still points at the edited item here, since nothing above
                        // changes the list contents.
                        lstAddedIPRange.Items.RemoveAt(lstAddedIPRange.SelectedIndex);
                    }
                    else
                    {
                        // Reached only when the list has items but none is selected; with an empty
                        // list, Edit does nothing and shows no message.
                        MessageBox.Show("Please select the IP Address / IP Address range for editing", DiscoveryUtils.MESSAGE_TITLE);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.getInstance().logMessage(Logger.WARNING, "EditIPListPage::m_Edit_Click() " + ex.Message);
            }
        }

        /// <summary>
        /// Removes only the selected entry; with no selection or an empty list, nothing happens.
        /// </summary>
        private void m_Remove_Click(object sender, System.EventArgs e)
        {
            if (lstAddedIPRange.Items.Count > 0)
            {
                if (lstAddedIPRange.SelectedIndex != -1)
                {
                    lstAddedIPRange.Items.RemoveAt(lstAddedIPRange.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Changing the family discards all input and error icons, because text typed for one
        /// family would fail the other family's checks.
        /// </summary>
        private void rdoIPV4_CheckedChanged(object sender, System.EventArgs e)
        {
            clearIpAdrress();
        }

        private void rdoIPV6_CheckedChanged(object sender, System.EventArgs e)
        {
            clearIpAdrress();
        }

        /// <summary>
        /// Wizard hook for the move to the next step: an empty list blocks the move with a message,
        /// and a filled list is copied into DiscoveryData before true is returned.
        /// </summary>
        public override bool doNext()
        {
            bool status = true;
            if (lstAddedIPRange.Items.Count == 0)
            {
                status = false;
                MessageBox.Show("Please add IP Address / IP Address range to discover", DiscoveryUtils.MESSAGE_TITLE);
            }
            else
            {
                this.AddIPRangeFromListBox();
            }
            return status;
        }

        /// <summary>
        /// Edit and Remove are usable only while an entry is selected; selection changes from
        /// Add_Click and from the user both pass through here.
        /// </summary>
        private void lstAddedIPRange_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstAddedIPRange.SelectedItem != null)
            {
                m_Remove.Enabled = true;
                m_Edit.Enabled = true;
            }
            else
            {
                m_Remove.Enabled = false;
                m_Edit.Enabled = false;
            }
        }

        private void m_txtIPAddress_TextChanged(object sender, System.EventArgs e)
        {
            this.enableAddbuttonOnSingleIp();
        }

        private void m_txtIPAddressTo_TextChanged(object sender, System.EventArgs e)
        {
            this.enableAddbuttonOnRange();
        }

        private void m_txtIPAddressFrm_TextChanged(object sender, System.EventArgs e)
        {
            this.enableAddbuttonOnRange();
        }

        /// <summary>
        /// Enables Add only in range mode and only when both From and To contain text; content is
        /// not checked until Add_Click runs.
        /// </summary>
        private void enableAddbuttonOnRange()
        {
            if (rdoIPRange.Checked)
            {
                if (!string.IsNullOrEmpty(m_txtIPAddressTo.Text) && !string.IsNullOrEmpty(m_txtIPAddressFrm.Text))
                {
                    Add.Enabled = true;
                }
                else if (string.IsNullOrEmpty(m_txtIPAddressTo.Text) || string.IsNullOrEmpty(m_txtIPAddressFrm.Text))
                {
                    Add.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Enables Add only in single-address mode when the box has any text; in range mode it does
        /// nothing.
        /// </summary>
        private void enableAddbuttonOnSingleIp()
        {
            if (rdoIPAddress.Checked)
            {
                if (!string.IsNullOrEmpty(m_txtIPAddress.Text))
                {
                    Add.Enabled = true;
                }
                else if(string.IsNullOrEmpty(m_txtIPAddress.Text))
                {
                    Add.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Enter adds the typed address without a mouse click. The Leave handler runs first to
        /// refresh the error icon, then Add_Click runs whether or not the Add button is enabled, so
        /// Add_Click's own checks are what reject bad input.
        /// </summary>
        private void m_txtIPAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (rdoIPAddress.Checked && (e.KeyCode == Keys.Return))
            {
                string strIPAddress = string.Empty;
                strIPAddress = this.m_txtIPAddress.Text.Replace(" ", "");
                // Input made only of spaces is ignored, matching the blank case in the Leave
                // handlers.
                if (strIPAddress.Trim() != string.Empty)
                {
                    m_txtIPAddress_Leave(sender, null);
                    Add_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Enter in the From box triggers an add in range mode. It refreshes the error icon and
        /// fills To through m_txtIPAddressFrm_Leave and then calls Add_Click, which rejects a
        /// missing or invalid To value with a message.
        /// </summary>
        private void m_txtIPAddressFrm_KeyDown(object sender, KeyEventArgs e)
        {
            if (rdoIPRange.Checked && (e.KeyCode == Keys.Return))
            {
                string strIPAddress = string.Empty;
                strIPAddress = this.m_txtIPAddressFrm.Text.Replace(" ", "");
                if (strIPAddress.Trim() != string.Empty)
                {
                    m_txtIPAddressFrm_Leave(sender, null);
                    Add_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Enter in the To box refreshes its error icon and then runs the full range add through
        /// Add_Click.
        /// </summary>
        private void m_txtIPAddressTo_KeyDown(object sender, KeyEventArgs e)
        {
            if (rdoIPRange.Checked && (e.KeyCode == Keys.Return))
            {
                string strIPAddress = string.Empty;
                strIPAddress = this.m_txtIPAddressTo.Text.Replace(" ", "");
                if (strIPAddress.Trim() != string.Empty)
                {
                    m_txtIPAddressTo_Leave(sender, null);
                    Add_Click(null, null);
                }
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.groupBox2 = new global::System.Windows.Forms.GroupBox();
            this.label2 = new global::System.Windows.Forms.Label();
            this.lblTo = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.m_Remove = new global::System.Windows.Forms.Button();
            this.m_Edit = new global::System.Windows.Forms.Button();
            this.Add = new global::System.Windows.Forms.Button();
            this.rdoIPAddress = new global::System.Windows.Forms.RadioButton();
            this.rdoIPRange = new global::System.Windows.Forms.RadioButton();
            this.lstAddedIPRange = new global::System.Windows.Forms.ListBox();
            this.grpNetwork = new global::System.Windows.Forms.GroupBox();
            this.rdoIPV4 = new global::System.Windows.Forms.RadioButton();
            this.rdoIPV6 = new global::System.Windows.Forms.RadioButton();
            this.grpIPAddressRange = new global::System.Windows.Forms.GroupBox();
            this.m_txtIPAddress = new global::System.Windows.Forms.TextBox();
            this.m_txtIPAddressFrm = new global::System.Windows.Forms.TextBox();
            this.m_txtIPAddressTo = new global::System.Windows.Forms.TextBox();
            this.m_ErrorProvider = new global::System.Windows.Forms.ErrorProvider(this.components);
            this.grpNetwork.SuspendLayout();
            this.grpIPAddressRange.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            base.SuspendLayout();
            this.groupBox2.Location = new global::System.Drawing.Point(0, 77);
            this.groupBox2.Margin = new global::System.Windows.Forms.Padding(1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new global::System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new global::System.Drawing.Size(531, 4);
            this.groupBox2.TabIndex = 53;
            this.groupBox2.TabStop = false;
            this.label2.AutoSize = true;
            this.label2.Location = new global::System.Drawing.Point(13, 17);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(413, 13);
            this.label2.TabIndex = 51;
            this.label2.Text = "Select the IP Address type and enter the IP Address or IP Address range for Discovery";
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new global::System.Drawing.Point(9, 77);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new global::System.Drawing.Size(20, 13);
            this.lblTo.TabIndex = 49;
            this.lblTo.Text = "To";
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(278, 85);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(140, 13);
            this.label1.TabIndex = 43;
            this.label1.Text = "Added IP Address / Ranges";
            this.m_Remove.Enabled = false;
            this.m_Remove.Location = new global::System.Drawing.Point(440, 275);
            this.m_Remove.Name = "m_Remove";
            this.m_Remove.Size = new global::System.Drawing.Size(75, 23);
            this.m_Remove.TabIndex = 10;
            this.m_Remove.Text = "&Remove";
            this.m_Remove.UseVisualStyleBackColor = true;
            this.m_Remove.Click += new global::System.EventHandler(this.m_Remove_Click);
            this.m_Edit.Enabled = false;
            this.m_Edit.Location = new global::System.Drawing.Point(235, 224);
            this.m_Edit.Name = "m_Edit";
            this.m_Edit.Size = new global::System.Drawing.Size(35, 23);
            this.m_Edit.TabIndex = 8;
            this.m_Edit.Text = "<";
            this.m_Edit.UseVisualStyleBackColor = true;
            this.m_Edit.Click += new global::System.EventHandler(this.m_Edit_Click);
            this.Add.Enabled = false;
            this.Add.Location = new global::System.Drawing.Point(235, 195);
            this.Add.Name = "Add";
            this.Add.Size = new global::System.Drawing.Size(35, 23);
            this.Add.TabIndex = 6;
            this.Add.Text = ">";
            this.Add.UseVisualStyleBackColor = true;
            this.Add.Click += new global::System.EventHandler(this.Add_Click);
            this.rdoIPAddress.AutoSize = true;
            this.rdoIPAddress.Location = new global::System.Drawing.Point(105, 23);
            this.rdoIPAddress.Name = "rdoIPAddress";
            this.rdoIPAddress.Size = new global::System.Drawing.Size(76, 17);
            this.rdoIPAddress.TabIndex = 3;
            this.rdoIPAddress.TabStop = true;
            this.rdoIPAddress.Text = "IP Address";
            this.rdoIPAddress.UseVisualStyleBackColor = true;
            this.rdoIPAddress.CheckedChanged += new global::System.EventHandler(this.rdoIPAddress_CheckedChanged);
            this.rdoIPRange.AutoSize = true;
            this.rdoIPRange.Location = new global::System.Drawing.Point(12, 23);
            this.rdoIPRange.Name = "rdoIPRange";
            this.rdoIPRange.Size = new global::System.Drawing.Size(70, 17);
            this.rdoIPRange.TabIndex = 2;
            this.rdoIPRange.TabStop = true;
            this.rdoIPRange.Text = "IP Range";
            this.rdoIPRange.UseVisualStyleBackColor = true;
            this.rdoIPRange.CheckedChanged += new global::System.EventHandler(this.rdoIPRange_CheckedChanged);
            this.lstAddedIPRange.FormattingEnabled = true;
            this.lstAddedIPRange.HorizontalScrollbar = true;
            this.lstAddedIPRange.Location = new global::System.Drawing.Point(279, 99);
            this.lstAddedIPRange.Name = "lstAddedIPRange";
            this.lstAddedIPRange.ScrollAlwaysVisible = true;
            this.lstAddedIPRange.Size = new global::System.Drawing.Size(235, 173);
            this.lstAddedIPRange.TabIndex = 9;
            this.lstAddedIPRange.SelectedIndexChanged += new global::System.EventHandler(this.lstAddedIPRange_SelectedIndexChanged);
            this.grpNetwork.Controls.Add(this.rdoIPV4);
            this.grpNetwork.Controls.Add(this.rdoIPV6);
            this.grpNetwork.Location = new global::System.Drawing.Point(13, 91);
            this.grpNetwork.Name = "grpNetwork";
            this.grpNetwork.Size = new global::System.Drawing.Size(214, 47);
            this.grpNetwork.TabIndex = 0;
            this.grpNetwork.TabStop = false;
            this.grpNetwork.Text = "Network";
            this.rdoIPV4.AutoSize = true;
            this.rdoIPV4.Location = new global::System.Drawing.Point(12, 19);
            this.rdoIPV4.Name = "rdoIPV4";
            this.rdoIPV4.Size = new global::System.Drawing.Size(47, 17);
            this.rdoIPV4.TabIndex = 0;
            this.rdoIPV4.TabStop = true;
            this.rdoIPV4.Text = "IPv4";
            this.rdoIPV4.UseVisualStyleBackColor = true;
            this.rdoIPV4.CheckedChanged += new global::System.EventHandler(this.rdoIPV4_CheckedChanged);
            this.rdoIPV6.AutoSize = true;
            this.rdoIPV6.Location = new global::System.Drawing.Point(105, 19);
            this.rdoIPV6.Name = "rdoIPV6";
            this.rdoIPV6.Size = new global::System.Drawing.Size(47, 17);
            this.rdoIPV6.TabIndex = 1;
            this.rdoIPV6.TabStop = true;
            this.rdoIPV6.Text = "IPv6";
            this.rdoIPV6.UseVisualStyleBackColor = true;
            this.rdoIPV6.CheckedChanged += new global::System.EventHandler(this.rdoIPV6_CheckedChanged);
            this.grpIPAddressRange.Controls.Add(this.m_txtIPAddress);
            this.grpIPAddressRange.Controls.Add(this.m_txtIPAddressFrm);
            this.grpIPAddressRange.Controls.Add(this.m_txtIPAddressTo);
            this.grpIPAddressRange.Controls.Add(this.rdoIPAddress);
            this.grpIPAddressRange.Controls.Add(this.rdoIPRange);
            this.grpIPAddressRange.Controls.Add(this.lblTo);
            this.grpIPAddressRange.Location = new global::System.Drawing.Point(13, 144);
            this.grpIPAddressRange.Name = "grpIPAddressRange";
            this.grpIPAddressRange.Size = new global::System.Drawing.Size(214, 129);
            this.grpIPAddressRange.TabIndex = 2;
            this.grpIPAddressRange.TabStop = false;
            this.grpIPAddressRange.Text = "IP Address / Range";
            this.m_txtIPAddress.Location = new global::System.Drawing.Point(12, 49);
            this.m_txtIPAddress.Name = "m_txtIPAddress";
            this.m_txtIPAddress.Size = new global::System.Drawing.Size(184, 20);
            this.m_txtIPAddress.TabIndex = 6;
            this.m_txtIPAddress.TextChanged += new global::System.EventHandler(this.m_txtIPAddress_TextChanged);
            this.m_txtIPAddress.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.m_txtIPAddress_KeyDown);
            this.m_txtIPAddress.Leave += new global::System.EventHandler(this.m_txtIPAddress_Leave);
            this.m_txtIPAddressFrm.Location = new global::System.Drawing.Point(12, 49);
            this.m_txtIPAddressFrm.Name = "m_txtIPAddressFrm";
            this.m_txtIPAddressFrm.Size = new global::System.Drawing.Size(184, 20);
            this.m_txtIPAddressFrm.TabIndex = 4;
            this.m_txtIPAddressFrm.TextChanged += new global::System.EventHandler(this.m_txtIPAddressFrm_TextChanged);
            this.m_txtIPAddressFrm.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.m_txtIPAddressFrm_KeyDown);
            this.m_txtIPAddressFrm.Leave += new global::System.EventHandler(this.m_txtIPAddressFrm_Leave);
            this.m_txtIPAddressTo.Location = new global::System.Drawing.Point(12, 93);
            this.m_txtIPAddressTo.Name = "m_txtIPAddressTo";
            this.m_txtIPAddressTo.Size = new global::System.Drawing.Size(184, 20);
            this.m_txtIPAddressTo.TabIndex = 5;
            this.m_txtIPAddressTo.TextChanged += new global::System.EventHandler(this.m_txtIPAddressTo_TextChanged);
            this.m_txtIPAddressTo.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.m_txtIPAddressTo_KeyDown);
            this.m_txtIPAddressTo.Leave += new global::System.EventHandler(this.m_txtIPAddressTo_Leave);
            this.m_ErrorProvider.ContainerControl = this;
            base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.m_Remove);
            base.Controls.Add(this.m_Edit);
            base.Controls.Add(this.Add);
            base.Controls.Add(this.lstAddedIPRange);
            base.Controls.Add(this.grpNetwork);
            base.Controls.Add(this.grpIPAddressRange);
            base.Name = "EditIPListPage";
            base.Size = new global::System.Drawing.Size(530, 300);
            base.Load += new global::System.EventHandler(this.EditIPListPage_Load);
            this.grpNetwork.ResumeLayout(false);
            this.grpNetwork.PerformLayout();
            this.grpIPAddressRange.ResumeLayout(false);
            this.grpIPAddressRange.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Disposing the components container releases the ErrorProvider created with it; the base
        /// class then disposes the page and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
