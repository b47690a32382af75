/*
 * Extends the storage add-on contract with ESX virtual machine work keyed by catalog and session
 * identifiers: create, query state, delete, detach, open a virtual disk as a data stream, and list
 * the networks of a datacenter path.
 */
using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    public interface IJalderiaEsxStorageAddon : IJalderiaStorageAddon
    {
        /// <summary>
        /// Creation and deletion report their progress through the supplied handler.
        /// </summary>
        void CreateVirtualMachine(Guid catalogId, Guid sessionId, JalderiaEsxVirtualMachineCreationInfo creationInfo, IJalderiaEsxVirtualMachineProgressHandler progressHandler);        
        JalderiaEsxVirtualMachineState GetVirtualMachineState(Guid catalogId, Guid sessionId);
        void DeleteVirtualMachine(Guid catalogId, Guid sessionId, IJalderiaEsxVirtualMachineProgressHandler progressHandler);
        void DetachVirtualMachine(Guid catalogId, Guid sessionId);
        IJalderiaDataStream OpenVirtualDisk(Guid catalogId, Guid sessionId, Guid streamId);
        List<JalderiaEsxNetwork> EnumNetworks(string datacenterPath);
    }
}
