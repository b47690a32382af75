/*
 * Builds the HTML and script text that the Ajax proxy page handler writes out. The static Eval
 * methods on the abstract base wrap their arguments in a concrete page object, and GetPageContent
 * on that object produces the text. MethodHtmlTemplate renders a class's reflected Ajax methods as
 * a checkbox table with a C#-like signature beside each method. Each checkbox value carries the
 * script method name that the handler later receives in the posted MethodName field.
 */
using System;
using System.Text;
using System.Reflection;

namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// Ajax客户端代理脚本
    /// </summary>
    abstract class AjaxScriptPageHandler : IAjaxScriptPageHandler
    {
        /// <summary>
        /// 获取页面内容
        /// </summary>
        public abstract string GetPageContent();

        public static IAjaxScriptPageHandler EvalTemplate(string action, string className, string methods, string onLoadScript)
        {
            return new AjaxScriptPageTemplate(action, className, methods, onLoadScript);
        }

        public static IAjaxScriptPageHandler EvalMethodHtml(MethodInfo[] methods)
        {
            return new MethodHtmlTemplate(methods);
        }

        public static IAjaxScriptPageHandler EvalCreateScript(string className, string[] methodNames)
        {
            return new CreateScript(className, methodNames);
        }

        /// <summary>
        /// Scans the assemblies loaded in the current AppDomain in the order returned. It gives the
        /// first one that resolves the namespace-qualified type name, or null if none does.
        /// </summary>
        public virtual Assembly GetAssembly(string className)
        {
            Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asmy in assemblys)
            {
                if (asmy.GetType(className) != null)
                {
                    return asmy;
                }
            }
            return null;
        }
    }

    class MethodHtmlTemplate : AjaxScriptPageHandler
    {
        static string _rowTemp;

        /// <summary>
        /// The table shell is built once in the static constructor, and its {0} receives all rows.
        /// In _rowTemp, {0} is the checkbox id, {1} the posted value, {2} the signature text and
        /// {3} the row class.
        /// </summary>
        static StringBuilder _template = new StringBuilder();

        static MethodHtmlTemplate()
        {
            _template.Append("<table width='100%' cellpadding='0' cellspacing='0' style='border-collapse:collapse;'>");
            _template.Append("<tr>");
            _template.Append("<th width='30' height='25'>");
            _template.Append("<input type='checkbox' id='cbAll' onclick='CheckAll(this);' />");
            _template.Append("</th>");
            _template.Append("<th align='left' style='padding-left:5px;'>");
            _template.Append("Ajax Method");
            _template.Append("</th>");
            _template.Append("</tr>");
            _template.Append("{0}");
            _template.Append("</table>");

            _rowTemp = "<tr class='{3}'><td align='center' height='23'><input type='checkbox' id='{0}' name='MethodName' class='method' value='{1}'/></td><td align='left' style='padding-left:5px;'>{2}</td></tr>";
        }

        public MethodHtmlTemplate(MethodInfo[] methods)
        {
            this.Methods = methods;
        }

        public MethodInfo[] Methods { get; set; }

        public override string GetPageContent()
        {
            // A null or empty method list yields an empty string, not a table with only its
            // header.
            if (this.Methods == null || this.Methods.Length == 0)
                return string.Empty;
            StringBuilder rows = new StringBuilder();
            string temp = _rowTemp.Clone().ToString();

            int count = 0;
            foreach (MethodInfo method in this.Methods)
            {
                // Abstract and generic methods get no row. Because count advances only for written
                // rows, ids stay consecutive: three kept methods give cbm_0, cbm_1, cbm_2, classed
                // odd, every, odd.
                if (method.IsAbstract)
                    continue;
                if (method.IsGenericMethod)
                    continue;
                string name = GetAjaxScriptMethodName(method);
                string definition = GetMethodDefinition(method);
                //represent xml fragment
                definition = definition.Replace("<", "&lt;").Replace(">", "&gt;");
                if (count % 2 == 0)
                    rows.AppendLine(string.Format(temp, "cbm_" + count, name, definition, "odd"));
                else
                    rows.AppendLine(string.Format(temp, "cbm_" + count, name, definition, "every"));
                count++;
            }

            string table = _template.ToString();
            string rowsContent = rows.ToString();
            return string.Format(table, rowsContent);
        }

        private string GetAjaxScriptMethodName(MethodInfo method)
        {
            // Only the first AjaxMethodAttribute declared on the method itself is read. Its
            // MethodName wins when non-empty, otherwise the CLR name is used.
            object[] attrs = method.GetCustomAttributes(typeof(AjaxMethodAttribute), false);
            if (attrs != null && attrs.Length > 0)
            {
                AjaxMethodAttribute ame = attrs[0] as AjaxMethodAttribute;
                return !string.IsNullOrEmpty(ame.MethodName) ? ame.MethodName : method.Name;
            }

            return method.Name;
        }

        private string GetMethodDefinition(MethodInfo method)
        {
            // Builds a display string, not compilable code: it starts with public, uses Type.Name
            // without namespaces, and joins parameters with bare commas. For example, static bool
            // TryParse(string text, out int value) renders as "public static Boolean TryParse
            // (String text,out Int32 value)".
            StringBuilder md = new StringBuilder();
            md.Append("public ");
            if (method.IsStatic)
            {
                md.Append("static ");
            }
            if (method.ReturnType == typeof(void))
            {
                md.Append("void ");
            }
            else
            {
                string returnType = GetTypeName(method.ReturnType);
                md.Append(returnType + " ");
            }
            md.Append(method.Name);
            if (method.IsGenericMethod)
            {
                Type[] genericArgumentTypes = method.GetGenericArguments();
                if (genericArgumentTypes != null && genericArgumentTypes.Length > 0)
                {
                    md.Append("<");
                    foreach (Type t in genericArgumentTypes)
                    {
                        md.Append(t.Name + ",");
                    }
                    md.Remove(md.Length - 1, 1);
                    md.Append(">");
                }
            }
            md.Append(" (");
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters != null && parameters.Length > 0)
            {
                int index = 0;
                foreach (ParameterInfo pi in parameters)
                {
                    // Out parameters are also by-ref, so IsOut is tested first so that they print
                    // out rather than ref.
                    if (pi.IsOut)
                    {
                        md.Append("out ");
                    }
                    else if (pi.ParameterType.IsByRef)
                    {
                        md.Append("ref ");
                    }
                    string s = GetTypeName(pi.ParameterType) + " " + pi.Name;
                    if (index == parameters.Length - 1)
                    {
                        object[] arrs = pi.GetCustomAttributes(typeof(ParamArrayAttribute), false);
                        if (arrs != null && arrs.Length > 0)
                        {
                            md.Append("params ");
                        }
                        md.Append(s);
                    }
                    else
                    {
                        md.Append(s + ",");
                    }
                    index++;
                }
            }
            md.Append(")");
            return md.ToString();
        }

        private string GetTypeName(Type type)
        {
            // By-ref types have names ending in &, for example Int32& for ref int, so the & is
            // removed.
            string name = type.Name;
            if (name.EndsWith("&"))
                name = name.Substring(0, name.Length - 1);

            if (type.IsGenericType)
            {
                Type[] genericArgumentTypes = type.GetGenericArguments();
                // Generic names end in a backtick and arity, such as Dictionary`2. That
                // two-character suffix is cut and the arguments are appended recursively, giving
                // Dictionary<String,List<Int32>>.
                if (name.EndsWith("`" + genericArgumentTypes.Length))
                {
                    name = name.Substring(0, name.Length - 2);
                }
                name += "<";
                foreach (Type t in genericArgumentTypes)
                {
                    name += GetTypeName(t) + ",";
                }
                if (name.EndsWith(","))
                {
                    name = name.Substring(0, name.Length - 1);
                }
                name += ">";
            }
            return name;
        }
    }
}
