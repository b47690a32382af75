using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using MonitorAgent.Monitor.Configuration;

// Usage: DialogsExample ip
//        DialogsExample account SERVER_URL USERNAME PASSWORD   (the monitoring server's Server.svc)
//        DialogsExample azure                                  (its test connection: AZURE_MANAGEMENT_URL)
// Opens one of 012's dialogs and, after OK, prints what the dialog builds.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        WindowsFormsSynchronizationContext.AutoInstall = false; // as the window does (012 Program.cs)
        switch (args[0])
        {
            case "ip":
                using (var dialog = new IpRestrictionDialog())
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        var r = dialog.GetRestriction();
                        Console.WriteLine("IP restriction {0} - {1}, IPv6 {2}, web app {3}, dashboard {4}", r.StartIP, r.EndIP, r.IsIPv6, r.AppliesToWebApp, r.AppliesToDashboard);
                    }
                break;
            case "account":
                using (var dialog = new AssociatedAccountForm(args[2], SecureTextBox.SetSecureString(args[3]), false, null, false, args[1]))
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        var a = dialog.BuildAccount();
                        Console.WriteLine("Associated account {0}, read only {1}, notifications {2}, computers {3}", a.AssociatedUsername, a.ReadOnly, a.SendNotifications, string.Join(", ", a.ComputerIdentifiers));
                    }
                break;
            case "azure":
                using (var dialog = new AzureSettingsForm())
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        var s = dialog.GetSubscriptionSettings();
                        Console.WriteLine("Azure subscription {0} ({1}), management certificate {2}", s.Name, s.SubscriptionId, new X509Certificate2(s.Certificate).Thumbprint);
                    }
                break;
        }
    }
}
