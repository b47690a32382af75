using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;
using Xunit;

public partial class SettingsWindowTests
{
    [Fact]
    public void Event_log_filters_exported_to_an_ef_file_are_imported_once_by_another_window()
    {
        // A folder of its own, where Mono's file dialogs open (the folder kept in ~/.mono/mwf_config, and the
        // next one's): one as full as /tmp lists wider than X can draw (BadAlloc) and the dialog closes at once.
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ef-files")).FullName, file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".ef");
        typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", folder });
        Action<Form> accept = dialog => dialog.AcceptButton.PerformClick();
        // Mono's file dialog: the file name box is its last plain combo box.
        Action<Form> choose = dialog =>
        {
            dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = file;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        };
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            form.GetType().GetMethod("AddEventFilter", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventLogFilter) }, null)
                .Invoke(form, new object[] { new EventLogFilter { Name = "Disk errors", Keywords = { "disk" } } });
            Assert.Contains("The rules were successfully exported to " + file, AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnExportEventFiltersClick"), accept, choose));
        }
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            Assert.Contains("1 filter have been imported" + Environment.NewLine + "0 skipped.", AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnImportEventFiltersClick"), choose, accept));
            Assert.Contains("0 filters have been imported" + Environment.NewLine + "1 skipped.", AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnImportEventFiltersClick"), choose, accept));
            EventLogFilter imported = (EventLogFilter)Assert.Single(Field<ListView>(form, "eventLogFilterListView").Items.Cast<ListViewItem>()).Tag;
            Assert.Equal(new[] { "disk" }, imported.Keywords);
        }
    }
}
