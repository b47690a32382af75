/*
 * Holds one vSphere web-service session and is the base for the version-specific utilities.
 * CreateInstance connects, reads the server's API type and version, and picks a vCenter or host
 * subclass for 4.1, 5.x or 6.0 to 7.0. Returns null for other API types or versions. The
 * subclasses supply the object factories and list queries. This class provides the property reads,
 * task waiting and extension calls that the wrappers use through _vsUtil. Every service accessor
 * goes back through the shared _cb connection, so a reconnect is seen by all wrappers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Vim25Api;
using AppUtil;
using log4net;
using System.Collections;

namespace ZENRATEC.Util.VSphere
{
    public abstract class VsUtil
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(VsUtil));
        /// <summary>
        /// The connection wrapper that all service accessors and waits use.
        /// </summary>
        protected ExtendedAppUtil _cb;
        /// <summary>
        /// The vCenter instance UUID for vCenter sessions, or the service URL for host sessions;
        /// see GetInstance.
        /// </summary>
        protected string _uid;

        public string ApiType { get; set; }
        public string ApiVersion { get; set; }

        public enum DsType { NFS, VMFS, Unknow }

        public string UID { get { return _uid; } }
        /// <summary>
        /// None of these accessors are cached. Each read asks _cb again, so they always reflect its
        /// current connection.
        /// </summary>
        public ServiceUtilV25 SvcUtil { get { return _cb.getServiceUtilV25(); } }
        public SvcConnectionV25 ScvConnection { get { return _cb.getServiceConnectionV25(); } }
        public VimService VimSvc { get { return _cb.getServiceConnectionV25().Service; } }
        public ServiceContent SvcContent { get { return _cb.getServiceConnectionV25()._sic; } }

        public abstract List<VsHostSystem> GetHostSystemList();
        public abstract List<VsDatastore> GetDatastoreList();
        public abstract List<VsDatacenter> GetDataCenter();
        public abstract VsHostDatastoreBrowser CreateDatastoreBrowser(ManagedObjectReference vimMor);
        public abstract VsResourcePool CreateResourcePool(ManagedObjectReference vimMor);
        public abstract VsVirtualMachine CreateVirtualMachine(ManagedObjectReference vimMor);
        public abstract VsDatastore CreateDatastore(ManagedObjectReference vimMor);
        public abstract VsHostSystem CreateHostSystem(ManagedObjectReference vimMor);
        public abstract VsCluster CreateCluster(ManagedObjectReference vimMor);
        public abstract VsDatacenter CreateDatacenter(ManagedObjectReference vimMor);
        public abstract VsFolder CreateFolder(ManagedObjectReference vimMor);
        public abstract VsObject CreateVsObject(ManagedObjectReference vimMor);
        public abstract VsTask CreateVsTask(ManagedObjectReference vimMor);
        public abstract List<VsDatastore> GetDatastoreList(ManagedObjectReference vimMor);
        public abstract List<VsHostSystem> GetHostSystemList(ManagedObjectReference vimMor);
        public abstract List<VsHostSystem> GetDCHostSystemList(ManagedObjectReference vimMor);
        public abstract string GetName(ManagedObjectReference vimMor);

        /// <summary>
        /// Subclasses are created only through GetInstance, which also fills ApiType and ApiVersion
        /// after construction.
        /// </summary>
        protected VsUtil(ExtendedAppUtil cb, string uid)
        {
            _cb = cb;
            _uid = uid;
        }

        /// <summary>
        /// Connect returns null on failure instead of throwing, so one second attempt is made
        /// before choosing the subclass.
        /// </summary>
        public static VsUtil CreateInstance(string serviceUrl, Cookie sessionCookie)
        {
            ExtendedAppUtil cb = Connect(serviceUrl, sessionCookie);
            if (cb == null)
            {
                cb = Connect(serviceUrl, sessionCookie);
            }
            // If both attempts failed, cb is null. The resulting null dereference is caught in
            // GetInstance, which then returns null.
            return GetInstance(cb, serviceUrl);
        }

        public static VsUtil CreateInstance(string serviceUrl, string username, string password)
        {
            ExtendedAppUtil cb = Connect(serviceUrl, username, password);
            return GetInstance(cb, serviceUrl);
        }

        /// <summary>
        /// Chooses the subclass by prefix match on the reported version. For example, "6.7.0" on
        /// VirtualCenter gives VsUtilV60v, "5.5" gives VsUtilV51v, and "8.0" gives null. Any
        /// exception while reading the about data also gives null.
        /// </summary>
        private static VsUtil GetInstance(ExtendedAppUtil cb, string serviceUrl)
        {
            try
            {
                VsUtil instance = null;
                string apiType = cb._connection._sic.about.apiType;
                string version = cb._connection._sic.about.apiVersion;
                if (apiType.Equals("VirtualCenter"))
                {
                    // vCenter sessions are identified by the server's instance UUID. Host sessions
                    // use the service URL instead.
                    string endPoint = cb._connection._sic.about.instanceUuid;
                    if (version.StartsWith("4.1"))
                    {
                        instance = new V41v.VsUtilV41v(cb, endPoint);
                    }
                    else if (version.StartsWith("5."))
                    {
                        instance = new V51v.VsUtilV51v(cb, endPoint);
                    }
                    else if (version.StartsWith("6.0")
                        || version.StartsWith("6.5")
                        || version.StartsWith("6.7")
                        || version.StartsWith("7.0")
                        )
                    {
                        instance = new V60v.VsUtilV60v(cb, endPoint);
                    }
                    else { return null; }
                }
                else if (apiType.Equals("HostAgent"))
                {
                    if (version.StartsWith("4.1"))
                    {
                        instance = new V41h.VsUtilV41h(cb, serviceUrl);
                    }
                    else if (version.StartsWith("5."))
                    {
                        instance = new V51h.VsUtilV51h(cb, serviceUrl);
                    }
                    else if (version.StartsWith("6.0")
                        || version.StartsWith("6.5")
                        || version.StartsWith("6.7")
                        || version.StartsWith("7.0")
                        )
                    {
                        instance = new V60h.VsUtilV60h(cb, serviceUrl);
                    }
                    else { return null; }
                }
                else { return null; }

                instance.ApiType = apiType;
                instance.ApiVersion = version;
                return instance;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reuses an existing session. The URL-only table with empty credentials leaves
        /// authentication to the cookie passed to connect. Any failure yields null.
        /// </summary>
        public static ExtendedAppUtil Connect(string serviceUrl, Cookie sessionCookie)
        {
            try
            {
                Hashtable serviceInfo = new Hashtable();
                serviceInfo.Add("url", serviceUrl);
                serviceInfo.Add("username", "");
                serviceInfo.Add("password", "");
                ExtendedAppUtil cb = ExtendedAppUtil.initialize("QSVCPlugin", null, serviceInfo);
                cb.connect(sessionCookie);
                return cb;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Logs in with credentials passed as command-line style options. Any failure yields null.
        /// </summary>
        public static ExtendedAppUtil Connect(string url, string username, string password)
        {
            try
            {
                ExtendedAppUtil cb = ExtendedAppUtil.initialize("QSVCPlugin", new string[]{
                                                                "--url", url,
                                                                "--username", username,
                                                                "--password", password
                                                            });
                cb.connect();
                return cb;
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected void Connect()
        {
            _cb.connect();
        }

        protected void Disconnect()
        {
            _cb.disConnect();
        }

        /// <summary>
        /// A session counts as alive when the session manager reports a non-empty current session
        /// key. Any error is logged and reported as false.
        /// </summary>
        public bool IsLivingSession
        {
            get
            {
                try
                {
                    return ((string)SvcUtil.GetDynamicProperty(SvcContent.sessionManager,
                                                                       "currentSession.key")).Length > 0;
                }
                catch (Exception e)
                {
                    _log.Error(e.ToString());
                    _log.Error(e.StackTrace);
                }
                return false;
            }
        }

        public ArrayList GetMorList(ManagedObjectReference root, string type)
        {
            return SvcUtil.GetDecendentMoRefs(root, type);
        }

        public ManagedObjectReference GetMor(string type, string pluginMorName)
        {
            // A null root makes the search start from the service's default root.
            return SvcUtil.GetDecendentMoRef(null, type, pluginMorName);
        }

        public ManagedObjectReference GetMorProperty(ManagedObjectReference vimMor, string propName)
        {
            return SvcUtil.GetMoRefProp(vimMor, propName);
        }

        public object GetDynamicProperty(ManagedObjectReference vimMor, string propName)
        {
            return SvcUtil.GetDynamicProperty(vimMor, propName);
        }

        public DynamicProperty[] GetDynamicPropertyArray(ManagedObjectReference vimMor, string propName)
        {
            // Asks for one property and returns the property set of the first returned object.
            return _cb.getServiceUtilV25().GetObjectProperties(null, vimMor, new String[] { propName })[0].propSet;
        }

        /// <summary>
        /// Blocks until the task's state becomes success or error, then returns true only for
        /// success. On failure the fault text is logged. A request timeout starts the wait over by
        /// calling itself again. Other web errors return false, and other exceptions propagate.
        /// </summary>
        public bool WaitTask(ManagedObjectReference taskMor)
        {
            object[] result = null;
            try
            {
                result = _cb.getServiceUtilV25().WaitForValues(
                                            taskMor,
                                            new string[] { "info.state", "info.error" },
                                            new String[] { "state" },
                                            new Object[][] { new Object[] { TaskInfoState.success, TaskInfoState.error } }
                                        );
                // result[0] holds info.state and result[1] holds info.error, in the order the
                // property names were given.
                var returnValue = result[0].Equals(TaskInfoState.success);
                if (!returnValue &&
                    result.Length >= 2 && result[1] is LocalizedMethodFault)
                {
                    // Logging is wrapped separately, so a fault with missing message parts cannot
                    // change the outcome that is returned.
                    try
                    {
                        LocalizedMethodFault fault = (LocalizedMethodFault)result[1];
                        _log.Error(fault.localizedMessage.ToString());
                        foreach (LocalizableMessage msg in fault.fault.faultMessage)
                        {
                            _log.Error(msg.message);
                        }
                    }
                    catch (Exception e)
                    {
                        _log.Error(e.ToString());
                        _log.Error(e.StackTrace);
                    }
                }
                return returnValue;
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.Timeout)
                {
                    _log.Error("WaitTask WebExceptionStatus.Timeout Exception. Retry again...");
                    return WaitTask(taskMor);
                }
            }
            return false;
        }

        /// <summary>
        /// Waits with WaitTask, then reads the task info and returns its result object on success.
        /// Returns null if the task failed or ended in error.
        /// </summary>
        public Object WaitForTaskDoneWithReturnObject( ManagedObjectReference taskMor )
        {
            if (!WaitTask(taskMor))
            {
                return null;
            }
            
            TaskInfo taskInfo;
            while (true)
            {
                taskInfo = (TaskInfo) SvcUtil.GetDynamicProperty(taskMor, "info");
                switch(taskInfo.state)
                {
                    case TaskInfoState.queued:
                    case TaskInfoState.running:
                        // Polls once per second while the task is still queued or running.
                        System.Threading.Thread.Sleep(1000);
                        break;
                    case TaskInfoState.success:
                        return taskInfo.result;
                    case TaskInfoState.error:
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Same wait as WaitForTaskDoneWithReturnObject but reports only success as a bool.
        /// </summary>
        public bool WaitForTaskDone(ManagedObjectReference taskMor)
        {
            if (!WaitTask(taskMor))
            {
                return false;
            }

            while (true)
            {
                TaskInfo taskInfo = (TaskInfo) SvcUtil.GetDynamicProperty(taskMor, "info");
                switch(taskInfo.state)
                {
                    case TaskInfoState.queued:
                    case TaskInfoState.running:
                        System.Threading.Thread.Sleep(1000);
                        break;
                    case TaskInfoState.success:
                        return true;
                    case TaskInfoState.error:
                    default:
                        return false;
                }
            }
        }


        /// <summary>
        /// Registration errors are written to the console and swallowed, so callers cannot tell
        /// success from failure here.
        /// </summary>
        public void RegisterExtension(Extension extension)
        {
            try
            {
                ManagedObjectReference extMgrRef = _cb.getServiceConnectionV25()._sic.extensionManager;
                _cb.getServiceConnectionV25().Service.RegisterExtension(extMgrRef, extension);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Unlike the register and find calls, errors here propagate to the caller.
        /// </summary>
        public void UnregisterExtension(string extensionKey)
        {
            ManagedObjectReference extMgrRef = _cb.getServiceConnectionV25()._sic.extensionManager;
            _cb.getServiceConnectionV25().Service.UnregisterExtension(extMgrRef, extensionKey);
        }

        /// <summary>
        /// Returns null both when the lookup throws and when the service returns no extension.
        /// </summary>
        public Extension FindExtension(string extensionKey)
        {
            try
            {
                ManagedObjectReference extMgrRef = _cb.getServiceConnectionV25()._sic.extensionManager;
                return _cb.getServiceConnectionV25().Service.FindExtension(extMgrRef, extensionKey);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// VMFS is reported as "iSCSI", and any other value falls back to "Unknow".
        /// </summary>
        public static string ConvertToDatastoreTypeString(DsType dsType)
        {
            switch (dsType)
            {
                case DsType.NFS: return "NFS";
                case DsType.VMFS: return "iSCSI";
                default: return "Unknow";
            }
        }

        public static string ConvertToVmPowerStateString(VirtualMachinePowerState powerState)
        {
            switch (powerState)
            {
                case VirtualMachinePowerState.poweredOn: return "Power On";
                case VirtualMachinePowerState.poweredOff: return "Power Off";
                case VirtualMachinePowerState.suspended: return "Suspended";
                default: return "Unknow";
            }
        }
    }
}
