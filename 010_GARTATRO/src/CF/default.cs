/*
 * Fills the dashboard values through ref parameters: license details from the session user, the
 * service list and version, the update-check flag, the web version, and an asset count. When
 * Session["gogo"] is "1", it registers a startup script that sends license details to an external
 * validation URL by JSONP, then removes the flag so this happens only on that one load.
 */
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;

namespace GARTATRO.CF
{
    /// <summary>
    /// Summary description for Default
    /// </summary>
    public static class Default
    {
        public static void Load(ref bool FreeOrTrial, ref DataTable dsservices, ref string licenseEdition,ref LicenseStatus licenseStatus, ref string serviceversion, ref string validuntil ,ref string webversion, ref bool updates ,ref int licensedAssets)
        {
            var context = HttpContext.Current;
            var page = (Page)HttpContext.Current.Handler;
            // Session["Webuser"] must hold a WebUser; a missing session user makes the following
            // property reads throw.
            var user = (WebUser)context.Session["Webuser"];
            licenseEdition = user.License.Edition.ToString();
            validuntil = user.License.Validto.ToString(user.DateFormat);
            licenseStatus = user.License.Status;
            FreeOrTrial = user.License.FreeOrTrial;

            dsservices = DB.ExecuteDataset("select servername, version from tsysasservers ORDER BY Servername");
            // The reported service version is that of the first server in name order. This throws
            // if tsysasservers is empty.
            serviceversion = dsservices.Rows[0]["version"].ToString();

            // The cast assumes UpdateCheck for the 'LSW' row is a non-null bit.
            updates = (bool)DB.ExecuteScalar("SELECT UpdateCheck FROM TsysConfig WHERE Config='LSW'");


            webversion =context.Application["webversion"].ToString();

            licensedAssets = 0;
            // Assets of type 208 are left out of the count. TryParse leaves licensedAssets at 0 if
            // the count text cannot be parsed.
            int.TryParse(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208").ToString(), out licensedAssets);

            if ((string)context.Session["gogo"] == "1")
            {
                page.ClientScript.RegisterStartupScript(page.GetType(), "script", getJavascript(), true);
                // Removing the flag after registering keeps the script from running again on later
                // loads.
                context.Session.Remove("gogo");
            }
        }

        private static string getJavascript()
        {
            var lic = User.Current().License;
            string VarOrderRef = lic.OrderReference;
            // With no order reference, the license's valid-to date as an eight-digit
            // year-month-day string is sent as the id instead.
            if (lic.OrderReference == "")
            {
                VarOrderRef = lic.Validto.ToString("yyyyMMdd");
            }
            var script = new StringBuilder();
            script.AppendLine("$.ajaxSetup({cache: false});");
            // Caching is turned off first so each call reaches the server. The request carries the
            // asset state, the id, the web version and the URL-decoded Orderedby value in its
            // query string.
            script.Append("$.ajax( { type:'Get', dataType: 'jsonp',url:'https://update.vendor.example/validatelicense.aspx?assetstate=" + User.Current().AssetState + "&id=" + VarOrderRef + "&ver=" + General.GetWebversion() + "&lic=" + HttpUtility.UrlDecode(lic.Orderedby) + "' })");
            return script.ToString();
        }

    }

}
