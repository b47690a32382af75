using System;
using System.Reflection;

namespace Jalderia.Common
{
    /// <summary>
    /// Represents the attribute of a JALDERIA component
    /// which determines its implemented interfaces.
    /// This data is used for dynamic component loading.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class JalderiaComponentInterfacesAttribute : Attribute
    {
        /// <summary>
        /// An array of implemented interfaces
        /// </summary>
        protected Type[] componentInterfaces;

        /// <summary>
        /// Creates new instance of the attribute
        /// </summary>
        /// <param name="interfaces">A set of JALDERIA component interfaces, implemented by this component</param>
        public JalderiaComponentInterfacesAttribute(params Type[] interfaces)
        {
            // Kept as given. An explicit null array is possible, and IsDefined treats it like an
            // empty one.
            componentInterfaces = interfaces;
        }

        /// <summary>
        /// Checks wether the component contains an attribute, which has a specified interface
        /// </summary>
        /// <param name="component">JALDERIA component to check</param>
        /// <param name="intrfeice">JALDERIA interface, which should be checked</param>
        /// <returns>true if a component, specified as an arguemnt has interface, specified as the second
        /// parameter, else otherwise</returns>
        public static bool IsDefined(JalderiaComponentFlag component, Type intrfeice)
        {
            // The field is looked up by the value's name. A value that is not a single declared
            // member finds nothing and returns false.
            MemberInfo[] members = typeof(JalderiaComponentFlag).GetMember(component.ToString());
            if (members.Length == 0) return false;

            JalderiaComponentInterfacesAttribute attribute = Attribute.GetCustomAttribute(members[0],
                typeof(JalderiaComponentInterfacesAttribute)) as JalderiaComponentInterfacesAttribute;
            if (attribute == null) return false;

            if (attribute.componentInterfaces == null) return false;
            if (attribute.componentInterfaces.Length == 0) return false;

            foreach (Type type in attribute.componentInterfaces)
            {
                // Only an exact type match counts. A type deriving from or implementing intrfeice
                // does not.
                if (type.Equals(intrfeice)) return true;
            }

            return false;
        }
    }
}
