using System;
using System.IO;
using ELLEDEX.Monitor.CloudManagement.Azure;
using ELLEDEX.Monitor.CloudManagement.Azure.Types;

// Usage: AzureExample PFX PASSWORD SUBSCRIPTION JOB [VM]
// Jobs: test, overview, list, details VM, subscription, start VM, shutdown VM, restart VM, delete VM.
// The management endpoint is AZURE_MANAGEMENT_URL; the certificate and its key come from the .pfx.
class Program
{
    static int Main(string[] args)
    {
        var settings = new AzureSettings { Name = "Example", SubscriptionID = args[2] };
        settings.SetClientCertificateFromBytes(File.ReadAllBytes(args[0]), args[1]);
        Console.WriteLine("Certificate " + settings.ClientCertificate.Subject + ", thumbprint " + settings.ClientCertificate.Thumbprint);
        var connection = new AzureConnection(settings);
        string vm = args.Length > 4 ? args[4] : null;
        try
        {
            switch (args[3])
            {
                case "test": connection.ListVirtualMachineInstances(); Console.WriteLine("Connection tested successfully."); break;
                case "overview": Console.WriteLine(connection.GetOverview()); break;
                case "list": Console.WriteLine(connection.ListVirtualMachineInstances()); break;
                case "details": Console.WriteLine(connection.GetVirtualMachineInstanceDetails(vm)); break;
                case "subscription": Console.WriteLine(connection.GetSubscriptionDetails()); break;
                default:
                    var command = (VirtualMachineInstanceCommand)Enum.Parse(typeof(VirtualMachineInstanceCommand), args[3], true);
                    connection.ExecuteVirtualMachineCommand(command, vm);
                    Console.WriteLine(command + " " + vm + " done; " + new AzureConnection(settings).ListVirtualMachineInstances());
                    break;
            }
            return 0;
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error: " + ex.Message);
            return 1;
        }
    }
}
