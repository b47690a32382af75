/*
 * Holds the application and session lifecycle handlers. Application_Start deletes temporary
 * pictures, reads config flags and the force-HTTPS setting, and creates the application-wide
 * runningSessions dictionary together with its lock object. Session_Start and Session_End change
 * that dictionary, keyed by session id, only while holding that lock, so Application_Start has to
 * run first. Application_BeginRequest fixes each request thread's culture. Application_Error logs
 * the failure and writes an error page. SetDatabaseInfo stores the connection settings and the
 * "IsSqlServer" flag that Application_Error reads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Configuration;
using System.Text;
using System.Threading;
using System.Web;
using System.Data;
using System.Web.SessionState;
using System.Security.Cryptography;
using System.Security;
using System.Globalization;
using System.IO;
using GARTATRO.WS;
using System.Web.Security;



namespace GARTATRO.WS
{
  public static class Global
  {
    public static void Application_BeginRequest(Object sender, EventArgs e) {
      // Keeps the thread's current number format, switches the culture to en-US, and then puts the
      // saved number format back. Numbers keep the server's format while dates and times follow
      // the fixed patterns below.
      var formatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US",false);
      Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
      Thread.CurrentThread.CurrentCulture.NumberFormat = formatInfo;
      // Times use 24-hour "HH:mm", and short dates are month/day/year with "/" as separator.
      Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortTimePattern = "HH:mm";
      Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator = "/";
      Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern = "M/d/yyyy";
    }

    //Fires when the application is started
    public static void Application_Start(Object sender, EventArgs e) {
      HttpContext context = HttpContext.Current;

      try {
        // Deletes files matching "*(temp).jpg" in each picture folder. Any error, such as a
        // missing folder or a locked file, ends that folder's loop silently.
        foreach (FileInfo file in new DirectoryInfo(context.Server.MapPath("~/assetpictures/")).GetFiles("*(temp).jpg")) {
          file.Delete();
        }
      } catch {
      }
      try {
        foreach (FileInfo file in new DirectoryInfo(context.Server.MapPath("~/userpictures/")).GetFiles("*(temp).jpg")) {
          file.Delete();
        }
      } catch {
      }


      // "hidestack" is set only when the setting is exactly "1"; otherwise it stays unset, which
      // Application_Error treats as showing technical details.
      string sTestHideStack = System.Configuration.ConfigurationManager.AppSettings["hidestackerror"];
      if (sTestHideStack != null)
      {
        if (sTestHideStack == "1")
        {
          context.Application["hidestack"] = "1";
        }
      }

      // The lock object must exist before the dictionary, because the session handlers lock on it
      // before they read the dictionary.
      context.Application["lock_runningSessions"] = new object();
      lock (context.Application["lock_runningSessions"]) {
        context.Application["runningSessions"] = new Dictionary<string, WebUser>();
      }

      #region forcehttps
      // Store forcehttps as application variable 
      DataRow dr = DB.ExecuteDataset("SELECT TOP 1 ForceHttps FROM tsysconfig").Rows[0];
      context.Application["forceHttps"] = (bool)dr["ForceHttps"];
      // An empty port is the default when no HTTPS binding is found.
      context.Application["httpsPort"] = "";

      // Look for https port in iis express config
      if ((bool)context.Application["forceHttps"] && File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"..\IISExpress\IISExpress.config")) {
        using (StreamReader sr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + @"..\IISExpress\IISExpress.config")) {
          string fileContent = sr.ReadToEnd();
          // Finds the first https binding tag by searching a lowercased copy of the text and cuts
          // the text to run from that tag up to just before its next ">".
          int idxTag = fileContent.ToLowerInvariant().IndexOf("<binding protocol=\"https\"", System.StringComparison.Ordinal);

          if (idxTag >= 0) {
            fileContent = fileContent.Remove(0, idxTag);
            int idxCloseTag = fileContent.ToLowerInvariant().IndexOf(">", System.StringComparison.Ordinal);
            fileContent = fileContent.Remove(idxCloseTag, fileContent.Length - idxCloseTag);


            // Takes the text after the first ":" on the first line. For
            // bindingInformation="*:44300:localhost" the parts are split on ":", and parts[1] is
            // "44300".
            string[] parts = fileContent.Split('\n')[0].Split(':');
            if (!String.IsNullOrWhiteSpace(parts[1])) {
              context.Application["httpsPort"] = parts[1];
            }
          }
        }
      }
      #endregion
    }

    
    public static void Session_Start(object sender, EventArgs e)
    {
      HttpContext context = HttpContext.Current;
      // Gives each new session empty picture and translation caches.
      context.Session["userpictures"] = new Hashtable();
      context.Session["assetpictures"] = new Hashtable();
      context.Session["Translations"] = new Hashtable();
      // initialize user property
      User.Create();
      // check if this user has the authority to view the website
      User.Current().CheckWebsiteAccess();
      
      // Makes sure the session holds a WebUser, because the registry code below casts this entry
      // and reads its fields.
      if (context.Session["Webuser"]== null)
        context.Session["Webuser"] = new WebUser();
      User.Current().CheckWebsiteAccess();
      context.Session["browser"] = "0";




      // The AddLanguage and TextToXX flags are written application-wide on every session start, as
      // "1" or "0", and only when the setting exists.
      string sLanguage = System.Configuration.ConfigurationManager.AppSettings["AddLanguage"];
      if(sLanguage!= null)
      {
        if(sLanguage=="1")
        {
          context.Application["AddLanguage"] = "1";
        }
        else
        {
          context.Application["AddLanguage"] = "0";

        }        
      }
      string sTextToXX=System.Configuration.ConfigurationManager.AppSettings["TextToXX"];
      if(sTextToXX!=null)
      {
        if(sTextToXX=="1")
        {
          context.Application["TextToXX"]="1";
        }
        else
        {
          context.Application["TextToXX"] = "0";
        }
      }
      // Under the shared lock, removes every entry whose user has the same display name and IP as
      // this session's user. A user who returns from the same IP in a new session B therefore
      // replaces the older session A.
      lock (context.Application["lock_runningSessions"]) {
        Dictionary<string, WebUser> th = (Dictionary<string, WebUser>)context.Application["runningSessions"];
        WebUser wu = (WebUser)context.Session["Webuser"];
        // Remove previous ships of current user (removes sessed without logout)
        List<string> shipsToRemove = new List<string>();
        foreach (KeyValuePair<string, WebUser> ship in th) {
          if (ship.Value.Displayname == wu.Displayname && ship.Value.IP == wu.IP) {
            shipsToRemove.Add(ship.Key);
          }
        }
        foreach (string key in shipsToRemove) {
          th.Remove(key);
        }
        // Remove old sessions when our session id is the same
        if (th.ContainsKey(context.Session.SessionID)) {
          th.Remove(context.Session.SessionID);
          th.Add(context.Session.SessionID, (WebUser)context.Session["Webuser"]);
        } else {
          th.Add(context.Session.SessionID, (WebUser)context.Session["Webuser"]);
        }
        context.Application["runningSessions"] = th;
      }
  }

    public static void Application_Error(object sender, EventArgs e) {
      
      // Fires when an error occurs
      HttpContext context = HttpContext.Current;

     // Resets the application-wide "error" entry at the start of each error.
     context.Application["error"] = null;
      #region errorlog

      String serr = "";
      // The innermost exception supplies the message and stack, while the HTTP code is read from
      // the outer exception.
      Exception objErr = context.Server.GetLastError().GetBaseException();

      // Stays 500 unless the error is an HttpException with its own code, such as 404.
      int errorCode = 500;
      HttpException httpErr = context.Server.GetLastError() as HttpException;
      if(httpErr!=null) {
        errorCode = httpErr.GetHttpCode();
      }
      
      //Handle SQL errors.
      int sqlerr = 0;
      if (errorCode == 500) {
        try {
          // If "IsSqlServer" was never set, or the exception is not of the expected SQL type,
          // something here throws and is caught, and sqlerr stays 0, which leads to the generic
          // message.
          if ((bool)HttpContext.Current.Application["IsSqlServer"]) {
            System.Data.SqlClient.SqlException odbcErr = objErr as  System.Data.SqlClient.SqlException;
            sqlerr = odbcErr.Number;
          } else {
            System.Data.SqlServerCe.SqlCeException sqlCeException = objErr as System.Data.SqlServerCe.SqlCeException;
            sqlerr = sqlCeException.NativeError;
          }
         
        } catch {
        }
      }

      bool showStack = true;
          bool hideStack = false;

      // For an oversized upload the error is cleared and the user is sent back to the same URL
      // with an error parameter. Response.Redirect ends the response, so the rest of the handler
      // does not run for this case.
      if(IsMaxRequestExceededException(context.Server.GetLastError())) {
       context.Server.ClearError(); 
       string currenturl = HttpContext.Current.Request.Url.AbsoluteUri;
       context.Response.Write("The file is too big to upload to the webserver.");

       context.Response.Redirect(currenturl + "&error=The file is too big to upload to the webserver.");
      }     
      //finally get the errorlog variable to append to a text file
      string logfile = context.Server.MapPath("~/") + "App_Data";

      // The App_Data log folder under the site root is created if it is missing.
      if (!Directory.Exists(logfile))
      {
        Directory.CreateDirectory(logfile);
      }

      // only log errors apart from 404
      if (errorCode != 404) {
        

        // Appends one line with the time, web version, code, URL, message and stack. If building
        // that line fails, for example because Request.Url cannot be read, it writes again with
        // "???" in place of the URL.
        try {
          File.AppendAllText(logfile+ "/web_errorlog.txt",
                             DateTime.Now + " v|" + context.Application["webversion"] + "| : (" + errorCode + ") " +
                             context.Request.Url + " : " + objErr.Message + Environment.NewLine + objErr.StackTrace +
                             Environment.NewLine);
        }catch {
          File.AppendAllText(logfile+ "/web_errorlog.txt",
                             DateTime.Now + " v|" + context.Application["webversion"] + "| : (" + errorCode + ") ??? : " +
                             objErr.Message + Environment.NewLine + objErr.StackTrace + Environment.NewLine);
        }


      }
      // The hidestack setting hides both the technical message and the stack, while a
      // request-validation error hides only the stack.
      if ((string)context.Application["hidestack"] == "1") {
        showStack = false;
        hideStack = true;
      }
      if (context.Server.GetLastError() as HttpRequestValidationException != null) {
        showStack = false;
      }
           
      // Clears the error and any partly written output before the error page is written; the
      // status code keeps the original error code.
      context.Server.ClearError();
      context.Response.Clear();

      context.Response.StatusCode = errorCode;
      String coninfo = "";
      String errstring = "";
      if (errorCode == 500)
      {
        // Each listed SQL error number gets its own help paragraph, and every other number,
        // including 0, gets the generic support text.
        switch (sqlerr)
        {
          case (-1):
            errstring = "<p>The Ralvorix web console is unable to connect to the SQL Server instance hosting the Ralvorix database. Please follow the instructions in <a href=\"http://support.example/kb/174/a-network-related-or-instance-specific-error-occurred.html\" target=\"_blank\">this knowledge base article</a> to resolve this issue.</p>";
            break;
          case (18456): 
            errstring = "<p>The Ralvorix web console is unable to connect to the database with the user specified in your configuration files. Please follow the instructions in <a href=\"http://support.example/kb/173/login-failed-for-user-ralvorixuser.html\" target=\"_blank\">this knowledge base article</a> to resolve this issue.</p>";
            break;
          case (25104):
            errstring = "<p>The Ralvorix database has reached the size limit imposed by Microsoft for SQL Compact and SQL Server Express databases. Please follow the instructions in <a href=\"http://support.example/kb/147/clearing-tables-to-free-up-space-and-improve-performance.html\" target=\"_blank\">this knowledge base article</a> to resolve this issue.</p>";
            break;
          case (25017):
            errstring = "<p>The Ralvorix database is corrupt. Please follow the instructions in <a href=\"http://support.example/kb/65/How-to-repair-a-corrupt-SQL-Compact-database.html\" target=\"_blank\">this knowledge base article</a> to resolve this issue.</p>";
            break;
          default:
            errstring =
              "<p>An unexpected error occurred. To troubleshoot this issue, please contact <a href=\"mailto:support@support.example\">support@support.example</a> and provide:</p>";
            errstring +=
              "<ul style=\"padding: 0px; margin-left: 35px;\"><li>A screenshot of this error message. Include your entire browser window.</li>";
            errstring +=
              "<li>Program Files (x86)\\Ralvorix\\Service\\Errorlog.txt, as present on your Ralvorix server.</li><li>If it exists, the error log present in Program Files (x86)\\Ralvorix\\Website\\App_Data.</li>";
            errstring +=
              "<li>Program Files (x86)\\Ralvorix\\Service\\Lansweeperservice.exe.config.</li><li>Program Files (x86)\\Ralvorix\\Website\\web.config.</li></ul>";

            break;
        }
      }

      // The exception is replaced only for display: when the database is unreachable or its schema
      // version check fails, the page shows that state instead. The log above already holds the
      // original error.
      if (!DB.Connectionsuccess(out coninfo))
      {
        coninfo = HttpUtility.HtmlEncode( coninfo );
        objErr =
            new Exception("SQL Error: Cannot connect to database.</br>" + coninfo + "</br></br><b><u>If you receive this message after upgrading, the database upgrade is most likely still in progress, Please wait!</u></b>");
      }
      else if(!DB.IsVersion50())
        {
            coninfo = HttpUtility.HtmlEncode( coninfo );
            objErr = new Exception("SQL Schema update in progress.</br>" + coninfo + "</br></br><b><u>The database upgrade is still in progress, Please wait!</u></b>");
      }

      // Invalid asset id errors and 404 errors never show a stack trace.
      if (objErr.Message.Contains("Invalid AssetID detected")) {
        showStack = false;
      }
      if (errorCode == 404) {
        showStack = false;
      }

      StringBuilder sb = new StringBuilder();

      bool printHtmlTags = true;
      // Widget requests that carry an action, and reportjson.aspx requests, get only the error
      // markup without the surrounding HTML document. An example is a widgets path with
      // "?action=load".
      if (context.Request.CurrentExecutionFilePath.ToLowerInvariant().Contains("widgets") && context.Request["action"] != null) {
        printHtmlTags = false;
      }
      // don't print HTML for reports
      else if (context.Request.CurrentExecutionFilePath.ToLowerInvariant().Contains("reportjson.aspx")) {
        printHtmlTags = false;
      }

      if (printHtmlTags) {
        sb.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\">" +
                  "<head runat=\"server\"><title>Ralvorix - Error</title>" +
                  "<link href=\"" + General.PathPrefix() + "css/error.css\" rel=\"stylesheet\" type=\"text/css\" />" +
                  "</head><body>");
      }
      // The request URL is URL-encoded in the link target and HTML-encoded in the visible text.
      sb.Append("<div id=\"errorpage\" style=\"width: 100%\"><img src=\"" + General.PathPrefix() + "images/ralvorix.png\" style=\"margin-bottom: 4px;\"/>" +
                "<h1 style=\"margin-bottom: 4px;\">Webserver Error</h1><strong style=\"font: 15px arial,sans-serif; color: grey;\">" +
                "<a href=\"" + HttpUtility.UrlEncode(context.Request.Url.ToString()) + "\">" +
                HttpUtility.HtmlEncode(context.Request.Url.ToString()) + "</a>");

      sb.Append("</strong><div style=\"float: left; width: 100%; margin-top: 10px;line-height:24px;\">");

      // For 500 errors the page shows the help text and, unless it is empty or hidden, the
      // message; the stack section below is written only for other codes.
      if (errorCode == 500) {
        sb.Append("<div style=\"background-color: #FFFFB9; padding: 15px; border-radius: 6px; margin-top: 5px;\">" + errstring + "</div>");
        if (objErr.Message != "" && hideStack == false) {
        sb.Append("<div style=\"background-color: #FFFFE1; padding: 15px; border-radius: 6px; margin-top: 20px; min-height: 75px;\"><b>Technical details:</b><br style=\"margin-bottom: 10px;\"/>" +
                  "<img src=\"" + General.PathPrefix() + "images/bug.png\" style=\"float: left;margin-right:4px;\" />" + HttpUtility.HtmlEncode(objErr.Message) + "</div>");
        }
        
      }
      // For other codes the page shows the support notice, the message unless hidestack is set,
      // and the stack and target when showStack is still true.
      if (errorCode != 500) {
        //Show the error message.
        sb.Append("<div style=\"background-color: #FFFFB9; padding: 15px; border-radius: 6px; margin-top: 5px;\">Please contact <a href=\"mailto:support@support.example\">support@support.example</a> for technical assistance about this problem. <br /></div>");
        if (hideStack == false) {
          sb.Append("<div style=\"background-color: #FFFFE1; padding: 15px; border-radius: 6px; margin-top: 20px; min-height: 75px;\"><b>Technical details:</b><br style=\"margin-bottom: 10px;\"/>" +
                    "<img src=\"" + General.PathPrefix() + "images/bug.png\" style=\"float: left;margin-right:4px;\" />" + HttpUtility.HtmlEncode(objErr.Message) + "</div>");
        }
        if (objErr.StackTrace != null) {

          if (showStack)
          {
            sb.Append("</p>" +
                      "<h2>Details</h2><p><strong>Stack trace: </strong>");
            sb.Append(HttpUtility.HtmlEncode(objErr.StackTrace));
            sb.Append("<br /><strong>Target: </strong>");
            sb.Append(HttpUtility.HtmlEncode(objErr.TargetSite));
          }
        }
        sb.Append("</p>");
      }

      sb.Append(HttpUtility.HtmlEncode(objErr.HelpLink));
      sb.Append("</br class=\"clear\"><p>Webversion: " + context.Application["webversion"] + "</p><br/>");
      sb.Append("<a href=\"" + General.PathPrefix() + "default.aspx\">Return to Homepage </a>");

      if (printHtmlTags) {
        sb.Append("</body></html>");
      }

      // Asks IIS not to replace this page with its own custom error page, so the status code and
      // this body go out together.
      context.Response.TrySkipIisCustomErrors = true;

      context.Response.Write(sb.ToString());
      sb.Clear();
      // The session, when there is one, is abandoned after every error, so the user gets a new
      // session on the next request.
      if (context.Session != null) {
        context.Session.Clear();
        context.Session.Abandon();
      }
      context.Server.ClearError();



      #endregion
    }
    public static bool IsMaxRequestExceededException(Exception e) {      
      //Unwrap the InnerException if it is an HttpUnhandledException
      HttpUnhandledException unhandled = e as HttpUnhandledException;
      // Unwraps an HttpUnhandledException with this error code to reach its inner exception.
      if (unhandled != null && unhandled.ErrorCode == -2147467259)
        e = unhandled.InnerException;

      HttpException http = e as HttpException;
      // Counts as an oversized request only when the exception is an HttpException with this code
      // and its stack trace contains "GetEntireRawContent".
      if (http != null && http.ErrorCode == -2147467259 && http.StackTrace.Contains("GetEntireRawContent"))
        return true;

      return false;
    }
    /// <summary>
    /// Receives the session and application state as parameters instead of reading them from
    /// HttpContext.
    /// </summary>
    public static void Session_End(Object sender, EventArgs e, HttpSessionState state, HttpApplicationState app) {
      // Fires when the session ends
      lock (app["lock_runningSessions"]) {
        Dictionary<string, WebUser> th = (Dictionary<string, WebUser>)app["runningSessions"];
        // Removes this session's entry under the same lock Session_Start uses; Dictionary.Remove
        // does nothing when the id is absent.
        th.Remove(state.SessionID);
        app["runningSessions"] = th;
      }
          
  }


    public static void SetDatabaseInfo()
    {
      HttpContext context = HttpContext.Current;


      try
      {
        // SQLLogging is true only for the exact value "1", and any exception while reading falls
        // back to false.
        string sLoggingString = System.Configuration.ConfigurationManager.AppSettings["SQLLogging"];

        if (sLoggingString == "1")
        {
          context.Application["SQLLogging"] = true;
        }
        else
        {
          context.Application["SQLLogging"] = false;
        }


      }
      catch
      {
        //Default logging to 0
        context.Application["SQLLogging"] = false;
      }



      // Starts every run with an empty DBObjects table.
      context.Application["DBObjects"] = new Hashtable();
      // Get the connectionstring for our database connection
      context.Application["connectionstring"] = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;


      //Set the location for the SQL Express Database
      string path = context.Server.MapPath("/") + "..\\SQLDATA";
      AppDomain.CurrentDomain.SetData("DataDirectory", path);
      
      // The provider name is compared case-insensitively. Any provider other than SqlClient marks
      // the store as not SQL Server, and one connection is then created, opened and kept
      // application-wide.
      if (ConfigurationManager.ConnectionStrings["ralvorix"].ProviderName.ToLower() != "system.data.sqlclient") {
        context.Application["IsSqlServer"] = false;
        context.Application["sqlCEConn"] = DB.NewDbConnection(HttpContext.Current.Application["connectionstring"].ToString());
        ((IDbConnection)context.Application["sqlCEConn"]).Open();
      } else {

        context.Application["IsSqlServer"] = true;
      }
    }
  }
}
