/*
 * Lists the Active Directory object kinds as int-backed serializable values, with zero reserved
 * for an object whose class is not recognized.
 */
using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Active Directory object class.
    /// </summary>
    [Serializable]
    public enum AdObjectClass : int
    {
        unknown = 0,
        principal = 1,
        contact = 2,
        user = 3,
        computer = 4,
        group = 5,
        organizationalUnit = 6,
        container = 7,
        builtinDomain = 8,
        serviceConnectionPoint = 9,
    }
}
