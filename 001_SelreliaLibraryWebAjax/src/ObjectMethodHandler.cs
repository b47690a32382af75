/*
 * Resolves a class by name across the loaded assemblies and selects its methods marked with
 * AjaxMethodAttribute. A method's script name is the attribute's MethodName when non-empty,
 * otherwise its CLR name; GetMethods filters on that name and GetAjaxScriptMethodName returns it.
 * GetMethodByName maps a requested name back to a MethodInfo, trying the CLR signature before the
 * attribute names.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

using Selrelia.Library.Web.Ajax.Exceptions;

namespace Selrelia.Library.Web.Ajax
{
    public class ObjectMethodHandler
    {
        public static MethodInfo[] GetMethods(string className, string[] inspectMethods)
        {
            try
            {
                Type classType = null;

                Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly asmy in assemblys)
                {
                    // The first assembly in AppDomain order that resolves the name wins. If none
                    // does, ClassNotFoundException is thrown, and the page handler shows it as an
                    // alert.
                    classType = asmy.GetType(className);
                    if (classType != null)
                    {
                        if (classType.IsGenericType)
                            throw new Exception("暂不支持泛型类.");
                        // Without binding flags this returns public instance and static methods,
                        // inherited ones included, so marked base-class methods are listed too.
                        MethodInfo[] methods = classType.GetMethods();
                        //读取标记为ScriptMethod的方法
                        List<MethodInfo> ajaxMenthodsList = new List<MethodInfo>();
                        foreach (MethodInfo mi in methods)
                        {
                            object[] attrs = mi.GetCustomAttributes(typeof(AjaxMethodAttribute), false);
                            if (attrs != null && attrs.Length > 0)
                            {
                                // A null or empty filter keeps every marked method. Otherwise a
                                // method stays only on an exact, case-sensitive match of its
                                // script name, so the filter {"Save"} drops a method named "save".
                                if (inspectMethods != null && inspectMethods.Length > 0)
                                {
                                    string methodName = (attrs[0] as AjaxMethodAttribute).MethodName;
                                    if (string.IsNullOrEmpty(methodName))
                                        methodName = mi.Name;
                                    if (Array.IndexOf(inspectMethods, methodName) == -1)
                                        continue;
                                }
                                ajaxMenthodsList.Add(mi);
                            }
                        }
                        // A class with no marked methods yields an empty array rather than an
                        // exception.
                        return ajaxMenthodsList.ToArray();
                    }
                }
                throw new ClassNotFoundException();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static MethodInfo[] GetMethods(string className)
        {
            return GetMethods(className, null);
        }

        public static string GetAjaxScriptMethodName(MethodInfo method)
        {
            object[] attrs = method.GetCustomAttributes(typeof(AjaxMethodAttribute), false);
            if (attrs != null && attrs.Length > 0)
            {
                string methodName = (attrs[0] as AjaxMethodAttribute).MethodName;
                if (!string.IsNullOrEmpty(methodName))
                    return methodName;
            }
            return method.Name;
        }

        /// <summary>
        /// 根据指定的类和方法名取得方法
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="methodName"></param>
        /// <returns></returns>
        public static MethodInfo GetMethodByName(Type classType, string methodName, Type[] paramTypes)
        {
            // An exact match on CLR name and parameter types is tried first. Only if that fails
            // are public methods scanned for an AjaxMethodAttribute whose MethodName equals the
            // name. The first match in GetMethods order is taken without checking its parameters,
            // and MissingMethodException is thrown when nothing matches.
            MethodInfo method = classType.GetMethod(methodName, paramTypes);
            //找不到方法则搜索标记为ScriptMethod的方法
            if (method == null)
            {
                object[] methodAttrs = null;
                foreach (MethodInfo methodInfo in classType.GetMethods())
                {
                    methodAttrs = methodInfo.GetCustomAttributes(typeof(AjaxMethodAttribute), false);
                    if (methodAttrs != null && methodAttrs.Length > 0)
                    {
                        //如果搜索到指定名称的方法
                        if ((methodAttrs[0] as AjaxMethodAttribute).MethodName == methodName)
                        {
                            method = methodInfo;
                            break;
                        }
                    }
                }
                //只有在程序中找不到该方法时才抛出异常
                if (method == null)
                {
                    throw new MissingMethodException();
                }
            }
            return method;
        }
    }
}
