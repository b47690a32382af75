/*
 * Loads and saves the product license key for a settings page. On the first request it fills the
 * supplied text box with the key stored in tsysconfig. On a postback it checks the posted key
 * through License, and it stores only a key that is neither trial nor expired. Storing the key
 * also clears trial mode, stamps the config and license update times, sets a session flag and
 * refreshes the current user's license. Every postback outcome, including an exception, ends as
 * one JSON object written to the response.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
  public static class LicenseSaveKey
  {
    public static void Load(ref TextBox licensekey)
    {
      JsReturnObject o;
      HttpContext context;
      License lic;

      var page = (Page)HttpContext.Current.Handler;
      context = HttpContext.Current;

      if (page.IsPostBack == false)
      {
        // Rows[0] expects tsysconfig to hold at least one row; an empty table throws here, outside
        // any catch.
        licensekey.Text = DB.ExecuteDataset("SELECT licensekey FROM tsysconfig", new object[0]).Rows[0]["licensekey"].ToString();
      }
      else
      {
        o = new JsReturnObject();
        try
        {
          lic = new License(true);
          lic.TestLicense(context.Request["licensekey"]);
          // The None and Trial editions are both answered as an invalid key, whatever their
          // status.
          if (lic.Edition != LicenseType.None && lic.Edition != LicenseType.Trial)
          {
            if (lic.Status == LicenseStatus.ExpiredKey)
            {
              o.Emsg = "This key expired at <strong>" + lic.Validto.ToString(User.Current().DateFormat) +
                       "</strong>. Please insert a new key. <br class='clear' /><br />Key Info:<br /><p><strong>" +
                       lic.Edition +
                       "</strong> Edition<br />Ordered by <strong>" + lic.Orderedby + "</strong><br /></p>";
              o.Error = true;

            }
            else
            {
              // The trial end date is blanked in the same statement that turns Trialmode off and
              // stores the posted key.
              DB.ExecuteNonQuery("UPDATE tsysconfig SET Trialmode=0,Licensekey=@p1,Trialdateto=''", DB.NewDBParameter("@p1", context.Request["licensekey"]));
              DB.ExecuteDataset("UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1", new object[0]);
              context.Session["gogo"] = "1";
              DB.ExecuteNonQuery("update tsysupdate set license=getdate()", new object[0]);
              User.Current().License.Refresh();
              o.Error = false;
            }
          }
          else
          {
            o.Emsg = "invalid key";
            o.Error = true;
          }


        }
        catch (Exception ex)
        {
          o.Error = true;
          o.Emsg = ex.Message;
        }
        context.Response.Write(JSONHelper.ToJSON(o));
      }

    }
  }
}
