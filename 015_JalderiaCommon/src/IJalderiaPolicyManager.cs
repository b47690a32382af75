using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    // Defines interface of Policy manager component.
    public interface IJalderiaPolicyManager
    {
        // Creates policy
        void CreatePolicy(ref JalderiaPolicyInfo policyInfo);

        // Updates policy properties
        bool UpdatePolicy(ref JalderiaPolicyInfo policyInfo);

        // Gets policy properties.
        bool GetPolicy(ref JalderiaPolicyInfo policyInfo);

        // Deletes policy.
        void DeletePolicy(Guid policyId);

        // Activates policy.
        void SubmitPolicy(Guid policyId, object parameter);

        // Links policy to computer.
        void LinkPolicy(Guid policyId, Guid computerId);

        // Unlinks policy from computer.
        void UnlinkPolicy(Guid policyId, Guid computerId);

        // Creates policy rule and assigns it to specific policy.
        void CreateRule(ref JalderiaPolicyRuleInfo rule);

        // Creates policy rule which is not assigned to any policy
        void CreateRule(ref JalderiaPolicyRuleInfo rule, Guid policyId);

        // Updates policy rule properties.
        bool UpdateRule(ref JalderiaPolicyRuleInfo rule);

        // Gets policy rule properties.
        bool GetRule(ref JalderiaPolicyRuleInfo rule);

        // Deletes policy rule.
        void DeleteRule(Guid ruleId);

        // Assigns policy rule to policy.
        void AssignRule(Guid ruleId, Guid policyId);

        // Unassigns policy rule from policy.
        void UnassignRule(Guid ruleId, Guid policyId);

        // Enumerates policy computers.
        List<JalderiaComputerInfo> EnumPolicyComputers(System.Guid policyId);

        // Enumerates computer policies
        List<JalderiaPolicyInfo> EnumComputerPolicies(System.Guid computerId);

        // Enumerates all polocies.
        List<JalderiaPolicyInfo> EnumPolicies();

        /// <summary>
        /// Same as EnumPolicies() but narrows and sorts the result by the given filter and order
        /// strings, whose syntax is defined by the implementation.
        /// </summary>
        List<JalderiaPolicyInfo> EnumPolicies(string filters, string orders);

        // Enumerates rules which are unassigned to policy.
        List<JalderiaPolicyRuleInfo> EnumSharedRules();

        /// <summary>
        /// Filtered and ordered form of EnumSharedRules; only rules not assigned to any policy are
        /// returned.
        /// </summary>
        List<JalderiaPolicyRuleInfo> EnumSharedRules(string filters,string orders);

        // Enumerates rules assigned to specific policy.
        List<JalderiaPolicyRuleInfo> EnumPolicyRules(Guid policyId);

        // Enumerates policies to which rule is assigned.
        List<JalderiaPolicyInfo> EnumRulePolicies(Guid ruleId);

        // Gets bit mask of components that is necessary to perform all policy rules.
        JalderiaComponentFlag GetPolicyComponentMask(Guid policyId);
    }
}
