using System;
using System.Reflection;
using System.Collections.Generic;

namespace Jalderia.Common
{
    /// <summary>
    /// Indicates that the policy type, assigned to the field, will be executed always (even if there are 
    /// no computers, assigned to this policy)
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class JalderiaRunAlwaysPolicyAttribute : Attribute
    {

    }

    /// <summary>
    /// Represents the attribute, which indicates that policy type or rule type, assigned with this attribute,
    /// should be executed (applied) only for the computers (and their components), which are allowed by the 
    /// component mask, specified
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class JalderiaComponentMaskAttribute : Attribute
    {
        /// <summary>
        /// JALDERIA component mask
        /// </summary>
        public JalderiaComponentFlag ComponentMask
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates new instance of the JalderiaComponentMaskAttribute attribute with the component mask, specified as
        /// parameter
        /// </summary>
        /// <param name="componentMask">JALDERIA component mask to be used</param>
        public JalderiaComponentMaskAttribute(JalderiaComponentFlag componentMask)
        {
            this.ComponentMask = componentMask;
        }

        /// <summary>
        /// Returns the JALDERIA component mask of the policy rules, specified.
        /// </summary>
        /// <remarks>
        /// The method returns the OR of all the attribute masks for the set of rules, specified.
        /// </remarks>
		/// <param name="rules">JALDERIA policy rules, which masks should be retrieved</param>
        /// <returns>JALDERIA component mask of the rules, specified</returns>
        public static JalderiaComponentFlag GetComponentMask(params JalderiaPolicyRuleInfo[] rules)
        {
            // Rule types without JalderiaComponentMaskAttribute add nothing. So with no rules, or only
            // such rules, the result stays Unknown. GetPolicyComponentMask differs: there a
            // missing attribute means All.
            JalderiaComponentFlag componentMask = JalderiaComponentFlag.Unknown;

            foreach (JalderiaPolicyRuleInfo rule in rules)
            {
                // The attribute sits on the enum field, which is found by the value's name. A
                // value with no declared name of its own finds no member and is skipped.
                MemberInfo[] members = typeof(JalderiaPolicyRuleType).GetMember(rule.type.ToString());
                if (members.Length != 0)
                {
                    JalderiaComponentMaskAttribute attribute = Attribute.GetCustomAttribute(members[0],
                        typeof(JalderiaComponentMaskAttribute)) as JalderiaComponentMaskAttribute;

                    if (attribute != null)
                    {
                        // OR-ing unions the masks. A rule masked for one component plus a rule
                        // masked for another give a mask covering both.
                        componentMask |= attribute.ComponentMask;
                    }
                }
            }

            return componentMask;
        }

        /// <summary>
        /// Returns the component mask of the policy, specified
        /// </summary>
        /// <param name="policyType">Policy type, which component mask should be retrieved</param>
        /// <returns>Component mask of the policy, specified</returns>
        public static JalderiaComponentFlag GetPolicyComponentMask(JalderiaPolicyType policyType)
        {
            JalderiaComponentFlag componentMask = JalderiaComponentFlag.Unknown;

            // An undefined policy value finds no member, and the result then stays Unknown.
            MemberInfo[] members = typeof(JalderiaPolicyType).GetMember(policyType.ToString());
            if (members.Length > 0)
            {
                JalderiaComponentMaskAttribute attribute = Attribute.GetCustomAttribute(members[0],
                    typeof(JalderiaComponentMaskAttribute)) as JalderiaComponentMaskAttribute;

                if (attribute != null)
                {
                    componentMask = attribute.ComponentMask;
                }
                else
                {
                    // A policy type without a mask attribute applies to every component.
                    componentMask = JalderiaComponentFlag.All;
                }
            }
            return componentMask;
        }

        /// <summary>
        /// Returns the policies, which are applicable for the specified JALDERIA component
        /// </summary>
        /// <param name="componentFlag">JALDERIA component, which policies should be retrieved</param>
        /// <returns>An array of policies, which are applicable to the specified JALDERIA component</returns>
        public static JalderiaPolicyType[] GetComponentPolicies(JalderiaComponentFlag componentFlag)
        {
            List<JalderiaPolicyType> componentPolicies = new List<JalderiaPolicyType>();

            // Every declared policy type is tested in Enum.GetValues order, which is ascending
            // underlying value. The result keeps that order.
            JalderiaPolicyType[] policies = Enum.GetValues(typeof(JalderiaPolicyType)) as JalderiaPolicyType[];
            foreach (JalderiaPolicyType policy in policies)
            {
                MemberInfo[] members = typeof(JalderiaPolicyType).GetMember(policy.ToString());
                if (members.Length > 0)
                {
                    JalderiaComponentMaskAttribute attribute = Attribute.GetCustomAttribute(members[0],
                        typeof(JalderiaComponentMaskAttribute)) as JalderiaComponentMaskAttribute;

                    // Policies without a mask attribute match any component. Otherwise the mask
                    // must hold every bit of componentFlag, so asking with two component bits
                    // returns only policies covering both.
                    if (attribute == null)
                    {
                        componentPolicies.Add(policy);
                    }
                    else if ((attribute.ComponentMask & componentFlag) == componentFlag)
                    {
                        componentPolicies.Add(policy);
                    }
                }
            }

            return componentPolicies.ToArray();
        }
    }

    /// <summary>
    /// Represents the attribute, which specified applicability of a rule type for the policy type, assigned
    /// to the attribute
    /// </summary>
    /// <remarks>
    /// If no JalderiaPolicyAttribute is assigned, then the rule type specified is applicable to any policy type
    /// 
    /// The attribute may be specified multiple times
    /// </remarks>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
    public sealed class JalderiaPolicyAttribute : Attribute
    {
        /// <summary>
        /// Policy type of the policy, to which the rule shoul be applied
        /// </summary>
        public JalderiaPolicyType PolicyType
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates new instance of the JalderiaPolicyAttribute with the policy type, specified
        /// </summary>
        /// <param name="policy">Policy type, related to the attribute</param>
        public JalderiaPolicyAttribute(JalderiaPolicyType policy)
        {
            PolicyType = policy;
        }

        /// <summary>
        /// Retrieves the rule policies, related to the specified rule type
        /// </summary>
        /// <param name="ruleType">JALDERIA policy rule type, which policies should be retrieved</param>
        /// <returns>An array of JALDERIA policy types, related to the specified JALDERIA policy rule type</returns>
        /// <remarks>
        /// If no JalderiaPolicyAttribute attributes assigned to the policy rule type, specified, then 
        /// the rule type is applicable to all policy types.
        /// 
        /// In case, when the rule is applicable to all policy types, the method returns the list of all
        /// policy types with the same order of them as their ordinal numbers in JalderiaPolicyType
        /// </remarks>
        public static JalderiaPolicyType[] GetRulePolicies(JalderiaPolicyRuleType ruleType)
        {
            List<JalderiaPolicyType> policies = new List<JalderiaPolicyType>();

            // An undefined rule value finds no member and returns an empty array, not all
            // policies.
            MemberInfo[] members = typeof(JalderiaPolicyRuleType).GetMember(ruleType.ToString());
            if (members.Length > 0)
            {
                JalderiaPolicyAttribute[] attributes = Attribute.GetCustomAttributes(members[0],
                    typeof(JalderiaPolicyAttribute)) as JalderiaPolicyAttribute[];

                if (attributes == null || attributes.Length == 0)
                {
                    // if no policy assigned, then rule is applicable to all policies
                    JalderiaPolicyType[] runAlwaysPolicies = Enum.GetValues(
                        typeof(JalderiaPolicyType)) as JalderiaPolicyType[];

                    // These come in Enum.GetValues order, by ascending underlying value.
                    policies.AddRange(runAlwaysPolicies);
                }
                else
                {
                    // Duplicates are kept: the same policy attached twice is listed twice.
                    foreach (JalderiaPolicyAttribute attribute in attributes)
                    {
                        if (attribute != null)
                        {
                            policies.Add(attribute.PolicyType);
                        }
                    }
                }
            }
            return policies.ToArray();
        }
        
        /// <summary>
        /// Retrieves the set of rules, which can be applied to the policy type, specified
        /// </summary>
        /// <param name="policyType">The policy type, which applicable rules shuold be retrieved</param>
        /// <returns>An array of JALDERIA policy rule types, which are possible to be assigned to the policy, specified</returns>
        public static JalderiaPolicyRuleType[] GetPolicyRules(JalderiaPolicyType policyType)
        {
            List<JalderiaPolicyRuleType> availableRules = new List<JalderiaPolicyRuleType>();

            // This mirrors GetRulePolicies. A rule is included when it has no JalderiaPolicyAttribute,
            // or has one naming policyType.
            JalderiaPolicyRuleType[] rules = Enum.GetValues(typeof(JalderiaPolicyRuleType)) as JalderiaPolicyRuleType[];
            foreach (JalderiaPolicyRuleType rule in rules)
            {
                MemberInfo[] members = typeof(JalderiaPolicyRuleType).GetMember(rule.ToString());
                if (members.Length > 0)
                {
                    // retrieving the policy attributions
                    JalderiaPolicyAttribute[] attribute = Attribute.GetCustomAttributes(members[0],
                        typeof(JalderiaPolicyAttribute)) as JalderiaPolicyAttribute[];

                    if (attribute == null || attribute.Length == 0)
                    {
                        availableRules.Add(rule);
                    }
                    else
                    {
                        foreach (JalderiaPolicyAttribute policyAttr in attribute)
                        {
                            // There is no break after a match, so a rule carrying the same policy
                            // attribute twice is added twice.
                            if (policyAttr != null && policyAttr.PolicyType == policyType)
                            {
                                availableRules.Add(rule);
                            }
                        }
                    }
                }
            }

            return availableRules.ToArray();
        }

    }

    /// <summary>
    /// Represents the JALDERIA policy info
    /// </summary>
    [Serializable]
    public struct JalderiaPolicyInfo
    {
        /// <summary>
        /// JALDERIA policy id
        /// </summary>
        public Guid id;

        /// <summary>
        /// Name of the policy
        /// </summary>
        public string name;

        /// <summary>
        /// Type of the policy
        /// </summary>
        public JalderiaPolicyType type;

        /// <summary>
        /// Allows to disable policy (allows to pass it over)
        /// </summary>
        public bool disable;

        /// <summary>
        /// Component mask for the policy, set by the user
        /// The bit set to 1 will indicate that policy should be applied to the components, related to this bit
        /// </summary>
        public JalderiaComponentFlag componentMask;

        /// <summary>
        /// Policy creation time
        /// </summary>
        public DateTime creationTime;

        /// <summary>
        /// Time of the last modification of the policy
        /// </summary>
        public DateTime modificationTime;

        /// <summary>
        /// Indicates, if the policy of the type, specified, was declared as the policy, which should
        /// be always executed
        /// </summary>
        /// <param name="policyType">JALDERIA policy type, which should be checked if it is a RunAlways policy</param>
        /// <returns>true, if the classic policy shuold always be executed, otherwise - false</returns>
        public static bool IsRunAlwaysPolicy(JalderiaPolicyType policyType)
        {
            // Enum.GetName returns null for a value with no declared name. No member then matches,
            // and the method returns false.
            string policyName = Enum.GetName(typeof(JalderiaPolicyType), policyType);

            // The public static members of an enum type are its value fields, so this walks the
            // declared policy types.
            MemberInfo[] members = typeof(JalderiaPolicyType).GetMembers(BindingFlags.Public | BindingFlags.Static);
            foreach (MemberInfo member in members)
            {
                if (member.Name == policyName)
                {
                    // check if pa attribute is assigned
                    Object[] attributes = member.GetCustomAttributes(typeof(JalderiaRunAlwaysPolicyAttribute), false);
                    foreach (Object attribute in attributes)
                    {
                        if (attribute != null && attribute.GetType() == typeof(JalderiaRunAlwaysPolicyAttribute))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Retrieves the component mask of the policy, specified
        /// </summary>
        /// <param name="policyType">Policy type, which component mask should be retrieved</param>
        /// <returns>Component mask of the policy, specified</returns>
        public static JalderiaComponentFlag GetPolicyComponentMask(JalderiaPolicyType policyType)
        {
            // Both entry points share one rule: a policy type without a mask attribute gets All.
            return JalderiaComponentMaskAttribute.GetPolicyComponentMask(policyType);
        }
    }
}
