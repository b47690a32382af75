/*
 * Exposes the snapshot agent's remote operations: reporting agent and system information, starting
 * snapshot and revert tasks, and reporting task and LUN status. It combines a native volume
 * library, PowerShell disk and initiator-port queries, and the agent database to decide which LUNs
 * a registered NAS serves on this host. Each public operation first resolves the NAS and agent
 * record from the security key, then does its work, and stores its outcome in `_resultCode` and
 * `_resultMsg`; callers read these afterwards through `GetResultCode` and `GetResultMessage`.
 * Snapshot and revert calls only validate and start a background thread, then return; progress is
 * recorded in `TaskManager` and read back by `GetSnapshotTaskStatus`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;
using ZENRATEC.Agent.Database;
using ZENRATEC.SnapAgent.Util;
using System.Management.Automation;
using ZENRATEC.Util;
using ZENRATEC.SnapAgent;
using static ZENRATEC.RemoteAPI.Nas.NAS;
using log4net;

namespace ZENRATEC.SnapAgent
{
    /// <summary>
    /// Used as a single shared instance obtained from `GetInstance`, so the result code, result
    /// message and system-info cache hold the outcome of whichever call last set them.
    /// </summary>
    public class SaRPC
    {
        /// <summary>
        /// Result codes written to `_resultCode`; zero means success, and the methods below also
        /// set small negative codes (-1 to -7, -1000) directly.
        /// </summary>
        public const int EVENT_SUCCESSFUL = 0;

        public const int ERROR_MISC = -2147483648;
        public const int ERROR_GENERAL = -2147483392;

        // Windows Snapshot Request
        public const int ERROR_TAKE_WINDOWS_SNAPSHOT = -2147483136;
        public const int ERROR_TAKE_VMWARE_SNAPSHOT = -2147482880;
        public const int ERROR_REVERT_WINDOWS_SNAPSHOT = -2147482624;
        public const int ERROR_REVERT_VMWARE_SNAPSHOT = -2147482368;

        // Snapshot Agent
        public const int ERROR_BUSY_ANOTHER_TASK_IN_PROGRESS = -2147483392;
        public const int ERROR_SNAPSHOT_SNAPAGENT_TAKE_WIN_SNAPSHOT_FAIL = -2147483136;
        public const int ERROR_NO_VSS_HWPROVIDER_SUPPORT = -2147483135;

        /// <summary>
        /// Backing field for `GetInstance`; created lazily on the first call and reused afterwards.
        /// </summary>
        protected static SaRPC _this = null;

        //Windows log
        private static readonly ILog _log = LogManager.GetLogger(typeof(SaRPC));

        public enum ShareType
        {
            IScsi,
            NFS,
            CIFS,
            FC
        }

        public enum OsType
        {
            Windows,
            vSphere,
            Linux,
            MacOsX
        }

        /// <summary>
        /// Numeric agent states; `GetSystemInfo` reports 0, which matches `Online`.
        /// </summary>
        public enum AgentStatus 
        {
            CheckingVolume = 2,
            TakingSnapshot = 1,
            Online = 0,
            Offline = -1,
            AuthenticationFailed = -2,
        }

        /// <summary>
        /// Outcome of the most recent operation, overwritten by nearly every public method and read
        /// through `GetResultCode`/`GetResultMessage`.
        /// </summary>
        protected int _resultCode;
        protected string _resultMsg;
        /// <summary>
        /// Last system information built by `GetSystemInfo`; it is rebuilt and read only while
        /// `_sysInfoLock` is held.
        /// </summary>
        protected SaData.StructSystemInfo _sysInfoCache;

        /// <summary>
        /// Guards `_sysInfoCache`: one thread rebuilds it under `Monitor.TryEnter`, and any thread
        /// returns it under `lock`.
        /// </summary>
        private object _sysInfoLock = new object();

        /// <summary>
        /// Native record read with `Marshal.PtrToStructure`; field order and the ANSI string
        /// marshalling must match the native layout, because `Marshal.SizeOf` of this struct is
        /// also the stride used to step through the returned array.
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

        public struct HostIscsiInfo
        {            
            [MarshalAs(UnmanagedType.LPStr)]
            public string initiatorIqn;            
        }

        public struct VolumePathUUID
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string volumePath;
            [MarshalAs(UnmanagedType.LPStr)]
            public string volumeUniqueVolumeName;
        }        
        #region RCP4Jni_dll

        /// <summary>
        /// Native entry points in QDll.dll take and return ANSI strings; the array-returning ones
        /// report an element count and a pointer to contiguous structs.
        /// </summary>
        [DllImport("QDll.dll", EntryPoint = "GetVolumePathByLunNaa", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string GetVolumePathByLunNaa(string lunNaa);

        [DllImport("QDll.dll", EntryPoint = "GetVolumesByVenderId", CharSet = CharSet.Ansi)]
        private static extern int GetVolumesByVenderId(string venderId, out IntPtr volInfos);

        [DllImport("QDll.dll", EntryPoint = "GetVolumePathBydeviceNumber", CharSet = CharSet.Ansi)]
        private static extern string GetVolumePathBydeviceNumber(int deviceNumber);

        [DllImport("QDll.dll", EntryPoint = "GetHostIscsiInitiatorIqns", CharSet = CharSet.Ansi)]
        private static extern int GetHostIscsiInitiatorIqns(out IntPtr hostIscsiInfos);

        [DllImport("QDll.dll", EntryPoint = "GetHostVolumePathAndUUID", CharSet = CharSet.Ansi)]
        private static extern int GetHostVolumePathAndUUID(out IntPtr volInfos);
#endregion

        /// <summary>
        /// Converts the text device number to int before the native call; a non-numeric value
        /// throws `FormatException` out to the caller.
        /// </summary>
        private static string GetVolumePathByDeviceNumber(string deviceNumber)
        {
            return GetVolumePathBydeviceNumber(int.Parse(deviceNumber));
        }

        /// <summary>
        /// Reads `count` consecutive `VolumeInfo` structs starting at the native pointer, advancing
        /// the pointer by the struct size each time. For example, with a count of 2 and a struct
        /// size of 64, the reads happen at offsets 0 and 64. A count of 0 gives an empty array
        /// without touching the pointer, and a negative count makes the array allocation throw.
        /// </summary>
        public static VolumeInfo[] GetVolumesByVenderId(string venderId)
        {
            IntPtr volInfos;
            int count = GetVolumesByVenderId(venderId, out volInfos);
            VolumeInfo[] result = new VolumeInfo[count];
            for (int index = 0; index < count; index++)
            {
                result[index] = (VolumeInfo)Marshal.PtrToStructure(volInfos, typeof(VolumeInfo));
                volInfos = new IntPtr(volInfos.ToInt64() + Marshal.SizeOf(typeof(VolumeInfo)));
            }
            return result;
        }

        /// <summary>
        /// Same stride walk as `GetVolumesByVenderId`, over the host's iSCSI initiator records.
        /// </summary>
        private static HostIscsiInfo[] GetHostIscsiInitiatorIqns()
        {
            IntPtr hostIscsiInfos;
            int count = GetHostIscsiInitiatorIqns(out hostIscsiInfos);
            HostIscsiInfo[] result = new HostIscsiInfo[count];
            for (int index = 0; index < count; index++)
            {
                result[index] = (HostIscsiInfo)Marshal.PtrToStructure(hostIscsiInfos, typeof(HostIscsiInfo));
                hostIscsiInfos = new IntPtr(hostIscsiInfos.ToInt64() + Marshal.SizeOf(typeof(HostIscsiInfo)));
            }
            return result;
        }

        /// <summary>
        /// Same stride walk over the host's volume path and unique-name pairs, logging each
        /// element's address as it goes.
        /// </summary>
        private static VolumePathUUID[] GetHostVolumePathAndUUID()
        {
            IntPtr volInfos;
            int count = GetHostVolumePathAndUUID(out volInfos);
            VolumePathUUID[] result = new VolumePathUUID[count];
            for (int index = 0; index < count; index++)
            {
                result[index] = (VolumePathUUID)Marshal.PtrToStructure(volInfos, typeof(VolumePathUUID));
                _log.Debug(volInfos.ToString());
                volInfos = new IntPtr(volInfos.ToInt64() + Marshal.SizeOf(typeof(VolumePathUUID)));
            }
            return result;
        }

        /// <summary>
        /// Protected so that instances come from `GetInstance` or a subclass.
        /// </summary>
        protected SaRPC()
        {
        }

        public static SaRPC GetInstance()
        {
            if (_this == null)
            {
                _this = new SaRPC();
            }
            return _this;
        }

        ///<summary>
        ///Get the SnapAgent basic information
        ///</summary>
        public SaData.StructBasicInfo GetBasicInfo()
        {
            SaData.StructBasicInfo result;

            try
            {
                // If any database lookup throws, every field falls back to "unknown" and the
                // result code becomes -1000.
                result.agentId = AgentDatabase.GetInstance().AgentID;
                result.agentVersion = AgentDatabase.GetInstance().Version;
                result.windowsVersion = System.Environment.OSVersion.VersionString;
                _resultCode = 0;
                _resultMsg = "n/a";
            }
            catch (Exception)
            {
                result.agentId = "unknown";
                result.agentVersion = "unknown";
                result.windowsVersion = "unknown";
                _resultCode = -1000;
                _resultMsg = "unknown";
            }
            return result;
        }

        ///<summary>
        ///Get the system information.
        ///This method maybe the most important method in the Snapshot Agent, because of several reasons:
        ///One, we get success from the RPC method, we know the Snapshot Agent is working now.
        ///Two, the Controller update the agent list via call this method, if the Controller know we have new LUNs, it will create the new LUNs schdule task.
        ///Three, we know whether the Snapshot Agent has the latest executeble program from the return value: agentVersion.
        ///</summary>
        public SaData.StructSystemInfo GetSystemInfo(string clientIp, string securityKey)
        {
            AgentDatabase db = AgentDatabase.GetInstance();
            // The security key selects the NAS; a missing match is reported as -4 with an empty
            // struct, before any host scanning.
            NasData nas = db.FindNasDataBySecurityKey(securityKey);
            if (nas == null)
            {
                _resultCode = -4;
                _resultMsg = "No match NAS";
                return new SaData.StructSystemInfo();
            }
            else 
            {
                // This overwrites clientIp, so whatever the caller passed is never used. The value
                // later becomes nas.RegisterNasIp.
                clientIp = SnapAgent.GetInstance().getNasIPAddress(nas);
                // The agent record must match both the NAS serial number and the key; otherwise
                // the call returns -5.
                ZENRATEC.Agent.Database.SnapAgent snapAgent = AgentDatabase.GetInstance().FindSnapAgentByNasIdentityAndSaKey(nas.SerialNumber, securityKey);
                if (snapAgent == null)
                {
                    _resultCode = -5;
                    _resultMsg = "A wrong NAS.";                    
                    return new SaData.StructSystemInfo();
                }
                // `TryEnter` lets only one caller rebuild the cache. A caller that fails to get
                // the lock skips the rebuild, then blocks in the `lock` below and returns the
                // cache that the other thread just produced.
                if (Monitor.TryEnter(_sysInfoLock))
                {
                    try
                    {
                        _sysInfoCache.agentVersion = AgentDatabase.GetInstance().AgetntVersion;
                        _sysInfoCache.agentStatus = 0;
                        _sysInfoCache.osVersion = SnapAgent.GetInstance().GetOsVersion(snapAgent);
                        _sysInfoCache.osType = (int)snapAgent.AgentType;
                        _sysInfoCache.shareList = new List<SaData.StructShareInfo>();
                        List<string> lunList = new List<string>();

                        // Only Windows and VMware agents fill `shareList`; for any other agent
                        // type it stays as the empty list created above.
                        switch (snapAgent.AgentType) 
                        {
                            case SnapAgentType.Windows:
                                #region is windows Snapshot Agent
                                // Lists native volumes for vendor "ZENRATEC". It keeps only those
                                // whose NAS IP belongs to this NAS and whose NAA has not been
                                // seen, and skips volumes without a path.
                                foreach (VolumeInfo info in SaRPC.GetVolumesByVenderId("ZENRATEC"))
                                {
                                    if (nas.ContainedIp(info.nasIp) && !lunList.Contains(info.lunNaa))
                                    {
                                        if (info.volPath.Length > 0)
                                        {
                                            SaData.StructShareInfo shareInfo;
                                            shareInfo.type = (int)ShareType.IScsi;
                                            shareInfo.identity = info.lunNaa;
                                            // Commas in the volume path become spaces, so "a,b" is
                                            // reported as "a b"; `isMounted` is true here, since
                                            // empty paths were skipped.
                                            string volPath = info.volPath.Replace(",", " ");
                                            shareInfo.volumeName = volPath;
                                            shareInfo.volumePath = volPath;
                                            shareInfo.isMounted = shareInfo.volumePath.Length > 0;
                                            _sysInfoCache.shareList.Add(shareInfo);
                                            lunList.Add(info.lunNaa);
                                        }
                                    }
                                }

                                // FC LUNs are found separately: first the NAAs this NAS exposes to
                                // host FC ports, then the matching local disks.
                                List<string> fcLunNaaList = GetFcLunNaaByNas(nas);
                                if (fcLunNaaList.Count > 0)
                                {
                                    List<VolumeInfo> list = GetFclunList(fcLunNaaList);
                                    foreach (VolumeInfo fcinfo in list)
                                    {
                                        // The same LUN can be seen through more than one initiator
                                        // port, so NAAs already collected (from iSCSI or an
                                        // earlier FC disk) are skipped. An FC disk with no drive
                                        // path is still listed, with `isMounted` false.
                                        if (!lunList.Contains(fcinfo.lunNaa))//For 2 initiator ports
                                        {
                                            SaData.StructShareInfo fcshareInfo;
                                            fcshareInfo.type = (int)ShareType.FC;
                                            fcshareInfo.identity = fcinfo.lunNaa;
                                            fcshareInfo.volumeName = fcinfo.volPath;
                                            fcshareInfo.volumePath = fcinfo.volPath;
                                            fcshareInfo.isMounted = fcshareInfo.volumePath.Length > 0;
                                            _sysInfoCache.shareList.Add(fcshareInfo);
                                            lunList.Add(fcinfo.lunNaa);
                                        }
                                    }
                                }
                                // The NAS record keeps the full NAA list from this scan; it is
                                // saved together with the registered IP by `WriteToDatabase`
                                // below.
                                nas.lunList = lunList;
                                #endregion
                                break;
                            case SnapAgentType.VMware:
                                _sysInfoCache.shareList = SnapAgent.GetInstance().GetShares(nas);
                                break;
                        }
                        nas.RegisterNasIp = clientIp;
                        db.WriteToDatabase();
                    }
                    catch (Exception ex)
                    {
                        _resultCode = -6;
                        _resultMsg = ex.ToString();
                        _log.Error(ex.StackTrace);                        
                        return new SaData.StructSystemInfo();
                    }
                    finally
                    {
                        Monitor.Exit(_sysInfoLock);
                    }
                }

                // Reached both after a rebuild and after losing the `TryEnter` race, so in both
                // cases the reply is success with the current cache.
                _resultCode = 0;
                _resultMsg = "n/a";
                lock (_sysInfoLock)
                {
                    return _sysInfoCache;
                }
            }
        }

        ///<summary>
        ///Async take Snapshot
        ///Our timeout is 60 sec, to avoid timeout, we should run this method in an async thread.
        ///</summary>
        public void AsyncTakeSnapshot(string clientIp, string securityKey, string taskId, string taskLunNaa)
        {
            // The start time is captured here, so the durations logged later include the time
            // spent validating before the thread starts.
            DateTime startTaskTime = DateTime.Now;
            NasData nas = AgentDatabase.GetInstance().FindNasDataBySecurityKey(securityKey);
            clientIp = AgentDatabase.GetInstance().FindClientIpByNas(nas);
            if (nas == null)
            {
                _resultCode = -4; 
                _resultMsg = "No match NAS";
                return;
            }
            ZENRATEC.Agent.Database.SnapAgent snapAgent = AgentDatabase.GetInstance().FindSnapAgentByNasIdentityAndSaKey(nas.SerialNumber, securityKey);
            if (snapAgent == null)
            {
                _resultCode = -5;
                _resultMsg = "A wrong securityKey.";
                return;
            }

            // check conflict task
            Dictionary<string, string> hostList = new Dictionary<string, string>();

            // A request whose LUNs overlap a running task is refused with the busy code, and the
            // LUN name is included in the message.
            if (TaskManager.GetInstance().AreLunsBusy(taskLunNaa))
            {
                string lunName = SnapAgent.GetInstance().GetLunName(nas, taskLunNaa);
                _resultCode = ERROR_BUSY_ANOTHER_TASK_IN_PROGRESS;
                _resultMsg = string.Format("Windows VSS is processing another task. LUN Name: {0}, LUN NAA: {1}", lunName, taskLunNaa);
                return;
            }

            switch (snapAgent.AgentType)
            {
                // The Windows snapshot runs entirely on a new thread; this method returns success
                // once the thread has started, and the outcome is visible only through the task
                // status and the log.
                case SnapAgentType.Windows:
                    //Call the RPC method to take the snapshot.
                    Thread winSnap = new Thread(
                        delegate()
                        {
                            // The task is registered as Running before the snapshot starts, so
                            // status queries made while it runs find the task id.
                            TaskManager.GetInstance().AddTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Running, 0, TaskManager.SnapAction.takeSnapshot, 0, "n/a");
                            int taskResult = SnapAgent.GetInstance().TakeWinSnapshot(clientIp, securityKey, taskId, taskLunNaa);                            

                            TimeSpan processTime = DateTime.Now - startTaskTime;
                            _log.Debug(string.Format("===== AsyncTakeSaSnapshot taskId = {0} take {1} to finish task. taskResult = {2}", taskId, processTime.ToString(), taskResult.ToString()));
                        });
                    winSnap.Start();
                    break;

                case SnapAgentType.VMware:
                    //Call the RPC method to take the snapshot.
                    string[] lunNaaArray = taskLunNaa.Split(new Char[] { ',' });
                    // This validation runs on the calling thread, so a missing datastore is
                    // reported synchronously as -7 and no task thread is started.
                    try
                    {
                        foreach (String naa in lunNaaArray)
                        {
                            List<ZENRATEC.Util.VSphere.VsDatastore> vsDatastores = SnapAgent.GetInstance().GetDS(nas, naa);
                            if (vsDatastores.Count == 0)
                            {
                                throw new Exception(String.Format("Cannot find VsDatastore with LUN naa: {0}", naa));
                            }
                            List<string> mountedHosts = new List<string>();
                            foreach (ZENRATEC.Util.VSphere.VsDatastore vsDatastore in vsDatastores)
                            {
                                // Collects the hosts that mount each datastore backing this NAA,
                                // across all datastores found for it.
                                mountedHosts.AddRange(SnapAgent.GetInstance().GetMountedHostListIscsiInfo(vsDatastore));
                            }

                            foreach (KeyValuePair<string, string> atom in hostList)
                            {
                                if (!mountedHosts.Contains(atom.Key))
                                {
                                    _resultCode = -1;
                                    _resultMsg = String.Format("Cannot find the host {0} in vCenter, please check it with your administrator.", atom.Value);
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _resultCode = -7;
                        _resultMsg = "GetMountedHostListIscsiInfo failed " + ex.ToString() + ex.StackTrace;
                        return;
                    }

                    Thread vmware = new Thread(delegate()
                    {
                        bool taskResult = true;
                        try
                        {
                            // Three phases run in order: a pre-step for every NAA, a single
                            // snapshot call for the whole task, and a post-step for every NAA.
                            List<string> lunNaaList = lunNaaArray.ToList();
                            TaskManager.GetInstance().AddTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Running, 0, TaskManager.SnapAction.takeSnapshot, 0, "n/a");
                            taskResult = ThreadsUtil<string>.WaitForAsyncProcesses(lunNaaList, delegate(String naa)
                            {
                                return SnapAgent.GetInstance().preTakeVmwareSnapshot(nas, taskId, taskLunNaa, naa, clientIp) == 0;
                            }); 
                            // If the pre-step fails for any NAA (judged by the bool from
                            // `WaitForAsyncProcesses`), the snapshot and post-steps are skipped;
                            // the log line in `finally` still runs.
                            if (!taskResult)
                            {
                                return;
                            }

                            int abResult = SnapAgent.GetInstance().takeVmwareSnapshot(nas, taskId, taskLunNaa, clientIp);

                            // Post-steps run even if the snapshot call returned non-zero; a
                            // non-zero snapshot result then forces `taskResult` to false, whatever
                            // the post-steps returned.
                            taskResult = ThreadsUtil<string>.WaitForAsyncProcesses(lunNaaList, delegate(String naa)
                            {
                                return SnapAgent.GetInstance().postVmwareSnapshot(nas, taskId, taskLunNaa, naa, clientIp) == 0;
                            }); 
                            if (abResult != 0)
                            {
                                taskResult = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            _log.Error(ex.ToString());
                            _log.Error(ex.StackTrace);
                        }
                        finally
                        {
                            TimeSpan processTime = DateTime.Now - startTaskTime;
                            _log.Info(string.Format("===== AsyncTakeSaSnapshot taskId = {0} take {1} to finish task. taskResult = {2}", taskId, processTime.ToString(), taskResult.ToString()));
                        }
                    });
                    vmware.Start();
                    break;
            }

            _resultCode = 0;
            _resultMsg = "n/a";
        }
        
        /// <summary>
        /// Starts a revert task for VMware agents only; other agent types get -3. The checks and
        /// background-thread pattern match `AsyncTakeSnapshot`.
        /// </summary>
        public void AsyncRevertSnapshot(string clientIp, string securityKey, string taskId, string taskLunNaa)
        {
            NasData nas = AgentDatabase.GetInstance().FindNasDataBySecurityKey(securityKey);
            clientIp = AgentDatabase.GetInstance().FindClientIpByNas(nas);
            if (nas == null)
            {
                _resultCode = -4;
                _resultMsg = "No match NAS";
                return;
            }
            ZENRATEC.Agent.Database.SnapAgent snapAgent = AgentDatabase.GetInstance().FindSnapAgentByNasIdentityAndSaKey(nas.SerialNumber, securityKey);
            if (snapAgent == null)
            {
                _resultCode = -5;
                _resultMsg = "A wrong securityKey.";
                return;
            }

            if (snapAgent.AgentType != SnapAgentType.VMware)
            {
                _resultCode = -3;
                _resultMsg = "A mis-match function call is maded.";
                return;
            }

            TaskManager taskMgr = TaskManager.GetInstance();
            if (taskMgr.AreLunsBusy(taskLunNaa))
            {
                string lunName = SnapAgent.GetInstance().GetLunName(nas, taskLunNaa);
                _resultCode = ERROR_BUSY_ANOTHER_TASK_IN_PROGRESS;
                _resultMsg = string.Format("Windows VSS is processing another task. LUN Name: {0}, LUN NAA: {1}", lunName, taskLunNaa);
                return;
            }

            Thread vmwareRevert = new Thread(delegate()
            {
                // Every NAA must map to at least one datastore before any revert step runs. The
                // first one without a match marks the task as Error at 100% progress with code -1,
                // and stops the thread.
                List<string> naaList = taskLunNaa.Split(new Char[] { ',' }).ToList();
                List<ZENRATEC.Util.VSphere.VsDatastore> vsDatastores = new List<ZENRATEC.Util.VSphere.VsDatastore>();
                TaskManager.GetInstance().AddTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Running, 0, TaskManager.SnapAction.revertSnapshot, 0, "n/a");
                foreach (String naa in naaList)
                {
                    List<ZENRATEC.Util.VSphere.VsDatastore> vsDatastore = SnapAgent.GetInstance().GetDS(nas, naa);
                    if (vsDatastore.Count == 0)
                    {
                        string errorMsg = string.Format("Fail to find datastore with LUN NAA {0} in registed vCenter.", naa);
                        _log.Error(errorMsg);
                        taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -1, errorMsg);
                        return;
                    }
                    else 
                    {
                        vsDatastores.AddRange(vsDatastore);
                    }
                }
                try
                {
                    // Pre-revert, revert and post-revert run in sequence, and a non-zero result at
                    // any stage ends the thread after logging. Only a full success sets progress
                    // to 100 here.
                    if (SnapAgent.GetInstance().preRevertVmwareSnapshot(nas, taskId, taskLunNaa, clientIp, vsDatastores) != 0)
                    {
                        _log.Error("error at preRevertVmwareSnapshot");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex.ToString());
                    _log.Error(ex.StackTrace);
                    return;
                }

                if (SnapAgent.GetInstance().RevertVmwareSnapshot(nas, taskId, taskLunNaa, clientIp) != 0)
                {
                    _log.Error("error at RevertVmwareSnapshot");
                    return;
                }

                try
                {
                    if (SnapAgent.GetInstance().postRevertVmwareSnapshot(nas, taskId, taskLunNaa, clientIp,vsDatastores) != 0)
                    {
                        
                        _log.Error("error at postRevertVmwareSnapshot");
                        return;
                    }
                    taskMgr.UpdateTaskStatusProgress(taskId, 100);
                }
                catch (Exception ex)
                {
                    _log.Error(ex.ToString());
                    _log.Error(ex.StackTrace);
                }
            });
            vmwareRevert.Start();

            // Success here means only that the revert thread was started.
            _resultCode = 0;
            _resultMsg = "n/a";
        }

        ///<summary>
        ///Get the status about the task
        ///</summary>
        public TaskManager.TaskStatus GetSnapshotTaskStatus(string clientIp, string securityKey, string taskId)
        {
            // The failure paths set the result code and message, then throw into the `catch`,
            // which turns them into an Error status, so callers always receive a status object.
            try
            {
                NasData nas = AgentDatabase.GetInstance().FindNasDataBySecurityKey(securityKey);
                clientIp = AgentDatabase.GetInstance().FindClientIpByNas(nas);
                if (nas == null)
                {
                    _resultCode = -4;
                    _resultMsg = "No match NAS";
                    throw new Exception();
                }
                else
                {
                    ZENRATEC.Agent.Database.SnapAgent snapAgent = AgentDatabase.GetInstance().FindSnapAgentByNasIdentityAndSaKey(nas.SerialNumber, securityKey);
                    if (snapAgent == null)
                    {
                        _resultCode = -5;
                        _resultMsg = "A wrong securityKey";
                        throw new Exception();
                    }

                    // A null status means `TaskManager` has no task with this id, reported as -2.
                    TaskManager.TaskStatus taskStatus = TaskManager.GetInstance().GetTaskStatus(taskId);
                    if (taskStatus == null)
                    {
                        _resultCode = -2;
                        _resultMsg = "No match taskId";
                        throw new Exception();
                    }

                    return taskStatus;
                }
            }
            catch (Exception ex)
            {
                // The Error status carries the current result code and message at 100% progress,
                // with action `unknown`, and an empty NAA list string.
                TaskManager.TaskStatus taskStatus = new TaskManager.TaskStatus(taskId, "", TaskManager.TaskState.Error, 100,
                    TaskManager.SnapAction.unknown, _resultCode, _resultMsg);
                _log.Error(ex.StackTrace);
                return taskStatus;
            }

        }

        ///<summary>
        ///Get the status about the Lun
        ///</summary>
        public void GetLunStatus(string clientIp, string securityKey, string lunNaa)
        {
            try
            {
                NasData nas = AgentDatabase.GetInstance().FindNasDataBySecurityKey(securityKey);
                clientIp = AgentDatabase.GetInstance().FindClientIpByNas(nas);
                if (nas == null)
                {
                    _resultCode = -4;
                    _resultMsg = "No match NAS";
                    return;
                }
                else 
                {
                    ZENRATEC.Agent.Database.SnapAgent snapAgent = AgentDatabase.GetInstance().FindSnapAgentByNasIdentityAndSaKey(nas.SerialNumber, securityKey);
                    if (snapAgent == null)
                    {
                        _resultCode = -5;
                        _resultMsg = "A wrong securityKey";
                        throw new Exception();
                    }

                    if (GetVolumePathByLunNaa(lunNaa).Length > 0)
                    {
                        _resultCode = -2;
                        _resultMsg = "The volume is mounted.";
                        return;
                    }
                    else
                    {
                        _resultCode = 0;
                        _resultMsg = "n/a";
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller sees only "Unknow error"; the exception detail is written to the log
                // as a stack trace.
                _resultMsg = ex.ToString();
                _log.Error(ex.StackTrace);
                _resultCode = -1000;
                _resultMsg = "Unknow error";
            }
        }

        public SaData.StructSnapshotTaskInfo GetSnapshotTaskInfo(string snapshotSetId)
        {
            SaData.StructSnapshotTaskInfo result;

            try
            {
                // A task whose `taskID` is null counts as "not found", giving result code 1 and
                // empty strings; exceptions give -1000 and empty strings.
                SnapAgent.SnapshotAgentTask snapshotAgentTask = SnapAgent.GetInstance().GetTaskInfo(snapshotSetId);
                result.taskId = snapshotAgentTask.taskID;
                result.masterLunNaa = snapshotAgentTask.MasterLunNaa;
                if (snapshotAgentTask.taskID == null)
                {
                    _resultCode = 1;
                    _resultMsg = "Snapshot Set ID not found";
                    result.taskId = string.Empty;
                    result.masterLunNaa = string.Empty;
                    return result;
                }
                else
                {
                    _resultCode = 0;
                    _resultMsg = "n/a";
                }
            }
            catch (Exception ex)
            {
                _resultMsg = ex.ToString();
                _log.Error(ex.StackTrace);
                _resultCode = -1000;
                _resultMsg = "Unknow error";
                result.taskId = string.Empty;
                result.masterLunNaa = string.Empty;
            }
            return result;
        }

        ///<summary>
        ///Reload the Snapshot Agent Database
        ///</summary>
        public void ReloadDatabase()
        {
            AgentDatabase.GetInstance().ReloadDatabase();
        }

        /// <summary>
        /// Removes this NAS from the agent's record in the database; with a wrong key the -5 code
        /// is set and an exception is thrown to the caller.
        /// </summary>
        public void RemoveAgentInNas(string clientIp, string securityKey)
        {
            NasData nas = AgentDatabase.GetInstance().FindNasDataBySecurityKey(securityKey);
            clientIp = AgentDatabase.GetInstance().FindClientIpByNas(nas);
            if (nas == null)
            {
                _resultCode = -4;
                _resultMsg = "No match NAS";
                return;
            }
            else 
            {
                ZENRATEC.Agent.Database.SnapAgent snapAgent = AgentDatabase.GetInstance().FindSnapAgentByNasIdentityAndSaKey(nas.SerialNumber, securityKey);
                if (snapAgent == null)
                {
                    _resultCode = -5;
                    _resultMsg = "A wrong securityKey";
                    throw new Exception();
                }

                // The removal is persisted with `WriteToDatabase` before `ReloadDatabase` runs.
                AgentDatabase.GetInstance().RemoveSimpleNasForSnapAgent(snapAgent.AgentType, nas.SerialNumber);
                AgentDatabase.GetInstance().WriteToDatabase();
                AgentDatabase.GetInstance().ReloadDatabase();

                _resultCode = 0;
                _resultMsg = "n/a";
            }
        }

        /// <summary>
        /// Returns null when `checkNasStatus` rejects the NAS found for this IP; the database is
        /// reloaded only when the NAS is accepted.
        /// </summary>
        public NasData GetAvailableNas(string nasIp)
        {
            NasData nas = AgentDatabase.GetInstance().FindNasDataByIp(nasIp);
            if (!SnapAgent.GetInstance().checkNasStatus(nas))
            {
                return null;
            }
            ReloadDatabase();
            return nas;
        }

        /// <summary>
        /// Read after calling an operation to get that operation's outcome, because the operations
        /// themselves mostly return data or nothing.
        /// </summary>
        public int GetResultCode()
        {
            return _resultCode;
        }

        public string GetResultMessage()
        {
            return _resultMsg;
        }


        /// <summary>
        /// Copies the native vendor "ZENRATEC" volumes into `SaData.VolumeInfo` values. On an
        /// exception it returns the entries copied so far, with code -1.
        /// </summary>
        public List<SaData.VolumeInfo> GetZENRATECVolumes()
        {
            List<SaData.VolumeInfo> fromList = new List<SaData.VolumeInfo>();
            try
            {
                VolumeInfo[] toList = SaRPC.GetVolumesByVenderId("ZENRATEC");
                for (int index = 0; index < toList.Length; index++)
                {
                    SaData.VolumeInfo temp;
                    temp.deviceNumber = toList[index].deviceNumber;
                    temp.legacyName = toList[index].legacyName;
                    temp.lunNaa = toList[index].lunNaa;
                    temp.nasIp = toList[index].nasIp;
                    temp.productId = toList[index].productId;
                    temp.serialNumber = toList[index].serialNumber;
                    temp.venderId = toList[index].venderId;
                    temp.volPath = toList[index].volPath;

                    fromList.Add(temp);
                }
                _resultCode = 0;
                _resultMsg = "n/a";
                return fromList;
            }
            catch (Exception ex)
            {
                _resultCode = -1;
                _resultMsg = "Get ZENRATEC Volumes failed. Error msg = " + ex.StackTrace;
                return fromList;
            }
        }

        /// <summary>
        /// Lists disks from the manufacturer "ZENRATEC" that are writable, have at least one
        /// partition, and whose lowercased uniqueid is in naaString. uniqueid is used as the LUN
        /// NAA, so naaString entries must be lowercase to match.
        /// </summary>
        public List<VolumeInfo> GetFclunList(List<string> naaString)
        {
            List<VolumeInfo> fc_driveletter = new List<VolumeInfo>();
            VolumeInfo temp;


            // Each disk's `model` and `manufacturer` must be non-null. The manufacturer is trimmed
            // and compared case-sensitively, and a missing or non-parsable `isReadOnly`,
            // `NumberOfPartitions` or `uniqueid` throws out of this method, since nothing here
            // catches.
            using (PowerShell PowerShellInstance = PowerShell.Create())
            {
                PowerShellInstance.AddScript("Get-Disk");
                foreach (PSObject Result in PowerShellInstance.Invoke())
                {
                    if (Result.Properties["model"].Value != null && Result.Properties["manufacturer"].Value != null )
                    {
                        string model = Result.Properties["model"].Value.ToString().Trim();
                        if (string.Compare(Result.Properties["manufacturer"].Value.ToString().Trim(), "ZENRATEC") == 0)
                        {
                            bool isReadOnly = bool.Parse(Result.Properties["isReadOnly"].Value.ToString());
                            int NumberOfPartitions = int.Parse(Result.Properties["NumberOfPartitions"].Value.ToString());
                            string uniqueid = Result.Properties["uniqueid"].Value.ToString().Trim().ToLower(); //the lunnaa
                            if (isReadOnly == false && NumberOfPartitions > 0 && naaString.Contains(uniqueid))
                            {
                                temp = new VolumeInfo();
                                // The disk's `number` property is the device number handed to the
                                // native lookup; the path it returns may be empty when the disk
                                // has no mounted volume.
                                string drvletter = SaRPC.GetVolumePathByDeviceNumber(Result.Properties["number"].Value.ToString());
                                temp.volPath = drvletter;
                                temp.lunNaa = uniqueid;
                                fc_driveletter.Add(temp);
                            }
                        }
                    }
                }
            }
            return fc_driveletter;
        }

        /// <summary>
        /// Returns the NAAs of LUNs in FC groups whose targets are NAS ports cabled to this host's
        /// FC initiators. It returns an empty list when the NAS has no FC adapter ports, and
        /// whatever was gathered so far, with code -1, on an exception.
        /// </summary>
        public List<string> GetFcLunNaaByNas(NasData nas)
        {
            List<String> fc_Lun_NAAs = new List<string>();
            List<String> naaString = new List<string>();
            try
            {
                List<ZENRATEC.RemoteAPI.Nas.NAS.FcAdapterPortInfo> fc_ConnectPorts = SnapAgent.GetInstance().GetFcAdapterList(nas);
                if (fc_ConnectPorts.Count == 0)
                {
                    return fc_Lun_NAAs;
                }

                using (PowerShell PowerShellInstance = PowerShell.Create())
                {
                    PowerShellInstance.AddScript("Get-InitiatorPort");
                    foreach (PSObject Result in PowerShellInstance.Invoke())
                    {
                        // Only initiator ports whose `ConnectionType` is 1 are considered; their
                        // addresses are reformatted with colons to match the WWPN form used by the
                        // NAS.
                        if (Result.Properties["ConnectionType"].Value != null &&
                            int.Parse(Result.Properties["ConnectionType"].Value.ToString()) == 1)
                        {
                            foreach (FcAdapterPortInfo fcPort in fc_ConnectPorts)
                            {
                                foreach (string fcPortInfo in fcPort.ConnectedWwpns)
                                {
                                    if (Equals(buildWWPNString(Result.Properties["PortAddress"].Value.ToString().Trim())
                                            , fcPortInfo))
                                    {
                                        // The list collects NAS port WWPNs, despite its name.
                                        // `break` leaves only the inner WWPN loop, so a NAS port
                                        // connected to several host ports can be added more than
                                        // once.
                                        naaString.Add(fcPort.Wwpn);//Host Port Info
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (naaString.Count != 0)
                    {
                        List<FcGroupInfo> fc_GroupList = SnapAgent.GetInstance().GetFcGroupList(nas);
                        foreach (FcGroupInfo fc_info in fc_GroupList)
                        {
                            foreach (FcTargetInfo fc_tar in fc_info.targetList)
                            {
                                // A group qualifies if any of its targets is one of the connected
                                // NAS ports. `break` stops after the first such target, so each
                                // qualifying group's LUNs are added once.
                                if (naaString.Contains(fc_tar.wwpn))
                                {
                                    foreach (int lunIndex in fc_info.lunList)
                                    {
                                        StructLunInfo lunInfo = SnapAgent.GetInstance().GetLunInfo(lunIndex, nas);
                                        fc_Lun_NAAs.Add(lunInfo.Naa);//get naa list
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    return fc_Lun_NAAs;
                }
            }
            catch (Exception ex)
            {
                _resultCode = -1;
                _resultMsg = "Get lunNAA List failed. Error msg = " + ex.StackTrace;
                return fc_Lun_NAAs;
            }
        }

        /// <summary>
        /// Copies the native volume path and unique-name pairs into `SaData` values. On an
        /// exception it returns the pairs copied so far, with code -1.
        /// </summary>
        public List<SaData.VolumePathUUID> GetHostVolumePathAndUUIDMethod()
        {
            List<SaData.VolumePathUUID> hostVolPathList = new List<SaData.VolumePathUUID>();
            try
            {
                VolumePathUUID[] volPathList = SaRPC.GetHostVolumePathAndUUID();
                for (int index = 0; index < volPathList.Length; index++)
                {
                    SaData.VolumePathUUID temp;
                    temp.volumePath = volPathList[index].volumePath;
                    temp.volumeUniqueVolumeName = volPathList[index].volumeUniqueVolumeName;

                    hostVolPathList.Add(temp);
                }
                _resultCode = 0;
                _resultMsg = "n/a";
                return hostVolPathList;
            }
            catch (Exception ex)
            {
                _resultCode = -1;
                _resultMsg = "Get host volume path and UUID failed. Error msg = " + ex.StackTrace;
                return hostVolPathList;
            }
        }

        /// <summary>
        /// Chooses the NAS for an FC LUN by port connectivity alone: the first registered NAS with
        /// an FC port connected to any host FC initiator. The given NAA is then appended to that
        /// NAS's LUN list and saved. Returns null when no NAS matches or on any exception.
        /// </summary>
        public static string GetNasIpByFCLunNaa(string Naa)
        {
            AgentDatabase db = AgentDatabase.GetInstance();
            List<String> naaString = new List<string>();
            try
            {
                using (PowerShell PowerShellInstance = PowerShell.Create())
                {
                    PowerShellInstance.AddScript("Get-InitiatorPort");
                    foreach (PSObject Result in PowerShellInstance.Invoke())
                    {
                        if (Result.Properties["ConnectionType"].Value != null &&
                            int.Parse(Result.Properties["ConnectionType"].Value.ToString()) == 1)
                        {
                            naaString.Add(buildWWPNString(Result.Properties["PortAddress"].Value.ToString().Trim()));
                        }
                    }

                    foreach (NasData nas in db.NasDataList)
                    {
                        List<ZENRATEC.RemoteAPI.Nas.NAS.FcAdapterPortInfo> fc_ConnectPorts = SnapAgent.GetInstance().GetFcAdapterList(nas);
                        if (fc_ConnectPorts.Count != 0)
                        {
                            foreach (FcAdapterPortInfo fcPort in fc_ConnectPorts)
                            {
                                foreach (string fcPortInfo in fcPort.ConnectedWwpns)
                                {
                                    if (naaString.Contains(fcPortInfo))
                                    {
                                        // The NAS is looked up again by its registered IP, and the
                                        // NAA is added to that record before the database is
                                        // written.
                                        db.FindNasDataByIp(nas.RegisterNasIp).lunList.Add(Naa);
                                        db.WriteToDatabase();
                                        return nas.RegisterNasIp;
                                    }
                                }
                            }
                        }
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Inserts a colon before each character at an even index from 2 onward, i.e. between
        /// character pairs. Tracing "2100001b32": indexes 0 and 1 give "21", and each later pair
        /// gets a colon, giving "21:00:00:1b:32". Empty input returns an empty string.
        /// </summary>
        private static string buildWWPNString(string wwpn)
        {
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < wwpn.Length; index++)
            {
                if (index % 2 == 0 && index > 1)
                {
                    sb.Append(':');
                    sb.Append(wwpn[index]);
                }
                else
                {
                    sb.Append(wwpn[index]);
                }
            }
            return sb.ToString();
        }
    }
}
