using System.Collections.Generic;

namespace SaData
{
    /// <summary>
    /// The data the agent hands back to the NAS through SaRPC.
    /// </summary>
    public struct StructBasicInfo
    {
        public string agentId;
        public string agentVersion;
        public string windowsVersion;
    }

    public struct StructSystemInfo
    {
        public int agentStatus;
        public string agentVersion;
        public int osType;
        public string osVersion;
        public List<StructShareInfo> shareList;
    }

    public struct StructShareInfo
    {
        public string identity;
        public bool isMounted;
        public int type;
        public string volumeName;
        public string volumePath;
    }

    public struct StructSnapshotTaskInfo
    {
        public string taskId;
        public string masterLunNaa;
    }

    public struct VolumeInfo
    {
        public int deviceNumber;
        public string legacyName;
        public string venderId;
        public string productId;
        public string serialNumber;
        public string lunNaa;
        public string volPath;
        public string nasIp;
    }

    public struct VolumePathUUID
    {
        public string volumePath;
        public string volumeUniqueVolumeName;
    }
}
