namespace Jalderia.Common
{
    // Specifies directory property that can be supplied in directory report.
    public enum JalderiaDirectoryReportProperty
    {
        // Number of computers found in Directory.
        ComputerCount,

        // Number of computers having certain role.
        ComputerCountByRole,

        // Number of Storage locations found in Directory.
        StorageCount,

        // Number os storage locations by storage medium type.
        StorageCountByMediumType,

        // Number of Backup Policies.
        PolicyCount,

        // Number of backup policies by backup type.
        PolicyCountByPolicyType,

        // Number of Rules .
        RuleCount,

        // Number of rules by rule type.
        RuleCountByRuleType
    }
}
