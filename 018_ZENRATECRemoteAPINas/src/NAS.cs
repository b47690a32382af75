using System;
using System.Collections.Generic;

namespace ZENRATEC.RemoteAPI.Nas
{
    /// <summary>
    /// One NAS appliance as the clients see it: where it is, how to log in, its model and firmware,
    /// and the feature set of that firmware. The nested types carry what the CGI pages report.
    /// </summary>
    public class NAS
    {
        public const int SNAPSHOT_STATUS_SUCCESS = 1;

        public StructConnectionInfo ConnectionInfo;
        public StructLoginInfo LoginInfo;
        public StructFeatureSet FeatureSet;
        public string Model;
        public string Firmware;

        public NAS(StructConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        public struct StructConnectionInfo
        {
            public string server;
            public int port;
            public NasCGI.CONNECTION_TYPE protocolType;
        }

        public struct StructLoginInfo
        {
            public string username;
            public string password;
        }

        public struct StructFeatureSet
        {
            public int hal;
            public int lvm;
            public int fileBasedIscsiLun;
            public int blockBasedIscsiLun;
            public int storagePool;
            public int maxStoragePool;
            public int maxIscsiLun;
            public int maxVolume;
            public int alua;
            public int dedupLun;
            public int compressLun;
            public int adminGroupAllow;
            public int ipv6ForSnapshotAgent;
            public int isSupportQoS;
        }

        public class FcGroupInfo
        {
            public int index;
            public string name;
            public List<FcTargetInfo> targetList = new List<FcTargetInfo>();
            public List<int> lunList = new List<int>();
        }

        public class FcTargetInfo
        {
            public int index;
            public string wwpn;
        }

        public class FcAdapterPortInfo
        {
            public int Hba;
            public int Port;
            public string Wwpn;
            public int Status;
            public List<string> ConnectedWwpns = new List<string>();
        }

        public class FcTargetPortInfo
        {
            public int Index;
            public string Wwpn;
        }

        public class FcLunInfo
        {
            public string fcGroup;
            public StructLunInfo lunInfo;
        }

        public class StructLunInfo
        {
            public int Index;
            public string Name;
            public string Naa;
            public int Type;
            public string LocatedPool;
            public int MappedTargetIndex;
            public bool IsMapped;
        }

        public class StructTargetInfo
        {
            public int Index;
            public string Name;
            public string Iqn;
            public string Alias;
            public int Status;
            public List<StructIscsiConnectHost> ConnectedHostList = new List<StructIscsiConnectHost>();
        }

        public struct StructIscsiConnectHost
        {
            public string Ip;
            public string Iqn;
        }

        public struct StructSnapshot
        {
            public int status;
        }

        public class StructSnapshotTask
        {
            public string taskID;
        }
    }
}
