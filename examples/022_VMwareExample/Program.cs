using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// Usage: VMwareExample <command> [args]; commands that talk to the host read the
// ESX_URL (e.g. http://127.0.0.1:9175/sdk), ESX_USER and ESX_PASSWORD environment variables.
static class ExampleProgram
{
    static void Main(string[] a)
    {
        switch (a[0])
        {
            case "main": // the program itself: stops at its start-up gate
                Program.Main(a.Skip(1).ToArray());
                return;
            case "encrypt":
                string cipher = StringEncryptor.Encrypt(a[1], a[2]);
                Console.WriteLine(cipher + " -> " + StringEncryptor.Decrypt(cipher, a[2]));
                return;
            case "config":
                ConfigStore store = new ConfigStore("jobs");
                store.AddRecord("primary", "secondary", true);
                bool entry = true;
                try
                {
                    store.AddEntryFromPath(a[2], "value");
                }
                catch (Exception e)
                {
                    entry = false;
                    Console.WriteLine("AddEntryFromPath: " + e.GetType().Name + ": " + e.Message);
                }
                store.SaveXml(a[1]);
                ConfigStore loaded = new ConfigStore();
                loaded.LoadXml(a[1]);
                Console.WriteLine(loaded.GetPrimaryValue() + "|" + loaded.GetSecondaryValue() + "|" + loaded.HasDefaultEntry() + "|" + (entry ? loaded.GetEntryTableName() + "|" + string.Join(",", loaded.GetNamesWithPrefix("p")) + "|" + loaded.FindEndingName()
                    : "no entry (the path's markers are hidden strings), so the saved file has no entry table"));
                return;
        }
        Program.Session = new ServiceContext();
        Program.Session.Service.Url = Environment.GetEnvironmentVariable("ESX_URL");
        Program.Session.Service.UserName = Environment.GetEnvironmentVariable("ESX_USER");
        Program.Session.Service.Password = Environment.GetEnvironmentVariable("ESX_PASSWORD");
        Program.Session.Service.Connect();
        Console.WriteLine("connected: " + Program.Session.Service.GetServiceContent().about.fullName);
        try
        {
            Run(a);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (e is OperationException ? " code " + ((OperationException)e).ExceptionNumber : e is FaultException ? " code " + ((FaultException)e).ErrorNumber : ""));
        }
        Program.Session.Service.Logoff();
    }

    static void Show(string label, Func<string> value)
    {
        try
        {
            Console.WriteLine(label + ": " + value());
        }
        catch (Exception e)
        {
            Console.WriteLine(label + ": " + e.GetType().Name + ": " + e.Message);
        }
    }

    static void Run(string[] a)
    {
        switch (a[0])
        {
            case "snapshot": // <vm;vm> <name> <limit> <memory> <quiesce> <keepAll> <deleteSame> <skipTemplate>
                foreach (string vm in a[1].Split(';'))
                {
                    VmOperation op = new VmOperation(vm, a[2], new List<string> { "example" }, int.Parse(a[3]));
                    op.SnapshotMemory = bool.Parse(a[4]);
                    op.SnapshotQuiesce = bool.Parse(a[5]);
                    op.KeepAllSnapshots = bool.Parse(a[6]);
                    op.DeleteSnapshot = bool.Parse(a[7]);
                    op.SkipIfVMIsTemplate = bool.Parse(a[8]);
                    op.TakeSnapshot();
                    Console.WriteLine(vm + " -> " + op.SnapshotString());
                }
                break;
            case "submit": // <vm> <targetName> <datastoreRef> <hostRef> [snapshot]
                RequestSpec spec = new RequestSpec { SourcePath = "/vm/" + a[1], TargetName = a[2], PrimaryName = a[3], SecondaryName = a[4] };
                spec.PrimaryRef.type = "Datastore";
                spec.PrimaryRef.Value = a[3];
                spec.SecondaryRef.type = "HostSystem";
                spec.SecondaryRef.Value = a[4];
                new VmwareClient(a[1], a.Length > 5 ? a[5] : "").Submit(spec);
                Console.WriteLine("submitted");
                break;
            case "diskreport":
            case "snapreport":
                File.Delete(IniFile.iniFilePath);
                if (a[0] == "diskreport")
                    new InventoryReporter().WriteVmDiskReport();
                else
                    new InventoryReporter().WriteSnapshotReport();
                Console.WriteLine("report " + IniFile.iniFilePath + ": " + (File.Exists(IniFile.iniFilePath) ? File.ReadAllText(IniFile.iniFilePath) : "(nothing written)"));
                break;
            case "vm": // <vm> : power state, snapshots and files through VirtualMachine
                Vim25Api.ManagedObjectReference mor = Program.Session.Accessor.FindByName(null, "VirtualMachine", a[1]);
                VirtualMachine machine = new VirtualMachine(a[1], mor);
                Show("power", () => machine.GetPowerState().ToString());
                Show("snapshot files", () => string.Join(",", machine.GetSnapshotFileNames()));
                Show("data files", () => string.Join(",", machine.GetDataFileNames()));
                Show("disk pairs", () => string.Join(",", machine.GetFilteredDiskPairs(new List<string>())) + " (" + machine.GetProvisionedKB() + " KB)");
                break;
            case "power": // <vm> on|off
                VirtualMachine target = new VirtualMachine(a[1], Program.Session.Accessor.FindByName(null, "VirtualMachine", a[1]));
                if (a[2] == "on")
                    target.PowerOn();
                else
                    target.PowerOff();
                Console.WriteLine("power " + target.GetPowerState());
                break;
            case "snaphelpers": // <vm> <name>: create, list, remove by name through VirtualMachine
                VirtualMachine helper = new VirtualMachine(a[1], Program.Session.Accessor.FindByName(null, "VirtualMachine", a[1]));
                helper.LoadSnapshots();
                helper.CreateSnapshot(a[2], "example", false, false);
                helper.RemoveSnapshot(a[2]);
                Console.WriteLine("removed " + a[2]);
                break;
            case "download": // <url> <localPath> [zip]
                if (a.Length > 3)
                    new HttpTransfer().DownloadToZip(a[1], a[2]);
                else
                    new HttpTransfer().ResumeDownload(a[1], a[2]);
                Console.WriteLine("downloaded " + new FileInfo(a[2]).Length);
                break;
            case "upload": // <localPath> <url> [zip]
                if (a.Length > 3)
                    new HttpTransfer().UploadZipEntries(a[1], a[2]);
                else
                    new HttpTransfer().UploadFile(a[1], a[2]);
                Console.WriteLine("uploaded");
                break;
            case "getfiles": // <"[ds] file"> <datacenter> <localFolder> [zip]
                FileTransfer.DownloadFiles(new[] { a[1] }, a[3], a[2], a.Length > 4, false);
                break;
            case "putfiles": // <localFile> <datastore> <remoteFolder> <datacenter> [zip]
                FileTransfer.UploadFiles(new[] { a[1] }, a[2], a[3], a[4], a.Length > 5);
                break;
        }
    }
}
