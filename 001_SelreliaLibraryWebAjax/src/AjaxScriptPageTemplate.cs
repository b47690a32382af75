/*
 * Builds the HTML page of a client-script generator. A static constructor assembles one fixed page
 * containing four markers, {0} to {3}, and each instance carries the four strings that
 * GetPageContent substitutes into it. The page's form posts back to the Action URL with the
 * entered class name and a hidden getType field. Before the submit goes through, the inline
 * JavaScript sets getType to '1' for the btnGetMethod button or '2' for the btnGetScript button.
 * The method-list markup comes from the caller ready-made and is inserted as is.
 */
using System;
using System.Web;

namespace Selrelia.Library.Web.Ajax {
    internal class AjaxScriptPageTemplate : AjaxScriptPageHandler {
        #region template
        /// <summary>
        /// Shared by every instance and written only by the static constructor. The markers are
        /// substituted with plain string Replace rather than string.Format, so the many braces in
        /// the embedded CSS and JavaScript need no escaping.
        /// </summary>
        static string _template;
        #endregion
        /// <summary>
        /// Runs once before the type is first used, so _template is built before any GetPageContent
        /// call.
        /// </summary>
        static AjaxScriptPageTemplate() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.AppendLine("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
            builder.AppendLine("<html xmlns='http://www.w3.org/1999/xhtml'>");
            builder.AppendLine("<head>");
            builder.AppendLine("<meta http-equiv='Content-Type' content='text/html; charset=gb2312' />");
            builder.AppendLine("<title>EasyTool Ajax客户端脚本生成器</title>");
            builder.AppendLine("<style type='text/css'>");
            builder.AppendLine("* {font-family: '微软雅黑' , Arial, Helvetica, sans-serif;}");
            builder.AppendLine("body {margin: 0px;font-size: 12px;background: #5c87b2;}");
            builder.AppendLine(".page {width: 90%;margin-left: auto;margin-right: auto;}");
            builder.AppendLine("#header {position: relative; margin-bottom: 0px; color: #000; padding: 0;}");
            builder.AppendLine("#header h1 {font-weight: bold;padding: 5px 0;margin: 0;color: #fff;border: none;line-height: 2em;font-family: Arial, Helvetica, sans-serif;font-size: 32px !important;}");
            builder.AppendLine("#main {padding: 10px 30px 15px 30px;background-color: #fff;margin-bottom: 30px;_height: 1px;}");
            builder.AppendLine("#footer {padding: 10px 0;text-align: left;margin: 0;}");
            builder.AppendLine(".label {float:left;}");
            builder.AppendLine(".text {border:#5c87b2 1px solid;font-size:12px;float:left;}");
            builder.AppendLine(".disabled {background:#cccccc;}");
            builder.AppendLine("#methodsBox {border:#5c87b2 1px solid;width:100%;height:500px;overflow:auto;}");
            builder.AppendLine("#methodsBox table { border-collapse:collapse; }");
            builder.AppendLine("#methodsBox table th { background: #5c87b2; border:#B0D1E2 1px solid; color:#ffffff;}");
            builder.AppendLine("#methodsBox table td { border:#B0D1E2 1px solid;}");
            builder.AppendLine("#methodsBox table tr.odd {background:#DDEEF7;}");
            builder.AppendLine("#toolbar {list-style:none;margin:0px;padding:0px;}");
            builder.AppendLine("#toolbar li {float:left;height:25px;padding:0px 5px 5px 0px;}");
            builder.AppendLine(".ref {color:#2B91AF;}");
            builder.AppendLine(".key {color:#0000FF;}");
            builder.AppendLine("ol { margin:0px; padding:0px; font-size: 12px;}");
            builder.AppendLine("ol li {margin-left: 20px; padding:5px 0px 0px 0px;}");
            builder.AppendLine("</style>");
            builder.AppendLine("<script type='text/javascript'>");
            // Matches the whole className string exactly, so an element with several classes, e.g.
            // class='method odd', is not found. Without a tag name it scans document.all where
            // available, else every element.
            builder.AppendLine("function getElementsByClassName(className, tagName) {");
            builder.AppendLine("var all;");
            builder.AppendLine("if (tagName != null && tagName != '') {");
            builder.AppendLine("all = document.getElementsByTagName(tagName);");
            builder.AppendLine("} else {");
            builder.AppendLine("all = document.all ? document.all : document.getElementsByTagName('*');");
            builder.AppendLine("}");
            builder.AppendLine("var elements = new Array();");
            builder.AppendLine("for (var e = 0; e < all.length; e++) {");
            builder.AppendLine("if (all[e].className == className) {");
            builder.AppendLine("elements[elements.length] = all[e];");
            builder.AppendLine("}");
            builder.AppendLine("}");
            builder.AppendLine("return elements;");
            builder.AppendLine("};");
            // Sets every input whose class is exactly 'method' to the checked state of the
            // checkbox passed in, and does nothing when there are none.
            builder.AppendLine("function CheckAll(ck) {");
            builder.AppendLine("var methodList = getElementsByClassName('method', 'input');");
            builder.AppendLine("if (methodList != null && methodList.length > 0) {");
            builder.AppendLine("for (var i = 0; i < methodList.length; i++) {");
            builder.AppendLine("methodList[i].checked = ck.checked;");
            builder.AppendLine("}");
            builder.AppendLine("}");
            builder.AppendLine("};");
            // Returns false to cancel the submit when the class name box is empty; otherwise it
            // marks the post as getType '1'. One button calls it directly, and CheckOnGetScript
            // calls it as its first step.
            builder.AppendLine("function CheckOnGetMethod() {");
            builder.AppendLine("if (document.getElementById('txtClassName').value == '') {");
            builder.AppendLine("alert('请输入类完整名称');");
            builder.AppendLine("return false;");
            builder.AppendLine("}");
            builder.AppendLine("document.getElementById('getType').value = '1';");
            builder.AppendLine("return true;");
            builder.AppendLine("};");
            // Runs the class-name check first, which writes '1', then overwrites that with '2'. It
            // cancels the submit when no input of class 'method' exists on the page.
            builder.AppendLine("function CheckOnGetScript() {");
            builder.AppendLine("if (CheckOnGetMethod()) {");
            builder.AppendLine("var methodList = getElementsByClassName('method', 'input');");
            builder.AppendLine("if (methodList == null || methodList.length == 0) {");
            builder.AppendLine("alert('请选择要调用的方法');");
            builder.AppendLine("return false;");
            builder.AppendLine("}");
            builder.AppendLine("document.getElementById('getType').value = '2';");
            builder.AppendLine("return true;");
            builder.AppendLine("}");
            builder.AppendLine("return false;");
            builder.AppendLine("};");
            builder.AppendLine("</script>");
            builder.AppendLine("</head>");
            builder.AppendLine("");
            // {3} sits inside a double-quoted attribute, and GetPageContent attribute-encodes it
            // so quotes in the script cannot end the attribute early.
            builder.AppendLine("<body onload=\"{3}\">");
            // {0} is the post target; target='_self' keeps the response in the same window.
            builder.AppendLine("<form name='form1' method='post' action='{0}' target='_self'>");
            builder.AppendLine("<div class='page'>");
            builder.AppendLine("<div id='header'>");
            builder.AppendLine("<div id='title'>");
            builder.AppendLine("<h1>");
            builder.AppendLine("EasyTool Ajax客户端脚本生成器</h1>");
            builder.AppendLine("</div>");
            builder.AppendLine("</div>");
            builder.AppendLine("<div id='main'>");
            builder.AppendLine("<p>");
            builder.AppendLine("<label for='txtClassName' class='label'>");
            builder.AppendLine("Ajax调用的类完整名称：</label>");
            // {1} refills the box with the class name, so the value survives each post back.
            builder.AppendLine("<input type='text' id='txtClassName' name='txtClassName' class='text' style='width: 500px;' value='{1}'/>");
            builder.AppendLine("<br />");
            builder.AppendLine("<ul id='toolbar'>");
            builder.AppendLine("<li>");
            builder.AppendLine("<input type='submit' id='btnGetMethod' name='btnGetMethod' value='获取类方法' onclick='return CheckOnGetMethod();'/></li>");
            builder.AppendLine("<li>");
            // Only the clicked submit button's name goes into the post, so btnGetScript versus
            // btnGetMethod is sent along with getType.
            builder.AppendLine("<input type='submit' id='btnGetMethod' name='btnGetScript' value='生成脚本' onclick='return CheckOnGetScript();'/></li>");
            builder.AppendLine("<li>");
            // Stays empty unless one of the check functions ran before the submit.
            builder.AppendLine("<input type='hidden' id='getType' name='getType' value='' /></li>");
            builder.AppendLine("</ul>");
            builder.AppendLine("</p>");
            builder.AppendLine("<br />");
            builder.AppendLine("<div id='methodsBox'>");
            // {2} is the only marker inserted without encoding, so MethodHtmlContent must already
            // be HTML; the #methodsBox table styles above apply to it.
            builder.AppendLine("{2}");
            builder.AppendLine("</div>");
            builder.AppendLine("<div id='footer'>");
            builder.AppendLine("<ol>");
            builder.AppendLine("<li>能够被Ajax调用的方法必须有AjaxMethod特性.</li>");
            builder.AppendLine("<li>方法的参数和返回值必须可序列化(object, 如: object GetXXX(),void SetXXX(object obj)).</li>");
            builder.AppendLine("<li>暂不支持泛型类和泛型方法, 如: T GetXXX&lt;T&gt;(T obj).</li>");
            builder.AppendLine("</ol>");
            builder.AppendLine("</div>");
            builder.AppendLine("</div>");
            builder.AppendLine("</div>");
            builder.AppendLine("</form>");
            builder.AppendLine("</body>");
            builder.AppendLine("</html>");

            _template = builder.ToString();
        }

        /// <summary>
        /// Only stores the four values; nothing is encoded or checked until GetPageContent builds
        /// the page.
        /// </summary>
        public AjaxScriptPageTemplate(string action, string classFullName, string methodHtmlContent, string onLoadScript) {
            Action = action;
            ClassFullName = classFullName;
            MethodHtmlContent = methodHtmlContent;
            OnLoadScript = onLoadScript;
        }

        #region properties
        string action;
        public string Action {
            get { return action; }
            set { action = value; }
        }
        string classFullName;
        public string ClassFullName {
            get { return classFullName; }
            set { classFullName = value; }
        }
        string methodHtmlContent;
        public string MethodHtmlContent {
            get { return methodHtmlContent; }
            set { methodHtmlContent = value; }
        }
        string onLoadScript;
        public string OnLoadScript {
            get { return onLoadScript; }
            set { onLoadScript = value; }
        }
        #endregion

        /// <summary>
        /// Each Replace works on the previous result, in the order {0}, {1}, {2}, {3}. Text such as
        /// '{3}' inside Action or ClassFullName survives attribute encoding and is itself replaced
        /// by a later step. Every occurrence of a marker is replaced, not just the first. Example:
        /// with ClassFullName 'A.B', the text box line ends value='A.B'/&gt;.
        /// </summary>
        public override string GetPageContent() {
            return _template.Replace("{0}", HttpUtility.HtmlAttributeEncode(Action)).Replace("{1}", HttpUtility.HtmlAttributeEncode(ClassFullName)).Replace("{2}", MethodHtmlContent).Replace("{3}", HttpUtility.HtmlAttributeEncode(OnLoadScript));
        }
    }
}
