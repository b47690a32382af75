/*
 * Enumerations for license state and tier, causes of scan failure, and web permission roles.
 */
namespace GARTATRO
{
    /// <summary>
    /// InvalidKey is member 0, so it is the default value of an unassigned LicenseStatus.
    /// </summary>
    public enum LicenseStatus
    {
        InvalidKey,
        ValidKey,
        ExpiredKey,
        Banned
    }
    /// <summary>
    /// Values count from zero in declaration order (Freeware 0, None 10, Undefined 13), so
    /// inserting or reordering members renumbers those after it.
    /// </summary>
    public enum LicenseType
    {
        Freeware,
        Trial,
        Standard250,
        Professional,
        Premium,
        Consultant,
        Enterprise,
        NetworkSupport,
        Ultimate,
        Corporate,
        None,
        Starter100,
        Info,
        Undefined
    }

    public enum ScanError
    {
        DefaultError = 0,
        AccessDenied = 1,
        RpcUnavailable = 2,
        IPUnresolvable = 3,
        PingFailed = 4,
        WMIServiceDisabled = 5,
        SSHError = 6,
        VmwareError = 7,
        LinuxSoftwareError = 8,
        LinuxTtyRequired = 9,
        LinuxNoSudoRights = 10,
        LinuxNotInstalled = 11,
        LinuxWrongSudoPassword = 12,
        LinuxMacError = 13,
        SSHUndefinedCredentials = 14,
        SSHGlobalCredentials = 15
    }

    public enum WebRole
    {
        /// <summary>
        /// Numbering starts at 1 and continues implicitly, so ExecuteDBscripts is 12; the explicit
        /// 16 and 17 leave 13 to 15 unassigned.
        /// </summary>
        WebsiteAccess = 1,
        BasicActions,
        AdvancedActions,
        Rescan,
        EditData,
        EditReports,
        AddComments,
        AddDocs,
        EditConfiguration,
        EditLicenses,
        WakeOnLan,
        ExecuteDBscripts,
        Deployment     = 16,
        GlobalTabs     = 17
    }
}
