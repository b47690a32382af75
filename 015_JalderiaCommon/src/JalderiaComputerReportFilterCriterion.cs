namespace Jalderia.Common
{
    // Specifies criterion that can be used to filter computer report.
    public enum JalderiaComputerReportFilterCriterion
    {
        Computers = 0,

        EventStatus,

        ProtectionStatus,

        ComputerRole,

        OnlineStatus,

        LastReplicationAfter,

        LastReplicationBefore,

        LastBackupAfter,

        LastBackupBefore,

        IpAddressesBegin,

        IpAddressesEnd,

        Workstation,

        OsVersionBegin,

        OsVersionEnd
    }
}
