/*
 * Load only passes a fixed label and "1" to BusinessUnitsAPI.AddObjectsToUserGroup; it takes no
 * input and returns nothing.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.Principal;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;


namespace GARTATRO.WS
{
    public static class CompileCheck
    {
        public static void Load()
        {
            BusinessUnitsAPI.AddObjectsToUserGroup("Inno Setup CodeFile: CH", "1");
        }
    }
}
