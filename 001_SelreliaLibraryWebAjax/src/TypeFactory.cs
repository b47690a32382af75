/*
 * Resolves a type from its full name by asking each assembly loaded in the current application
 * domain in turn; the first assembly that knows the name wins, and null comes back when none does.
 */
using System;
using System.Reflection;

namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// 对Assembly类的一个辅助
    /// </summary>
    public sealed class TypeFactory
    {
        /// <summary>
        /// 根据类型名称创建类型变量并返回该类型,如果找不到返回null
        /// </summary>
        /// <param name="typeName">类型完全地址及名称</param>
        /// <returns>返回类型变量</returns>
        public static Type CreateTypeByName(string typeName)
        {
            Type t = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(typeName);
                if (t != null)
                    break;
            }

            return t;
        }
    }
}
