using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using log4net;

namespace ZENRATEC.RemoteAPI.Nas
{
    /// <summary>
    /// Base client of the NAS's web management CGI pages. CreateInstance asks the appliance for its
    /// model and firmware and picks the client of that firmware. The calls every firmware shares
    /// are here; a firmware class overrides what its firmware does differently. Every call leaves
    /// its outcome in GetResultCode and GetResultMessage (0 success, negative error) and does not
    /// throw.
    /// </summary>
    public class NasCGI
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(NasCGI));

        public enum CONNECTION_TYPE { HTTP = 0, HTTPS = 1 }

        public const uint CGI_TIMEOUT_FOREVER = 0x3FFFFFFF;
        public const int DEFAULT_TIMEOUT = 30000;

        public const int ERROR_MISC_UNKNOWN = -1;
        public const int ERROR_MISC_CGI_NULL_RESPONSE = -2;
        public const int ERROR_MISC_LOGIN = -3;
        public const int ERROR_MISC_CONNECT_TYPE = -4;
        public const int ERROR_MISC_NOT_SUPPORTED = -5;

        public const int ERROR_ISCSI_LUN_INDEX = -101;
        public const int ERROR_ISCSI_MAP_LUN = -102;
        public const int ERROR_ISCSI_GET_LUN_INFO = -103;
        public const int ERROR_ISCSI_GET_TARGET_INFO = -104;
        public const int ERROR_ISCSI_EDIT_LUN_STATUS = -105;
        public const int ERROR_ISCSI_EDIT_TARGET_STATUS = -106;

        public const int ERROR_FC_GET_ADAPTER_PORT_LIST = -201;
        public const int ERROR_FC_EDIT_LUN_STATUS = -202;
        public const int ERROR_FC_CREATE_PORT_GROUP = -203;
        public const int ERROR_FC_ADD_TARGET_TO_GROUP = -204;
        public const int ERROR_FC_MAP_LUN_TO_GROUP = -205;
        public const int ERROR_FC_UNMAP_LUN_FROM_GROUP = -206;
        public const int ERROR_FC_ADD_LUN_FC_ACL = -207;

        public const int ERROR_SA_REGISTER = -301;
        public const int ERROR_SA_UNREGISTER = -302;
        public const int ERROR_SA_UPDATE_INFO = -303;
        public const int ERROR_SNAPSHOT_TAKE = -304;
        public const int ERROR_SNAPSHOT_TASK_STATUS = -305;
        public const int ERROR_SNAPSHOT_POST_TAKE = -306;
        public const int ERROR_SNAPSHOT_REVERT = -307;

        private const string AUTH_PATH = "/cgi-bin/authLogin.cgi";
        private const string AGENT_PATH = "/cgi-bin/disk/snapshot_agent.cgi";
        private const string LUN_PATH = "/cgi-bin/disk/iscsi_lun_setting.cgi";
        private const string TARGET_PATH = "/cgi-bin/disk/iscsi_target_setting.cgi";

        protected NAS _nas;
        protected int _resultCode;
        protected string _resultMsg = "n/a";
        protected string _sid;
        // Set by ReLogin while a request is sent once more; the firmware classes clear it after.
        protected bool _reLogin;

        public NasCGI(NAS nas)
        {
            _nas = nas;
        }

        /// <summary>
        /// Asks the NAS (no login needed) for its model, firmware and whether it takes HTTPS only,
        /// and returns the client of that firmware, or null when the NAS does not answer. A NAS
        /// that takes HTTPS only, reached over HTTP, gives a client whose result code is
        /// ERROR_MISC_CONNECT_TYPE.
        /// </summary>
        public static NasCGI CreateInstance(NAS.StructConnectionInfo connectionInfo)
        {
            NAS nas = new NAS(connectionInfo);
            NasCGI cgi = new NasCGI(nas);
            XmlDocument doc = cgi.Send(AUTH_PATH, null, DEFAULT_TIMEOUT);
            if (doc == null)
            {
                return null;
            }

            nas.Model = Text(doc, "modelName");
            nas.Firmware = Text(doc, "version");
            Version version = new Version(nas.Firmware);
            if (nas.Model.StartsWith("ES"))
            {
                cgi = version >= new Version(2, 2, 0) ? new NasCgiEsV220(nas)
                    : version >= new Version(2, 1, 1) ? new NasCgiEsV211(nas) : new NasCgiEsV210(nas);
            }
            else
            {
                cgi = version >= new Version(4, 5, 0) ? new NasCgiTsSmbV450(nas)
                    : version >= new Version(4, 4, 1) ? (NasCGI)new NasCgiTsSmbV441(nas) : new NasCgiTsSmbV430(nas);
            }

            if (Text(doc, "forceSSL") == "1" && connectionInfo.protocolType == CONNECTION_TYPE.HTTP)
            {
                cgi._resultCode = ERROR_MISC_CONNECT_TYPE;
                cgi._resultMsg = "NAS accepts secure connection (HTTPS) only.";
            }
            return cgi;
        }

        public int GetResultCode()
        {
            return _resultCode;
        }

        public string GetResultMessage()
        {
            return _resultMsg;
        }

        /// <summary>
        /// Logs in and keeps the session id for the later requests. Returns the session id, or null
        /// with ERROR_MISC_LOGIN when the NAS refuses the user or password.
        /// </summary>
        public string Login(string username, string password, string securityCode = null, int timeout = DEFAULT_TIMEOUT)
        {
            _nas.LoginInfo.username = username;
            _nas.LoginInfo.password = password;
            string body = "user=" + Uri.EscapeDataString(username ?? "") + "&pwd=" + Uri.EscapeDataString(password ?? "");
            if (securityCode != null)
            {
                body += "&security_code=" + Uri.EscapeDataString(securityCode);
            }

            XmlDocument doc = Send(AUTH_PATH, body, timeout);
            if (doc == null)
            {
                return null;
            }
            if (Text(doc, "authPassed") != "1")
            {
                _sid = null;
                _resultCode = ERROR_MISC_LOGIN;
                _resultMsg = "Login failed: wrong username or password.";
                return null;
            }

            _sid = Text(doc, "authSid");
            _resultCode = 0;
            _resultMsg = "N/A";
            return _sid;
        }

        /// <summary>
        /// Logs in again for a request whose session the NAS refused, so that the request is sent
        /// once more. A request refused again while it is sent once more (_reLogin set) is not
        /// logged in again: false, with ERROR_MISC_LOGIN, as Call does.
        /// </summary>
        protected bool ReLogin()
        {
            if (_reLogin)
            {
                _resultCode = ERROR_MISC_LOGIN;
                _resultMsg = "Login failed: wrong username or password.";
                return false;
            }
            return _reLogin = Login(_nas.LoginInfo.username, _nas.LoginInfo.password, null, DEFAULT_TIMEOUT) != null;
        }

        public void RegisterSnapAgent(string agentId, string securityKey, int agentPort, int timeout = DEFAULT_TIMEOUT)
        {
            Call(AGENT_PATH, "func=register_agent", string.Format("agentId={0}&securityKey={1}&agentPort={2}", agentId, securityKey, agentPort), timeout, ERROR_SA_REGISTER, "Fail to register snapshot agent.");
        }

        public void UnregisterSnapAgent(string agentId, int timeout = DEFAULT_TIMEOUT)
        {
            Call(AGENT_PATH, "func=unregister_agent", "agentId=" + agentId, timeout, ERROR_SA_UNREGISTER, "Fail to unregister snapshot agent.");
        }

        public void UpdateSnapAgentInfo(string agentId, string version, int timeout = DEFAULT_TIMEOUT)
        {
            Call(AGENT_PATH, "func=update_agent", string.Format("agentId={0}&agentVersion={1}", agentId, version), timeout, ERROR_SA_UPDATE_INFO, "Fail to update snapshot agent information.");
        }

        /// <summary>
        /// Starts a snapshot of the comma-separated LUNs. Returns the NAS's task, whose status
        /// VssGetSnapshotTaskStatus reads, or null.
        /// </summary>
        public NAS.StructSnapshotTask TakeNasSnapshot(string taskId, string lunNaaList, string description, int timeout = DEFAULT_TIMEOUT)
        {
            XmlDocument doc = Call(AGENT_PATH, "func=take_snapshot", string.Format("taskId={0}&lunNaa={1}&description={2}", taskId, lunNaaList, description), timeout, ERROR_SNAPSHOT_TAKE, "Fail to take NAS snapshot.");
            return doc == null ? null : new NAS.StructSnapshotTask() { taskID = Text(doc, "taskId") };
        }

        /// <summary>
        /// Reads a snapshot task's status: 0 running, NAS.SNAPSHOT_STATUS_SUCCESS done, -1 failed.
        /// The NAS holds the answer up to delaySeconds while the task runs.
        /// </summary>
        public NAS.StructSnapshot VssGetSnapshotTaskStatus(string taskId, int delaySeconds, int timeout = DEFAULT_TIMEOUT)
        {
            XmlDocument doc = Call(AGENT_PATH, "func=get_snapshot_status", string.Format("taskId={0}&delay={1}", taskId, delaySeconds), timeout, ERROR_SNAPSHOT_TASK_STATUS, "Fail to get NAS snapshot task status.");
            NAS.StructSnapshot snapshot = new NAS.StructSnapshot();
            snapshot.status = doc == null ? -1 : int.Parse(Text(doc, "status"));
            return snapshot;
        }

        /// <summary>
        /// Closes the snapshot step this session opened with TakeNasSnapshot.
        /// </summary>
        public void PostTakeNasSnapshot(int timeout = DEFAULT_TIMEOUT)
        {
            Call(AGENT_PATH, "func=post_take_snapshot", "", timeout, ERROR_SNAPSHOT_POST_TAKE, "Fail to finish NAS snapshot.");
        }

        public void RevertNasSnapshot(string taskId, string lunNaaList, int timeout = DEFAULT_TIMEOUT)
        {
            Call(AGENT_PATH, "func=revert_snapshot", string.Format("taskId={0}&lunNaa={1}", taskId, lunNaaList), timeout, ERROR_SNAPSHOT_REVERT, "Fail to revert NAS snapshot.");
        }

        public List<NAS.StructLunInfo> GetLunList(bool refresh, int timeout = DEFAULT_TIMEOUT)
        {
            XmlDocument doc = Call(LUN_PATH, "func=get_lun_list", "refresh=" + (refresh ? 1 : 0), timeout, ERROR_ISCSI_GET_LUN_INFO, "Fail to get LUN list.");
            if (doc == null)
            {
                return null;
            }
            List<NAS.StructLunInfo> lunList = new List<NAS.StructLunInfo>();
            foreach (XmlElement lun in doc.GetElementsByTagName("LUNInfo"))
            {
                lunList.Add(ReadLun(lun));
            }
            return lunList;
        }

        public NAS.StructLunInfo GetLunInfo(int lunIndex, bool refresh, int timeout = DEFAULT_TIMEOUT)
        {
            XmlDocument doc = Call(LUN_PATH, "func=get_lun_info", string.Format("LUNIndex={0}&refresh={1}", lunIndex, refresh ? 1 : 0), timeout, ERROR_ISCSI_GET_LUN_INFO, "Fail to get LUN information.");
            XmlElement lun = doc == null ? null : (XmlElement)doc.GetElementsByTagName("LUNInfo")[0];
            return lun == null ? null : ReadLun(lun);
        }

        public void EditIscsiLunStatus(int lunIndex, int targetIndex, bool enabled, int timeout = DEFAULT_TIMEOUT)
        {
            Call(LUN_PATH, "func=" + (enabled ? "enable_lun" : "disable_lun"), string.Format("LUNIndex={0}&targetIndex={1}", lunIndex, targetIndex), timeout, ERROR_ISCSI_EDIT_LUN_STATUS, "Fail to " + (enabled ? "enable" : "disable") + " iSCSI LUN");
        }

        public NAS.StructTargetInfo GetTargetInfo(int targetIndex, bool refresh, int timeout = DEFAULT_TIMEOUT)
        {
            XmlDocument doc = Call(TARGET_PATH, "func=get_target_info", string.Format("targetIndex={0}&refresh={1}", targetIndex, refresh ? 1 : 0), timeout, ERROR_ISCSI_GET_TARGET_INFO, "Fail to get iSCSI target information.");
            if (doc == null)
            {
                return null;
            }
            NAS.StructTargetInfo target = new NAS.StructTargetInfo();
            target.Index = int.Parse(Text(doc, "targetIndex"));
            target.Name = Text(doc, "targetName");
            target.Iqn = Text(doc, "targetIQN");
            target.Alias = Text(doc, "targetAlias");
            target.Status = int.Parse(Text(doc, "targetStatus"));
            foreach (XmlElement host in doc.GetElementsByTagName("initiator"))
            {
                target.ConnectedHostList.Add(new NAS.StructIscsiConnectHost() { Ip = Text(host, "initiatorIP"), Iqn = Text(host, "initiatorIQN") });
            }
            return target;
        }

        public void EditIscsiTargetStatus(string alias, string name, int targetIndex, bool enabled, int timeout = DEFAULT_TIMEOUT)
        {
            Call(TARGET_PATH, "func=" + (enabled ? "enable_target" : "disable_target"), string.Format("targetAlias={0}&targetName={1}&targetIndex={2}", alias, name, targetIndex), timeout, ERROR_ISCSI_EDIT_TARGET_STATUS, "Fail to " + (enabled ? "enable" : "disable") + " iSCSI target");
        }

        /// <summary>
        /// Older firmware maps a LUN while it is created, so one look at the LUN is enough here.
        /// </summary>
        public virtual bool WaitLunMapped(int lunIndex, int timeout = DEFAULT_TIMEOUT)
        {
            NAS.StructLunInfo lunInfo = GetLunInfo(lunIndex, false, timeout);
            return lunInfo != null && lunInfo.IsMapped;
        }

        // The calls below are offered only by the firmware classes that override them.

        public virtual NAS.StructFeatureSet GetFeatureSet()
        {
            NotSupported();
            return _nas.FeatureSet;
        }

        public virtual void CreateNfsShareOnPool(string shareName, string volcapacity, string poolname, int allocatedType, int ssdCache, int compress, string dedupType, string profile, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        public virtual List<NAS.FcGroupInfo> GetFcGroupList(int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
            return null;
        }

        public virtual List<NAS.FcAdapterPortInfo> GetFcAdapterList(int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
            return null;
        }

        public virtual void EditFcLunStatus(string groupName, string lunName, bool enabled, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        public virtual List<NAS.FcTargetPortInfo> GetFcTargetPortList(int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
            return null;
        }

        public virtual void CreateFcPortGroup(string name, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        public virtual void AddFcTargetToGroup(string groupName, string wwpn, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        public virtual int CreateBlockBasedLun(int allocatedType, string name, int capacity, string poolId, string sectorSize, int ssdCache, int compress, int dedup, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
            return -1;
        }

        public virtual void MapLunToFcGroup(string lunName, string groupName, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        public virtual void AddLunFcAcl(string lunName, string initiatorWwpn, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        public virtual void UnmapLunFromFcGroup(string groupName, string lunName, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        public virtual void RemoveFcPortGroup(string name, int timeout = DEFAULT_TIMEOUT)
        {
            NotSupported();
        }

        protected HttpWebResponse GetResponseByGet(string path, string command, int timeout)
        {
            return GetResponse(path + "?" + command + "&sid=" + _sid, null, timeout);
        }

        /// <summary>
        /// POSTs postData as a form to path with command and the session id in the query string.
        /// </summary>
        protected HttpWebResponse GetResponseByPost(string path, string command, string postData, int timeout)
        {
            return GetResponse(path + "?" + (command == "" ? "" : command + "&") + "sid=" + _sid, postData, timeout);
        }

        private HttpWebResponse GetResponse(string pathAndQuery, string postData, int timeout)
        {
            NAS.StructConnectionInfo info = _nas.ConnectionInfo;
            string host = info.server.Contains(":") ? "[" + info.server + "]" : info.server;
            string url = string.Format("{0}://{1}:{2}{3}", info.protocolType == CONNECTION_TYPE.HTTPS ? "https" : "http", host, info.port, pathAndQuery);
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = timeout;
                if (postData != null)
                {
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    byte[] body = Encoding.UTF8.GetBytes(postData);
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                _log.Error(url + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends one request without a session and reads the reply, or sets
        /// ERROR_MISC_CGI_NULL_RESPONSE and returns null.
        /// </summary>
        private XmlDocument Send(string path, string postData, int timeout)
        {
            using (HttpWebResponse response = GetResponse(path, postData, timeout))
            {
                if (response == null)
                {
                    _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                    _resultMsg = "null response of request.";
                    return null;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(response.GetResponseStream());
                return doc;
            }
        }

        /// <summary>
        /// POSTs a request in the session, logs in once more when the session has expired, and
        /// returns the reply when its result is not negative. Otherwise the result fields say why
        /// and null is returned.
        /// </summary>
        private XmlDocument Call(string path, string command, string postData, int timeout, int errorCode, string errorMsg)
        {
            try
            {
                for (int attempt = 0; ; attempt++)
                {
                    XmlDocument doc;
                    using (HttpWebResponse response = GetResponseByPost(path, command, postData, timeout))
                    {
                        if (response == null)
                        {
                            _resultCode = ERROR_MISC_CGI_NULL_RESPONSE;
                            _resultMsg = "null response of request.";
                            return null;
                        }
                        doc = new XmlDocument();
                        doc.Load(response.GetResponseStream());
                    }

                    if (Text(doc, "authPassed") != "1")
                    {
                        if (attempt == 0 && Login(_nas.LoginInfo.username, _nas.LoginInfo.password, null, DEFAULT_TIMEOUT) != null)
                        {
                            continue;
                        }
                        _resultCode = ERROR_MISC_LOGIN;
                        _resultMsg = "Login failed: wrong username or password.";
                        return null;
                    }

                    if (int.Parse(Text(doc, "result")) < 0)
                    {
                        _resultCode = errorCode;
                        _resultMsg = errorMsg;
                        _log.Error(_resultMsg);
                        return null;
                    }
                    _resultCode = 0;
                    _resultMsg = "N/A";
                    return doc;
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                _resultCode = ERROR_MISC_UNKNOWN;
                _resultMsg = "Unknown Error";
                return null;
            }
        }

        private static NAS.StructLunInfo ReadLun(XmlElement lun)
        {
            NAS.StructLunInfo info = new NAS.StructLunInfo();
            info.Index = int.Parse(Text(lun, "LUNIndex"));
            info.Name = Text(lun, "LUNName");
            info.Naa = Text(lun, "LUNNAA");
            info.Type = int.Parse(Text(lun, "LUNType"));
            info.LocatedPool = Text(lun, "LUNPool");
            info.MappedTargetIndex = int.Parse(Text(lun, "LUNTargetIndex"));
            info.IsMapped = Text(lun, "LUNMapped") == "1";
            return info;
        }

        private static string Text(XmlNode node, string name)
        {
            XmlNodeList found = node is XmlDocument ? ((XmlDocument)node).GetElementsByTagName(name) : ((XmlElement)node).GetElementsByTagName(name);
            return found.Count == 0 ? null : found[0].InnerText;
        }

        private void NotSupported()
        {
            _resultCode = ERROR_MISC_NOT_SUPPORTED;
            _resultMsg = "Not supported by this firmware.";
        }
    }

    /// <summary>
    /// Client of the ES series firmware 2.1.0: the shared calls of NasCGI.
    /// </summary>
    internal class NasCgiEsV210 : NasCGI
    {
        public NasCgiEsV210(NAS nas) : base(nas) { }
    }

    /// <summary>
    /// Client of the TS series firmware 4.3.0: the shared calls of NasCGI.
    /// </summary>
    internal class NasCgiTsSmbV430 : NasCGI
    {
        public NasCgiTsSmbV430(NAS nas) : base(nas) { }
    }
}
