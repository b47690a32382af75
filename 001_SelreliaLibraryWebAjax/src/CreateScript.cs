/*
 * Generates the text of a client-side JavaScript class for a server class: a call to
 * Utility.CreateClass with a default Option object, a ResetOption function that restores those
 * defaults, and one function per resolved method that sends a jQuery $.ajax request. The
 * constructor resolves the methods first and throws if none are found. GetPageContent then walks
 * that stored array and adds the assembly found for the class name to every request.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using Selrelia.Library.Web.Ajax.Exceptions;

namespace Selrelia.Library.Web.Ajax
{
    internal class CreateScript : AjaxScriptPageHandler
    {
        /// <summary>
        /// Resolves the methods at construction, so GetPageContent can rely on a non-empty
        /// _reallyMethods. A null or empty result throws.
        /// </summary>
        public CreateScript(string className, string[] methodNames)
        {
            ClassName = className;
            this.MethodNames = methodNames;
            try
            {
                this._reallyMethods = ObjectMethodHandler.GetMethods(className, methodNames);
                if (this._reallyMethods == null || this._reallyMethods.Length == 0) { throw new Exception("缺少Ajax方法"); }
            }
            catch (ClassNotFoundException e) { throw e; }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Methods resolved from the class and requested names. Their order sets the order of the
        /// generated functions, and their parameters shape each function's signature.
        /// </summary>
        private MethodInfo[] _reallyMethods;

        private string _className;
        public string ClassName
        {
            get { return this._className; }
            set { this._className = value; }
        }

        private string[] _methodNames;
        public string[] MethodNames
        {
            get { return this._methodNames; }
            set { this._methodNames = value; }
        }

        public override string GetPageContent()
        {
            Assembly asm = this.GetAssembly(this.ClassName);
            if (asm == null) { throw new AssemblyNotFoundException(); }
            StringBuilder result = new StringBuilder();
            result.AppendLine("Utility.CreateClass('" + this.ClassName + "', {");
            // The default settings are written twice, here and inside ResetOption, so both copies
            // must be changed together.
            result.AppendLine("Option: {");
            result.AppendLine("RequestType: 'GET',");
            result.AppendLine("RequestURL: 'WAjax.aspx',");
            result.AppendLine("IsAsync: true,");
            result.AppendLine("ReturnType: 'json',");
            result.AppendLine("BeforeSendHandler: function () { },");
            result.AppendLine("CompleteHandler: function () { },");
            result.AppendLine("ErrorHandler: function (XMLHttpRequest, status) { }");
            result.AppendLine("},");
            result.AppendLine("ResetOption: function () {");
            result.AppendLine("this.Option = {");
            result.AppendLine("RequestType: 'GET',");
            result.AppendLine("RequestURL: 'WAjax.aspx',");
            result.AppendLine("IsAsync: true,");
            result.AppendLine("ReturnType: 'json',");
            result.AppendLine("BeforeSendHandler: function () { },");
            result.AppendLine("CompleteHandler: function () { },");
            result.AppendLine("ErrorHandler: function (XMLHttpRequest, status) { }");
            result.AppendLine("}");
            result.AppendLine("},");
            int index = 0;
            foreach (MethodInfo mi in this._reallyMethods)
            {
                // mp collects extra data entries, each starting with a comma so it can follow
                // __returntype directly. For example, a parameter id of type System.Int32 gives
                // ",id: escape($.toJSON(__id)+'::System.Int32')".
                string mp = string.Empty;
                string methodName = mi.Name;
                result.Append(mi.Name + ": function (");
                foreach (ParameterInfo pi in mi.GetParameters())
                {
                    // Each parameter becomes "__name,", so callback always comes last. For
                    // example, Get(int id) gives "Get: function (__id,callback) {".
                    result.Append("__" + pi.Name + ",");
                    mp += ",";
                    mp += pi.Name;
                    mp += ": escape($.toJSON(__" + pi.Name + ")+'::" + pi.ParameterType.FullName + "')";
                }
                result.AppendLine("callback) {");
                // Option is read when the function is called, so later changes to Option or
                // ResetOption affect later requests.
                result.AppendLine("var option = this.Option;");
                result.AppendLine("$.ajax({");
                result.AppendLine("type: option.RequestType,");
                result.AppendLine("async: option.IsAsync,");
                result.AppendLine("data: {");
                result.AppendLine("__assembly: '" + asm.FullName + "',");
                result.AppendLine("__class: '" + this.ClassName + "',");
                result.AppendLine("__method: '" + mi.Name + "',");
                // Gives each request a different value, so repeated GET calls with the same
                // arguments don't produce identical URLs.
                result.AppendLine("__temp: Math.random(),");
                result.AppendLine("__returntype: option.ReturnType");
                if (!string.IsNullOrEmpty(mp))
                { result.AppendLine(mp); }
                result.AppendLine("},");
                result.AppendLine("dataType: option.ReturnType,");
                result.AppendLine("url: option.RequestURL,");
                result.AppendLine("beforeSend: option.BeforeSendHandler,");
                result.AppendLine("success: callback,");
                result.AppendLine("complete: option.CompleteHandler,");
                result.AppendLine("error: option.ErrorHandler");
                result.AppendLine("});");
                // Every function except the last is followed by a comma, so the object literal
                // ends cleanly. With two methods, index 0 is less than 1 and gets "},", while
                // index 1 gets "}".
                if ((index++) < (this._reallyMethods.Length - 1))
                { result.AppendLine("},"); }
                else
                { result.AppendLine("}"); }
            }
            result.AppendLine("});");
            return result.ToString();
        }
    }
}
