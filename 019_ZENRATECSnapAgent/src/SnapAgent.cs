/*
 * Registers this machine as a snapshot agent on NAS units through their CGI interface, and drives
 * LUN snapshot and revert tasks for Windows volumes and vSphere datastores. NAS connections are
 * cached per server address in _nacCgiMap and vCenter sessions in _vsUtilMap. Most operations pick
 * an address, reuse or log in a connection, and drop it with RemoveNasCGI when a task ends or
 * fails. A VMware snapshot runs preTake, take and post in that order. A revert runs preRevert,
 * RevertVmwareSnapshot and postRevert, and each post step reads lists that its pre step left in
 * instance fields. Task progress and outcomes are reported to TaskManager.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using log4net;
using ZENRATEC.Agent.Database;
using ZENRATEC.Util.VSphere;
using ZENRATEC.SnapAgent.Util;
using ZENRATEC.RemoteAPI.Nas;
using System.Management.Automation;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using SaData;
using Vim25Api;


namespace ZENRATEC.SnapAgent
{
    public class SnapAgent
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(SnapAgent));

        /// <summary>
        /// Every VM snapshot this agent creates gets this name. postVmwareSnapshot and both
        /// post-revert paths find, revert to or delete snapshots by this exact string, so changing
        /// it leaves snapshots made under the old name unmatched.
        /// </summary>
        public const string ZENRATEC_SNAPSHOT_NAME = "_SnapshotByZENRATEC_SnapAgent_80682695_";
        /// <summary>
        /// Only a description. Nothing in this class looks snapshots up by it.
        /// </summary>
        public const string ZENRATEC_SNAPSHOT_DESC = "Snapshot by ZENRATEC SnapAgent";

        /// <summary>
        /// The shared instance is created lazily by GetInstance. Because of this, the instance
        /// fields below (fcList, iscsiList, nfsDSLists and the maps) carry state between the
        /// separate pre and post calls of a task.
        /// </summary>
        protected static SnapAgent _this = null;

        /// <summary>
        /// Holds FC LUNs with their FC group names. The FC branch of preRevertVMFSDatastore fills
        /// it through getListLunInfo, and postRevertVMFSDatastore reads it to re-enable the same
        /// LUNs. It keeps its last value until the next FC pre-revert overwrites it.
        /// </summary>
        protected List<NAS.FcLunInfo> fcList;
        /// <summary>
        /// The LUN list read in the non-ES iSCSI branch of preRevertVMFSDatastore.
        /// postRevertVMFSDatastore walks it to turn the same LUNs back on, so the pre step must
        /// already have run on this instance.
        /// </summary>
        protected List<NAS.StructLunInfo> iscsiList;
        /// <summary>
        /// NFS datastores and their VMs, recorded by preRevertNFSDatastore before it unmounts them.
        /// postRevertNFSDatastore recreates the datastores and re-registers the VMs from this list.
        /// Each NFS pre-revert starts by replacing it with a new empty list.
        /// </summary>
        protected List<nfsDatastore> nfsDSLists;

        //Windows
        [DllImport("QDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        static extern string GetVolumePathByLunNaa(string lunNaa);

        /// <summary>
        /// The native call returns the number of volumes and, through volInfos, a pointer to a
        /// contiguous array of VolumeInfo records, which the wrapper below walks.
        /// </summary>
        [DllImport("QDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern Int32 GetVolumesByVenderId(string venderId, out IntPtr volInfos);

        //Windows
        private static VolumeInfo[] GetVolumesByVenderId(string venderId)
        {
            IntPtr volInfos;
            int iNumber = GetVolumesByVenderId("ZENRATEC", out volInfos);
            // A count of zero gives an empty array, and the pointer is never read.
            var volInfoArray = new VolumeInfo[iNumber];

            for (int i = 0; i < iNumber; i++)
            {
                // Each record is marshaled from the current pointer, which then advances by the
                // managed size of VolumeInfo. The records only line up while the struct's field
                // order and types match the native record exactly.
                volInfoArray[i] = (VolumeInfo)Marshal.PtrToStructure(volInfos, typeof(VolumeInfo));
                volInfos = IntPtr.Add(volInfos, Marshal.SizeOf(typeof(VolumeInfo)));
            }

            return volInfoArray;
        }

        /// <summary>
        /// The numeric values 1 and 4 are cast directly to the database's SnapAgentType in
        /// RegisterNas and UnregisterNas, so the casts depend on both enums using the same numbers.
        /// </summary>
        public enum SnapAgentType
        {
            Windows = 1,
            VMware = 0x4
        }

        /// <summary>
        /// Marshaling target for native volume records. With the default sequential layout and
        /// LPStr fields, each string arrives as an ANSI char pointer, in the order declared here.
        /// getFcVolume fills only volPath and lunNaa.
        /// </summary>
        public struct VolumeInfo
        {
            public int deviceNumber;
            [MarshalAs(UnmanagedType.LPStr)] public string legacyName;
            [MarshalAs(UnmanagedType.LPStr)] public string venderId;
            [MarshalAs(UnmanagedType.LPStr)] public string productId;
            [MarshalAs(UnmanagedType.LPStr)] public string serialNumber;
            [MarshalAs(UnmanagedType.LPStr)] public string lunNaa;
            /// <summary>
            /// May hold several drive roots joined by commas. TakeWinSnapshot splits it on ',' into
            /// separate volume paths.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] public string volPath;
            [MarshalAs(UnmanagedType.LPStr)] public string nasIp;
        }

        /// <summary>
        /// A per-volume record kept in _taskInfoMap. It holds the task id and the full
        /// comma-separated LUN NAA string that the task was started with.
        /// </summary>
        public struct SnapshotAgentTask
        {
            public string taskID;
            public string MasterLunNaa;
        }

        /// <summary>
        /// Guards ConnectToVsUtil, so only one thread at a time prunes, creates or replaces
        /// sessions in _vsUtilMap.
        /// </summary>
        private object vsUtilLock = new object();
        /// <summary>
        /// vCenter sessions, keyed by the configured server string exactly as stored in the
        /// settings, without the IPv6 brackets added for the URL.
        /// </summary>
        protected Dictionary<string, VsUtil> _vsUtilMap = new Dictionary<string, VsUtil>();
        private Random _random = new Random(Guid.NewGuid().GetHashCode());
        /// <summary>
        /// Logged-in NAS connections, keyed by server address alone. While an entry exists, the
        /// port, connection type and credentials given to later GetNasCGI calls are ignored.
        /// RemoveNasCGI drops the entry.
        /// </summary>
        protected Dictionary<string, NasCGI> _nacCgiMap = new Dictionary<string, NasCGI>();
        /// <summary>
        /// The TakeWinSnapshot callback writes these entries, GetTaskInfo reads them, and
        /// RemoveTaskInfoByTaskId prunes them by the stored taskID.
        /// </summary>
        protected Dictionary<string, SnapshotAgentTask> _taskInfoMap = new Dictionary<string, SnapshotAgentTask>();

        /// <summary>
        /// Protected, so callers go through GetInstance. Nothing is set up here beyond the field
        /// initializers.
        /// </summary>
        protected SnapAgent()
        { 
        }

        /// <summary>
        /// Returns the shared instance, creating it on the first call.
        /// </summary>
        public static SnapAgent GetInstance()
        {
            if(_this == null)
            {
                _this = new SnapAgent();
            }

            return _this;
        }

        /// <summary>
        /// Empty; calling it changes no state.
        /// </summary>
        public void Initialize()
        {
        }
        /// <summary>
        /// Registers this machine as an agent of the given type on the NAS, then stores the NAS
        /// serial and the new key locally. Returns 0 on success and -2 when the NAS reports a
        /// negative result code. Returns -1 on any exception, including a failed login thrown by
        /// GetNasCGI.
        /// </summary>
        public int RegisterNas(NasData nasData, SnapAgentType snapAgentType)
        {
            _log.Info("======Register SnapAgent begins ======");

            try
            {
                //先取第一個Nas
                string nasIp = "";

                // The address is chosen as RegisterNasIP, then IPv4, then IPv6. The same choice is
                // repeated in most NAS methods here and in getNasIPAddress, so any change has to
                // be made in each copy.
                if (nasData.MasterNasPort.RegisterNasIP != null)
                {
                    nasIp = nasData.MasterNasPort.RegisterNasIP;
                }
                else
                {
                    nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
                }

                NasPort nasPort = nasData.MasterNasPort;
                NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

                // A new random key is made on every registration. It is sent to the NAS and saved
                // only if the NAS accepts it.
                string securityKey = GenerateSecurityKey();
                string agentID = "";

                // An agent id is the stored AgentID plus .0 for Windows or .1 for VMware; with
                // AgentID X, the VMware agent registers as X.1. Any other type value leaves the id
                // empty.
                switch (snapAgentType)
                {
                    case SnapAgentType.Windows:
                        agentID = AgentDatabase.GetInstance().AgentID + ".0";
                        break;
                    case SnapAgentType.VMware:
                        agentID = AgentDatabase.GetInstance().AgentID + ".1";
                        break;
                }

                cgi.RegisterSnapAgent(agentID, securityKey, 11169, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                // GetResultCode reflects the latest CGI call on this connection. It has to be read
                // right after RegisterSnapAgent, before any other call on cgi.
                if (cgi.GetResultCode() < 0)
                {
                    _log.Error("RegisterSnapAgent fails! resultCode: " + cgi.GetResultCode() + " ErrorMessage: " + cgi.GetResultMessage());
                    return -2;
                }

                // The local record is written only after the NAS accepts the registration, so a
                // NAS-side failure leaves the database unchanged.
                SimpleNas simpleNas = new SimpleNas(nasData.NasId, nasData.SerialNumber, securityKey);
                simpleNas.NasId = nasData.NasId;
                simpleNas.SecurityKey = securityKey;
                simpleNas.SerialNumber = nasData.SerialNumber;

                // The cast between the two SnapAgentType enums is by numeric value.
                AgentDatabase.GetInstance().AddSimpleNasForSnapAgent((ZENRATEC.Agent.Database.SnapAgentType)snapAgentType,simpleNas);
                
                return 0;
            }
            catch (Exception ex)
            {
                _log.Error("Register SnapAgent get expection: " + ex.ToString());
                _log.Error(ex.StackTrace);
                return -1;
            }
        }

        /// <summary>
        /// Unregisters every agent stored under this NAS serial number and removes each local
        /// SimpleNas record, even when the NAS call failed. It then deletes the NasData itself.
        /// Returns the result code of the last CGI call, or -1 on exception. With no stored agents,
        /// that code is whatever the cached connection recorded last.
        /// </summary>
        public int UnregisterNas(NasData nasData)
        {
            _log.Info("======Un register SnapAgent begins ======");

            try
            {
                string nasIp = "";

                if (nasData.MasterNasPort.RegisterNasIP != null)
                {
                    nasIp = nasData.MasterNasPort.RegisterNasIP;
                }
                else
                {
                    nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
                }

                NasPort nasPort = nasData.MasterNasPort;
                NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

                foreach (ZENRATEC.Agent.Database.SnapAgent snapAgent in AgentDatabase.GetInstance().FindSnapAgentsBySerialNumber(nasData.SerialNumber))
                {
                    string agentID = "";

                    switch (snapAgent.AgentType)
                    {
                        case ZENRATEC.Agent.Database.SnapAgentType.Windows:
                            agentID = AgentDatabase.GetInstance().AgentID + ".0";
                            break;
                        case ZENRATEC.Agent.Database.SnapAgentType.VMware:
                            agentID = AgentDatabase.GetInstance().AgentID + ".1";
                            break;
                    }

                    cgi.UnregisterSnapAgent(agentID, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                    if (cgi.GetResultCode() < 0)
                    {
                        // A NAS failure is only logged here, and the local cleanup below still
                        // runs, so the record does not stay behind.
                        _log.Info("Un register SnapAgent failed! ResultCode: " + cgi.GetResultCode() + " ResultMessage : " + cgi.GetResultMessage());
                    }

                    AgentDatabase.GetInstance().RemoveSimpleNasForSnapAgent(snapAgent.AgentType, nasData.SerialNumber);
                }

                AgentDatabase.GetInstance().RemoveNasDataByNasId(nasData.NasId);

                return cgi.GetResultCode();
            }
            catch (Exception ex)
            {
                _log.Error("Un register SnapAgent get expection: " + ex.ToString());
                _log.Error(ex.StackTrace);
                return -1;
            }
        }

        /// <summary>
        /// Unregisters one agent type only. Returns -1 when no agent of that type is stored for the
        /// serial number, or on exception. Returns the negative NAS result code when the NAS
        /// refuses, and 0 otherwise. Unlike the other overload, it keeps the NasData record.
        /// </summary>
        public int UnregisterNas(NasData nasData, SnapAgentType snapAgentType)
        {
            try
            {
                string nasIp = "";

                if (nasData.MasterNasPort.RegisterNasIP != null)
                {
                    nasIp = nasData.MasterNasPort.RegisterNasIP;
                }
                else
                {
                    nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
                }

                NasPort nasPort = nasData.MasterNasPort;
                NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

                ZENRATEC.Agent.Database.SnapAgent snapAgent = AgentDatabase.GetInstance().FindSnapAgentByTpyeAndSerialNumber((ZENRATEC.Agent.Database.SnapAgentType)snapAgentType, nasData.SerialNumber);
                if (snapAgent == null)
                    return -1;

                string agentID = "";

                switch (snapAgent.AgentType)
                {
                    case ZENRATEC.Agent.Database.SnapAgentType.Windows:
                        agentID = AgentDatabase.GetInstance().AgentID + ".0";
                        break;
                    case ZENRATEC.Agent.Database.SnapAgentType.VMware:
                        agentID = AgentDatabase.GetInstance().AgentID + ".1";
                        break;
                }

                cgi.UnregisterSnapAgent(agentID, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                if (cgi.GetResultCode() < 0)
                {
                    Console.WriteLine("UnregisterSnapAgent fails! resultCode: {0}; ErrorMessage: {1}", cgi.GetResultCode(), cgi.GetResultMessage());
                    // When the NAS call fails, the local record is kept, so the agent still shows
                    // as registered and the call can be repeated.
                    return cgi.GetResultCode();
                }

                AgentDatabase.GetInstance().RemoveSimpleNasForSnapAgent(snapAgent.AgentType, nasData.SerialNumber);               
                return 0;
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                return -1;
            }            
        }

        /// <summary>
        /// Fetches one LUN by index and returns null when the NAS reports an error. There is no
        /// catch here, so exceptions from GetNasCGI reach the caller.
        /// </summary>
        public NAS.StructLunInfo GetLunInfo( int lunIndex, NasData nasData)
        {
            string nasIp = "";

            if (nasData.MasterNasPort.RegisterNasIP != null)
            {
                nasIp = nasData.MasterNasPort.RegisterNasIP;
            }
            else
            {
                nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
            }

            NasPort nasPort = nasData.MasterNasPort;
            NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

            NAS.StructLunInfo lunInfo = cgi.GetLunInfo(lunIndex, true, (int)NasCGI.CGI_TIMEOUT_FOREVER);

            if (cgi.GetResultCode() < 0)
            {
                Console.WriteLine("GetFcAdaterList fails! resultCode: {0}; ErrorMessage: {1}", cgi.GetResultCode(), cgi.GetResultMessage());
                return null;
            }
            else
            {
                return lunInfo;
            }
        }
        /// <summary>
        /// Returns the NAS's FC groups, or null on a negative result code or any exception.
        /// getListLunInfo iterates the result directly.
        /// </summary>
        public List<NAS.FcGroupInfo> GetFcGroupList(NasData nasData)
        {
            try
            {
                string nasIp = "";

                if (nasData.MasterNasPort.RegisterNasIP != null)
                {
                    nasIp = nasData.MasterNasPort.RegisterNasIP;
                }
                else
                {
                    nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
                }

                NasPort nasPort = nasData.MasterNasPort;
                NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

                List<NAS.FcGroupInfo> fcGroupList = cgi.GetFcGroupList((int)NasCGI.CGI_TIMEOUT_FOREVER);

                if (cgi.GetResultCode() < 0)
                {
                    Console.WriteLine("GetcGroupList fails! resultCode: {0}; ErrorMessage: {1}", cgi.GetResultCode(), cgi.GetResultMessage());
                    return null;
                }
                else
                {
                    return fcGroupList;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Returns the NAS's FC adapter ports, or null on error. GetShares and GetDS call it once
        /// for each FC remote they see and compare each port's Wwpn with the remote's.
        /// </summary>
        public List<NAS.FcAdapterPortInfo> GetFcAdapterList(NasData nasData)
        {
            try
            {
                string nasIp = "";

                if (nasData.MasterNasPort.RegisterNasIP != null)
                {
                    nasIp = nasData.MasterNasPort.RegisterNasIP;
                }
                else
                {
                    nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
                }

                NasPort nasPort = nasData.MasterNasPort;
                NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

                List<NAS.FcAdapterPortInfo> fcAdapterList = cgi.GetFcAdapterList((int)NasCGI.CGI_TIMEOUT_FOREVER);

                if (cgi.GetResultCode() < 0)
                {
                    Console.WriteLine("GetFcAdaterList fails! resultCode: {0}; ErrorMessage: {1}", cgi.GetResultCode(), cgi.GetResultMessage());
                    return null;
                }
                else
                {
                    return fcAdapterList;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Sends the current agent version for each agent stored under this NAS serial number and
        /// records in nasData whether each type was accepted. A type's flag is true only when its
        /// update returned code 0. With no stored agents, both flags are cleared. Exceptions are
        /// logged, and flags set before the exception keep their values.
        /// </summary>
        public void UpdateAgentInfo(NasData nasData)
        {
            try
            {
                string nasIp = "";

                if (nasData.MasterNasPort.RegisterNasIP != null)
                {
                    nasIp = nasData.MasterNasPort.RegisterNasIP;
                }
                else
                {
                    nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
                }

                NasPort nasPort = nasData.MasterNasPort;
                NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

                List<ZENRATEC.Agent.Database.SnapAgent> snapAgentList = AgentDatabase.GetInstance().FindSnapAgentsBySerialNumber(nasData.SerialNumber);
                if (snapAgentList.Count > 0)
                {
                    string version = AgentDatabase.GetInstance().Version;

                    foreach (ZENRATEC.Agent.Database.SnapAgent snapAgent in snapAgentList)
                    {
                        string agentID = "";

                        switch (snapAgent.AgentType)
                        {
                            case ZENRATEC.Agent.Database.SnapAgentType.Windows:
                                agentID = AgentDatabase.GetInstance().AgentID + ".0";
                                break;
                            case ZENRATEC.Agent.Database.SnapAgentType.VMware:
                                agentID = AgentDatabase.GetInstance().AgentID + ".1";
                                break;
                        }

                        cgi.UpdateSnapAgentInfo(agentID, version, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                        int resultCode = cgi.GetResultCode();
                        string resultMessage = cgi.GetResultMessage();

                        switch (snapAgent.AgentType)
                        {
                            case ZENRATEC.Agent.Database.SnapAgentType.Windows:
                                nasData.ForSnapAgentWindows = (resultCode == 0);
                                break;
                            case ZENRATEC.Agent.Database.SnapAgentType.VMware:
                                nasData.ForSnapAgentVMware = (resultCode == 0);
                                break;
                        }
                    }
                }
                else
                {
                    nasData.ForSnapAgentVMware = false;
                    nasData.ForSnapAgentWindows = false;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Makes the same update call as UpdateAgentInfo, but over every agent in AgentList rather
        /// than only those for this serial number. The outcome goes to the ref flags. A type with
        /// no agent in the list leaves its flag at the caller's value.
        /// </summary>
        public void GetRegisteredSnapAgent(NasData nasData, ref bool windowsSnapAgentRegistered, ref bool vmwareSnapAgentRegistered)
        {
            try
            {
                string nasIp = "";

                if (nasData.MasterNasPort.RegisterNasIP != null)
                {
                    nasIp = nasData.MasterNasPort.RegisterNasIP;
                }
                else
                {
                    nasIp = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
                }

                NasPort nasPort = nasData.MasterNasPort;
                NasCGI cgi = GetNasCGI(nasIp, nasPort.Port, (int)nasPort.ConnectionType, nasData.Username, nasData.Password);

                foreach (ZENRATEC.Agent.Database.SnapAgent snapAgent in AgentDatabase.GetInstance().AgentList)
                {
                    string agentId = "";
                    string version = AgentDatabase.GetInstance().Version;

                    switch (snapAgent.AgentType)
                    {
                        case ZENRATEC.Agent.Database.SnapAgentType.Windows:
                            agentId = AgentDatabase.GetInstance().AgentID + ".0";
                            break;
                        case ZENRATEC.Agent.Database.SnapAgentType.VMware:
                            agentId = AgentDatabase.GetInstance().AgentID + ".1";
                            break;
                    }

                    cgi.UpdateSnapAgentInfo(agentId, version, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                    int resultCode = cgi.GetResultCode();
                    string resultMessage = cgi.GetResultMessage();

                    switch (snapAgent.AgentType)
                    {
                        case ZENRATEC.Agent.Database.SnapAgentType.Windows:
                            windowsSnapAgentRegistered = (resultCode == 0);
                            break;
                        case ZENRATEC.Agent.Database.SnapAgentType.VMware:
                            vmwareSnapAgentRegistered = (resultCode == 0);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
            }
        }
        /// <summary>
        /// Collects the iSCSI hosts connected to the targets that the listed LUNs map to, adding
        /// IQN-to-IP pairs to connectedHostInfoDict. Returns 0 when the dictionary ends non-empty
        /// and -4 when it is empty. Returns -6 when the LUN list cannot be read, -8 on the
        /// connect-type result and -5 on any exception. Every return except -8 drops the cached
        /// connection for clientIp.
        /// </summary>
        public int GetLunConnectedHostInfo(NasData nasData, string taskLunNaa, string clientIp, ref Dictionary<string, string> connectedHostInfoDict)
        {
            try
            {
                // taskLunNaa is comma-separated, and each part must match a LUN's Naa exactly,
                // with no trimming. A space after a comma therefore prevents a match.
                List<string> lunNaaList = taskLunNaa.Split(',').ToList();
                // The connection goes through the port whose IPv4 or IPv6 equals clientIp, not
                // through the master port.
                NasPort port = nasData.AvailablePortList.Find((NasPort nasPort) => { return nasPort.IPv4 == clientIp || nasPort.IPv6 == clientIp; });

                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);
                
                if (cgi.GetResultCode() == NasCGI.ERROR_MISC_CONNECT_TYPE)
                {
                    _log.Error("NAS might be in force secure connection. (GetLunConnectedHostInfo ERROR_MISC_CONNECT_TYPE)");
                    return -8;
                }

                List<NAS.StructLunInfo> nasLunList = cgi.GetLunList(false, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                if (cgi.GetResultCode() < 0 || nasLunList == null)
                {
                    RemoveNasCGI(clientIp);
                    _log.Error(string.Format("GetLunConnectedHostInfo error. cgi.GetResultCode = {0} and nasLunList is null = {1}",cgi.GetResultCode().ToString(), (nasLunList == null) ));
                    return -6;
                }
                _log.Error("nasLunList count: " + nasLunList.Count);
                string locatedPool = "";
                List<NAS.StructLunInfo> intersectLunList = new List<NAS.StructLunInfo>();
                // One target index is appended per matching LUN, so several LUNs on one target
                // repeat the index. mapTargetMap below makes a repeated index reuse the first
                // GetTargetInfo result instead of querying the NAS again.
                List<int> mappedTargetIndexList = new List<int>();

                foreach (NAS.StructLunInfo lunInfo in nasLunList)
                {
                    _log.Error("naa: " + lunInfo.Naa + " index :" + lunInfo.MappedTargetIndex );
                    if (lunNaaList.Contains(lunInfo.Naa))
                    {
                        _log.Error("in: " + lunInfo.Naa);

                        locatedPool = lunInfo.LocatedPool;
                        intersectLunList.Add(lunInfo);
                        mappedTargetIndexList.Add(lunInfo.MappedTargetIndex);
                    }
                }

                Dictionary<int, NAS.StructTargetInfo> mapTargetMap = new Dictionary<int, NAS.StructTargetInfo>();
                foreach (int index in mappedTargetIndexList)
                {
                    NAS.StructTargetInfo mapTarget;

                    if (mapTargetMap.ContainsKey(index))
                    {
                        _log.Error("contain key ");
                        mapTarget = mapTargetMap[index];
                    }
                    else
                    {
                        _log.Error("No contain key ");
                        mapTarget = cgi.GetTargetInfo(index, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                        _log.Error("mapTarget " + mapTarget.Name +" iqn " + mapTarget.Iqn);
                        mapTargetMap.Add(index,mapTarget);
                    }
                    
                    foreach ( NAS.StructIscsiConnectHost connHost in mapTarget.ConnectedHostList)
                    {
                        _log.Error("connHost :" + connHost.Ip +" , " + connHost.Iqn);
                        // The first IP seen for an IQN is kept. Entries the caller passed in also
                        // stay and count toward the empty check below.
                        if(!connectedHostInfoDict.ContainsKey(connHost.Iqn))
                        {
                            connectedHostInfoDict.Add(connHost.Iqn, connHost.Ip);
                        }
                    }
                }

                if (connectedHostInfoDict.Count == 0)
                {
                    _log.Error("this lun without any connected host");
                    RemoveNasCGI(clientIp);
                    return -4;
                }
            
                RemoveNasCGI(clientIp);
                return 0;
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -5;
            }
        }
        /// <summary>
        /// Maps each LUN NAA on the NAS to its Type; when an NAA repeats, the last entry wins. On
        /// failure it returns the map as it stands, which is empty when the connection or the list
        /// call fails.
        /// </summary>
        public Dictionary<string,int> GetNasAllLunType(NasData nasData)
        {   
            Dictionary<string, int> LunMap = new Dictionary<string, int>();

            try
            {
                // Unlike the register paths, this method and GetLunName ignore RegisterNasIP and
                // use the master port's IPv4, falling back to IPv6.
                NasPort port = nasData.MasterNasPort;

                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);

                List<NAS.StructLunInfo> nasLunList = cgi.GetLunList(false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                
                if (cgi.GetResultCode() < 0 || nasLunList == null)
                {
                    return LunMap;
                }

                foreach (NAS.StructLunInfo lunInfo in nasLunList)
                {
                    LunMap[lunInfo.Naa] = lunInfo.Type;
                }
                
                return LunMap;
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                return LunMap;
            }
        }

        /// <summary>
        /// Returns the NAS name of the LUN whose Naa equals lunNaa exactly. Returns n/a when the
        /// list cannot be read, when no LUN matches, or when an exception is caught.
        /// </summary>
        public string GetLunName(NasData nasData, string lunNaa)
        {
            try
            {
                NasPort port = nasData.MasterNasPort;

                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);

                List<NAS.StructLunInfo> nasLunList = cgi.GetLunList(false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                if (cgi.GetResultCode() < 0 || nasLunList == null)
                {
                    return "n/a";
                }

                foreach (NAS.StructLunInfo lunInfo in nasLunList)
                {
                    if (lunNaa.Equals(lunInfo.Naa))
                    {
                      return lunInfo.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
            }

            return "n/a";
        }

        /// <summary>
        /// Polls the NAS snapshot task until it reports a final state, and returns true with status
        /// set to -1 or 1 when the NAS reports either. Returns false on a CGI error or an unknown
        /// status. Returns false with status -2 after 120 polls or on an exception. The caller
        /// compares status with NAS.SNAPSHOT_STATUS_SUCCESS.
        /// </summary>
        private bool getNASSnapshotTakeStatus(NasCGI cgi, string taskID, ref int status)
        {
            try
            {
                int tryCount = 0;
                int delaySeconds = 1;
                _log.Debug("TryCount: " + tryCount + 1);
                for (; tryCount < 120; tryCount++) // 10 minute timeout 120*5
                {

                    NAS.StructSnapshot snapshot = cgi.VssGetSnapshotTaskStatus(taskID, delaySeconds, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                    _log.Debug("Snapshot status: " + snapshot.status);

                    if (cgi.GetResultCode() < 0)
                    {
                        return false;
                    }

                    // Status 0 means keep polling, while -1 and 1 end the wait and are handed
                    // back. Any other value, like a negative result code above, stops at once and
                    // leaves status unchanged.
                    switch (snapshot.status)
                    {
                        case -1:
                        case 1:
                            status = snapshot.status;
                            return true;
                        case 0:
                            break;
                        default:
                            return false;
                    }

                    // sleep 5 seconds
                    Thread.Sleep(5000);
                }

                status = -2;
                return false;
            }
            catch (Exception)
            {
                status = -2;
                return false;
            }
        }

        /// <summary>
        /// First step of a VMware snapshot. It checks the vCenter connection and that lunNaa is
        /// mounted, then takes a VM snapshot with the agent name on every powered-on VM of each
        /// datastore backed by lunNaa. Returns 0 to go on to takeVmwareSnapshot, or -1 after an
        /// Error status: -9 for no vCenter, -6 for unmounted or no datastore, -10 for a VM snapshot
        /// failure and -1 for an exception.
        /// </summary>
        public int preTakeVmwareSnapshot(NasData nasData, string taskId, string taskLunNaa, string lunNaa, string clientIp)
        {
            TaskManager taskMgr = TaskManager.GetInstance();

            List<VsVirtualMachine> powerOnVMsList = new List<VsVirtualMachine>();

            try
            {
                if (ConnectToVsUtil() == null)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -9, "Fail to connect to vCenter.");
                    return -1;
                }

                // Progress is set to 10 here. Each VM then adds its share of 30, and
                // takeVmwareSnapshot jumps to 80.
                taskMgr.UpdateTaskStatusProgress(taskId, 10);

                List<SaData.StructShareInfo> shares = GetShares(nasData);
                // GetShares builds share identities as the NAA without its first four characters
                // for VMFS and NFS: plus the path for NFS. lunNaa must use that form to be found.
                bool isMounted = shares.Find(share => share.identity == lunNaa).isMounted;
                if (!isMounted)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -6, "Lun is not mounted by host.");
                    return -1;
                }

                List<ZENRATEC.Util.VSphere.VsDatastore> dsList = GetDS(nasData, lunNaa);

                if (dsList.Count == 0)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -6, string.Format("Fail to find datastore with LUN NAA {0} in registed vCenter.", lunNaa));
                    return -1;
                }

                foreach (VsDatastore ds in dsList)
                {
                    powerOnVMsList = GetPowerOnVMs(ds);
                    if (powerOnVMsList.Count > 0)
                    {
                        List<string> taskLunNaas = taskLunNaa.Split(',').ToList();
                        // Integer division splits 30 points over LUNs and VMs. With 2 LUNs and 4
                        // VMs, each VM adds 30/2/4 = 3; with more than 30 LUN-VM pairs, the step
                        // rounds down to 0. Both divisors are at least 1, because Split always
                        // yields one element and the VM count was checked above.
                        int increaseProgress = 30 / taskLunNaas.Count / powerOnVMsList.Count;

                        // Snapshots every powered-on VM on the datastore in parallel. If any VM
                        // fails, the whole pre-snapshot step fails, even when other VMs already
                        // have the snapshot named ZENRATEC_SNAPSHOT_NAME.
                        if (!ThreadsUtil<VsVirtualMachine>.WaitForAsyncProcesses(powerOnVMsList, delegate (VsVirtualMachine vm)
                        {
                            // The memory and quiesce options are read from the stored VMware
                            // settings on every call. A null result from CreateSnapshot counts as
                            // a failure.
                            bool result = vm.CreateSnapshot(ZENRATEC_SNAPSHOT_NAME, ZENRATEC_SNAPSHOT_DESC,
                                AgentDatabase.GetInstance().VMwareSettings.SnapVmMemoryEnabled,
                                AgentDatabase.GetInstance().VMwareSettings.SnapVmQuiesceEnabled) != null;
                            taskMgr.IncreaseTaskStatusProgress(taskId, increaseProgress);
                            return result;
                        }))
                        {
                            taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -10, "Fail to take virtual machine snapshot.");
                            return -1;
                        }
                    }
                }

                // Datastores with no powered-on VMs are skipped, so 0 is returned even when no VM
                // snapshot was taken.
                return 0;
            }
            catch (Exception ex)
            {
                taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -1, ex.Message);
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                // Only this exception path drops the NAS connection. The earlier error returns
                // leave it cached.
                RemoveNasCGI(clientIp);
                return -1;
            }
                      
        }

        /// <summary>
        /// Second step of a VMware snapshot. It asks the NAS, through the client's port, to
        /// snapshot the LUNs in taskLunNaa, waits for the task, then calls PostTakeNasSnapshot.
        /// Returns 0 with progress at 80 and leaves marking the task Done to postVmwareSnapshot.
        /// Failures write an Error status with code -11, or -1 on exception, and drop the cached
        /// connection.
        /// </summary>
        public int takeVmwareSnapshot(NasData nasData, string taskId, string taskLunNaa, string clientIp)
        {
            TaskManager taskMgr = TaskManager.GetInstance();

            try
            {
                NasPort port = nasData.AvailablePortList.Find((NasPort nasPort) => { return nasPort.IPv4 == clientIp || nasPort.IPv6 == clientIp; });

                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);
                // A null task or a negative code means the NAS did not start the snapshot task.
                NAS.StructSnapshotTask snapshotTask = cgi.TakeNasSnapshot(taskId, taskLunNaa, "", (int)NasCGI.CGI_TIMEOUT_FOREVER);

                if (cgi.GetResultCode() < 0 || snapshotTask == null)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -11, string.Format("Failed to start NAS Snapshot task. resultCode={0} resultMessage={1}", cgi.GetResultCode(), cgi.GetResultMessage()));
                    // PostTakeNasSnapshot runs on each non-exception path after TakeNasSnapshot
                    // was sent, including this failure.
                    cgi.PostTakeNasSnapshot((int)NasCGI.CGI_TIMEOUT_FOREVER);
                    RemoveNasCGI(clientIp);
                    return -1;
                }

                int status = 0;
                if (!getNASSnapshotTakeStatus(cgi, snapshotTask.taskID, ref status))
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -11, "Failed to query NAS Snapshot task status.");
                    cgi.PostTakeNasSnapshot((int)NasCGI.CGI_TIMEOUT_FOREVER);
                    RemoveNasCGI(clientIp);
                    return -1;
                }

                // Only a final status equal to NAS.SNAPSHOT_STATUS_SUCCESS counts as success. Any
                // other status from a poll that ended normally is treated as a failure below.
                bool takeSnapshot = status == NAS.SNAPSHOT_STATUS_SUCCESS;
                taskMgr.UpdateTaskStatusProgress(taskId, 80);

                cgi.PostTakeNasSnapshot((int)NasCGI.CGI_TIMEOUT_FOREVER);

                if (!takeSnapshot)
                {
                    // The logged code and message come from PostTakeNasSnapshot, the last CGI
                    // call, not from the snapshot task.
                    _log.Error(string.Format("Take Snapshot fails! resultCode: {0}; ErrorMessage: {1}", cgi.GetResultCode(), cgi.GetResultMessage()));
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -11, "Fail to take NAS lun snapshot.");
                    RemoveNasCGI(clientIp);
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -1, ex.Message);
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -1;
            }
        }

        /// <summary>
        /// Last step of a VMware snapshot. It deletes the VM snapshots from the pre step on every
        /// powered-on VM of the datastores backed by lunNaa. It then marks the task Done with code
        /// 0 and drops the cached NAS connection. Returns -1 after an Error status when a removal
        /// fails or anything throws.
        /// </summary>
        public int postVmwareSnapshot(NasData nasData, string taskId, string taskLunNaa, string lunNaa, string clientIp)
        {
            TaskManager taskMgr = TaskManager.GetInstance();

            List<VsVirtualMachine> powerOnVMsList = new List<VsVirtualMachine>();

            try
            {
                // GetDS is evaluated again rather than reusing the pre step's result. A VM powered
                // on or off in between therefore changes which VMs are visited.
                List<ZENRATEC.Util.VSphere.VsDatastore> dsList = GetDS(nasData, lunNaa);

                foreach (VsDatastore ds in dsList)
                {
                    powerOnVMsList = GetPowerOnVMs(ds);
                    if (powerOnVMsList.Count > 0)
                    {
                        List<string> taskLunNaas = taskLunNaa.Split(',').ToList();
                        // Uses the same split as the pre step, but over 20 points. With 1 LUN and
                        // 3 VMs, each VM adds 20/1/3 = 6.
                        int increaseProgress = 20 / taskLunNaas.Count / powerOnVMsList.Count;

                        if (!ThreadsUtil<VsVirtualMachine>.WaitForAsyncProcesses(powerOnVMsList, delegate (VsVirtualMachine vm)
                        {
                            // Removes the VM snapshots named ZENRATEC_SNAPSHOT_NAME that
                            // preTakeVmwareSnapshot created, once the NAS snapshot already holds
                            // the consistent state.
                            bool result = vm.RemoveSnapshots(ZENRATEC_SNAPSHOT_NAME);
                            taskMgr.IncreaseTaskStatusProgress(taskId, increaseProgress);
                            return result;
                        }))
                        {
                            taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -12, "Fail to delete virtual machine snapshot.");
                            // The throw sends control to the catch below, which writes another
                            // Error status with code -1 and the same message.
                            throw new Exception("Fail to delete virtual machine snapshot.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -1, ex.Message);
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -1;
            }

            // The connection is dropped before the Done status, so the next task logs in again
            // through GetNasCGI.
            RemoveNasCGI(clientIp);

            taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Done, 100, TaskManager.SnapAction.takeSnapshot, 0, "n/a");
            return 0;
        }
        /// <summary>
        /// Pre-revert for NFS datastores, run per datastore in parallel. It records the datastore
        /// name, server address, path and mounting hosts, plus each VM's folder, host, resource
        /// pool, name and vmx path. It then powers VMs off, unregisters them and unmounts the
        /// datastore from each host. postRevertNFSDatastore rebuilds everything from nfsDSLists, so
        /// no other NFS pre-revert may run on this instance in between.
        /// </summary>
        public int preRevertNFSDatastore(NasData nasData, string taskId, string taskLunNaaList, string clientIp, List<VsDatastore> listDs)
        {
            bool taskResult = false;
            TaskManager taskMgr = TaskManager.GetInstance();
            // The list is replaced on each call, so later only the datastores of the most recent
            // NFS pre-revert are restored.
            nfsDSLists = new List<nfsDatastore>();

            try
            {
                taskMgr.UpdateTaskStatusProgress(taskId, 10);

                List<string> lunNaaList = taskLunNaaList.Split(',').ToList();
                NasPort port = nasData.AvailablePortList.Find((NasPort nasPort) => { return nasPort.IPv4 == clientIp || nasPort.IPv6 == clientIp; });

                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                // The connection is logged in here although this path issues no CGI call itself. A
                // login failure therefore ends the step through the outer catch with -1.
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);

                taskResult = ThreadsUtil<VsDatastore>.WaitForAsyncProcesses(listDs, delegate (VsDatastore ds)
                {
                    try
                    {
                        nfsDatastore nDs = new nfsDatastore();
                        nDs.vmList = new List<nfsVirtualMachine>();
                        nDs.hostList = new List<VsHostSystem>();
                        // clientIp is stored as the NFS server address, so the post step remounts
                        // the datastore through the same NAS port that the task used.
                        nDs.nfsIp = clientIp;
                        nDs.nfsPath = ds.nfsPath;
                        nDs.datastoreName = ds.Name;
                        // hostList is first set to a new list and then replaced by the datastore's
                        // own mounted-host list; only the latter is kept.
                        nDs.hostList = ds.MountedHostList;

                        List<VsVirtualMachine> allVMs = GetAllVMs(ds);
                        if (allVMs.Count > 0)
                        {
                            List<string> taskLunNaas = taskLunNaaList.Split(',').ToList();
                            int increaseProgress = 20 / taskLunNaas.Count / allVMs.Count;

                            taskResult = ThreadsUtil<VsVirtualMachine>.WaitForAsyncProcesses(allVMs, delegate (VsVirtualMachine vm)
                            {
                                nfsVirtualMachine vmInfo = new nfsVirtualMachine();
                                vmInfo.resourcePool = vm.ResourcePool;
                                vmInfo.vmName = vm.VmName;
                                vmInfo.vmxPath = vm.VmxPath;
                                vmInfo.host = vm.HostSystem;
                                vmInfo.vmFolder = vm.VmFolder;
                                // VMs are handled in parallel, so additions to the shared vmList
                                // go through a lock. The record is added before power-off, so it
                                // exists even if that step throws.
                                lock (nDs.vmList)
                                {
                                    nDs.vmList.Add(vmInfo);
                                }

                                if (vm.IsPowerOn)
                                    vm.PowerOff();

                                // The VM's folder, host, resource pool and vmx path were saved
                                // above, and the post step passes them to RegisterVM.
                                vm.Unregister();

                                taskMgr.IncreaseTaskStatusProgress(taskId, increaseProgress);

                                return true;
                            });

                            if (!taskResult)
                            {
                                _log.Error("Fail to power off virtual machine.");
                                return false;
                            }
                        }


                        // Datastores are also processed in parallel, so nfsDSLists is locked. Each
                        // datastore is recorded before it is unmounted from its hosts.
                        lock (nfsDSLists)
                        {
                            nfsDSLists.Add(nDs);
                        }
                        // A one-second pause separates VM unregistration from removing the
                        // datastore on each host.
                        Thread.Sleep(1000);

                        foreach (VsHostSystem host in ds.MountedHostList)
                        {
                            host.RemoveDatastore(ds);
                        }
                    }
                    catch (Exception ex)
                    {
                        taskMgr.UpdateTaskStatus(taskId,taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, "Fail to power off virtual machine.");
                        _log.Error(ex.ToString());
                        _log.Error(ex.StackTrace);
                    }

                    return true;                   
                });
            }
            catch (Exception ex)
            {
                taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -1, ex.Message);
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Pre-revert for VMFS datastores. It powers off running VMs on all datastores in parallel.
        /// Then, for each datastore in turn, it takes the datastore's LUNs offline on the NAS and
        /// rescans host adapters. FC LUNs are disabled per FC group. For iSCSI, whole mapped
        /// targets are disabled when the model contains ES and the firmware does not start with h;
        /// otherwise LUNs are disabled one by one. Returns 0, or -1 after an Error status.
        /// </summary>
        public int preRevertVMFSDatastore(NasData nasData, string taskId, string taskLunNaaList, string clientIp, List<VsDatastore> listDs)
        {
            bool taskResult = false;
            // Declared once per call and never reset, so the five extra target polls below are one
            // budget shared by all LUNs and datastores of this call.
            int tryGetTargetInfoCount = 0;
            TaskManager taskMgr = TaskManager.GetInstance();

            try
            {
                taskMgr.UpdateTaskStatusProgress(taskId, 10);

                List<string> lunNaaList = taskLunNaaList.Split(',').ToList();
                NasPort port = nasData.AvailablePortList.Find((NasPort nasPort) => { return nasPort.IPv4 == clientIp || nasPort.IPv6 == clientIp; });

                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);

                // The datastore delegate returns false only when a VM power-off fails. An
                // exception inside it writes an Error status with code -13 but still returns true.
                taskResult = ThreadsUtil<VsDatastore>.WaitForAsyncProcesses(listDs, delegate (VsDatastore ds)
                {
                    try
                    {
                        List <VsVirtualMachine> powerOnVMsList = new List<VsVirtualMachine>();
                        powerOnVMsList = GetPowerOnVMs(ds);
                        if (powerOnVMsList.Count > 0)
                        {
                            List<string> taskLunNaas = taskLunNaaList.Split(',').ToList();
                            // Splits 20 points over LUNs and VMs; 1 LUN with 5 VMs gives 4 per VM.
                            int increaseProgress = 20 / taskLunNaas.Count / powerOnVMsList.Count;
                            
                            taskResult = ThreadsUtil<VsVirtualMachine>.WaitForAsyncProcesses(powerOnVMsList, delegate (VsVirtualMachine vm)
                            {
                                bool result = vm.PowerOff();
                                taskMgr.IncreaseTaskStatusProgress(taskId, increaseProgress);
                                return result;
                            });

                            if (!taskResult)
                            {
                                _log.Error("Fail to power off virtual machine.");
                                return false;
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, "Fail to power off virtual machine.");
                        _log.Error(ex.ToString());
                        _log.Error(ex.StackTrace);
                    }

                    return true;
                });

                // taskResult was last written by the outer WaitForAsyncProcesses, so it tells
                // whether any datastore's power-off step failed.
                if (!taskResult)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, "Fail to power off virtual machine.");
                    RemoveNasCGI(clientIp);
                    return -1;
                }

                foreach (VsDatastore ds in listDs)
                {
                    if (ds.isFC)
                    {
                        // Rebuilt for every FC datastore from the NAS FC groups and left in the
                        // field, so the post step re-enables the same LUNs.
                        fcList = getListLunInfo(nasData);
                        foreach (VsRemoteFc fc in ds.RemoteNasList)
                        {
                            string lunName = fc.Naa;
                            foreach (NAS.FcLunInfo fcLun in fcList)
                            {
                                // The datastore's LUN name has four characters dropped before it
                                // is compared with the NAS NAA; for example, naa.6001 compares as
                                // 6001.
                                if (lunName.Substring(4).Equals(fcLun.lunInfo.Naa))
                                {
                                    // Passing false disables the LUN in its FC group.
                                    // postRevertVMFSDatastore makes the same call with true.
                                    cgi.EditFcLunStatus(fcLun.fcGroup, fcLun.lunInfo.Name, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                }
                            }
                        }

                        taskMgr.UpdateTaskStatusProgress(taskId, 25);

                        // Every FC adapter on each connected host is rescanned. Disconnected hosts
                        // are skipped.
                        foreach (VsHostSystem hs in ds.HostSystemList)
                        {
                            if (hs.isConnected)
                            {
                                foreach (HostFibreChannelHba hba in hs.FcHbaList)
                                {
                                    hs.RescanHba(hba.device);
                                }
                            }
                        }

                        taskMgr.UpdateTaskStatusProgress(taskId, 30);


                        // Fixed two-second pauses surround RefreshDatastoreStorageInfo after the
                        // rescan.
                        Thread.Sleep(2000);

                        ds.RefreshDatastoreStorageInfo();

                        Thread.Sleep(2000);
                    }
                    else
                    {
                        // This branch takes the mapped iSCSI target offline instead of the single
                        // LUN. It also removes the hosts' static targets for the datastore.
                        if (nasData.Model.Contains("ES") && !nasData.Firmware.StartsWith("h"))
                        {
                            List<VsHostSystem> hostList = ds.MountedHostList;
                            Dictionary<string, HostInternetScsiHba> hostHbaMap = new Dictionary<string, HostInternetScsiHba>();

                            foreach (VsRemoteNas remote in ds.RemoteNasList)
                            {
                                // Every remote of a non-FC VMFS datastore is cast to VsRemoteIscsi
                                // here. Any other remote type throws, and the call ends through
                                // the outer catch.
                                string initIqn = ((VsRemoteIscsi)remote).InitiatorIQN;

                                foreach (VsHostSystem host in hostList)
                                {
                                    // Only the keys of hostHbaMap are read later, as the set of
                                    // initiator IQNs this datastore uses. The value kept for each
                                    // key is from the first host visited.
                                    HostInternetScsiHba initHba = host.IscsiHbaList.Find(iscsiHba => iscsiHba.iScsiName == initIqn);
                                    if (!hostHbaMap.ContainsKey(initIqn))
                                    {
                                        hostHbaMap[initIqn] = initHba;
                                    }
                                }
                            }

                            if (hostList.Count > 0)
                            {
                                List<string> taskLunNaas = taskLunNaaList.Split(',').ToList();
                                // Splits 20 points over LUNs and hosts; 2 LUNs and 2 hosts give
                                // 20/2/2 = 5 per host.
                                int increaseProgress = 20 / taskLunNaas.Count / hostList.Count;
                                taskResult = ThreadsUtil<VsHostSystem>.WaitForAsyncProcesses(hostList, delegate (VsHostSystem hs)
                                {
                                    try
                                    {
                                        // A failure removing static targets is logged, and the
                                        // host's rescan still runs.
                                        hs.RemoveInternetScsiStaticTargets(ds);
                                    }
                                    catch (Exception ex)
                                    {
                                        _log.Error(ex.ToString());
                                        _log.Error(ex.StackTrace);
                                    }
                                    // The adapter rescanned is the first one on this host whose
                                    // IQN is among the datastore's initiators.
                                    HostInternetScsiHba hba = null;
                                    foreach (HostInternetScsiHba hostHba in hs.IscsiHbaList)
                                    {
                                        if (hostHbaMap.ContainsKey(hostHba.iScsiName))
                                        {
                                            hba = hostHba;
                                            break;
                                        }
                                    }
                                    hs.RescanHba(hba.device);
                                    taskMgr.IncreaseTaskStatusProgress(taskId, increaseProgress);
                                    return true;
                                });
                                if (!taskResult)
                                {
                                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -14, "Fail to remove host iscsi Targets.");
                                    _log.Error("Fail to remove host iscsi Targets.");
                                    return -1;
                                }
                            }

                            foreach (string lunNaa in lunNaaList)
                            {
                                // The LUN list is fetched again for every NAA, so each pass sees
                                // the NAS state after the previous target went offline.
                                List<NAS.StructLunInfo> srcLunInfoList = cgi.GetLunList(true, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                if (srcLunInfoList == null)
                                {
                                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, "Fail to get lun list info");
                                    _log.Error("Fail to get lun list info.");
                                    return -1;
                                }

                                // Find matches Naa exactly against one comma-separated task entry.
                                NAS.StructLunInfo srcLun = srcLunInfoList.Find(lun => lun.Naa == lunNaa);

                                // A negative MappedTargetIndex is treated as missing target info
                                // and stops the revert with -13.
                                if (srcLun.MappedTargetIndex < 0)
                                {
                                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, "Fail to get mapped taregt info");
                                    _log.Error("Fail to get mapped taregt info.");
                                    return -1;
                                }

                                NAS.StructTargetInfo srcTarget = cgi.GetTargetInfo(srcLun.MappedTargetIndex, true, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                // Passing false deactivates the mapped target. The post step
                                // passes true for the same target.
                                cgi.EditIscsiTargetStatus(srcTarget.Alias, srcTarget.Name, srcTarget.Index, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                                if (cgi.GetResultCode() < 0)
                                {
                                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -18, "Fail to de-active iSCSI taregt");
                                    RemoveNasCGI(clientIp);
                                    _log.Error("Fail to de-active iSCSI taregt");
                                    return -1;
                                }

                                srcTarget = cgi.GetTargetInfo(srcTarget.Index, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                // Status -1 is the state awaited here. The target is read again up
                                // to five more times, five seconds apart, drawing on the shared
                                // counter above, so later LUNs may get no extra polls.
                                while (srcTarget.Status != -1 && tryGetTargetInfoCount < 5)
                                {
                                    tryGetTargetInfoCount++;
                                    Thread.Sleep(5000);
                                    srcTarget = cgi.GetTargetInfo(srcTarget.Index, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                }

                                if (srcTarget.Status != -1)
                                {
                                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -18, "iSCSI target is not offline.");
                                    RemoveNasCGI(clientIp);
                                    _log.Error("iSCSI target is not offline.");
                                    return -1;
                                }
                            }
                        }
                        else
                        {
                            // Stored in the field so postRevertVMFSDatastore can re-enable the
                            // same LUNs by Index and MappedTargetIndex.
                            iscsiList = cgi.GetLunList(true, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                            if (iscsiList == null)
                            {
                                taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, "Fail to get lun list info");
                                _log.Error("Fail to get lun list info.");
                                return -1;
                            }

                            foreach (VsRemoteNas vmfs in ds.RemoteNasList)
                            {
                                // Each remote is cast to VsRemoteVMFS, and its Naa loses four
                                // leading characters before matching.
                                string lunName = ((VsRemoteVMFS)vmfs).Naa;
                                foreach (NAS.StructLunInfo iscsi in iscsiList)
                                {
                                    if (lunName.Substring(4).Equals(iscsi.Naa))
                                    {
                                        cgi.EditIscsiLunStatus(iscsi.Index, iscsi.MappedTargetIndex, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                    }
                                }
                            }

                            // The progress values 25 and 30 are absolute, so with several
                            // datastores they are written again for each datastore rather than
                            // added up.
                            taskMgr.UpdateTaskStatusProgress(taskId, 25);

                            foreach (VsHostSystem hs in ds.HostSystemList)
                            {
                                if (hs.isConnected)
                                {
                                    foreach (HostInternetScsiHba hba in hs.IscsiHbaList)
                                    {
                                        hs.RescanHba(hba.device);
                                    }
                                }
                            }

                            taskMgr.UpdateTaskStatusProgress(taskId, 30);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -1, ex.Message);
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -1;
            }

            return 0;

        }
        /// <summary>
        /// Routes by the task string: an identity that starts with NFS, as GetShares builds for NFS
        /// shares, takes the NFS path, and anything else takes the VMFS path.
        /// postRevertVmwareSnapshot uses the same test, so both halves of a revert take the same
        /// path.
        /// </summary>
        public int preRevertVmwareSnapshot(NasData nasData, string taskId, string taskLunNaaList, string clientIp, List<VsDatastore> listDs)
        {
            if (taskLunNaaList.StartsWith("NFS"))
                return preRevertNFSDatastore(nasData, taskId, taskLunNaaList, clientIp, listDs);
            else
                return preRevertVMFSDatastore(nasData, taskId, taskLunNaaList, clientIp, listDs);
        }
        /// <summary>
        /// Middle step of a revert. It asks the NAS to roll the LUNs in taskLunNaa back to the
        /// task's snapshot, allowing twice the usual CGI timeout. Returns 0 with progress at 50
        /// after a ten-second pause, or -1 on error with a -15 status. The exception path also
        /// returns -1 but writes no task status.
        /// </summary>
        public int RevertVmwareSnapshot(NasData nasData, string taskId, string taskLunNaa, string clientIp)
        {
            TaskManager taskMgr = TaskManager.GetInstance();

            try
            {
                NasPort port = nasData.AvailablePortList.Find((NasPort nasPort) => { return nasPort.IPv4 == clientIp || nasPort.IPv6 == clientIp; });

                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);

                cgi.RevertNasSnapshot(taskId, taskLunNaa, (int)NasCGI.CGI_TIMEOUT_FOREVER * 2 );
                taskMgr.UpdateTaskStatusProgress(taskId, 50);

                if (cgi.GetResultCode() < 0)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -15, "Fail to revert NAS lun snapshot.");
                    string _msg = "Revert Snapshot fails! resultCode: " + cgi.GetResultCode() + " ErrorMessage: " + cgi.GetResultMessage();
                    _log.Error(_msg);
                    RemoveNasCGI(clientIp);
                    return -1;
                }

                // The ten-second wait runs before returning, so the post step starts at least that
                // long after the revert call.
                Thread.Sleep(10000);              
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Post-revert for NFS. It remounts each datastore recorded by preRevertNFSDatastore on its
        /// saved hosts and re-registers the saved VMs. After waiting until vCenter lists them, it
        /// reverts each VM to its latest agent snapshot and deletes the agent snapshots. Marks the
        /// task Done with code 0 and returns 0; errors write an Error status and return -1.
        /// </summary>
        public int postRevertNFSDatastore(NasData nasData, string taskId, string taskLunNaaList, string clientIp, List<VsDatastore> listDs)
        {
            TaskManager taskMgr = TaskManager.GetInstance();

            try
            {
                // A connection failure returns -9 before any remount, and nfsDSLists is left as it
                // was.
                VsUtil vsUtil = ConnectToVsUtil();
                if (vsUtil == null)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -9, "Fail to connect to vCenter.");
                    RemoveNasCGI(clientIp);
                    return -1;
                }

                List<string> lunNaaList = taskLunNaaList.Split(',').ToList();
                NasPort port = nasData.AvailablePortList.Find((NasPort nasPort) => { return nasPort.IPv4 == clientIp || nasPort.IPv6 == clientIp; });
                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);

                List<VsVirtualMachine> allVMs = new List<VsVirtualMachine>();

                try
                {
                    foreach (nfsDatastore nfsDS in nfsDSLists)
                    {
                        VsDatastore ds = null;
                        foreach (VsHostSystem host in nfsDS.hostList)
                        {
                            // The datastore is created on each saved host in turn, and ds keeps
                            // the wrapper for the last host. Below, ds serves only to find the
                            // datastore's managed object.
                            ds = vsUtil.CreateDatastore(host.CreateNfsDatastore(nfsDS.datastoreName, nfsDS.nfsIp, nfsDS.nfsPath));
                        }                        
                        
                        foreach (nfsVirtualMachine vm in nfsDS.vmList)
                        {
                            // Each VM goes back into the folder, host and resource pool saved in
                            // its record.
                            vm.vmFolder.RegisterVM(vm.vmxPath, vm.vmName, vm.host, vm.resourcePool);
                        }
                        
                        // allVMs collects VMs across all datastores. Once it holds any VM, the
                        // delegate reports success on its first pass for every later datastore,
                        // and that pass still appends the datastore's VMs.
                        ThreadsUtil<int>.RetryProcedure(10, 3000, delegate()
                        {
                            _log.Debug("Waiting for connected VMs");
                            // A new wrapper is built from the managed object reference on each
                            // pass, so storage info and the VM list are read anew.
                            VsDatastore _ds = vsUtil.CreateDatastore(ds.VimMor);
                            _ds.RefreshDatastoreStorageInfo();
                            allVMs.AddRange(_ds.ConnectedVirtualMachineList);
                            return allVMs.Count > 0;
                        });
                    }


                    if (allVMs.Count > 0)
                    {
                        List<string> taskLunNaas = taskLunNaaList.Split(',').ToList();
                        // Splits 20 points over the LUN entries and all VMs of every datastore; 2
                        // entries and 10 VMs give 1 per VM.
                        int increaseProgress = 20 / taskLunNaas.Count / allVMs.Count;
                        if (!ThreadsUtil<VsVirtualMachine>.WaitForAsyncProcesses(allVMs, delegate (VsVirtualMachine vm)
                        {
                            Vim25Api.ManagedObjectReference snapshotMor = null;
                            // RetryProcedure, called with 12 and 5000, repeats the lookup until a
                            // snapshot with the agent name is found. A VM still without one is
                            // skipped and counts as a success.
                            ThreadsUtil<int>.RetryProcedure(12, 5000, delegate
                            {
                                _log.Debug("Rescaning Snapshot: ");
                                snapshotMor = vm.GetLatestSnapshot(ZENRATEC_SNAPSHOT_NAME);
                                return (snapshotMor != null);
                            });

                            if (snapshotMor == null)
                            {
                                _log.Error("No ZENRATEC Snapshot Agent Snapshot");
                                return true;
                            }

                            bool result = false;
                            //The lock ID of this virtual machine will be initialized first (HC966214)
                            for (int i = 0; i < 3 ; ++i)
                            {
                                // Each revert is tried up to three times, three seconds apart. The
                                // agent snapshots are removed only after a successful revert, and
                                // the removal result becomes the VM's result.
                                result = vm.RevertToSnapshot(snapshotMor, false);
                                if (result)
                                    break;
                                Thread.Sleep(3000);
                            }

                            if (result)
                            {
                                result = vm.RemoveSnapshots(ZENRATEC_SNAPSHOT_NAME);
                            }
                            else
                            {
                                _log.Error("RevertToSnapshot failed");
                            }

                            taskMgr.IncreaseTaskStatusProgress(taskId, increaseProgress);

                            return result;
                        }))
                        {
                            // After a VM failure the error status is written and the method
                            // returns -1.
                            taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -17, "Fail to revert/remove virtual machine snapshot.");
                            RemoveNasCGI(clientIp);
                            _log.Error("Fail to revert/remove virtual machine snapshot.");
                            return -1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex.ToString());
                    _log.Error(ex.StackTrace);
                    // Rethrown to the outer catch, which writes the -1 Error status and drops the
                    // connection.
                    throw;
                }
            }
            catch (Exception ex)
            {
                taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -1, ex.Message);
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -1;
            }

            taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Done, 100, TaskManager.SnapAction.revertSnapshot, 0, "n/a");
            RemoveNasCGI(clientIp);
            return 0;
        }
        /// <summary>
        /// Post-revert for VMFS, run per datastore in parallel. It brings back the LUNs taken down
        /// by preRevertVMFSDatastore: FC by group, iSCSI by target with static targets re-added on
        /// each mounted host, or LUN by LUN. It then rescans, waits for the datastore's VMs to
        /// appear, reverts each to its latest agent snapshot and removes those snapshots. Needs the
        /// fcList or iscsiList left by the pre step. Returns 0 with the task Done, or -1.
        /// </summary>
        public int postRevertVMFSDatastore(NasData nasData, string taskId, string taskLunNaaList, string clientIp, List<VsDatastore> listDs)
        {
            TaskManager taskMgr = TaskManager.GetInstance();

            bool taskResult = false;
            // Shared by all datastore threads of this call. It is reset after each datastore's
            // target checks and on the failure path.
            int reGetTargetInfoCount = 0;

            try
            {
                VsUtil vsUtil = ConnectToVsUtil();
                if (vsUtil == null)
                {
                    taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -9, "Fail to connect to vCenter.");
                    RemoveNasCGI(clientIp);
                    return -1;
                }
                List<string> lunNaaList = taskLunNaaList.Split(',').ToList();

                NasPort port = nasData.AvailablePortList.Find((NasPort nasPort) => { return nasPort.IPv4 == clientIp || nasPort.IPv6 == clientIp; });
                string ip = port.IPv4 != null ? port.IPv4 : port.IPv6;
                NasCGI cgi = GetNasCGI(ip, port.Port, (int)port.ConnectionType, nasData.Username, nasData.Password);

                taskResult = ThreadsUtil<VsDatastore>.WaitForAsyncProcesses(listDs, delegate (VsDatastore ds)
                {
                    // Holds the initiator IQNs of this datastore's iSCSI remotes, without
                    // duplicates. They choose which host adapters get static targets.
                    List<string> dsConnectHbaIqn;

                    try
                    {
                        List<VsHostSystem> mountedHosts = ds.MountedHostList;
                        dsConnectHbaIqn = new List<string>();


                        if (ds.isFC)
                        {
                            foreach (VsRemoteFc fc in ds.RemoteNasList)
                            {
                                string lunName = fc.Naa;
                                // fcList is the field filled by the FC branch of
                                // preRevertVMFSDatastore. Passing true re-enables each matching
                                // LUN in its FC group.
                                foreach (NAS.FcLunInfo fcLun in fcList)
                                {
                                    if (lunName.Substring(4).Equals(fcLun.lunInfo.Naa))
                                    {
                                        cgi.EditFcLunStatus(fcLun.fcGroup, fcLun.lunInfo.Name, true, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                    }
                                }
                            }

                            Thread.Sleep(2000);

                            taskMgr.UpdateTaskStatusProgress(taskId, 60);

                            foreach (VsHostSystem hs in ds.HostSystemList)
                            {
                                if (hs.isConnected)
                                {
                                    foreach (HostFibreChannelHba hba in hs.FcHbaList)
                                    {
                                        hs.RescanHba(hba.device);
                                    }
                                }
                            }

                            Thread.Sleep(2000);
                        }
                        else
                        {
                            // When NAS is a QES and some iscsi lun mapped with iscsi target timeout.
                            if (nasData.Model.Contains("ES") && !nasData.Firmware.StartsWith("h"))
                            {
                                foreach (string lunNaa in lunNaaList)
                                {
                                    // Read fresh for each NAA, so the target index reflects the
                                    // NAS after the revert.
                                    List<NAS.StructLunInfo> dstLunInfoList = cgi.GetLunList(true, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                    if (dstLunInfoList == null)
                                    {
                                        string errMsg = "Fail to get lun list info";
                                        taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, errMsg);
                                        // The exceptions thrown in this branch are caught by the
                                        // per-datastore catch below. That catch returns false, so
                                        // the datastore step fails taskResult and the method
                                        // reports the error.
                                        throw new InvalidOperationException(errMsg);
                                    }

                                    NAS.StructLunInfo dstLun = dstLunInfoList.Find(lun => lun.Naa == lunNaa);

                                    if (dstLun.MappedTargetIndex < 0)
                                    {
                                        string errMsg = "Fail to get mapped taregt info";
                                        taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -13, errMsg);
                                        throw new InvalidOperationException(errMsg);
                                    }

                                    NAS.StructTargetInfo dstTarget = cgi.GetTargetInfo(dstLun.MappedTargetIndex, true, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                    // Passing true reactivates the target that the pre step
                                    // deactivated.
                                    cgi.EditIscsiTargetStatus(dstTarget.Alias, dstTarget.Name, dstTarget.Index, true, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                                    if (cgi.GetResultCode() < 0)
                                    {
                                        string errMsg = "Fail to active iSCSI taregt";
                                        taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -19, errMsg);
                                        RemoveNasCGI(clientIp);
                                        throw new InvalidOperationException(errMsg);
                                    }
                                    
                                    dstTarget = cgi.GetTargetInfo(dstTarget.Index, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                    // Here the code waits until the target leaves Status -1. It is
                                    // read up to five more times, five seconds apart.
                                    while (dstTarget.Status == -1 && reGetTargetInfoCount < 5)
                                    {
                                        reGetTargetInfoCount++;
                                        Thread.Sleep(5000);
                                        dstTarget = cgi.GetTargetInfo(dstTarget.Index, false, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                    }

                                    if (dstTarget.Status == -1)
                                    {
                                        string errMsg = "Fail to active iSCSI taregt";
                                        taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -19, errMsg);
                                        reGetTargetInfoCount = 0;
                                        RemoveNasCGI(clientIp);
                                        throw new InvalidOperationException(errMsg);
                                    }
                                }

                                foreach (VsRemoteNas vmfs in ds.RemoteNasList)
                                {
                                    string initIqn = ((VsRemoteIscsi)vmfs).InitiatorIQN;

                                    if (!dsConnectHbaIqn.Contains(initIqn))
                                    {
                                        dsConnectHbaIqn.Add(initIqn);
                                    }
                                }

                                reGetTargetInfoCount = 0;

                                if (mountedHosts.Count > 0)
                                {
                                    // Hosts are handled in parallel. Each host adds static targets
                                    // only for remotes whose initiator IQN equals one of its own
                                    // adapters, then rescans until the datastore appears with this
                                    // host in its mounted list.
                                    taskResult = ThreadsUtil<VsHostSystem>.WaitForAsyncProcesses(mountedHosts, delegate (VsHostSystem hs)
                                    {
                                        HostInternetScsiHba hba = null;
                                        foreach (HostInternetScsiHba hostHba in hs.IscsiHbaList)
                                        {
                                            if (dsConnectHbaIqn.Contains(hostHba.iScsiName))
                                            {
                                                hba = hostHba;

                                                foreach (VsRemoteNas vmfsR in ds.RemoteNasList)
                                                {
                                                    // Remotes are cast through VsRemoteIscsi to
                                                    // VsRemoteVMFS to read the host, port, target IQN
                                                    // and initiator IQN. A remote of another type
                                                    // throws, which fails this datastore.
                                                    string remoteHost = ((VsRemoteVMFS)((VsRemoteIscsi)vmfsR)).RemoteHost;
                                                    int remotePort = ((VsRemoteIscsi)vmfsR).RemotePort;
                                                    string targetIqn = ((VsRemoteVMFS)((VsRemoteIscsi)vmfsR)).TargetIQN;
                                                    string initiatorIqn = ((VsRemoteIscsi)vmfsR).InitiatorIQN;

                                                    if (hostHba.iScsiName == initiatorIqn)
                                                    {
                                                        hs.AddInternetScsiStaticTargets(remoteHost, remotePort, targetIqn, initiatorIqn);
                                                    }
                                                }
                                            }
                                        }

                                        Thread.Sleep(2000);

                                        VsDatastore newDs = null;
                                        // Each pass rebuilds the host from its managed object,
                                        // rescans hba (the last matching adapter from the loop
                                        // above) and searches the host's datastores by name. A
                                        // pass succeeds only when the datastore found also lists
                                        // this host as mounted.
                                        ThreadsUtil<int>.RetryProcedure(5, 3000, delegate()
                                        {
                                            _log.Debug("Rescan ds");
                                            VsHostSystem _hs = vsUtil.CreateHostSystem(hs.VimMor);
                                            _hs.RescanHba(hba.device);

                                            foreach (VsDatastore _ds in _hs.DatastoreList)
                                            {
                                                if (_ds.Name == ds.Name)
                                                {
                                                    newDs = _ds;
                                                }
                                            }

                                            if (newDs == null)
                                                return false;

                                            foreach (VsHostSystem _hs2 in newDs.MountedHostList)
                                            {
                                                if (_hs.Name.Equals(_hs2.Name))
                                                {
                                                    return true;
                                                }
                                            }
                                            
                                            return false;
                                        });

                                        // If no datastore of that name was found, the static
                                        // targets are removed and added again and the same rescan
                                        // loop runs once more. The host fails only if the name is
                                        // still missing, even when the host is not in the mounted
                                        // list.
                                        if (newDs == null)
                                        {
                                            _log.Debug("Workaround method begin, remove and add iscsi target again.");
                                            hs.RemoveInternetScsiStaticTargets(ds);

                                            Thread.Sleep(2000);

                                            foreach (HostInternetScsiHba hostHba in hs.IscsiHbaList)
                                            {
                                                if (dsConnectHbaIqn.Contains(hostHba.iScsiName))
                                                {
                                                    hba = hostHba;

                                                    foreach (VsRemoteNas vmfsR in ds.RemoteNasList)
                                                    {
                                                        string remoteHost = ((VsRemoteVMFS)((VsRemoteIscsi)vmfsR)).RemoteHost;
                                                        int remotePort = ((VsRemoteIscsi)vmfsR).RemotePort;
                                                        string targetIqn = ((VsRemoteVMFS)((VsRemoteIscsi)vmfsR)).TargetIQN;
                                                        string initiatorIqn = ((VsRemoteIscsi)vmfsR).InitiatorIQN;

                                                        if (hostHba.iScsiName == initiatorIqn)
                                                        {
                                                            hs.AddInternetScsiStaticTargets(remoteHost, remotePort, targetIqn, initiatorIqn);
                                                        }
                                                    }
                                                }
                                            }

                                            Thread.Sleep(2000);

                                            ThreadsUtil<int>.RetryProcedure(5, 3000, delegate()
                                            {
                                                _log.Debug("Rescan ds");
                                                VsHostSystem _hs = vsUtil.CreateHostSystem(hs.VimMor);
                                                _hs.RescanHba(hba.device);

                                                foreach (VsDatastore _ds in _hs.DatastoreList)
                                                {
                                                    if (_ds.Name == ds.Name)
                                                    {
                                                        newDs = _ds;
                                                    }
                                                }

                                                if (newDs == null)
                                                    return false;

                                                foreach (VsHostSystem _hs2 in newDs.MountedHostList)
                                                {
                                                    if (_hs.Name.Equals(_hs2.Name))
                                                    {
                                                        return true;
                                                    }
                                                }

                                                return false;
                                            });
                                        }

                                        return newDs != null;
                                    });

                                    if (!taskResult)
                                    {
                                        taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -16, "Fail to add host iscsiTargets.");
                                        RemoveNasCGI(clientIp);
                                        _log.Error("Fail to add host iscsiTargets.");
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                // On the non-ES path, iscsiList is the field saved by
                                // preRevertVMFSDatastore. Passing true re-enables each matching
                                // LUN on its mapped target.
                                foreach (VsRemoteNas vmfs in ds.RemoteNasList)
                                {
                                    string lunName = ((VsRemoteVMFS)((VsRemoteIscsi)vmfs)).Naa;
                                    foreach (NAS.StructLunInfo iscsi in iscsiList)
                                    {
                                        if (lunName.Substring(4).Equals(iscsi.Naa))
                                        {
                                            cgi.EditIscsiLunStatus(iscsi.Index, iscsi.MappedTargetIndex, true, (int)NasCGI.CGI_TIMEOUT_FOREVER);
                                        }
                                    }
                                }

                                Thread.Sleep(2000);

                                taskMgr.UpdateTaskStatusProgress(taskId, 60);

                                foreach (VsHostSystem hs in ds.HostSystemList)
                                {
                                    if (hs.isConnected)
                                    {
                                        foreach (HostInternetScsiHba hba in hs.IscsiHbaList)
                                        {
                                            hs.RescanHba(hba.device);
                                        }
                                    }
                                }

                                Thread.Sleep(2000);
                            }
                        }

                        // After the LUNs return, the datastore is re-read from its managed object
                        // until it lists connected VMs. If none appear, the VM step below is
                        // skipped.
                        List<VsVirtualMachine> allVMs = null;
                        ThreadsUtil<int>.RetryProcedure(10, 3000, delegate()
                        {
                            _log.Debug("Waiting for connected VMs");
                            VsDatastore _ds = vsUtil.CreateDatastore(ds.VimMor);
                            _ds.RefreshDatastoreStorageInfo();
                            allVMs = _ds.ConnectedVirtualMachineList;
                            return allVMs.Count > 0;
                        });

                        // Each datastore thread writes 80, and the per-VM increments below add to
                        // whatever the shared progress holds.
                        taskMgr.UpdateTaskStatusProgress(taskId, 80);

                        if (allVMs.Count > 0)
                        {
                            List<string> taskLunNaas = taskLunNaaList.Split(',').ToList();
                            // Splits 20 points over the LUN entries and this datastore's VMs; 1
                            // entry and 4 VMs give 5 each.
                            int increaseProgress = 20 / taskLunNaas.Count / allVMs.Count;
                            
                            taskResult = ThreadsUtil<VsVirtualMachine>.WaitForAsyncProcesses(allVMs, delegate (VsVirtualMachine vm)
                            {
                                Vim25Api.ManagedObjectReference snapshotMor = null;
                                ThreadsUtil<int>.RetryProcedure(12, 5000, delegate()
                                {
                                    _log.Debug("Rescaning Snapshot: ");
                                    snapshotMor = vm.GetLatestSnapshot(ZENRATEC_SNAPSHOT_NAME);
                                    return (snapshotMor != null);
                                });

                                if (snapshotMor == null)
                                {
                                    _log.Error("No ZENRATEC Snapshot Agent Snapshot");
                                    return true;
                                }

                                // Makes three revert attempts, three seconds apart. The agent
                                // snapshots are removed only if an attempt succeeded, and the
                                // removal result becomes the VM's result.
                                bool result = false;
                                //The lock ID of this virtual machine will be initialized first (HC966214)
                                for (int i = 0; i < 3 ; ++i)
                                {
                                    result = vm.RevertToSnapshot(snapshotMor, false);
                                    if (result)
                                        break;
                                    Thread.Sleep(3000);
                                }

                                if (result)
                                {
                                    result = vm.RemoveSnapshots(ZENRATEC_SNAPSHOT_NAME);
                                }
                                else
                                {
                                    _log.Error("RevertToSnapshot failed");
                                }
                                
                                taskMgr.IncreaseTaskStatusProgress(taskId, increaseProgress);

                                return result;
                            });

                            if (!taskResult)
                            {
                                taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -17, "Fail to revert/remove virtual machine snapshot.");
                                RemoveNasCGI(clientIp);
                                _log.Error("Fail to revert/remove virtual machine snapshot.");
                                // Returning false here fails the outer parallel step. The method
                                // then drops the connection and returns -1.
                                return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -1, ex.Message);
                        _log.Error(ex.ToString());
                        _log.Error(ex.StackTrace);
                        return false;
                    }

                    // Every exception in this datastore is logged and fails the parallel step, as
                    // do the explicit false returns above, and the method then returns -1.
                    return true;
                });

                if (!taskResult)
                {
                    RemoveNasCGI(clientIp);
                    return -1;
                }
            }
            catch (Exception ex)
            {
                taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.revertSnapshot, -1, ex.Message);
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                RemoveNasCGI(clientIp);
                return -1;
            }

            taskMgr.UpdateTaskStatus(taskId, taskLunNaaList, TaskManager.TaskState.Done, 100, TaskManager.SnapAction.revertSnapshot, 0, "n/a");
            RemoveNasCGI(clientIp);
            return 0;
        }
        /// <summary>
        /// Uses the same NFS prefix test as preRevertVmwareSnapshot, so the two halves of a revert
        /// pair up as long as taskLunNaaList is passed unchanged.
        /// </summary>
        public int postRevertVmwareSnapshot(NasData nasData, string taskId, string taskLunNaaList, string clientIp, List<VsDatastore> listDs)
        {
            if (taskLunNaaList.StartsWith("NFS"))
                return postRevertNFSDatastore(nasData, taskId, taskLunNaaList, clientIp, listDs);
            else
                return postRevertVMFSDatastore(nasData, taskId, taskLunNaaList, clientIp, listDs);
        }
        /// <summary>
        /// Resolves each LUN NAA in taskLunNaa to one or more Windows volume paths and hands all
        /// paths to VssRequester. It tries the native GetVolumePathByLunNaa first and, when that
        /// returns empty, the disks getFcVolume found through PowerShell. Returns VssRequester's
        /// result, -3 with an Error status when a LUN has no volume, or -6 on exceptions.
        /// </summary>
        public int TakeWinSnapshot(string clientIp, string securityKey, string taskId, string taskLunNaa)
        {
            int ret = int.MinValue;
            List<string> volumePathList = new List<string>();
            // The PowerShell disk list is built once before the loop, outside both try blocks,
            // even when every LUN resolves natively.
            List<VolumeInfo> fcList = getFcVolume();

            try
            {
                string[] lunNaaList = taskLunNaa.Split(',');

                try
                {
                    foreach (string lunNaa in lunNaaList)
                    {
                        string volumePath = GetVolumePathByLunNaa(lunNaa);
                        // A null path from the native call throws on Length, and the inner catch
                        // returns -6. An empty path falls back to the disk list.
                        if (volumePath.Length == 0)
                        {
                            foreach (var fc in fcList)
                            {
                                // Equals compares exactly, and getFcVolume lowercases its lunNaa,
                                // so only lowercase task NAAs can match in this fallback.
                                if (Equals(fc.lunNaa, lunNaa))
                                {
                                    volumePath = fc.volPath;
                                    break;
                                }
                            }

                            if (volumePath.Length == 0)
                            {
                                TaskManager.GetInstance().UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -6, "Lun is not mounted by host.");
                                // One unresolved LUN fails the whole task before any snapshot
                                // starts, and the task is marked Error.
                                return -3;
                            }
                        }
                        // One path may hold several comma-separated drive roots; for example,
                        // E:\,F:\ becomes two entries.
                        foreach (var volumePaths in volumePath.Split(','))
                        {
                            volumePathList.Add(volumePaths);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex.ToString());
                    _log.Error(ex.StackTrace);
                    return -6;
                }

                if (volumePathList.Count > 0)
                {
                    // The callback stores the task id and the full LUN string under the key
                    // VssRequester passes, for later lookup through GetTaskInfo. It returns 0 on
                    // success and -1 if storing throws.
                    ret = VssRequester.GetInstance().TakeWinSnapshot(taskId, taskLunNaa, volumePathList, delegate (string volLunNaa)
                    {
                        try
                        {
                            SnapshotAgentTask taskInfo;
                            taskInfo.taskID = taskId;
                            taskInfo.MasterLunNaa = taskLunNaa;
                            _taskInfoMap[volLunNaa] = taskInfo;

                            return 0;
                        }
                        catch (Exception ex)
                        {
                            _log.Error(ex.ToString());
                            _log.Error(ex.StackTrace);
                            return -1;
                        }
                    });
                }
                else
                {
                    TaskManager.GetInstance().UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -6, "Lun is not mounted by host.");
                    return -3;
                }
                
                return ret;
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
                TaskManager.GetInstance().UpdateTaskStatus(taskId, taskLunNaa, TaskManager.TaskState.Error, 100, TaskManager.SnapAction.takeSnapshot, -6, "Unknown error");
                return -6;
            }
        }

        /// <summary>
        /// Returns the stored task record for the key. When the key is absent, it returns a default
        /// SnapshotAgentTask whose taskID and MasterLunNaa are null.
        /// </summary>
        public SnapshotAgentTask GetTaskInfo(string snapshotSetId)
        {
            if (_taskInfoMap.ContainsKey(snapshotSetId))
            {
                return _taskInfoMap[snapshotSetId];
            }

            return new SnapshotAgentTask();
        }

        /// <summary>
        /// Returns the cached connection for server, or creates one, checks the connect-type result
        /// and logs in, caching it only after a successful login. A connect-type or login failure
        /// writes a Windows event log entry and throws. Every failure is logged and ends in an
        /// exception, never a null return.
        /// </summary>
        protected NasCGI GetNasCGI(string server, int port, int connType, string username, string password)
        {
            if (_nacCgiMap.ContainsKey(server))
            {
                return _nacCgiMap[server];
            }
            else
            {
                try
                {
                    // connType is cast straight to NasCGI.CONNECTION_TYPE, so callers pass the
                    // port's enum value as an int.
                    NasCGI cgi = NasCGI.CreateInstance(new NAS.StructConnectionInfo()
                {
                    server = server,
                    port = port,
                    protocolType = (NasCGI.CONNECTION_TYPE)connType
                });

                    if (cgi == null)
                    {
                        throw new Exception("NasCGI CreateInstance is null");
                    }

                    // This check runs right after creation and before login.
                    if (cgi.GetResultCode() == NasCGI.ERROR_MISC_CONNECT_TYPE)
                    {
                        string evtTitle = "ZENRATEC Snapshot Agent";
                        string evtMsg = "Snapshot Agent can not connect with NAS because the NAS is in \"Force secure connection(HTTPS) only\" state.\nPlease use Snapshot Agent Manager to edit NAS by using SSL connection.";

                        _log.Error("Snapshot Agent can not connect with NAS because the NAS is in \"Force secure connection(HTTPS) only\" state.\nPlease use Snapshot Agent Manager to edit NAS by using SSL connection.");
                        EventLog.WriteEntry(evtTitle, evtMsg, EventLogEntryType.Error, 12345);
                        throw new Exception("NAS might be in force secure connection. (GetNasCGI ERROR_MISC_CONNECT_TYPE)");
                    }

                    cgi.Login(username, password, null, (int)NasCGI.CGI_TIMEOUT_FOREVER);

                    if (cgi.GetResultCode() < 0)
                    {
                        string evtTilte = "ZENRATEC Snapshot Agent";
                        string evtMessage = "Snapshot Agent failed to login NAS due to incorrect username or password.\nPlease use Snapshot Agent Manager to modify NAS setting with correct username and password.";
                        EventLog.WriteEntry(evtTilte, evtMessage, EventLogEntryType.Error);

                        _log.Error(string.Format("Login fails! resultCode: {0}; ErrorMessage: {1}", cgi.GetResultCode(), cgi.GetResultMessage()));
                        throw new Exception("Login ResultCode() < 0");
                    }
                    else
                    {
                        // Only a connection that logged in is cached, so after a failed login the
                        // next call starts again from scratch.
                        _nacCgiMap[server] = cgi;
                        return cgi;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex.ToString());
                    _log.Error(ex.StackTrace);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Drops the cached connection for server, so the next GetNasCGI logs in again. An absent
        /// key does nothing. An exception, such as one from a null key, is logged and not thrown.
        /// </summary>
        protected void RemoveNasCGI(string server)
        {
            try
            {
                _nacCgiMap.Remove(server);
            }
            catch (Exception ex)
            {
                _log.Error("Failed to remove NAS CGI(" + server + " ) in Snapshot Agent memory");
                _log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Builds a decimal key from four cryptographically random bytes with the sign bit masked
        /// off, giving a value from 0 to 2147483647. For example, bytes that read as -5 become
        /// 2147483643.
        /// </summary>
        protected string GenerateSecurityKey()
        {
            byte[] randomBytes = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            return Convert.ToString(BitConverter.ToInt32(randomBytes, 0) & int.MaxValue);
        }

        /// <summary>
        /// Removes every _taskInfoMap entry whose taskID matches. Matches are gathered first
        /// because a Dictionary cannot be changed while it is being enumerated.
        /// </summary>
        public void RemoveTaskInfoByTaskId(string taskId)
        {
            try
            {
                List<KeyValuePair< string, SnapshotAgentTask> > removeTaskInfoList = new List<KeyValuePair< string, SnapshotAgentTask>>();
                foreach (var kvp in _taskInfoMap)
                {
                    if(kvp.Value.taskID == taskId)
                    {
                        removeTaskInfoList.Add(kvp);
                    }
                }

                foreach(var kvp in removeTaskInfoList)
                {
                     _taskInfoMap.Remove(kvp.Key);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true if login succeeds through the master address. Otherwise it tries the other
        /// available ports in parallel and returns true when one works, marking that port IsMaster
        /// and the old master's port not. If none works, the old master port gets IsMaster back and
        /// the result is false.
        /// </summary>
        public bool checkNasStatus(NasData nas)
        {
            string ip = "";

            if (nas.MasterNasPort.RegisterNasIP != null)
            {
                ip = nas.MasterNasPort.RegisterNasIP;
            }
            else
            {
                ip = nas.MasterNasPort.IPv4 != null ? nas.MasterNasPort.IPv4 : nas.MasterNasPort.IPv6;
            }

            try
            {
                GetNasCGI(ip, nas.MasterNasPort.Port, (int)nas.MasterNasPort.PortType, nas.Username, nas.Password);

                return true;
            }
            catch (Exception ex)
            {
                _log.Error("Error occured when checking NAS status! Try to find other avaiable port...");
                _log.Error(ex.ToString());
                _log.Error(ex.StackTrace);
            }

            //Check if NAS is OK by IP
            object retObj = ThreadsUtil<NasPort>.WaitForOneThreadSuccess(nas.AvailablePortList, delegate (NasPort nasPort)
            {
                // The port with the failed master address is skipped and marked not master. It is
                // restored below if no other port succeeds.
                if (nasPort.IPv4 == ip || nasPort.IPv6 == ip)
                {
                    nasPort.IsMaster = false;
                    return false;
                }

                try
                {
                    string nasIp = nasPort.IPv4 != null ? nasPort.IPv4 : nasPort.IPv6;
                    // A successful GetNasCGI also leaves the login cached under that port's
                    // address.
                    GetNasCGI(nasIp, nasPort.Port, (int)nasPort.PortType, nas.Username, nas.Password);
                }
                catch (Exception nasEx)
                {
                    _log.Error(nasEx.ToString());
                    _log.Error(nasEx.StackTrace);

                    return false;
                }

                nasPort.IsMaster = true;
                return true;
            });

            if (retObj == null)
            {
                foreach (NasPort nasPort in nas.AvailablePortList)
                {
                    if (nasPort.IPv4 == ip || nasPort.IPv6 == ip)
                    {
                        nasPort.IsMaster = true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Lists disks with PowerShell Get-Disk and keeps those whose trimmed manufacturer equals
        /// the vendor string exactly, that are writable and have partitions. For each kept disk, it
        /// gathers drive letters from Get-Partition as comma-joined roots and uses the lowercased
        /// unique id as lunNaa. Only volPath and lunNaa are filled.
        /// </summary>
        public List<VolumeInfo> getFcVolume()
        {
            List<VolumeInfo> listFc = new List<VolumeInfo>();
            using (PowerShell ps = PowerShell.Create())
            {
                ps.AddScript("Get-Disk");
                foreach (PSObject result in ps.Invoke())
                {
                    if (result.Properties["model"].Value != null && result.Properties["manufacturer"].Value != null)
                    {
                        string model = result.Properties["model"].Value.ToString().Trim();
                        string manufacturer = result.Properties["manufacturer"].Value.ToString().Trim();
                        if (string.Compare(manufacturer, "ZENRATEC") == 0)
                        {
                            // bool.Parse and int.Parse throw if these properties are missing or
                            // unparsable, and the exception leaves getFcVolume.
                            bool isReadOnly = bool.Parse(result.Properties["isReadOnly"].Value.ToString());
                            int numberOfpart = int.Parse(result.Properties["NumberOfPartitions"].Value.ToString());
                            if (!isReadOnly && numberOfpart > 0)
                            {
                                VolumeInfo tempInfo = new VolumeInfo();
                                PowerShell pPart = PowerShell.Create();
                                pPart.AddCommand("Get-Partition");
                                pPart.AddParameter("DiskNumber", result.Properties["number"].Value);
                                StringBuilder volpath = new StringBuilder();
                                foreach (PSObject resultPart in pPart.Invoke())
                                {
                                    // Whitespace and NUL characters are trimmed, and a partition
                                    // whose letter is then empty adds nothing. Letters E and F
                                    // give E:\,F:\.
                                    string letter = resultPart.Properties["driveletter"].Value.ToString().Trim().Trim('\0');
                                    if (letter.Length > 0 && !string.IsNullOrEmpty(letter))
                                    {
                                        if (volpath.ToString().Length == 0)
                                            volpath.Append(string.Format("{0}:\\", letter));
                                        else
                                            volpath.Append(string.Format(",{0}:\\", letter));
                                    }
                                }

                                tempInfo.volPath = volpath.ToString();
                                tempInfo.lunNaa = result.Properties["uniqueid"].Value.ToString().Trim().ToLower();
                                listFc.Add(tempInfo);
                            }
                        }
                    }
                }
            }

            return listFc;
        }

        /// <summary>
        /// Returns a live vCenter session for the configured server, reloading the database first
        /// so current settings are used. Dead sessions are purged, then the server's session is
        /// reused or a new one created. Returns null when creation fails for a server with no
        /// cached session.
        /// </summary>
        public VsUtil ConnectToVsUtil()
        {
            lock (vsUtilLock)
            {
                DateTime startDateTime = DateTime.Now;
                try
                {
                    AgentDatabase db = AgentDatabase.GetInstance();
                    db.ReloadDatabase();
                    // IPv6 literals are bracketed only for the URL; the map key stays the bare
                    // setting.
                    string serverWithSquareBracket = IsIPv6(db.VMwareSettings.VcServer) ? "[" + db.VMwareSettings.VcServer + "]" : db.VMwareSettings.VcServer;

                    VsUtil vsUtil = null;
                    if (_vsUtilMap != null)
                    {
                        foreach (KeyValuePair<string, VsUtil> server in _vsUtilMap.Where(f => f.Value.IsLivingSession == false).ToArray())
                        {
                            _vsUtilMap.Remove(server.Key);
                        }
                    }

                    if (!_vsUtilMap.ContainsKey(db.VMwareSettings.VcServer))
                    {
                        vsUtil = VsUtil.CreateInstance(string.Format("https://{0}/sdk", serverWithSquareBracket), db.VMwareSettings.VcUsername, db.VMwareSettings.VcPassword);

                        if (vsUtil != null)
                        {
                            _vsUtilMap[db.VMwareSettings.VcServer] = vsUtil;
                            return vsUtil;
                        }
                        else
                        {
                            return null;
                        }
                    }

                    vsUtil = _vsUtilMap[db.VMwareSettings.VcServer];
                    // Reached only when the cached session went dead between the purge above and
                    // this check. A new session then replaces it.
                    if (!vsUtil.IsLivingSession)
                    {
                        vsUtil = VsUtil.CreateInstance(string.Format("https://{0}/sdk", serverWithSquareBracket), db.VMwareSettings.VcUsername, db.VMwareSettings.VcPassword);

                        _vsUtilMap[db.VMwareSettings.VcServer] = vsUtil;
                        return vsUtil;
                    }
                    else
                    {
                        return vsUtil;
                    }
                }
                finally
                {
                    // Runs on every return. A call that took over 120 seconds is logged and
                    // written to the event log as a warning, without changing the result.
                    TimeSpan timeSpan = (DateTime.Now - startDateTime);
                    double timeoutWarningSecond = 120.0;

                    if (timeSpan.TotalSeconds > timeoutWarningSecond)
                    {
                        string evtTitle = "ZENRATEC Snapshot Agent";
                        string evtMessage = "VMware vCenter took long time to response properties request from Snapshot Agent.\nThis may cause Snapshot Agent Manager function improperly.\nPlease make sure vCenter is not in heavy loading.";
                        evtMessage = String.Format("{0}\nDuration: {1} seconds. Timeout: {2} seconds", evtMessage, timeSpan.TotalSeconds, timeoutWarningSecond);

                        _log.Error(evtMessage);
                        EventLog.WriteEntry(evtTitle, evtMessage, EventLogEntryType.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// For Windows agents, returns the local OS version string. For VMware agents, returns the
        /// vCenter API type and version joined by a space. Returns an empty string when there is no
        /// session or the type is unknown.
        /// </summary>
        public string GetOsVersion(ZENRATEC.Agent.Database.SnapAgent snapAgent)
        {
            switch (snapAgent.AgentType)
            {
                case ZENRATEC.Agent.Database.SnapAgentType.Windows:
                    return Environment.OSVersion.VersionString;

                case ZENRATEC.Agent.Database.SnapAgentType.VMware:
                    {
                        VsUtil vsUtil = ConnectToVsUtil();
                        if (vsUtil == null)
                            return "";
                        return vsUtil.ApiType + " " + vsUtil.ApiVersion;
                    }
            }

            return "";
        }

        /// <summary>
        /// Builds share records for the datastores on this NAS: an NFS share is identified as NFS:
        /// plus the remote path, and an iSCSI or FC VMFS share as its NAA without the
        /// four-character prefix. When a datastore is mounted, its name is used as volume name and
        /// path. Also writes all VMFS identities, duplicates included, to nasData.lunList.
        /// </summary>
        public List<SaData.StructShareInfo> GetShares(NasData nasData)
        {
            List<SaData.StructShareInfo> ret = new List<SaData.StructShareInfo>();

            VsUtil vsUtil = ConnectToVsUtil();
            List<VsDatastore> dsList = vsUtil.GetDatastoreList();
            List<string> nasLunList = new List<string>();

            foreach (VsDatastore ds in dsList)
            {
                foreach (VsRemoteNas remote in ds.RemoteNasList)
                {
                    if (remote is VsRemoteFc)
                    {
                        VsRemoteFc rfc = remote as VsRemoteFc;
                        // An FC remote whose wwpn occurs inside a NAS adapter's Wwpn, ignoring
                        // case, gets the NAS address as RemoteHost, so the ContainedIp check below
                        // accepts it.
                        List<NAS.FcAdapterPortInfo> fcList = GetFcAdapterList(nasData);
                        if (fcList == null)
                            continue;
                        foreach (NAS.FcAdapterPortInfo fc in fcList)
                        {
                            if (fc.Wwpn.IndexOf(rfc.wwpn, StringComparison.CurrentCultureIgnoreCase) != -1)
                            {
                                rfc.RemoteHost = getNasIPAddress(nasData);
                            }
                        }
                    }

                    if(nasData.ContainedIp(remote.RemoteHost))
                    {
                        if (remote is VsRemoteNfs )
                        {
                            VsRemoteNfs nfs = remote as VsRemoteNfs;
                            SaData.StructShareInfo temp = new StructShareInfo();
                            temp.type = (int)SaShareType.NFS;
                            temp.identity = string.Format("NFS:{0}", nfs.RemotePath);
                            if (ds.IsMounted)
                            {
                                temp.volumeName = ds.Name;
                                temp.volumePath = ds.Name;
                            }
                            temp.isMounted = ds.IsMounted;

                            // Contains removes duplicates, so a datastore seen through several
                            // remotes is listed once when its records compare equal.
                            if (!ret.Contains(temp))
                            {
                                ret.Add(temp);
                            }
                        }
                        else if (remote is VsRemoteVMFS)
                        {
                            VsRemoteVMFS vmfs = remote as VsRemoteVMFS;
                            SaData.StructShareInfo temp = new StructShareInfo();
                            if (remote is VsRemoteIscsi)
                            {
                                temp.type = (int)SaShareType.ISCSI;
                            }
                            else // is Fc
                            {
                                temp.type = (int)SaShareType.FC;
                            }

                            temp.identity = vmfs.Naa.Substring(4);
                            nasLunList.Add(temp.identity);
                            if (ds.IsMounted)
                            {
                                temp.volumeName = ds.Name;
                                temp.volumePath = ds.Name;
                            }
                            temp.isMounted = ds.IsMounted;

                            if (!ret.Contains(temp))
                            {
                                ret.Add(temp);
                            }
                        }
                    }
                }
            }

            nasData.lunList = nasLunList;

            List<VsHostSystem> hostList = vsUtil.GetHostSystemList();

            return ret;
        }

        /// <summary>
        /// Picks the NAS address in the usual order: RegisterNasIP, then IPv4, then IPv6 of the
        /// master port.
        /// </summary>
        public string getNasIPAddress(NasData nasData)
        {
            string ip = "";
            if (nasData.MasterNasPort.RegisterNasIP != null)
            {
                ip = nasData.MasterNasPort.RegisterNasIP;
            }
            else
            {
                ip = nasData.MasterNasPort.IPv4 != null ? nasData.MasterNasPort.IPv4 : nasData.MasterNasPort.IPv6;
            }
            return ip;
        }
        /// <summary>
        /// Returns the datastores that have a remote on this NAS matching lunNaa, given as NFS:
        /// plus a path or as a bare NAA. As side effects, it sets nfsPath on matching NFS
        /// datastores and isFC on VMFS ones, and the revert paths read both later.
        /// </summary>
        public List<VsDatastore> GetDS(NasData nasData, string lunNaa)
        {
            VsUtil vsUtil = ConnectToVsUtil();
            List<VsDatastore> ret = new List<VsDatastore>();

            List<VsDatastore> dsList = vsUtil.GetDatastoreList();

            foreach (VsDatastore ds in dsList)
            {
                foreach (VsRemoteNas remote in ds.RemoteNasList)
                {
                    if (remote is VsRemoteFc)
                    {
                        VsRemoteFc rfc = remote as VsRemoteFc;
                        List<NAS.FcAdapterPortInfo> fcList = GetFcAdapterList(nasData);
                        if (fcList != null)
                        {
                            foreach (NAS.FcAdapterPortInfo fc in fcList)
                            {
                                if (fc.Wwpn.IndexOf(rfc.wwpn, StringComparison.CurrentCultureIgnoreCase) != -1)
                                {
                                    rfc.RemoteHost = getNasIPAddress(nasData);
                                }
                            }
                        }
                    }

                    if (nasData.ContainedIp(remote.RemoteHost))
                    {
                        if (remote is VsRemoteNfs)
                        {
                            VsRemoteNfs nfs = remote as VsRemoteNfs;
                            if ((string.Format("NFS:{0}", nfs.RemotePath)).Equals(lunNaa))
                            {
                                ds.nfsPath = nfs.RemotePath;
                                ret.Add(ds);
                            }
                        }
                        else if (remote is VsRemoteVMFS)
                        {
                            VsRemoteVMFS vmfs = remote as VsRemoteVMFS;
                            // isFC is set from every VMFS remote of the datastore, matching or
                            // not, so the last remote visited decides it.
                            ds.isFC = (vmfs is VsRemoteFc) ? true : false;
                            if (vmfs.Naa.Substring(4).Equals(lunNaa))
                            {
                                ret.Add(ds);
                            }
                        }
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Copies all VMs connected to the datastore into a new list, powered on or not.
        /// </summary>
        public List<VsVirtualMachine> GetAllVMs(VsDatastore ds)
        {
            List<VsVirtualMachine> retVMs = new List<VsVirtualMachine>();
            foreach (VsVirtualMachine vm in ds.ConnectedVirtualMachineList)
            {
                retVMs.Add(vm);
            }
            return retVMs;
        }
        /// <summary>
        /// Copies only the powered-on VMs connected to the datastore. An empty result makes the
        /// snapshot and power-off steps skip the datastore.
        /// </summary>
        public List<VsVirtualMachine> GetPowerOnVMs(VsDatastore ds)
        {
            List<VsVirtualMachine> retVMs = new List<VsVirtualMachine>();

            foreach (VsVirtualMachine vm in ds.ConnectedVirtualMachineList)
            {
                if (vm.IsPowerOn)
                {
                    retVMs.Add(vm);
                }
            }

            return retVMs;
        }
        /// <summary>
        /// Flattens the iSCSI adapter names of every host that mounts the datastore. Null host or
        /// adapter lists are skipped, and duplicates are kept.
        /// </summary>
        public List<string> GetMountedHostListIscsiInfo(VsDatastore ds)
        {
            List<string> iscsiInfoList = new List<string>();
            List<VsHostSystem> mountedHosts = ds.MountedHostList;

            if (mountedHosts != null)
            {
                foreach (VsHostSystem mountedHost in mountedHosts)
                {
                    List<HostInternetScsiHba> hostISHbaList = mountedHost.IscsiHbaList;

                    if (hostISHbaList != null)
                    {
                        foreach (HostInternetScsiHba hostISHba in hostISHbaList)
                        {
                            string hostISName = hostISHba.iScsiName;                           
                            iscsiInfoList.Add(hostISName);
                        }
                    }
                }
            }

            return iscsiInfoList;
        }
        /// <summary>
        /// Pairs each FC LUN on the NAS with its FC group name. The inner LUN loop runs once per
        /// target of a group, so each LUN id is fetched again per target. The Contains check on
        /// tempLunInfo skips entries equal to one already added.
        /// </summary>
        public List<NAS.FcLunInfo> getListLunInfo(NasData nasData)
        {
            List<NAS.StructLunInfo> tempLunInfo = new List<NAS.StructLunInfo>();
            List<NAS.FcLunInfo> fcLunList = new List<NAS.FcLunInfo>();

            foreach (NAS.FcGroupInfo fcGroup in GetFcGroupList(nasData))
            {
                foreach (NAS.FcTargetInfo fcTarget in fcGroup.targetList)
                {
                    foreach (int fcLunid in fcGroup.lunList)
                    {
                        //* Get Info via id of FC *//
                        NAS.StructLunInfo srclunInfo = GetLunInfo(fcLunid, nasData);
                        if (!tempLunInfo.Contains(srclunInfo))
                        {
                            NAS.FcLunInfo nasFc = new NAS.FcLunInfo();
                            nasFc.lunInfo = srclunInfo;
                            nasFc.fcGroup = fcGroup.name;
                            fcLunList.Add(nasFc);
                            tempLunInfo.Add(srclunInfo);
                        }
                    }
                }
            }
            return fcLunList;
        }
        /// <summary>
        /// True only for text that parses as an IPv6 address. Host names and IPv4 text give false.
        /// </summary>
        public bool IsIPv6(string addr)
        {
            IPAddress address;
            return (IPAddress.TryParse(addr, out address) && address.AddressFamily == AddressFamily.InterNetworkV6);
        }
        /// <summary>
        /// Enough to recreate an NFS datastore on its former hosts. The lists are references, so
        /// copies of the struct share them.
        /// </summary>
        public struct nfsDatastore
        {
            public string datastoreName;
            public string nfsIp;
            public string nfsPath;
            public List<nfsVirtualMachine> vmList;
            public List<VsHostSystem> hostList;
        }
        /// <summary>
        /// The VM's name, vmx path and placement, saved before it is unregistered.
        /// postRevertNFSDatastore passes the folder, host and resource pool to RegisterVM.
        /// </summary>
        public struct nfsVirtualMachine
        {
            public string vmName;
            public string vmxPath;
            public string nfsPath;
            public VsResourcePool resourcePool;
            public VsHostSystem host;
            public VsFolder vmFolder;
        }
    }
}
