using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ZENRATEC.RemoteAPI.Nas;

namespace ZENRATEC.Agent.Database
{
    public enum SnapAgentType
    {
        Windows = 1,
        VMware = 0x4
    }

    public enum SaShareType
    {
        ISCSI = 0,
        NFS = 1,
        FC = 3
    }

    /// <summary>
    /// The agent's settings store: its identity, the NASes it knows, the agents registered on
    /// them and the VMware and VSS settings. Kept as XML in the file the SNAPAGENT_DATABASE
    /// environment variable names, else AgentDatabase.xml beside the program.
    /// </summary>
    public class AgentDatabase
    {
        private static AgentDatabase _this;
        private static readonly object _lock = new object();

        public string AgentID;
        public string Version;
        public List<SnapAgent> AgentList = new List<SnapAgent>();
        public List<NasData> NasDataList = new List<NasData>();
        public VMwareSettings VMwareSettings = new VMwareSettings();
        public VSSWriterSetting vssWriterSetting = new VSSWriterSetting();

        [XmlIgnore]
        public string AgetntVersion { get { return Version; } }

        public static string DatabasePath
        {
            get { return Environment.GetEnvironmentVariable("SNAPAGENT_DATABASE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgentDatabase.xml"); }
        }

        public static AgentDatabase GetInstance()
        {
            lock (_lock)
            {
                if (_this == null)
                {
                    _this = new AgentDatabase();
                    if (File.Exists(DatabasePath))
                    {
                        _this.ReloadDatabase();
                    }
                    else
                    {
                        _this.AgentID = Guid.NewGuid().ToString();
                        _this.Version = typeof(AgentDatabase).Assembly.GetName().Version.ToString();
                        _this.WriteToDatabase();
                    }
                }
                return _this;
            }
        }

        public void ReloadDatabase()
        {
            lock (_lock)
            {
                AgentDatabase db;
                using (FileStream stream = File.OpenRead(DatabasePath))
                {
                    db = (AgentDatabase)new XmlSerializer(typeof(AgentDatabase)).Deserialize(stream);
                }
                AgentID = db.AgentID;
                Version = db.Version;
                AgentList = db.AgentList;
                NasDataList = db.NasDataList;
                VMwareSettings = db.VMwareSettings;
                vssWriterSetting = db.vssWriterSetting;
            }
        }

        public void WriteToDatabase()
        {
            lock (_lock)
            {
                using (FileStream stream = File.Create(DatabasePath))
                {
                    new XmlSerializer(typeof(AgentDatabase)).Serialize(stream, this);
                }
            }
        }

        public NasData FindNasDataBySecurityKey(string securityKey)
        {
            foreach (SnapAgent agent in AgentList)
            {
                SimpleNas simpleNas = agent.SimpleNasList.Find(n => n.SecurityKey == securityKey);
                if (simpleNas != null)
                {
                    return NasDataList.Find(n => n.SerialNumber == simpleNas.SerialNumber);
                }
            }
            return null;
        }

        public NasData FindNasDataByIp(string ip)
        {
            return NasDataList.Find(n => n.ContainedIp(ip));
        }

        public string FindClientIpByNas(NasData nas)
        {
            if (nas == null)
            {
                return null;
            }
            return nas.RegisterNasIp ?? nas.MasterNasPort.IPv4 ?? nas.MasterNasPort.IPv6;
        }

        public SnapAgent FindSnapAgentByNasIdentityAndSaKey(string serialNumber, string securityKey)
        {
            return AgentList.Find(a => a.SimpleNasList.Exists(n => n.SerialNumber == serialNumber && n.SecurityKey == securityKey));
        }

        public SnapAgent FindSnapAgentByTpyeAndSerialNumber(SnapAgentType type, string serialNumber)
        {
            return AgentList.Find(a => a.AgentType == type && a.SimpleNasList.Exists(n => n.SerialNumber == serialNumber));
        }

        public List<SnapAgent> FindSnapAgentsBySerialNumber(string serialNumber)
        {
            return AgentList.FindAll(a => a.SimpleNasList.Exists(n => n.SerialNumber == serialNumber));
        }

        public void RemoveNasDataByNasId(string nasId)
        {
            NasDataList.RemoveAll(n => n.NasId == nasId);
        }

        /// <summary>
        /// Records that the agent of this type is registered on the NAS with this key; a NAS it
        /// was registered on before gets the new key.
        /// </summary>
        public void AddSimpleNasForSnapAgent(SnapAgentType type, SimpleNas simpleNas)
        {
            SnapAgent agent = AgentList.Find(a => a.AgentType == type);
            if (agent == null)
            {
                agent = new SnapAgent() { AgentType = type };
                AgentList.Add(agent);
            }
            agent.SimpleNasList.RemoveAll(n => n.SerialNumber == simpleNas.SerialNumber);
            agent.SimpleNasList.Add(simpleNas);
        }

        public void RemoveSimpleNasForSnapAgent(SnapAgentType type, string serialNumber)
        {
            foreach (SnapAgent agent in AgentList.FindAll(a => a.AgentType == type))
            {
                agent.SimpleNasList.RemoveAll(n => n.SerialNumber == serialNumber);
            }
        }
    }

    public class SnapAgent
    {
        public SnapAgentType AgentType;
        public List<SimpleNas> SimpleNasList = new List<SimpleNas>();
    }

    /// <summary>
    /// A NAS an agent is registered on, with the key the NAS calls the agent with.
    /// </summary>
    public class SimpleNas
    {
        public string NasId;
        public string SerialNumber;
        public string SecurityKey;

        public SimpleNas() { }

        public SimpleNas(string nasId, string serialNumber, string securityKey)
        {
            NasId = nasId;
            SerialNumber = serialNumber;
            SecurityKey = securityKey;
        }
    }

    public class NasData
    {
        public string NasId;
        public string Model;
        public string Firmware;
        public string SerialNumber;
        public string Username;
        public string Password;
        public string RegisterNasIp;
        public bool ForSnapAgentWindows;
        public bool ForSnapAgentVMware;
        public List<NasPort> AvailablePortList = new List<NasPort>();
        public List<string> lunList = new List<string>();

        /// <summary>
        /// The port the agent talks to the NAS through: the one marked master, else the first.
        /// </summary>
        [XmlIgnore]
        public NasPort MasterNasPort
        {
            get { return AvailablePortList.Find(p => p.IsMaster) ?? AvailablePortList[0]; }
        }

        public bool ContainedIp(string ip)
        {
            return ip != null && AvailablePortList.Exists(p => p.IPv4 == ip || p.IPv6 == ip);
        }
    }

    public class NasPort
    {
        public string IPv4;
        public string IPv6;
        public int Port;
        public NasCGI.CONNECTION_TYPE ConnectionType;
        public bool IsMaster;
        public string RegisterNasIP;

        [XmlIgnore]
        public NasCGI.CONNECTION_TYPE PortType { get { return ConnectionType; } }
    }

    public class VMwareSettings
    {
        public string VcServer;
        public string VcUsername;
        public string VcPassword;
        public bool SnapVmMemoryEnabled;
        public bool SnapVmQuiesceEnabled;
    }

    public class VSSWriterSetting
    {
        public bool Configured;
        public bool IsAllVSSWriterSelected = true;
        public string PreScriptPath = "";
        public string PostScriptPath = "";
        public List<VSSWriter> VSSWriterList = new List<VSSWriter>();
    }

    public class VSSWriter
    {
        public string VSSWriterName;
        public string VSSWriterID;
    }
}
