namespace Jalderia.Common
{
    // Specifies managed esx agents property that can be supplied in esx agent report
    public enum JalderiaEsxVmReportProperty
    {
        /// <summary>
        /// Columns that the VM report can supply.
        /// </summary>
        InstanceUuid,

        Name,

        vmPath,

        PowerState,

        GuestOs,

        PartitionAlignment
    }
}
