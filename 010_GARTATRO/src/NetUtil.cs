/*
 * Queries the local machine's network membership through netapi32. One method reads the
 * workstation's LAN group name via NetWkstaGetInfo at level 100; the other asks
 * NetGetJoinInformation whether the machine is joined to a domain. Both pass a null server name so
 * the local computer is queried, and both return the native buffer with NetApiBufferFree once the
 * managed values are copied out. The first throws on a nonzero status, while the second turns any
 * failure into false.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace GARTATRO
{
    public static class NetUtil
    {

        public const int ErrorSuccess = 0;

        #region "Imports"
        /// <summary>
        /// Sequential layout must follow the native WKSTA_INFO_100 field order, because
        /// PtrToStructure fills the fields in declaration order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private sealed class WkstaInfo100
        {
            public int PlatformId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ComputerName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string LanGroup;
            public int VerMajor;
            public int VerMinor;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Auto)]
        private static extern int NetWkstaGetInfo(string p, int level, out IntPtr t);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr t);

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);
        #endregion

        public static string GetMachineNetBiosDomain()
        {
            IntPtr buf = IntPtr.Zero;
            WkstaInfo100 v;
            // Level 100 selects the WKSTA_INFO_100 shape; on success the API allocates buf, which
            // has to be released with NetApiBufferFree.
            int i = NetWkstaGetInfo(null, 100, out buf);
            if (i != 0)
            {
                throw new Win32Exception(i);
            }

            v = (WkstaInfo100) Marshal.PtrToStructure(buf, typeof (WkstaInfo100));
            string s = v.LanGroup;
            // Freeing after the copy is fine because PtrToStructure has already copied LanGroup
            // into a managed string.
            NetApiBufferFree(buf);
            return s;
        }

        public static bool IsInDomain()
        {
            NetJoinStatus status = NetJoinStatus.NetSetupUnknownStatus;
            IntPtr domainName = IntPtr.Zero;
            int nError = NetGetJoinInformation(null, out domainName, out status);
            // The domain buffer is released whenever the API handed one back, even if the call
            // itself reported an error.
            if (domainName != IntPtr.Zero)
            {
                NetApiBufferFree(domainName);
            }
            if (nError == ErrorSuccess)
            {
                return (status == NetJoinStatus.NetSetupDomainName) ? true : false;
            }

            return false;
        }

        /// <summary>
        /// Values run 0 to 3 in the order of the native NETSETUP_JOIN_STATUS, so the member order
        /// must not change.
        /// </summary>
        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }
    }
}
