/*
 * Reads and updates the default package share settings kept in tsysConfig. LoadPage returns the IP
 * locations, the share row and the deployment run mode for the main page. The second Load overload
 * serves an edit dialog. On the first request it loads the share without its password, and on a
 * postback with action editshare it saves the posted values and answers with JSON. A save also
 * stamps TsysConfig in tsysupdate after the config change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
  /// <summary>
  /// Description of PackageShares.
  /// </summary>
  public static class PackageShares
  {
    public static void Load(ref DataTable iprangeLocations, ref DataRow packageShare, ref DataRow settings)
    {
      LoadPage(ref iprangeLocations, ref packageShare, ref settings);
    }
    /// <summary>
    /// The action parameter is compared in lower case, so EditShare and editshare both match; any
    /// other action does nothing.
    /// </summary>
    public static void Load(ref DataRow packageShare, ref bool passwordEmpty)
    {
      var context = HttpContext.Current;
      var page = (Page)HttpContext.Current.Handler;
      if (page.IsPostBack)
      {
        switch (context.Request["action"].ToLower())
        {
          case "editshare":
            actEditDefaultShare();
            break;
        }
      }
      else
      {
        switch (context.Request["action"].ToLower())
        {
          case "editshare":
            LoadEditDefaultShare(ref packageShare, ref passwordEmpty);
            break;
        }
      }

    }


    static void actEditDefaultShare()
    {
      JsReturnObject jsro;
      HttpContext context;
      var page = (Page)HttpContext.Current.Handler;
      context = HttpContext.Current;
      jsro = new JsReturnObject();
      try
      {
        string share = context.Request["share"];
        string name = context.Request["name"];
        string password = context.Request["password"];
        string passwordEncrypted = Password.Encrypt(password);
        // The placeholder ***** means the stored password is kept: only share and user name are
        // updated, and the empty checks are skipped.
        if (password != "*****")
        {
          if (share == string.Empty)
          {
            throw new ArgumentException("Username can not be empty.");
          }
          if (password == string.Empty)
          {
            throw new ArgumentException("Password can not be empty.");
          }
          // Only the encrypted form of the posted password is written.
          DB.ExecuteNonQuery("UPDATE tsysConfig SET DefaultPackageShare = @share, DefaultShareUsername = @name , DefaultSharePassword = @password ",
          DB.NewDBParameter("@share", share),
          DB.NewDBParameter("@name", name),
          DB.NewDBParameter("@password", passwordEncrypted));
        }
        else
        {
          DB.ExecuteNonQuery("UPDATE tsysConfig SET DefaultPackageShare = @share, DefaultShareUsername = @name",
           DB.NewDBParameter("@share", share), DB.NewDBParameter("@name", name));
        }
        DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1", new object[0]);
        // On success the response carries the saved share and name as one added row.
        jsro.AddedRows.Add(new[] { share, name });
      }
      catch (Exception e1)
      {
        jsro.Error = true;
        jsro.Emsg = e1.Message;
      }
      page.Response.Write(jsro.GetJson());
    }

    public static void LoadPage(ref DataTable iprangeLocations, ref DataRow packageShare, ref DataRow settings)
    {

      iprangeLocations = DB.ExecuteDataset("Select * from tsysIPLocations", new object[0]);
      packageShare = DB.ExecuteDataset("SELECT DefaultPackageShare, DefaultShareUsername, DefaultSharePassword FROM tsysConfig", new object[0]).Rows[0];
      settings = DB.ExecuteDataset("SELECT DeploymentRunMode FROM tsysConfig", new object[0]).Rows[0];
    }
    public static void LoadEditDefaultShare(ref DataRow packageShare, ref bool passwordEmpty)
    {
      packageShare = DB.ExecuteDataset("SELECT DefaultPackageShare, DefaultShareUsername FROM tsysConfig", new object[0]).Rows[0];
      // The form learns only whether a password is stored, never its value; an empty string result
      // counts as no password.
      passwordEmpty = string.IsNullOrEmpty(DB.ExecuteScalar("SELECT DefaultSharePassword FROM tsysConfig", new object[0]).ToString());
    }

  }
}
