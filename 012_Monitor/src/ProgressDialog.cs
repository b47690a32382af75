using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A small borderless window showing what the program is busy with.
/// </summary>
public class ProgressDialog : Form
{
    private readonly Label statusLabel = new Label();

    private readonly Label descriptionLabel = new Label();

    public ProgressDialog()
    {
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.ShowInTaskbar = false;
        this.ClientSize = new Size(360, 70);
        this.statusLabel.SetBounds(12, 10, 336, 20);
        this.descriptionLabel.SetBounds(12, 38, 336, 20);
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.descriptionLabel);
    }

    public ProgressDialog(string title) : this()
    {
        this.Text = title;
    }

    public void SetStatus(string status)
    {
        this.statusLabel.Text = status;
        this.Refresh();
    }

    public void SetDescription(string description)
    {
        this.descriptionLabel.Text = description;
        this.Refresh();
    }

    public void SetText(string text)
    {
        this.SetStatus(text);
    }

    public void UpateMessage(string message)
    {
        this.SetStatus(message);
    }
}
