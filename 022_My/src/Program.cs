/*
 * Connects to a host service using switches from the command line, runs one operation picked by a
 * custom option (per-VM snapshots, a request submission, or one of two inventory reports), logs
 * off and writes a single result line. Main stores the arguments, and Execute then runs a gate
 * check, clears three files in the application folder, parses switches into static fields, and
 * connects. Each operation's failure is recorded in the shared err1 and errMsg fields rather than
 * thrown, so the final status line is built from whatever those fields hold once the chosen branch
 * ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.VisualBasic.CompilerServices;

public static class Program
{
    /// <summary>
    /// Set by Main and read by Execute through parseargs, so Main must run first or parsing sees
    /// null.
    /// </summary>
    private static string[] commandLineArgs;
    /// <summary>
    /// Public and static, so the connection it holds is shared process-wide and is created anew on
    /// each Execute.
    /// </summary>
    public static ServiceContext Session = null;
    private static string hostname = string.Empty;
    private static string username = string.Empty;
    private static string password = string.Empty;
    private static string customOption = string.Empty;
    private static string vmNamesSnapshotAndRevert = string.Empty;
    private static string snapshotName = string.Empty;
    /// <summary>
    /// The boolean options start from one of two table entries, and each is later turned into a
    /// flag by comparing it with the entry that snapshotLimit starts from.
    /// </summary>
    private static string skipIfVMIsTemplate = StringTable.Get(-514702836);
    private static string snapshotLimit = StringTable.Get(-514702844);
    private static string snapshotMemory = StringTable.Get(-514702836);
    private static string snapshotQuiesce = StringTable.Get(-514702844);
    private static string keepAllSnapshots = StringTable.Get(-514702836);
    private static string keepSnapshotFlg = StringTable.Get(-514702836);
    private static string vmParameterPairs = string.Empty;
    private static string secondaryTarget = string.Empty;
    private static string destinationName = string.Empty;
    private static string primaryTarget = string.Empty;
    /// <summary>
    /// Accumulates results from successful snapshots, joined with a separator, and is appended to
    /// every final status line.
    /// </summary>
    private static string result0 = string.Empty;
    /// <summary>
    /// Starts at the same table entry the final status check treats as its first outcome, so it
    /// stays there unless an operation fails.
    /// </summary>
    private static string err1 = StringTable.Get(-514702836);
    private static string errMsg = string.Empty;

    private static void parseargs(string[] args)
    {
        // Reads the arguments as switch/value pairs in steps of two, so each recognised switch
        // must be followed by its value; an unrecognised switch skips its value too, and a
        // repeated switch keeps the last value given.
        for (int iSwitch = 0; iSwitch <= args.Length - 1; iSwitch += 2)
        {
            if (args[iSwitch] == StringTable.Get(-514702820))
            {
                hostname = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702832))
            {
                username = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702815))
            {
                password = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702770))
            {
                customOption = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702756))
            {
                snapshotLimit = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702767))
            {
                snapshotMemory = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702751))
            {
                snapshotQuiesce = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702734))
            {
                keepAllSnapshots = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702457))
            {
                keepSnapshotFlg = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702439))
            {
                vmParameterPairs = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702426))
            {
                secondaryTarget = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702411))
            {
                destinationName = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702397))
            {
                primaryTarget = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702354))
            {
                vmNamesSnapshotAndRevert = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702367))
            {
                snapshotName = args[iSwitch + 1];
            }
            else if (args[iSwitch] == StringTable.Get(-514702577))
            {
                skipIfVMIsTemplate = args[iSwitch + 1];
            }
        }
    }

    /// <summary>
    /// Calls a method looked up by name through ReflectionInvoker, passing the whole argument array
    /// as one parameter, and casts its result to bool.
    /// </summary>
    private static bool Initialize(string[] args)
    {
        object[] parameters = new object[] { args };
        return (bool)ReflectionInvoker.GetInstance().Invoke(ReflectionInvoker.GetTarget(), ">`b8<QC!o(", parameters);
    }

    public static void Main(string[] args)
    {
        commandLineArgs = args;
        Execute(args);
    }

    [STAThread]
    public static void Execute(string[] args)
    {
        // A false result ends the run before any file is deleted, any argument is parsed or any
        // connection is made.
        if (!Initialize(args))
        {
            return;
        }

        // File.Delete does nothing when the file does not exist, so a missing file here is not an
        // error.
        File.Delete(AppDomain.CurrentDomain.BaseDirectory + StringTable.Get(-514702670));
        File.Delete(AppDomain.CurrentDomain.BaseDirectory + StringTable.Get(-514703192));
        File.Delete(AppDomain.CurrentDomain.BaseDirectory + StringTable.Get(-514700432));

        // Parses the array saved by Main rather than the args parameter.
        parseargs(commandLineArgs);

        Session = new ServiceContext();
        // The URL is the hostname wrapped between two fixed pieces of text.
        Session.Service.Url = StringTable.Get(-514702513) + hostname + StringTable.Get(-514702498);
        Session.Service.UserName = username;
        Session.Service.Password = password;

        try
        {
            ReportLog.LogMessage(StringTable.Get(-514702507) + hostname);
            Session.Service.Connect();
            ReportLog.LogMessage(StringTable.Get(-514702488) + hostname + StringTable.Get(-514702184) + Session.Service.GetServiceContent().about.fullName);
        }
        catch (Exception e)
        {
            // A failed connection writes error code 5 with the exception message and returns
            // without trying to log off.
            WriteResult(StringTable.Get(-514702536) + Conversions.ToString(5) + StringTable.Get(-514702184) + e.Message);
            return;
        }

        if (customOption == StringTable.Get(-514702465))
        {
            ReportLog.LogMessage(StringTable.Get(-514702480));
            // Each ';'-separated VM name is processed on its own, and a failure for one name does
            // not stop the next.
            foreach (string vmName in vmNamesSnapshotAndRevert.Split(';'))
            {
                List<string> vmParameters = new List<string>();
                string[] pairs = vmParameterPairs.Split(';');
                // vmParameterPairs is a flat list alternating a VM name and one value, so
                // "vmA;p1;vmB;p2;vmA;p3" gives vmA the list ["p1","p3"].
                for (int index = 0; index <= pairs.Length - 1; index += 2)
                {
                    if (pairs[index] == vmName)
                    {
                        vmParameters.Add(pairs[index + 1]);
                    }
                }

                VmOperation SnapshotParams = new VmOperation(vmName, snapshotName, vmParameters, Conversions.ToInteger(snapshotLimit));
                // Each flag is true only when its option equals this one table entry; any other
                // text counts as false.
                SnapshotParams.SnapshotMemory = snapshotMemory == StringTable.Get(-514702844);
                SnapshotParams.SnapshotQuiesce = snapshotQuiesce == StringTable.Get(-514702844);
                SnapshotParams.DeleteSnapshot = keepSnapshotFlg == StringTable.Get(-514702844);
                SnapshotParams.KeepAllSnapshots = keepAllSnapshots == StringTable.Get(-514702844);
                SnapshotParams.SkipIfVMIsTemplate = skipIfVMIsTemplate == StringTable.Get(-514702844);
                try
                {
                    SnapshotParams.TakeSnapshot();
                    if (result0 != string.Empty)
                    {
                        // The separator goes in only once an earlier VM has added a result, so the
                        // first entry has no leading separator.
                        result0 += StringTable.Get(-514702014);
                    }
                    result0 = result0 + vmName + StringTable.Get(-514696058) + SnapshotParams.SnapshotString();
                }
                catch (ApiException)
                {
                    // Later failures overwrite err1 and errMsg, so only the last failing VM's code
                    // and message reach the final line; an ApiException changes only the code.
                    err1 = Conversions.ToString(-1);
                }
                catch (OperationException e)
                {
                    err1 = Conversions.ToString(e.ExceptionNumber);
                    errMsg = e.Message;
                }
                catch (Exception e)
                {
                    err1 = Conversions.ToString(100);
                    errMsg = e.Message;
                }
            }
        }
        else if (customOption == StringTable.Get(-514696034))
        {
            ReportLog.LogMessage(StringTable.Get(-514696048));
            RequestSpec spec = new RequestSpec();
            // Only the first ';' segment of the destination is used, while the primary and
            // secondary targets must each hold at least "name;value".
            spec.TargetName = destinationName.Split(';')[0];
            spec.PrimaryName = primaryTarget.Split(';')[0];
            spec.PrimaryRef.type = StringTable.Get(-514701442);
            spec.PrimaryRef.Value = primaryTarget.Split(';')[1];
            spec.SecondaryName = secondaryTarget.Split(';')[0];
            spec.SecondaryRef.type = StringTable.Get(-514703074);
            spec.SecondaryRef.Value = secondaryTarget.Split(';')[1];
            spec.SourcePath = vmNamesSnapshotAndRevert;

            // The client receives the text after the last '/' of the path, e.g. "dc/vms/web01"
            // gives "web01"; with no '/', LastIndexOf returns -1 and the whole string is used.
            VmwareClient client = new VmwareClient(vmNamesSnapshotAndRevert.Substring(vmNamesSnapshotAndRevert.LastIndexOf('/') + 1), snapshotName);
            try
            {
                client.Submit(spec);
            }
            catch (ApiException)
            {
                err1 = Conversions.ToString(-1);
            }
            catch (FaultException e)
            {
                err1 = Conversions.ToString(e.ErrorNumber);
                errMsg = e.Message;
            }
            catch (Exception e)
            {
                err1 = Conversions.ToString(100);
                errMsg = e.Message;
            }
        }
        else if (customOption == StringTable.Get(-514696026))
        {
            InventoryReporter reporter = new InventoryReporter();
            try
            {
                reporter.WriteVmDiskReport();
            }
            catch (Exception e)
            {
                // Each report branch has its own fixed error code, 51 here and 61 for the snapshot
                // report.
                err1 = Conversions.ToString(51);
                errMsg = e.Message;
            }
        }
        else if (customOption == StringTable.Get(-514696009))
        {
            InventoryReporter reporter = new InventoryReporter();
            try
            {
                reporter.WriteSnapshotReport();
            }
            catch (Exception e)
            {
                err1 = Conversions.ToString(61);
                errMsg = e.Message;
            }
        }

        // Logoff runs only while the session reports itself connected, and its errors are
        // swallowed so they cannot change the status already recorded.
        if (Session.Service.currentSession() == SessionState.SessionStatus.sesCONNECTED)
        {
            ReportLog.LogMessage(StringTable.Get(-514695995) + hostname);
            try
            {
                Session.Service.Logoff();
            }
            catch (Exception)
            {
            }
        }

        // Three outcomes: the initial value of err1 and one other table value each write a fixed
        // prefix plus the results, and any other code writes the code, the message and the
        // results.
        string status = err1;
        if (status == StringTable.Get(-514702836))
        {
            WriteResult(StringTable.Get(-514695976) + result0);
        }
        else if (status == StringTable.Get(-514695953))
        {
            WriteResult(StringTable.Get(-514695964) + result0);
        }
        else
        {
            WriteResult(string.Concat(new string[]
            {
                StringTable.Get(-514702536),
                err1,
                StringTable.Get(-514702184),
                errMsg,
                StringTable.Get(-514702184),
                result0
            }));
        }
    }

    /// <summary>
    /// Every result goes through the log, and the two-second sleep that follows delays the return
    /// each time.
    /// </summary>
    private static void WriteResult(string message)
    {
        ReportLog.LogMessage(message);
        Thread.Sleep(2000);
    }
}
