namespace Jalderia.Common
{
    // Specifies computer property that can be supplied in computer report.
    public enum JalderiaComputerReportProperty
    {
        MachineName = 0,

        OsVersion,

        Role,

        State,

        PolicyCount,

        IpAddresses,

        EventCount,

        EventStatus,

        PartitionAlignment,

        ProtectionStatus,

        LastBackupTime,

        LastReplicationTime,

        OnlineStatus
    }
}
