using System.Windows.Forms;
using MonitorAgent.Monitor.Configuration;
using MonitorAgent.Monitor.Types;

/// <summary>
/// Edits a host to ping: its address, an optional alias and the longest acceptable response time.
/// </summary>
public class PingResponseForm : Form
{
    private readonly TextBox addressTextBox = new TextBox();
    private readonly CheckBox aliasCheckBox = new CheckBox();
    private readonly TextBox aliasTextBox = new TextBox();
    private readonly NumericUpDown responseTimeNumeric = new NumericUpDown();

    public PingResponseForm() : this(new PingResponse { MaximumResponseTime = 1000 })
    {
    }

    public PingResponseForm(PingResponse response)
    {
        FlowLayoutPanel fields = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
        this.addressTextBox.Text = response.Address;
        this.aliasCheckBox.Text = "Show as";
        this.aliasCheckBox.Checked = response.UseAlias;
        this.aliasTextBox.Text = response.AliasName;
        this.responseTimeNumeric.Maximum = 60000;
        this.responseTimeNumeric.Value = response.MaximumResponseTime;
        foreach (Control control in new Control[] { new Label { Text = "Host name or IP address" }, this.addressTextBox, this.aliasCheckBox, this.aliasTextBox, new Label { Text = "Maximum response time (ms)" }, this.responseTimeNumeric })
        {
            control.Width = 260;
            fields.Controls.Add(control);
        }
        SettingsDialog.Build(this, "Ping host", fields, string.Empty);
    }

    public PingResponse ToPingResponse()
    {
        return new PingResponse { Address = this.addressTextBox.Text.Trim(), UseAlias = this.aliasCheckBox.Checked, AliasName = this.aliasTextBox.Text, MaximumResponseTime = (int)this.responseTimeNumeric.Value };
    }
}
