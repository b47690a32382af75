/*
 * Dialog for viewing and editing one named group policy. The constructor stores the connection
 * credentials, proxy settings and server address, builds the controls, titles the window after the
 * policy, and then loads the policy. If the policy info says a policy is defined, it connects
 * through ComputerQuery and downloads it; otherwise it starts from a new, empty GroupPolicy. The
 * embedded control's change event keeps Save enabled only while edits are pending. Save opens a
 * fresh connection and uploads the control's policy under the same name. A failed load is reported
 * through HasFailed.
 */
using System;
using System.Windows.Forms;

using MonitorAgent.Framework.Utils.Net;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Monitor.Types;

namespace MonitorAgent.Monitor.Manager
{
    public sealed partial class GroupPolicyForm : Form
    {
        private GroupPolicyInfo m_groupPolicyInfo;
        private string m_username;
        private System.Security.SecureString m_password;
        private bool m_useDefaultProxy;
        private ProxySettings m_proxySettings;
        private bool m_activeDirectoryIntegration;
        
        private string m_serverAddress;
        private GroupPolicy m_groupPolicy;

        /// <summary>
        /// Set only when loading throws; HasFailed returns it so the caller can tell that the
        /// dialog has no usable policy.
        /// </summary>
        private bool m_groupPolicyWasDeleted;

        public GroupPolicyForm(string username, System.Security.SecureString password, bool useDefaultProxy, ProxySettings proxySettings, bool activeDirectoryIntegration, string serverAddress, GroupPolicyInfo groupPolicyInfo)
        {
            m_username = username;
            m_password = password;
            m_useDefaultProxy = useDefaultProxy;
            m_proxySettings = proxySettings;
            m_activeDirectoryIntegration = activeDirectoryIntegration;

            m_serverAddress = serverAddress;

            m_groupPolicyInfo = groupPolicyInfo;
            
            // Must run before the title is set, or the designer's "GroupPolicy" text would
            // overwrite it. It must also run before BindValues, which needs m_groupPolicyControl.
            InitializeComponent();

            this.Text = groupPolicyInfo.Name + " Group Policy";

            BindValues();
        }

        public bool HasFailed()
        {
            return m_groupPolicyWasDeleted;
        }

        private void BindValues()
        {
            try
            {
                // Becomes true only after a successful download, so the control knows whether it
                // shows a policy already stored on the server.
                bool policyExists = false;

                if (m_groupPolicyInfo.HasPolicyDefined == true)
                {
                    GlobalDelegates.FireOperationStarted("Downloading Group Policy...");

                    ComputerQuery admin = ComputerQuery.Connect(m_username, m_password, string.Empty, m_useDefaultProxy, m_proxySettings, m_activeDirectoryIntegration, m_serverAddress);
                    
                    m_groupPolicy = admin.GetGroupPolicy(m_groupPolicyInfo.Name);
                    
                    policyExists = true;
                }
                else
                {
                    m_groupPolicy = new GroupPolicy();
                }

                m_groupPolicyControl.SetGroupPolicy(m_groupPolicy, policyExists);
            }
            catch (Exception exc)
            {
                // Any exception from connecting or downloading lands here.
                m_groupPolicyWasDeleted = true;

                GlobalDelegates.FireOperationEnded();

                MessageBox.Show(exc.Message, "PC Monitor Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            GlobalDelegates.FireOperationEnded();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                GlobalDelegates.FireOperationStarted("Saving Group Policy...");

                ComputerQuery admin = ComputerQuery.Connect(m_username, m_password, string.Empty, m_useDefaultProxy, m_proxySettings, m_activeDirectoryIntegration, m_serverAddress);
                
                // MarkUnchanged runs only when the save reports true. Because the Save button's
                // DialogResult is OK, the modal dialog closes after this handler either way.
                if (admin.SaveGroupPolicy(m_groupPolicyInfo.Name, m_groupPolicyControl.GetGroupPolicy()) == true)
                {
                    m_groupPolicyControl.MarkUnchanged();
                }
            }
            catch (Exception exc)
            {
                GlobalDelegates.FireOperationEnded();

                MessageBox.Show(exc.Message, "PC Monitor Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            GlobalDelegates.FireOperationEnded();
        }

        private void m_groupPolicyControl_OnGroupPolicyChanged()
        {
            // The designer creates Save disabled, so it becomes clickable only once the control
            // reports a change.
            m_btnOK.Enabled = m_groupPolicyControl.WasChanged;
        }
    }
}
