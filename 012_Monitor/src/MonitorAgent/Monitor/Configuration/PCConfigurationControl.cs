using System.Windows.Forms;
using MonitorAgent.Monitor.Types;

namespace MonitorAgent.Monitor.Configuration
{
    /// <summary>
    /// Edits a set of agent settings as a table of names and values.
    /// </summary>
    public class PCConfigurationControl : UserControl
    {
        public delegate void SettingsChanged();

        public event SettingsChanged OnSettingsChanged;

        protected readonly DataGridView grid = new DataGridView();

        public PCConfigurationControl()
        {
            this.grid.Dock = DockStyle.Fill;
            this.grid.Columns.Add("Name", "Setting");
            this.grid.Columns.Add("Value", "Value");
            this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grid.CellValueChanged += (sender, e) => RaiseChanged();
            this.grid.UserDeletedRow += (sender, e) => RaiseChanged();
            this.Controls.Add(this.grid);
        }

        public bool ReadOnly
        {
            get { return this.grid.ReadOnly; }
            set { this.grid.ReadOnly = value; }
        }

        public void SetConfiguration(PCConfiguration configuration)
        {
            this.grid.Rows.Clear();
            foreach (PCConfiguration.Setting setting in configuration.Settings)
            {
                this.grid.Rows.Add(setting.Name, setting.Value);
            }
        }

        public PCConfiguration GetConfiguration()
        {
            return Fill(new PCConfiguration());
        }

        protected T Fill<T>(T configuration) where T : PCConfiguration
        {
            foreach (DataGridViewRow row in this.grid.Rows)
            {
                if (!row.IsNewRow)
                {
                    configuration.Settings.Add(new PCConfiguration.Setting((string)row.Cells[0].Value, (string)row.Cells[1].Value));
                }
            }
            return configuration;
        }

        /// <summary>
        /// Null when every row has a name, else what is wrong.
        /// </summary>
        public string ValidateConfiguration()
        {
            foreach (DataGridViewRow row in this.grid.Rows)
            {
                if (!row.IsNewRow && string.IsNullOrEmpty((string)row.Cells[0].Value))
                {
                    return "Every setting needs a name.";
                }
            }
            return null;
        }

        protected virtual void RaiseChanged()
        {
            if (OnSettingsChanged != null)
            {
                OnSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Edits the settings of a group policy and tracks whether they were changed.
    /// </summary>
    public class GroupPolicyControl : PCConfigurationControl
    {
        public delegate void GroupPolicyChanged();

        public event GroupPolicyChanged OnGroupPolicyChanged;

        public bool WasChanged { get; private set; }

        public void SetGroupPolicy(GroupPolicy policy, bool policyExists)
        {
            SetConfiguration(policy);
            WasChanged = !policyExists;
        }

        public GroupPolicy GetGroupPolicy()
        {
            return Fill(new GroupPolicy());
        }

        public void MarkUnchanged()
        {
            WasChanged = false;
        }

        protected override void RaiseChanged()
        {
            WasChanged = true;
            if (OnGroupPolicyChanged != null)
            {
                OnGroupPolicyChanged();
            }
        }
    }
}
