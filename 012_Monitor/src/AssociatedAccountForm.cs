/*
 * Lets the user define or edit an associated account: a username, read-only or full access, a
 * notification flag and a set of computers checked in a list loaded from the server. The
 * constructor stores the connection details, builds the controls, loads the computer list through
 * ComputerQuery and, when an existing account is passed, copies its values into the controls.
 * BuildAccount reads the controls back into that same account object, or into a new one. Closing
 * is gated by m_CloseOK: Cancel always allows it, while OK allows it only when CheckControlsValues
 * passes, so an invalid OK click leaves the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using MonitorAgent.Monitor.Types;
using MonitorAgent.Framework.Utils.UI;

public sealed partial class AssociatedAccountForm : Form
{
    /// <summary>
    /// Set only after a successful load; RefreshComputerList returns early while it is true, so
    /// Reload clears it to fetch again.
    /// </summary>
    private bool m_LoadCompleted = false;

    /// <summary>
    /// Read by the FormClosing handler, which cancels every close attempt while this is false.
    /// </summary>
    private bool m_CloseOK = false;
    private string m_ServerUsername;
    private System.Security.SecureString m_Password;
    private bool m_UseDefaultProxy;
    private MonitorAgent.Framework.Utils.Net.ProxySettings m_ProxySettings;
    private bool m_UsernameIsCloudIdentifier;
    private string m_DistributionServer;
    private MonitorAgent.Monitor.Types.AssociatedAccount m_Account;

    public AssociatedAccountForm(string username, System.Security.SecureString password, bool useDefaultProxy, MonitorAgent.Framework.Utils.Net.ProxySettings proxySettings, bool usernameIsCloudIdentifier, string distributionServer)
        : this(null, username, password, useDefaultProxy, proxySettings, usernameIsCloudIdentifier, distributionServer)
    { }

    private ListViewAutoSize m_LVAutosize = new ListViewAutoSize();
    public AssociatedAccountForm(MonitorAgent.Monitor.Types.AssociatedAccount account, string username, System.Security.SecureString password, bool useDefaultProxy, MonitorAgent.Framework.Utils.Net.ProxySettings proxySettings, bool usernameIsCloudIdentifier, string distributionServer)
    {
        m_Account = account;
        m_ServerUsername = username;
        m_Password = password;
        m_UseDefaultProxy = useDefaultProxy;
        m_ProxySettings = proxySettings;
        m_UsernameIsCloudIdentifier = usernameIsCloudIdentifier;
        m_DistributionServer = distributionServer;

        InitializeComponent();

        m_LVAutosize.Add(m_List); //autosize

        // Index 0 is "Read only", so a new account defaults to read-only access; EditAccount
        // overrides this for an existing one.
        m_ComboReadOnly.SelectedIndex = 0;

        RefreshComputerList();

        // The list is filled first because EditAccount checks items by matching the computers
        // stored in their Tags.
        if (account != null)
            EditAccount();
    }

    public MonitorAgent.Monitor.Types.AssociatedAccount BuildAccount()
    {
        // Reusing the account passed to the constructor keeps its other properties; only the
        // fields below are overwritten.
        if (m_Account == null)
            m_Account = new MonitorAgent.Monitor.Types.AssociatedAccount();

        m_Account.AssociatedUsername = m_Username.Text;
        m_Account.ReadOnly = m_ComboReadOnly.SelectedIndex == 0;
        m_Account.SendNotifications = m_Notify.Checked;

        // Identifiers are rebuilt from scratch, so unchecking a computer removes it from the
        // account.
        m_Account.ComputerIdentifiers.Clear();
        
        MonitorAgent.Monitor.Types.ComputerInformation ci;
        foreach (ListViewItem item in m_List.CheckedItems)
        {
            ci = (MonitorAgent.Monitor.Types.ComputerInformation)item.Tag;
            m_Account.ComputerIdentifiers.Add(ci.Identifier);
        }

        return m_Account;
    }

    private void EditAccount()
    {
        m_Username.Text = m_Account.AssociatedUsername;
        m_ComboReadOnly.SelectedIndex = m_Account.ReadOnly ? 0 : 1;
        m_Notify.Checked = m_Account.SendNotifications;

        foreach (ListViewItem item in m_List.Items)
        {
            MonitorAgent.Monitor.Types.ComputerInformation ci = (MonitorAgent.Monitor.Types.ComputerInformation)item.Tag;
            // A failed load leaves only the "Loading..." placeholder, which has no Tag, so it is
            // skipped.
            if (ci == null)
                continue;
            foreach (string id in m_Account.ComputerIdentifiers)
            {
                if (ci.Identifier == id)
                {
                    item.Checked = true;
                    break;
                }
            }
        }
    }

    private void AssociatedAccountForm_Shown(object sender, EventArgs e)
    {
        // Because of the m_LoadCompleted guard, this fetches again only if the load in the
        // constructor failed.
        RefreshComputerList(); //call again to redraw
    }

    /// <summary>
    /// Refreshes the list with the accessible computers of the associated account
    /// </summary>
    private void RefreshComputerList()
    {
        if (m_LoadCompleted)
            return;

        // Checkboxes are hidden while the placeholder is shown, and disabling the form then
        // pumping messages lets the placeholder paint before the blocking server call.
        m_List.CheckBoxes = false;
        m_List.Items.Clear();
        m_List.Items.Add(@"Loading...");

        this.Enabled = false;
        Application.DoEvents();

        try
        {
            MonitorAgent.Monitor.Types.ComputerInformation[] computers;

            ComputerQuery server = ComputerQuery.Connect(m_ServerUsername, m_Password, string.Empty, m_UseDefaultProxy, m_ProxySettings, m_UsernameIsCloudIdentifier, m_DistributionServer);
            computers = server.GetComputersForAccount();

            m_List.CheckBoxes = true;
            m_List.Items.Clear();

            if (computers != null)
                foreach (MonitorAgent.Monitor.Types.ComputerInformation c in computers)
                {
                    AddComputerToListView(c);
                }

            // On an exception this line is not reached, so the flag stays false and the list keeps
            // the placeholder without checkboxes; the form is re-enabled either way.
            m_LoadCompleted = true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        this.Enabled = true;
    }

    /// <summary>
    /// Adds a computer to the computers list
    /// </summary>
    /// <param name="comp">Computer to add</param>
    private void AddComputerToListView(MonitorAgent.Monitor.Types.ComputerInformation comp)
    {
        if (comp == null)
            return;

        // Names are HTML-decoded for display, so "A&amp;B" shows as "A&B"; image 0 is the
        // "computer" image, a blank or whitespace-only group shows as "<Not defined>", and offline
        // computers are greyed.
        ListViewItem item = m_List.Items.Add(HttpUtility.HtmlDecode(comp.Name), 0);
        item.SubItems.Add(comp.Group == null || comp.Group.Trim().Length == 0 ? @"<Not defined>" : comp.Group);
        if (!comp.IsOnline)
            item.ForeColor = SystemColors.GrayText;

        // BuildAccount, EditAccount and Reload read the computer back from this Tag.
        item.Tag = comp;
    }

    private void AssociatedAccountForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        e.Cancel = !m_CloseOK;
    }

    private void m_Cancel_Click(object sender, EventArgs e)
    {
        m_CloseOK = true;
    }

    private void m_OK_Click(object sender, EventArgs e)
    {
        m_CloseOK = CheckControlsValues();
    }

    private bool CheckControlsValues()
    {
        // The trimmed length is checked, so "  abc  " counts as 3 characters and is rejected.
        if (m_Username.Text.Trim().Length < 6)
        {
            MessageBox.Show(@"The username should be 6 characters or more. Please re-enter it.", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_Username.Focus();
            return false;
        }

        // The comparison is trimmed and case-insensitive, so "Admin " and "admin" count as the
        // same user.
        if (m_ServerUsername.Trim().ToLower() == m_Username.Text.Trim().ToLower())
        {
            MessageBox.Show(@"The associated user should be different to the user account of this computer. Please select another user.", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_Username.Focus();
            return false;
        }

        if (m_List.CheckedItems.Count == 0)
        {
            MessageBox.Show(@"You should select at least one computer for the associated account.", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        return true;
    }

    private void m_CheckAll_Click(object sender, EventArgs e)
    {
        foreach (ListViewItem item in m_List.Items)
            item.Checked = true;
    }

    private void m_CheckNone_Click(object sender, EventArgs e)
    {
        foreach (ListViewItem item in m_List.Items)
            item.Checked = false;
    }

    private void m_Reload_Click(object sender, EventArgs e)
    {
        // Checked identifiers are saved first because the reload rebuilds every item; afterwards
        // matching items are re-checked, and computers no longer returned drop out.
        List<string> ids = new List<string>();
        foreach (ListViewItem item in m_List.CheckedItems)
        {
            MonitorAgent.Monitor.Types.ComputerInformation ci = (MonitorAgent.Monitor.Types.ComputerInformation)item.Tag;
            ids.Add(ci.Identifier);
        }

        m_LoadCompleted = false; //force to reload
        RefreshComputerList();

        foreach (ListViewItem item in m_List.Items)
        {
            MonitorAgent.Monitor.Types.ComputerInformation ci = (MonitorAgent.Monitor.Types.ComputerInformation)item.Tag;
            if (ci == null)
                continue;
            foreach (string id in ids)
            {
                if (ci.Identifier == id)
                {
                    item.Checked = true;
                    break;
                }
            }
        }
    }
}
