/*
 * Redirects the request to the URL that General.ProcessSearch builds from the t, s and q request
 * values.
 */
using System;
using System.Web;
using System.Web.UI;
using GARTATRO.WS;


namespace GARTATRO.WS
{
    public static class Goto
    {
    public static void Load(object sender, EventArgs e) {
      HttpContext _context = HttpContext.Current;
      String t = "";
      String s = "";
      String q = "";
      // HttpRequest's indexer looks in the query string, form, cookies and server variables, and
      // each absent value becomes an empty string.
      if(_context.Request["t"]!=null) {
        t = _context.Request["t"];
      }
      if(_context.Request["s"]!=null ) {
        s = _context.Request["s"];
      }
      if(_context.Request["q"]!=null ) {
        q = _context.Request["q"];
      }
      String url = General.ProcessSearch(t, s, q);
      _context.Response.Redirect(url);
    }
}

}
