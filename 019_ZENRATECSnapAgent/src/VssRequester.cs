/*
 * Takes an application-consistent Windows VSS snapshot of a list of volumes through the AlphaVSS
 * backup API, and reports progress and outcome into the shared TaskManager record for the task.
 * TakeWinSnapshot reads writer and script settings from the agent database, selects writer
 * components, then builds the snapshot set. For each volume, AddToSnapshotSet finds the matching
 * LUN, either from the native volume list or from PowerShell disk data via GetFclunList, and calls
 * the caller's handler with its id before adding the volume under the hardware provider.
 * Configured pre- and post-scripts are run by exeScript around DoSnapshotSet, with interpreters
 * located by GetApplicationPath. Calls to TakeWinSnapshot on the instance are serialized by a
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Linq;
using System.Diagnostics;
using Alphaleonis.Win32.Vss;
using log4net;
using System.Runtime.InteropServices;
using ZENRATEC.Agent.Database;
using ZENRATEC.SnapAgent.Util;
using System.Management.Automation;

namespace ZENRATEC.SnapAgent
{
    class VssRequester
    {
        private class tmpWriterStaus
        {
            public VssWriterState state;
            public string name;
        }
        public struct Profile
        {
            public List<VolumeInfo> volumeList;               //Provider register volume list
            public Dictionary<string, Guid> selectedVssWriterDict;     //Writer Name as main key
            public Dictionary<string, Guid> unSelectedVssWriterDict;
            public string parentDirName; //meta data file parent directory name
            public string preScriptDir; //pre script parent directory name
            public string preScriptFilePath; //pre script file path
            public string postScriptDir; //post script parent directory name
            public string postScriptFilePath; //post script file path
            public string isValid;
            public string invalidMsg;
        }

        /// <summary>
        /// AddToSnapshotSet calls this with a LUN's lunNaa before adding the matching volume, and
        /// ignores the returned int.
        /// </summary>
        public delegate int TakeSnapshotHandler(string snapshotSetId);

        #region Singleton Design Pattern
        protected static VssRequester _this;
        /// <summary>
        /// We create a well behaivor Singleton like class, so who ever 
        /// called it, and try to create a instance will only get 
        /// the same instance
        /// </summary>
        public static VssRequester GetInstance()
        {
            if (_this == null)
            {
                _this = new VssRequester();
            }

            return _this;
        }
        protected VssRequester()
        { }
        #endregion

        #region Native function interface
        /// <summary>
        /// Marshalled from the native volume list, with strings read as ANSI pointers. Field order
        /// and types must match the native record, because the wrapper below steps through the
        /// returned block Marshal.SizeOf(VolumeInfo) bytes per element.
        /// </summary>
        public struct VolumeInfo
        {
            public int deviceNumber;
            [MarshalAs(UnmanagedType.LPStr)]
            public string legacyName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string venderId;
            [MarshalAs(UnmanagedType.LPStr)]
            public string productId;
            [MarshalAs(UnmanagedType.LPStr)]
            public string serialNumber;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lunNaa;
            [MarshalAs(UnmanagedType.LPStr)]
            public string volPath;
            [MarshalAs(UnmanagedType.LPStr)]
            public string nasIp;
        }

        [DllImport("QDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GetVolumesByVenderId(String venderId, out System.IntPtr volInfos);
        /// <summary>
        /// The venderId argument is ignored; the native call is always made with "ZENRATEC".
        /// </summary>
        private static VolumeInfo[] GetVolumesByVenderId(String venderId)
        {
            IntPtr pt;
            // The native call returns the record count and sets pt to the first of that many
            // contiguous records. A count of zero gives an empty array, and a negative count makes
            // the array allocation throw.
            int count = GetVolumesByVenderId("ZENRATEC", out pt);
            VolumeInfo[] volInfos = new VolumeInfo[count];
            for (int i = 0; i < count; i++)
            {
                volInfos[i] = (VolumeInfo)Marshal.PtrToStructure(pt, typeof(VolumeInfo));
                // Advances by the managed size of one record to reach the next one.
                pt = pt + Marshal.SizeOf(typeof(VolumeInfo));
            }
            return volInfos;
        }

        /// <summary>
        /// Pairs a volume path with its unique volume name. It is read the same way as VolumeInfo,
        /// so its layout must match the native record too.
        /// </summary>
        public struct VolumePathUUID
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string volumePath;
            [MarshalAs(UnmanagedType.LPStr)]
            public string volumeUniqueVolumeName;
        }

        /// <summary>
        /// Maps a file path to the unique name of the volume holding it; AddSelectedBackupComponent
        /// treats a null or empty result as no volume.
        /// </summary>
        [DllImport("QDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string GetUniqueVolumeNameByPath(string path);

        [DllImport("QDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int GetHostVolumePathAndUUID(out System.IntPtr volInfos);

        /// <summary>
        /// Uses the same contiguous-record walk as GetVolumesByVenderId; TakeWinSnapshot uses the
        /// result only for debug logging.
        /// </summary>
        private static VolumePathUUID[] GetHostVolumePathAndUUID()
        {
            IntPtr pt;
            int count = GetHostVolumePathAndUUID(out pt);
            VolumePathUUID[] volPathUUIDs = new VolumePathUUID[count];
            for (int i = 0; i < count; i++)
            {
                volPathUUIDs[i] = (VolumePathUUID)Marshal.PtrToStructure(pt, typeof(VolumePathUUID));
                _log.Debug(pt.ToString());
                pt = pt + Marshal.SizeOf(typeof(VolumePathUUID));
            }
            return volPathUUIDs;
        }

        #endregion

        #region private member variable and method
        private static readonly ILog _log = LogManager.GetLogger(typeof(VssRequester));

        /// <summary>
        /// Limit in milliseconds on how long TakeWinSnapshot keeps retrying while another snapshot
        /// set is in progress.
        /// </summary>
        const int MAX_WAITING_TIME = 1800000; //30 mins

        /// <summary>
        /// Held for the whole of TakeWinSnapshot, so only one backup sequence runs at a time
        /// through this instance.
        /// </summary>
        private object _lock4TakeSnapshot = new object();
        /// <summary>
        /// The provider id that AddToSnapshotSet passes with every volume it adds.
        /// </summary>
        Guid _PROVIDER_ZENRATEC_VSS_HW = new Guid("dda91ecd-e902-47c1-8f9c-111a64e15678");
        Guid _PROVIDER_MS_SW_SHADOW_COPY_10 = new Guid("b5946137-7b9f-4925-af80-51abd60b20d5");
        Guid _PROVIDER_MS_FILE_SHARE_SHADOW_COPY = new Guid("89300202-3cec-4981-9171-19f59559e0f2");
        Guid _sqlServerWriter = new Guid("a65faa63-5ea8-4ebc-9dbd-a0c4db26912a");


        /// <summary>
        /// Walks the metadata gathered from the writers, adds every selectable component to the
        /// backup, and returns how many were added. The unique volume names of each added
        /// component's files are collected without duplicates, only to log which disks the writer
        /// needs; they are not added to the snapshot set here. A component that is not selectable
        /// still produces the log lines, with an empty volume list.
        /// </summary>
        private int AddSelectedBackupComponent(IVssBackupComponents vssService)
        {
            int compCount = 0;

            foreach (IVssExamineWriterMetadata writerMeta in vssService.WriterMetadata)
            {
                _log.Info("Writer name :" + writerMeta.WriterName + " # of comp in writer: " + writerMeta.Components.Count);
                foreach (IVssWMComponent comp in writerMeta.Components)
                {
                    List<string> addVolList = new List<string>();
                    //The component is selectable or not.
                    if (comp.Selectable)
                    {
                        vssService.AddComponent(writerMeta.InstanceId,
                            writerMeta.WriterId,
                            comp.Type,
                            comp.LogicalPath, comp.ComponentName);
                        _log.Info("Add Component: " + comp.ComponentName + " of writer(" + writerMeta.InstanceName + ")");
                        compCount++;

                        foreach (VssWMFileDescriptor file in comp.Files)  //Loop for all the file path assosiated to the component
                        {
                            string volumeName = GetUniqueVolumeNameByPath(file.Path);
                            if (volumeName != "" && volumeName != null)
                            {
                                if (!addVolList.Contains(volumeName))
                                {
                                    addVolList.Add(volumeName);
                                }
                            }

                        }
                    }
                    string addVolString = "";
                    foreach (string vol in addVolList)
                    {
                        addVolString = addVolString + " " + vol;
                    }
                    _log.Info(writerMeta.WriterName + " require the following disk to be added into Snapshot set:");
                    _log.Info(addVolString);
                }
            }
            return compCount;
        }
        /// <summary>
        /// Refreshes writer status from VSS, then logs name, error code and message, state and
        /// failure for each writer. TakeWinSnapshot calls it after metadata gathering, after
        /// PrepareForBackup and after DoSnapshotSet.
        /// </summary>
        private void LogWriterStatus(IVssBackupComponents vssService)
        {
            vssService.GatherWriterStatus();

            foreach (VssWriterStatusInfo status in vssService.WriterStatus)
            {
                _log.Info("Writer name: " + status.Name);
                _log.Info("Writer error code: " + status.ApplicationErrorCode);
                _log.Info("Writer error msg： " + status.ApplicationErrorMessage);
                _log.Info("Writer state: " + status.State);
                _log.Info("Writer failure: " + status.Failure);
            }
        }

        /// <summary>
        /// Calls the storage-side handler for each volume and then adds the volume to the set under
        /// the ZENRATEC hardware provider. A volume already in the set is silently skipped.
        /// </summary>
        private void AddToSnapshotSet(IVssBackupComponents vssService, List<String> volumeList, TakeSnapshotHandler takeSnapshotHandler = null)
        {
            // Both LUN lists are fetched once per call, so the PowerShell disk query in
            // GetFclunList runs even when no handler is given.
            List<VssRequester.VolumeInfo> volInfos = new List<VssRequester.VolumeInfo>(VssRequester.GetVolumesByVenderId("ZENRATEC"));

            List<VolumeInfo> fclunList = GetFclunList();
            foreach (String volume in volumeList)
            {
                try
                {
                    bool istakeSnapshot = false;
                    if (takeSnapshotHandler != null)
                    {
                        // Matching is a substring test of each volPath against the requested
                        // volume, so one volume can match several entries and the handler then
                        // runs once per match. For example, volume F:\ matches a volPath of E:\
                        // F:\.
                        foreach (VolumeInfo volInfo in volInfos)
                        {
                            if (volInfo.volPath.Contains(volume))
                            {
                                takeSnapshotHandler(volInfo.lunNaa);
                                istakeSnapshot = true;
                            }
                        }

                        // The disk list from GetFclunList is consulted only when the native list
                        // had no match for this volume.
                        if (!istakeSnapshot)
                        {
                            foreach (VolumeInfo fclun in fclunList)
                            {
                                if (fclun.volPath.Contains(volume))
                                {
                                    takeSnapshotHandler(fclun.lunNaa);
                                    istakeSnapshot = true;
                                }

                            }
                        }
                    }

                    // Runs after the handler, so if the handler throws, the volume is not added
                    // and the exception ends the loop.
                    vssService.AddToSnapshotSet(volume, _PROVIDER_ZENRATEC_VSS_HW);
                }
                catch (VssObjectAlreadyExistsException)
                {

                }
                catch (Exception ex)
                {
                    // Any other failure is logged and rethrown, leaving the remaining volumes
                    // unadded. TakeWinSnapshot's catch then aborts the backup and records the
                    // error.
                    _log.Error(ex.ToString());
                    _log.Error(ex.StackTrace);
                    throw ex;
                }
            }
        }

        #region public

        /// <summary>
        /// Runs one full VSS backup sequence for the volumes and returns 0 on success or -1 on
        /// failure, writing the outcome to the TaskManager record for taskId. Progress is set to
        /// 10, 30, 50 and 70 along the way, and the final update uses state Done with progress 100
        /// and result code 0. None of these updates has any effect if taskId was never registered,
        /// since they only change an existing record.
        /// </summary>
        public int TakeWinSnapshot(string taskId, string lunNaa, List<string> volumeList, TakeSnapshotHandler takeSnapshotHandler = null)
        {
            if (takeSnapshotHandler == null)
            {
                _log.Error("21574861457");
            }
            lock (_lock4TakeSnapshot)
            {
                TaskManager tm = TaskManager.GetInstance();


                try
                {
                    //
                    // Window Server VSS Service
                    //   
                    VSSWriterSetting vssWriterSetting = AgentDatabase.GetInstance().vssWriterSetting;





                    // The settings are only logged here; later steps use IsAllVSSWriterSelected,
                    // VSSWriterList and the two script paths.
                    _log.Debug("vssWriterSetting Configured: " + vssWriterSetting.Configured);
                    _log.Debug("vssWriterSetting IsAllVSSWriterSelected: " + vssWriterSetting.IsAllVSSWriterSelected);
                    _log.Debug("vssWriterSetting PreScriptPath: " + vssWriterSetting.PreScriptPath);
                    _log.Debug("vssWriterSetting PostScriptPath: " + vssWriterSetting.PostScriptPath);
                    for (int i = 0; i < vssWriterSetting.VSSWriterList.Count; i++)
                    {
                        _log.Debug("vssWriterSetting VSSWriterList[" + (i + 1) + "]: " + vssWriterSetting.VSSWriterList[i].VSSWriterName
                            + ", ID: " + vssWriterSetting.VSSWriterList[i].VSSWriterID);
                    }


                    // The host volume list is fetched only for debug logging.
                    VolumePathUUID[] volPathUUIDs = GetHostVolumePathAndUUID();
                    for (int i = 0; i < volPathUUIDs.Length; i++)
                    {
                        VolumePathUUID volumePathUUID = volPathUUIDs[i];
                        _log.Debug("Volume Path: " + volumePathUUID.volumePath + " Unique Volume Name: " + volumePathUUID.volumeUniqueVolumeName);
                    }

                    // Disposed at the end of the using block on every path, including after
                    // AbortBackup.
                    using (IVssBackupComponents vssService = VssUtils.LoadImplementation().CreateVssBackupComponents())
                    {
                        try
                        {
                            //
                            // Initialize vss service
                            //
                            vssService.InitializeForBackup(null);
                            // The arguments are, in order: select components, back up bootable
                            // system state, a full backup type, and no partial file support.
                            vssService.SetBackupState(true, true, VssBackupType.Full, false);
                            vssService.SetContext(VssSnapshotContext.Backup);

                            // With a specific writer selection, each configured writer id is
                            // enabled by class before metadata is gathered. A malformed id makes
                            // new Guid throw, which lands in the catch below.
                            if (!vssWriterSetting.IsAllVSSWriterSelected)
                            {
                                foreach (VSSWriter writer in vssWriterSetting.VSSWriterList)
                                {
                                    vssService.EnableWriterClasses(new Guid[] { new Guid(writer.VSSWriterID) });
                                }
                            }

                            //
                            // Gather for metadata form writer
                            //
                            vssService.GatherWriterMetadata();
                            LogWriterStatus(vssService);

                            int compCount = 0;
                            // Components are added only when every writer is selected or at least
                            // one is configured. An empty selection with IsAllVSSWriterSelected
                            // false therefore backs up volumes with no components.
                            if (vssWriterSetting.IsAllVSSWriterSelected || vssWriterSetting.VSSWriterList.Count > 0)
                            {
                                compCount = AddSelectedBackupComponent(vssService);
                            }

                            _log.Debug("Backup components count: " + compCount);

                            int compCount2 = 0;
                            // Recounts the components now in the backup, for logging only.
                            foreach (IVssWriterComponents writer in vssService.WriterComponents) //Loop for all selected Writer
                            {
                                _log.Debug("Writer Name: " + writer.WriterId);

                                foreach (IVssComponent component in writer.Components)
                                {
                                    _log.Debug("\t\tComponent Name: " + component.ComponentName);
                                    compCount2++;
                                }
                            }
                            _log.Debug("Backup components count2: " + compCount2);

                            tm.UpdateTaskStatusProgress(taskId, 10); _log.Debug("Task progress: 10");


                            // Start of the retry window measured against MAX_WAITING_TIME.
                            DateTime tryingStartTime = DateTime.Now;
                            // Repeats the whole snapshot-set sequence only on
                            // VssSnapshotSetInProgressException; every other exception leaves the
                            // loop for the catch around it. Each retry calls StartSnapshotSet
                            // again and runs the LUN handler again for each volume.
                            while (true)
                            {
                                try
                                {
                                    _log.Debug("vssService StartSnapshotSet()");
                                    vssService.StartSnapshotSet();

                                    _log.Debug("vssService AddToSnapshotSet(volumeList)");
                                    /// Add the Volumes with shadow copies to the Shadow copy set
                                    AddToSnapshotSet(vssService, volumeList, takeSnapshotHandler);

                                    tm.UpdateTaskStatusProgress(taskId, 30); _log.Debug("Task progress: 30");



                                    tm.UpdateTaskStatusProgress(taskId, 50); _log.Debug("vssService PrepareForBackup and GatherWriterStatus. Task progress: 50");

                                    /// ask each writer to get ready for BackupShadowCopy
                                    vssService.PrepareForBackup();
                                    LogWriterStatus(vssService);

                                    tm.UpdateTaskStatusProgress(taskId, 70); _log.Debug("vssClient DoSnapshotSet. Task progress: 70");
                                    // The post-script runs whether DoSnapshotSet succeeds or
                                    // throws. Each script is waited on until it finishes.
                                    try
                                    {
                                        // The pre-script runs after PrepareForBackup and right
                                        // before DoSnapshotSet. exeScript catches its own errors,
                                        // so a failing script does not stop the snapshot.
                                        if (vssWriterSetting.PreScriptPath != "")
                                        {
                                            this.exeScript(vssWriterSetting.PreScriptPath);
                                        }

                                        /// run quiesce process and snapshot
                                        vssService.DoSnapshotSet();
                                    }
                                    finally
                                    {
                                        if (vssWriterSetting.PostScriptPath != "")
                                        {
                                            this.exeScript(vssWriterSetting.PostScriptPath);
                                        }
                                    }

                                    LogWriterStatus(vssService);

                                    // Tells the writers the backup finished before the task is
                                    // marked Done.
                                    vssService.BackupComplete();

                                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Done, 100, TaskManager.SnapAction.takeSnapshot, 0, "n/a");
                                    return 0;
                                }
                                catch (VssSnapshotSetInProgressException vssI)
                                {
                                    _log.Error("Get exception!!! Exception: " + vssI.ToString());
                                    // Once more than 30 minutes have passed since the first
                                    // attempt, the exception is rethrown and recorded as an error;
                                    // otherwise the loop waits 30 seconds and tries again. With
                                    // attempts that fail quickly, that allows about 60 attempts.
                                    if ((DateTime.Now - tryingStartTime).TotalMilliseconds > MAX_WAITING_TIME)
                                    {
                                        throw vssI;
                                    }
                                    Thread.Sleep(30 * 1000);
                                }
                            }
                        }
                        catch (Exception vssEx)
                        {
                            // The backup is aborted before the result code is chosen. If
                            // AbortBackup itself throws, the outer catch records code -7 instead.
                            SnapAgent.GetInstance().RemoveTaskInfoByTaskId(taskId);
                            vssService.AbortBackup();
                            string errtype = "";
                            errtype = vssEx.GetType().FullName;
                            // Matching is on the exact full type name, so subclasses of these
                            // exceptions fall to the default case with code -1.
                            switch (errtype)
                            {
                                // A COMException is reported as a failure, both in the event log and
                                // in the task status, since the backup has been aborted.
                                case "System.Runtime.InteropServices.COMException":
                                    string sCaption = "ZENRATEC SnapAgent";
                                    string sMessage = "SnapAgent failed to take application consistent snapshot.";
                                    EventLog.WriteEntry(sCaption, sMessage, EventLogEntryType.Error);
                                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -1, vssEx.Message);
                                    break;
                                case "Alphaleonis.Win32.Vss.VssHoldWritesTimeoutException":
                                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -8, "Vss can not hold writer in 10 seconds");
                                    break;
                                case "Alphaleonis.Win32.Vss.VssUnexpectedProviderErrorException":
                                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -7, vssEx.Message);
                                    break;
                                case "Alphaleonis.Win32.Vss.VssVolumeNotSupportedByProviderException":
                                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -1, vssEx.Message);
                                    break;
                                case "Alphaleonis.Win32.Vss.VssProviderNotRegisteredException":
                                    // The constant is cast unchecked because it is larger than
                                    // int.MaxValue, so it is stored as a negative ResultCode.
                                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, unchecked((int)0x80000201), "VSS HW provider error");
                                    break;
                                default:
                                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -1, vssEx.Message);
                                    break;
                            }

                            _log.Error("take snapshot error: " + vssEx.ToString() + " HResult: " + vssEx.Message);
                        }
                        // Reached only after the catch above has recorded the failure; the success
                        // path returns 0 from inside the loop.
                        return -1;
                    }//end of using (IVssBackupComponents vssService)
                }
                catch (Exception ex)
                {
                    // Handles failures before the VSS component exists, such as reading settings,
                    // the native volume calls or loading the implementation, plus anything thrown
                    // from the catch above. All of these are recorded with code -7.
                    _log.Error(string.Format("Vss initialize failed. Error message: {0} {1}", ex.ToString(), ex.StackTrace));
                    tm.UpdateTaskStatus(taskId, lunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -7, ex.Message);
                    return -1;
                }
            }
        }


        /// <summary>Run a new process on Windows</summary>
        /// <param name="scriptPath">script absolute path</param>
        public void exeScript(string scriptPath)
        {
            // Chooses the interpreter from the lower-cased extension, so .PS1 and .ps1 behave
            // alike, while an unknown extension runs nothing and logs nothing. Every error,
            // including an interpreter that GetApplicationPath could not find and so returned as
            // an empty file name, ends in the catch below and is only logged.
            try
            {
                String execName;
                String execPath;
                String fileArg;
                String fileArgPre;


                String scriptExtension;
                // GetExtension returns the last dot suffix including the dot, which is the form
                // the case labels use.
                scriptExtension = System.IO.Path.GetExtension(scriptPath);

                scriptExtension = scriptExtension.ToLower();

                ProcessStartInfo pStartInfo = new ProcessStartInfo();
                switch (scriptExtension)
                {
                    case ".ps1":  //execute powershell script
                                  //powershell.exe "&'sample.ps1'"
                        execPath = this.GetApplicationPath("powershell.exe");
                        // Wraps the path in a PowerShell single-quoted string run with the call
                        // operator, doubling any single quote. For example, C:\it's.ps1 becomes
                        // "&'C:\it''s.ps1'".
                        fileArg = "\"&'" + scriptPath.Replace("'", "''") + "'\"";
                        pStartInfo.FileName = execPath;
                        pStartInfo.Arguments = fileArg;
                        pStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        StartAndWait(pStartInfo);
                        break;

                    case ".py":  //execute python script
                                 //python "sample.py"
                        execPath = this.GetApplicationPath("python.exe");
                        fileArgPre = "";
                        fileArg = fileArgPre + "\"" + scriptPath + "\"";
                        pStartInfo.FileName = execPath;
                        pStartInfo.Arguments = fileArg;
                        pStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        StartAndWait(pStartInfo);
                        break;

                    case ".pyw":  //execute python script without python command window
                                  //pythonw "sample.pyw"
                        execPath = this.GetApplicationPath("pythonw.exe");
                        fileArg = "\"" + scriptPath + "\"";
                        pStartInfo.FileName = execPath;
                        pStartInfo.Arguments = fileArg;
                        pStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        StartAndWait(pStartInfo);
                        break;

                    case ".pl":  //execute perl script
                    case ".plx":  //execute perl script
                                  //perl "sample.pl"
                        execPath = this.GetApplicationPath("perl.exe");
                        fileArg = "\"" + scriptPath + "\"";
                        pStartInfo.FileName = execPath;
                        pStartInfo.Arguments = fileArg;
                        pStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        StartAndWait(pStartInfo);
                        break;

                    case ".bat":  //execute windows command script
                    case ".cmd":  //execute windows command script
                                  //cmd "$(ScriptName).cmd"
                        execName = scriptPath;
                        // Batch files are started directly by path, with no interpreter lookup.
                        pStartInfo.FileName = execName;
                        pStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        StartAndWait(pStartInfo);
                        break;

                    case ".xml":  //execute ant script 
                                  //ant "sample.xml"
                        execPath = this.GetApplicationPath("ant.bat");
                        // Ant scripts go through cmd in runAntScript instead of StartAndWait.
                        this.runAntScript(scriptPath, execPath);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                _log.Error("Run script failed: " + e.Message);
            }
        }

        /// <summary>
        /// Starts a script's interpreter and waits until it exits, so the snapshot follows the
        /// finished script.
        /// </summary>
        private static void StartAndWait(ProcessStartInfo startInfo)
        {
            using (Process p = Process.Start(startInfo))
            {
                // Process.Start can return null when no new process is started. WaitForExit has no
                // timeout, so TakeWinSnapshot stays inside its lock until the script ends.
                if (p != null) p.WaitForExit();
            }
        }

        /// <summary>
        /// get application executed file path by application name
        /// </summary>
        /// <param name="applicationName">application name</param>
        public string GetApplicationPath(string applicationName)
        {
            string message = "";
            string result = "";
            try
            {
                // Runs where inside an interactive cmd fed through redirected input, so the output
                // also contains cmd's prompt and the echoed commands.
                Process winCmd = new Process();
                winCmd.StartInfo.FileName = "cmd.exe";
                winCmd.StartInfo.UseShellExecute = false;
                winCmd.StartInfo.RedirectStandardInput = true;
                winCmd.StartInfo.RedirectStandardOutput = true;
                winCmd.StartInfo.CreateNoWindow = true;
                winCmd.Start();

                winCmd.StandardInput.WriteLine("where " + applicationName);
                winCmd.StandardInput.WriteLine("exit");

                while ((result = winCmd.StandardOutput.ReadLine()) != null)
                {
                    // Echoed prompt and command lines, and any error text, fail this file test and
                    // are skipped.
                    if (System.IO.File.Exists(result))
                    {
                        message = result.Trim(); //only get the first one command executed application path
                        break;
                    }
                }
                winCmd.WaitForExit();
                winCmd.Close();
            }
            catch (Exception e)
            {
                message = "";
                _log.Error("Get " + applicationName + " path failed: " + e.Message);
            }
            // An empty string means the application was not found or the lookup failed.
            return message;
        }

        /// <summary>
        /// Lists writable, partitioned disks whose manufacturer is exactly "ZENRATEC". volPath
        /// holds their drive roots joined by spaces, e.g. "E:\ F:\", and lunNaa holds the
        /// lower-cased unique id.
        /// </summary>
        public List<VolumeInfo> GetFclunList()
        {
            // Runs Get-Disk and keeps only disks whose model and manufacturer are both set, then
            // runs Get-Partition for each kept disk to collect its drive letters. Only volPath and
            // lunNaa are filled in; the other VolumeInfo fields keep their defaults.
            List<VolumeInfo> fcLunList = new List<VolumeInfo>();

            using (PowerShell PowerShellInstance = PowerShell.Create())
            {
                PowerShellInstance.AddScript("Get-Disk");

                foreach (PSObject outputItem in PowerShellInstance.Invoke())
                {
                    if (outputItem.Properties["model"].Value != null && outputItem.Properties["manufacturer"].Value != null)
                    {
                        string model = outputItem.Properties["model"].Value.ToString().Trim();
                        string manufacturer = outputItem.Properties["manufacturer"].Value.ToString().Trim();
                        // string.Compare here is case-sensitive and is applied to the trimmed
                        // manufacturer.
                        if (string.Compare(manufacturer, "ZENRATEC") == 0)
                        {
                            Boolean isReadOnly = Boolean.Parse(outputItem.Properties["isReadOnly"].Value.ToString());
                            int NumberOfPartitions = Int32.Parse(outputItem.Properties["NumberOfPartitions"].Value.ToString());
                            if ((!isReadOnly) && NumberOfPartitions > 0)
                            {
                                VolumeInfo volumeInfo = new VolumeInfo();
                                // A separate PowerShell instance for each disk queries that disk's
                                // partitions by its disk number.
                                PowerShell PowerShellInstance1 = PowerShell.Create();
                                PowerShellInstance1.AddCommand("Get-Partition");
                                PowerShellInstance1.AddParameter("DiskNumber", outputItem.Properties["number"].Value);
                                StringBuilder sb = new StringBuilder();
                                foreach (PSObject psObject in PowerShellInstance1.Invoke())
                                {
                                    string driveLetter = psObject.Properties["driveletter"].Value.ToString().Trim();
                                    // A partition with no letter reports a NUL character, which
                                    // Trim() leaves in place; removing it lets the length check
                                    // skip such partitions.
                                    driveLetter = driveLetter.Trim('\0');
                                    if ((driveLetter.Length > 0) && (!String.IsNullOrEmpty(driveLetter)))
                                    {
                                        if (sb.ToString().Length == 0)
                                        {
                                            sb.Append(String.Format("{0}:\\", driveLetter));
                                        }
                                        else
                                        {
                                            sb.Append(String.Format(" {0}:\\", driveLetter));
                                        }
                                    }
                                }

                                volumeInfo.volPath = sb.ToString();
                                // AddToSnapshotSet passes this id to the handler when the native
                                // list has no match for the volume.
                                volumeInfo.lunNaa = outputItem.Properties["uniqueid"].Value.ToString().Trim().ToLower();
                                fcLunList.Add(volumeInfo);
                            }
                        }
                    }
                }
            }
            return fcLunList;
        }

        /// <summary>call external cmd execute ant build.xml</summary>
        /// <param name="buildFilePath">script absolute path</param>
        public void runAntScript(string buildFilePath, string antPath)
        {
            // Changes drive and directory to the build file's folder with cd /d, then runs ant
            // with no arguments, so ant picks up its default build file from that folder.
            try
            {
                Process winCmd = new Process();
                winCmd.StartInfo.FileName = "cmd.exe";
                winCmd.StartInfo.UseShellExecute = false;
                winCmd.StartInfo.RedirectStandardInput = true;
                winCmd.StartInfo.RedirectStandardOutput = true;
                winCmd.StartInfo.CreateNoWindow = true;
                winCmd.Start();

                winCmd.StandardInput.WriteLine("cd /d \"" + System.IO.Path.GetDirectoryName(buildFilePath) + "\"");//' ant build.xml
                winCmd.StandardInput.WriteLine("\"" + antPath + "\"");
                winCmd.StandardInput.WriteLine("exit");

                // ReadToEnd returns only after cmd exits, so this call waits for the ant run and
                // logs its whole output at debug level.
                _log.Debug(winCmd.StandardOutput.ReadToEnd());
                winCmd.WaitForExit();
                winCmd.Close();
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, as in the other script runners.
                _log.Error("Run ant build.xml failed: " + e.Message + ", build.xml path: " + buildFilePath + ", ant path: " + antPath);
            }
        }
        #endregion public
        #endregion
    }
}
