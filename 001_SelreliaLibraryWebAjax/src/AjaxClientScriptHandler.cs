/*
 * Serves a debug-only ASP.NET page for building Ajax client proxy scripts, and refuses every
 * request unless debug is on in the compilation configuration. A request with no form fields gets
 * the empty page. A posted form with getType 1 looks up the named class through
 * ObjectMethodHandler and lists its Ajax methods as checkboxes. Any other getType value streams a
 * generated script for the checked methods as a download. All page and script text comes from the
 * AjaxScriptPageHandler factory methods, and each branch sets UTF-8 output and ends the response
 * itself.
 */
using System;
using System.Web;
using System.Text;
using System.Configuration;
using System.Reflection;

using Selrelia.Library.Web.Ajax.Exceptions;

namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// Ajax客户端代理脚本处理器，由于处理WebService方法的类
    /// </summary>
    public class AjaxClientScriptHandler : IHttpHandler
    {
        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// 判断是否是调试编译
        /// </summary>
        /// <returns></returns>
        private bool CompilationIsInDebug()
        {
            // Reads the debug flag of system.web/compilation, which ProcessRequest checks before
            // handling any request.
            System.Web.Configuration.CompilationSection section = (System.Web.Configuration.CompilationSection)
            ConfigurationManager.GetSection(@"system.web/compilation");
            return section.Debug;
        }

        /// <summary>
        /// Enables processing of HTTP Web requests by a custom HttpHandler that implements the IHttpHandler interface.
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            if (!CompilationIsInDebug())
                throw new Exception("只能在调试模式下使用此类.");
            //调试模式
            if (context.Request.Form.Count == 0)
            {
                context.Response.Charset = "utf-8";
                context.Response.ContentEncoding = Encoding.UTF8;
                context.Response.ContentType = "text/html";
                // With nothing posted this is the first visit, so the template gets the request
                // path as its action and an empty class name, method list and load script.
                IAjaxScriptPageHandler ajaxScriptPageHandler = AjaxScriptPageHandler.EvalTemplate(context.Request.Path, "", "", "");
                string pageContent = ajaxScriptPageHandler.GetPageContent();

                context.Response.Write(pageContent);
                context.Response.End();
            }
            else if (!string.IsNullOrEmpty(context.Request["getType"]))
            {
                if (context.Request["getType"] == "1")
                {
                    context.Response.Charset = "utf-8";
                    context.Response.ContentEncoding = Encoding.UTF8;
                    context.Response.ContentType = "text/html";
                    //获取指定类的Ajax方法列表
                    IAjaxScriptPageHandler ajaxScriptPageHandler = null;
                    // The class name is HTML-encoded because it is echoed back into the page,
                    // while the raw value is what the type lookup uses.
                    string classNameHtml = HttpUtility.HtmlEncode(context.Request["txtClassName"]);
                    try
                    {
                        string methodHtml = GetMethodsHtml(ObjectMethodHandler.GetMethods(context.Request["txtClassName"]));
                        ajaxScriptPageHandler = AjaxScriptPageHandler.EvalTemplate(context.Request.Path, classNameHtml, methodHtml, "");
                    }
                    catch (ClassNotFoundException ce)
                    {
                        // A lookup error does not fail the request. The page is shown again with
                        // the class name kept, and the exception message, escaped for a JavaScript
                        // string literal, appears in an alert on load.
                        ajaxScriptPageHandler = AjaxScriptPageHandler.EvalTemplate(context.Request.Path, classNameHtml, "", "alert('" + HttpUtility.JavaScriptStringEncode(ce.Message) + "');");
                    }
                    catch (Exception e)
                    {
                        ajaxScriptPageHandler = AjaxScriptPageHandler.EvalTemplate(context.Request.Path, classNameHtml, "", "alert('" + HttpUtility.JavaScriptStringEncode(e.Message) + "');");
                    }
                    string pageContent = ajaxScriptPageHandler.GetPageContent();
                    context.Response.Write(pageContent);
                    context.Response.End();
                }
                else
                {
                    //创建客户端脚本文件
                    string fileName = context.Request["txtClassName"] + ".as.js";
                    context.Response.Charset = "utf-8";
                    context.Response.ContentEncoding = Encoding.UTF8;
                    context.Response.ContentType = "application/octet-stream";
                    // The attachment disposition makes the browser save the output as a file, for
                    // example Shop.Cart.as.js for class Shop.Cart.
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);

                    // Each checked row posts its value under MethodName, and the request indexer
                    // joins repeated values with commas, so splitting gives one script method name
                    // per entry.
                    string[] methodNames = context.Request["MethodName"].Split(',');
                    IAjaxScriptPageHandler ajaxScriptPageHandler = AjaxScriptPageHandler.EvalCreateScript(context.Request["txtClassName"], methodNames);
                    byte[] stream = Encoding.UTF8.GetBytes(ajaxScriptPageHandler.GetPageContent());
                    context.Response.OutputStream.Write(stream, 0, stream.Length);
                    context.Response.Flush();
                    context.Response.End();
                }
            }
            else
            {
                context.Response.Charset = "utf-8";
                context.Response.ContentEncoding = Encoding.UTF8;
                context.Response.ContentType = "text/html";

                // A posted form without getType is treated as a bad request and gets the empty
                // page with an alert.
                IAjaxScriptPageHandler ajaxScriptPageHandler = AjaxScriptPageHandler.EvalTemplate(context.Request.Path, "", "", "alert('传递的参数错误');");
                string pageContent = ajaxScriptPageHandler.GetPageContent();
                context.Response.Write(pageContent);
                context.Response.End();
            }
        }

        private string GetMethodsHtml(MethodInfo[] methods)
        {
            return AjaxScriptPageHandler.EvalMethodHtml(methods).GetPageContent();
        }
    }
}
