/*
 * Modal dialog that builds or edits one hardware alert rule: a device, one of its values, a
 * comparator, a numeric limit and a notification priority. The constructor binds devices from
 * HardwareInfo and comparators from ValueComparator.All, then defaults the priority to High. When
 * an existing HardwareParameter is passed, it preselects the matching entries. Choosing a device
 * refills the parameter list with that device's values. Choosing a parameter updates the units
 * label. As in the other dialogs, closing is gated by m_validated. BuildParameter reads the
 * controls back into a new HardwareParameter.
 */
using System;
using System.Windows.Forms;

using MonitorAgent.Monitor.Types;

namespace MonitorAgent.Monitor.Manager
{
    public sealed partial class HardwareParameterForm : Form
    {
        private bool m_validated;
        private HardwareInfo m_hardwareInfo;
        private UnitOfMeasure m_unitOfMeasure;

        /// <summary>
        /// A null parameter puts the dialog in new-entry mode, with nothing preselected except the
        /// High priority.
        /// </summary>
        public HardwareParameterForm(HardwareInfo hardwareInfo, UnitOfMeasure unitOfMeasure) : this(null, hardwareInfo, unitOfMeasure)
        {
        }

        public HardwareParameterForm(HardwareParameter hardwareParameter, HardwareInfo hardwareInfo, UnitOfMeasure unitOfMeasure)
        {
            m_hardwareInfo = hardwareInfo;
            m_unitOfMeasure = unitOfMeasure;
            
            InitializeComponent();
            
            // Devices must be bound before the preselection below. Selecting a device at the later
            // step raises SelectedIndexChanged, which fills m_cbParameter, so the value loop then
            // searches that device's values.
            BindHardwareDevices();
            BindUserComparisons();

            // Default priority, overridden below when an existing parameter is being edited.
            SetNotificationPriority(NotificationPriority.High);

            if (hardwareParameter != null)
            {
                foreach (HardwareDevice device in m_cbHardwareDevice.Items)
                {
                    if (device.Identifier == hardwareParameter.DeviceIdentifier)
                    {
                        m_cbHardwareDevice.SelectedItem = device;
                        break;
                    }
                }

                // There is no break here, so if several values share the identifier, the last one
                // ends up selected.
                foreach (HardwareValue value in m_cbParameter.Items)
                {
                    if (value.Identifier == hardwareParameter.ValueIdentifier)
                    {
                        m_cbParameter.SelectedItem = value;
                    }
                }

                m_cbValueComparison.SelectedItem = hardwareParameter.Comparator;
                // The spinner range is 0 to 50000. A stored value outside it makes NumericUpDown
                // throw ArgumentOutOfRangeException.
                m_nudValue.Value = hardwareParameter.Value;

                SetNotificationPriority(hardwareParameter.NotificationPriority);
            }

            // Refreshes the units label for whatever parameter ended up selected. In new-entry
            // mode this leaves it empty.
            ParameterChanged(); 
        }

        public HardwareParameter BuildParameter()
        {
            HardwareParameter hardwareParameter = new HardwareParameter();
            
            // Precondition: call only after a validated OK. The direct casts throw
            // NullReferenceException if the device or parameter has no selection.
            hardwareParameter.DeviceIdentifier = ((HardwareDevice)m_cbHardwareDevice.SelectedItem).Identifier;
            hardwareParameter.ValueIdentifier = ((HardwareValue)m_cbParameter.SelectedItem).Identifier;
            hardwareParameter.Comparator = (ValueComparator)m_cbValueComparison.SelectedItem;
            hardwareParameter.Value = (int)m_nudValue.Value;
            hardwareParameter.NotificationPriority = CurrentNotificationPriority();
            
            return hardwareParameter;
        }

        /// <summary>
        /// Index order matches the designer items Critical, High, Medium, Low. No selection (-1)
        /// falls back to Medium.
        /// </summary>
        private NotificationPriority CurrentNotificationPriority()
        {
            if (m_cboNotificationPriority.SelectedIndex == 0)
            {
                return NotificationPriority.Critical;
            }
            else if (m_cboNotificationPriority.SelectedIndex == 1)
            {
                return NotificationPriority.High;
            }
            else if (m_cboNotificationPriority.SelectedIndex == 2)
            {
                return NotificationPriority.Medium;
            }
            else if (m_cboNotificationPriority.SelectedIndex == 3)
            {
                return NotificationPriority.Low;
            }
            else
            {
                return NotificationPriority.Medium;
            }
        }

        /// <summary>
        /// Inverse of CurrentNotificationPriority. Any value outside the four known ones selects
        /// High, index 1.
        /// </summary>
        private void SetNotificationPriority(NotificationPriority priority)
        {
            if (priority == NotificationPriority.Critical)
            {
                m_cboNotificationPriority.SelectedIndex = 0;
            }
            else if (priority == NotificationPriority.High)
            {
                m_cboNotificationPriority.SelectedIndex = 1;
            }
            else if (priority == NotificationPriority.Medium)
            {
                m_cboNotificationPriority.SelectedIndex = 2;
            }
            else if (priority == NotificationPriority.Low)
            {
                m_cboNotificationPriority.SelectedIndex = 3;
            }
            else
            {
                m_cboNotificationPriority.SelectedIndex = 1;
            }
        }

        private void BindUserComparisons()
        {
            // Cleared first so that a repeated call does not duplicate the entries.
            m_cbValueComparison.Items.Clear();

            foreach (ValueComparator valueComparator in ValueComparator.All)
            {
                m_cbValueComparison.Items.Add(valueComparator);
            }
        }

        private void BindHardwareDevices()
        {
            // A null info or device list leaves the device combo empty, so Validate blocks OK.
            if (m_hardwareInfo != null && m_hardwareInfo.HardwareDevices != null)
            {
                foreach (HardwareDevice device in m_hardwareInfo.HardwareDevices)
                {
                    if (device != null)
                    {
                        m_cbHardwareDevice.Items.Add(device);
                    }
                }
            }
        }

        private void m_cbHardwareDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing drops the parameter selection, so ParameterChanged blanks the units label
            // until a value of the new device is chosen.
            m_cbParameter.Items.Clear();

            ParameterChanged();

            HardwareDevice device = (HardwareDevice)m_cbHardwareDevice.SelectedItem;

            m_cbParameter.Items.Clear();

            foreach (HardwareValue value in device.Values)
            {
                m_cbParameter.Items.Add(value);
            }
        }

        private void HardwareParameter_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !m_validated;
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            m_validated = Validate();
            if (m_validated) this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Checks device, then parameter, then comparison, and focuses the first empty box. The
        /// spinner and priority need no check because the constructor always gives them a value.
        /// </summary>
        private bool Validate()
        {
            if (m_cbHardwareDevice.SelectedItem == null)
            {
                MessageBox.Show("You must specify a hardware device.", "PC Monitor Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_cbHardwareDevice.Focus();
                return false;
            }

            if (m_cbParameter.SelectedItem == null)
            {
                MessageBox.Show("You must specify a parameter.", "PC Monitor Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_cbParameter.Focus();
                return false;
            }

            if (m_cbValueComparison.SelectedItem == null)
            {
                MessageBox.Show("You must specify the comparison you wish to use.", "PC Monitor Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_cbValueComparison.Focus();
                return false;
            }

            return true;
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            m_validated = true;
            this.DialogResult = DialogResult.Cancel;
        }

        private void ParameterChanged()
        {
            m_lblValueUnits.Text = ReadValueUnitsText();
        }

        /// <summary>
        /// Example: a Numeric value with Metric units gives "MB", and with any other unit of
        /// measure "MiB". Percent gives "%". Other types, or no selection, give an empty string.
        /// </summary>
        private string ReadValueUnitsText()
        {
            if (m_cbParameter.SelectedItem == null)
            {
                return string.Empty;
            }

            HardwareValue parameter = (HardwareValue)m_cbParameter.SelectedItem;

            if (parameter.Type == HardwareValueType.Numeric)
            {
                if (m_unitOfMeasure == UnitOfMeasure.Metric)
                {
                    return "MB";
                }

                return "MiB";
            }
            
            if (parameter.Type == HardwareValueType.Percent)
            {
                return "%";
            }

            return string.Empty;
        }

        private void m_cbParameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ParameterChanged();
        }
    }
}
