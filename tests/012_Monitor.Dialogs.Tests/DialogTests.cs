using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Types;
using Xunit;

public partial class SettingsWindowTests
{
    [Fact]
    public void A_temperature_threshold_is_added_in_the_windows_unit_and_saved()
    {
        HardwareInfo sensors = new HardwareInfo();
        sensors.HardwareDevices.Add(new HardwareDevice { Identifier = "cpu0" });
        sensors.HardwareDevices[0].Values.Add(new HardwareValue { Identifier = "temp1", Type = HardwareValueType.Temperature });
        using (MonitorSettingsForm form = new MonitorSettingsForm(null))
        {
            // The sensors are what the monitoring service reports to the window; this machine has none.
            form.GetType().GetField("serverHardwareInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, sensors);
            // The window selects and scrolls to the added row; Mono's list view needs its window for that, and the page was never shown.
            Assert.NotEqual(IntPtr.Zero, Field<ListView>(form, "networkList").Handle);
            AnswerMessageBoxes(DialogResult.OK, () => Invoke(form, "OnAddHardwareClick"), hw =>
            {
                Field<ComboBox>(hw, "m_cbHardwareDevice").SelectedIndex = 0;
                Field<ComboBox>(hw, "m_cbParameter").SelectedIndex = 0;
                Field<ComboBox>(hw, "m_cbValueComparison").SelectedIndex = 0;
                Field<NumericUpDown>(hw, "m_nudValue").Value = 70;
                Field<Button>(hw, "m_btnOK").PerformClick();
            });
            Assert.Equal("> 70 \u00b0F", Field<ListView>(form, "networkList").Items[0].SubItems[1].Text);
            Field<CheckBox>(form, "chkDisableUserSessionTask").Checked = true;
            Invoke(form, "OnSettingsChanged");
        }
        HardwareParameter saved = Assert.Single(RuntimeSettings.HardwareParameters);
        Assert.Equal("temp1", saved.ValueIdentifier);
        Assert.Equal(70, saved.Value);
    }

    [Fact]
    public void Event_log_filters_exported_to_an_ef_file_are_imported_once_by_another_window()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ef");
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
