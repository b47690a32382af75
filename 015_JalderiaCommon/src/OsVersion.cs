using System;

namespace Jalderia.Common
{
    /// <summary>Operating system versions.</summary>
    [Serializable]
    public enum OsVersion
    {
        /// <summary>Operating system version is unknown.</summary>
        Undefined = 0,

        /// <summary>Windows 2000</summary>
        Windows2000 = 1,

        /// <summary>Older Windows version not supported by the product.</summary>
        WindowsOld = Windows2000,

        /// <summary>Windows XP</summary>
        WindowsXP = 2,

        /// <summary>Windows Server 2003 (includes R2)</summary>
        Windows2003 = 3,

        /// <summary>Windows Server 2003 R2</summary>
        Windows2003R2 = 5,

        /// <summary>Windows Vista</summary>
        WindowsVista = 6,

        /// <summary>Windows Server 2008</summary>
        Windows2008 = 7,

        /// <summary>Windows Server 2008 R2</summary>
        Windows2008R2 = 8,

        /// <summary>Windows 7</summary>
        Windows7 = 9,

        /// <summary>Newer Windows version not supported by the product.</summary>
        WindowsNew,
    }
}
