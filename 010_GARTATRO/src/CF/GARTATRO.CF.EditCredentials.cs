/*
 * On first load, fills an edit form from the credential row picked by the CredID query string,
 * masking both password boxes and setting a type label and image from the stored type. On
 * postback, reads the posted fields and updates that row. The stored password is kept when either
 * box still holds the mask; otherwise both boxes must match. The posted form is then written back
 * as JSON with the passwords masked, or "error" is written instead.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GARTATRO.CF
{
    public static class EditCredentials
    {
        /// <summary>
        /// Must run inside a request whose handler is a Page, because the handler is cast to read
        /// IsPostBack.
        /// </summary>
        public static void Load(ref HtmlInputText name, ref HtmlInputText login, ref HtmlGenericControl lblType, ref HtmlInputHidden txtCredID, ref HtmlInputText password1,ref HtmlInputText password2, ref HtmlImage credImage) {
            HttpContext context = System.Web.HttpContext.Current;
            if (!((Page)HttpContext.Current.Handler).IsPostBack) {
                if (context.Request.QueryString["CredID"] != null) {
                    string input = context.Request.QueryString["CredID"];
                    // CredID goes in as a query parameter; if no row matches, the Rows[0] reads
                    // below throw.
                    DataTable cred = DB.ExecuteDataset("Select * FROM tsysCredentials WHERE CredID=@p1", DB.NewDBParameter("@p1", input));
                    name.Value = cred.Rows[0]["Credname"].ToString();
                    login.Value = cred.Rows[0]["Username"].ToString();
                    // The label stays "Type: " when Credtype matches none of the cases in the
                    // switch below.
                    lblType.InnerText = "Type: ";
                    txtCredID.Value = input;
                    // The postback branch treats this exact mask as "keep the stored password", so
                    // the real password never reaches the browser.
                    password1.Value = "*****";
                    password1.Attributes["type"] = "password";
                    password2.Value = "*****";
                    password2.Attributes["type"] = "password";

                    switch ((int)cred.Rows[0]["Credtype"]) {
                        case ((int)Config.CredentialsType.Windows): {
                                credImage.Src = General.PathPrefix() + "images/windows48.png";
                                lblType.InnerText = "Type: Windows";
                                break;
                            }

                        case ((int)Config.CredentialsType.SNMP): {
                                credImage.Src = General.PathPrefix() + "images/deviceserver48.png";
                                lblType.InnerText = "Type: SNMP";
                                break;
                            }
                        case ((int)Config.CredentialsType.SSH): {
                                credImage.Src = General.PathPrefix() + "images/linux48.png";
                                lblType.InnerText = "Type: SSH";
                                break;
                            }
                        case ((int)Config.CredentialsType.VMware): {
                                credImage.Src = General.PathPrefix() + "images/vmware48.png";
                                lblType.InnerText = "Type: VMware";
                                break;
                            }
                        default:

                            break;
                    }

                }

            } else {
                try {
                    // A missing or non-numeric txtCredID throws here and lands in the catch, which
                    // writes "error".
                    int cit = int.Parse(context.Request.Form["txtCredID"]);
                    string name1 = context.Request.Form["name"];
                    string login2 = context.Request.Form["login"];
                    //if we don't enter a password this means don't change the password
                    if (context.Request.Form["password1"] == "*****" || context.Request.Form["password2"] == "*****") {
                        DB.ExecuteDataset("UPDATE tsysCredentials SET Credname=@p2, Username=@p3 WHERE CredID=@p1", DB.NewDBParameter("@p1", cit), DB.NewDBParameter("@p2", name1), DB.NewDBParameter("@p3", login2));
                    } else {
                        // If the two entries differ, nothing at all is saved, not even name or
                        // login, and "error" is written instead of the masked JSON reply.
                        if (context.Request.Form["password1"] == context.Request.Form["password2"]) {
                            //validate passwords and then change

                            string sql = "UPDATE tsysCredentials SET Credname=@p2, Username=@p3,Password=@p4,Blank=@p5 WHERE CredID=@p1";
                            // The defaults cover matching empty entries: both boxes "" stores ""
                            // with Blank=1, while both boxes "abc" stores Encrypt("abc") with
                            // Blank=0.
                            string pw = "";
                            int bl = 1;
                            if (context.Request.Form["password1"] != "") {
                                bl = 0;
                                pw = Password.Encrypt(context.Request.Form["password1"]);
                            }
                            DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", cit), DB.NewDBParameter("@p2", name1), DB.NewDBParameter("@p3", login2), DB.NewDBParameter("@p4", pw), DB.NewDBParameter("@p5", bl));
                        } else {
                            // Clearing first drops any buffered output, so the whole reply is just
                            // "error".
                            context.Response.Clear();
                            context.Response.Write("error");
                            return;
                        }
                    }
                    // Echoes every posted key and value, but puts the mask in place of both
                    // password fields so plain passwords are not sent back.
                    var cred = context.Request.Form.AllKeys.ToDictionary(s => s, s => (s == "password1" || s == "password2") ? "*****" : context.Request.Form[s]);
                    context.Response.Clear();

                    context.Response.Write(JSONHelper.ToJSON(cred));
                } catch (Exception ex) {
                    context.Response.Write("error");
                    // Rethrows as a plain Exception carrying the full original text, so the
                    // original exception type is not kept.
                    throw new Exception(ex.ToString());

                }
            }
        }
    }
}
