using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // Under Mono a web request that the window waits on may complete through the UI thread's
        // synchronization context, which then never runs it: none is installed.
        WindowsFormsSynchronizationContext.AutoInstall = false;
        Application.EnableVisualStyles();
        Application.Run(new MonitorSettingsForm(args));
    }
}
