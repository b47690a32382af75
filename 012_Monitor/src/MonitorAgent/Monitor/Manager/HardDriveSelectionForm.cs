/*
 * Modal dialog that picks one hard drive from a supplied list, together with a free-space
 * threshold percentage. The constructor fills the combo with the non-null drives and preselects
 * the drive whose Id matches the given id. Closing is gated by m_validated: FormClosing cancels
 * any close unless OK passed validation or Cancel was clicked. After the dialog returns, the
 * caller reads GetSelectedDrive and GetThreshold.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using MonitorAgent.Monitor.Types;

namespace MonitorAgent.Monitor.Manager
{
    public sealed partial class HardDriveSelectionForm : Form
    {
        /// <summary>
        /// Starts false, so every close attempt is refused until an OK that passes validation or a
        /// Cancel sets it.
        /// </summary>
        private bool m_validated;
        private List<HardDrive> m_hardDrives;

        public HardDriveSelectionForm(List<HardDrive> hardDrives) : this(hardDrives, string.Empty, 15)
        {
        }

        public HardDriveSelectionForm(List<HardDrive> hardDrives, string id, int threshold)
        {
            InitializeComponent();

            // A null list is treated as empty, which leaves the combo with no items, so Validate
            // rejects OK.
            if (hardDrives == null)
            {
                hardDrives = new List<HardDrive>();
            }

            m_hardDrives = hardDrives;

            m_cbxHardDrive.SelectedItem = id;

            // The designer limits the spinner to 1 to 90. NumericUpDown throws
            // ArgumentOutOfRangeException for anything outside that range, such as 0.
            m_nudThreshold.Value = threshold;

            // Stays -1 when no drive matches the id, so nothing is selected. If several drives
            // share the id, the last one added wins.
            int newSelectedIndex = -1;

            foreach (HardDrive hardDrive in hardDrives)
            {
                if (hardDrive != null)
                {
                    int index = m_cbxHardDrive.Items.Add(hardDrive);

                    if (hardDrive.Id == id)
                    {
                        newSelectedIndex = index;
                    }
                }
            }

            if (newSelectedIndex != -1)
            {
                m_cbxHardDrive.SelectedIndex = newSelectedIndex;
            }
        }

        public HardDrive GetSelectedDrive()
        {
            // Returns null when nothing is selected.
            return (HardDrive)m_cbxHardDrive.SelectedItem;
        }

        public int GetThreshold()
        {
            return (int)m_nudThreshold.Value;
        }

        private bool Validate()
        {
            if (m_cbxHardDrive.SelectedItem == null)
            {
                MessageBox.Show("You must specify a hard drive.", "PC Monitor Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private void HardDrive_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the close until one of the button handlers has set m_validated.
            e.Cancel = !m_validated;
        }

        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            m_validated = Validate();
            if (m_validated) this.DialogResult = DialogResult.OK;
        }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel skips validation, so the dialog can always be dismissed.
            m_validated = true;
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
