/*
 * Serves each request with a new invoker that clears the response, buffers it and writes UTF-8,
 * then ends the response once the call's output is flushed.
 */
using System.Text;
using System.Web;

namespace Selrelia.Library.Web.Ajax
{
    public class WAjaxHttpHandler : IHttpHandler
    {

		#region IHttpHandler
        public void ProcessRequest(HttpContext context)
        {
            WAjaxInvoker invoker = new WAjaxInvoker(context);
            invoker.Invoke(true, true, "utf-8", Encoding.UTF8);
            context.Response.End();
        }

        public bool IsReusable
        {
            get { return false; }
        }
		#endregion

    }
}
