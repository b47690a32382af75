using System.Drawing;
using System.Windows.Forms;

namespace Disk_Monitor
{
    /// <summary>
    /// The program's message dialog: the message under a header in the theme colour, with an OK
    /// button, or OK and Cancel for a question (AdjustButtonsPosition(1)).
    /// </summary>
    public class customMessageBox : Form
    {
        private Panel headerPanel = new Panel();
        private Label messageLabel = new Label();
        private Button okButton = new Button();
        private Button cancelButton = new Button();

        public customMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Disk Monitor";
            ClientSize = new Size(360, 150);
            BackColor = Color.White;
            headerPanel.SetBounds(0, 0, 360, 8);
            messageLabel.SetBounds(15, 20, 330, 80);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { headerPanel, messageLabel, okButton, cancelButton });
        }

        public void setText(string msg, int colorCode)
        {
            messageLabel.Text = msg;
            headerPanel.BackColor = commonMethods.selectBaseColor(colorCode);
        }

        /// <summary>0: OK alone, centred; 1: OK and Cancel side by side.</summary>
        public void AdjustButtonsPosition(int buttons)
        {
            cancelButton.Visible = buttons == 1;
            okButton.SetBounds(buttons == 1 ? 95 : 142, 110, 75, 25);
            cancelButton.SetBounds(190, 110, 75, 25);
        }
    }
}
