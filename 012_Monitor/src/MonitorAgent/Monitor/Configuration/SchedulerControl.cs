using System.Windows.Forms;

namespace MonitorAgent.Monitor.Configuration
{
    /// <summary>
    /// The maintenance schedule: the times during which no notifications are sent, as text.
    /// </summary>
    public class SchedulerControl : UserControl
    {
        private readonly TextBox scheduleTextBox = new TextBox();

        public SchedulerControl()
        {
            this.scheduleTextBox.Dock = DockStyle.Fill;
            this.Controls.Add(this.scheduleTextBox);
            this.Height = this.scheduleTextBox.Height;
            this.Width = 300;
        }

        public string GetValue()
        {
            return this.scheduleTextBox.Text;
        }

        public void SetValue(string value)
        {
            this.scheduleTextBox.Text = value;
        }
    }
}
