using System.Collections.Generic;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;

namespace MonitorAgent.Monitor.Configuration
{
    /// <summary>
    /// Asks whether the account and this computer's identity in a settings file are restored too.
    /// </summary>
    public class ImportSettings : Form
    {
        private readonly CheckBox accountCheckBox = new CheckBox();

        public ImportSettings(PCConfiguration config)
        {
            SettingsDialog.Build(this, "Import settings", this.accountCheckBox, "Also restore the account and this computer's name and group");
        }

        public Types.ImportSettings Settings
        {
            get { return new Types.ImportSettings { IncludeAccount = this.accountCheckBox.Checked }; }
        }
    }

    /// <summary>
    /// Asks whether the account and this computer's identity are exported with the settings.
    /// </summary>
    public class ExportSettings : Form
    {
        private readonly CheckBox accountCheckBox = new CheckBox();

        public ExportSettings()
        {
            SettingsDialog.Build(this, "Export settings", this.accountCheckBox, "Also export the account and this computer's name and group");
        }

        public Types.ImportSettings Settings
        {
            get { return new Types.ImportSettings { IncludeAccount = this.accountCheckBox.Checked }; }
        }
    }

    internal static class SettingsDialog
    {
        /// <summary>
        /// Lays out a dialog of controls stacked above OK and Cancel.
        /// </summary>
        public static void Build(Form form, string title, Control content, string text)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            content.Text = text;
            content.AutoSize = true;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            panel.Controls.Add(content);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            panel.Controls.Add(buttons);
            form.Controls.Add(panel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }
    }

    /// <summary>
    /// Lets the user pick which listed items (rules, conditions, filters) to import or export.
    /// </summary>
    public class ImportExport : Form
    {
        public class Item
        {
            public readonly object Tag;

            public readonly string Name;

            public Item(object tag, string name)
            {
                Tag = tag;
                Name = name;
            }
        }

        private readonly CheckedListBox itemList = new CheckedListBox();

        private readonly List<Item> items;

        public ImportExport(string title, bool import, List<Item> items)
        {
            this.items = items;
            foreach (Item item in items)
            {
                this.itemList.Items.Add(item.Name, true);
            }
            this.itemList.CheckOnClick = true;
            this.itemList.Size = new System.Drawing.Size(320, 200);
            SettingsDialog.Build(this, title + (import ? " - import" : " - export"), this.itemList, string.Empty);
        }

        public List<object> SelectedTags
        {
            get
            {
                List<object> tags = new List<object>();
                foreach (int index in this.itemList.CheckedIndices)
                {
                    tags.Add(this.items[index].Tag);
                }
                return tags;
            }
        }
    }
}
