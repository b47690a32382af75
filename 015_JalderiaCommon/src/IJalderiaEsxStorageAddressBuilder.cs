/*
 * Adds an ESX address type and datacenter path lookup to storage address building, plus disposal.
 */
using System;

namespace Jalderia.Common
{
    public interface IJalderiaEsxStorageAddressBuilder : IJalderiaStorageAddressBuilder, IDisposable
    {
        JalderiaEsxStorageAddressType AddressType { get; set; }
        string GetDatacenterPath(String[] path);
    }
}
