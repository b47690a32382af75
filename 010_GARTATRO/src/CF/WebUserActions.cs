/*
 * Handles two settings requests selected by the "action" field. "tsysWebroles" normalizes a
 * comma-separated member list, stores it as AuthMembers of one web role and echoes the stored list
 * as JSON. "toggleHttps" writes the ForceHttps flag to tsysconfig.
 */
using System;
using System.Linq;
using GARTATRO.WS.Exclude;
using System.Web;
using System.Web.UI;


namespace GARTATRO.CF
{
    public static class WebUserActions
    {

        public static void Load(object sender, EventArgs e)
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // Any other action value, and a missing one, does nothing.
            if (context.Request["action"] == "tsysWebroles")
            {
                JsReturnObject jsRet;
                
                jsRet = new JsReturnObject();
                try
                {
                    int ID = int.Parse(context.Request["AuthID"]);
                    string names = context.Request["value"];
                    // The display text "Access to everyone" stands for an empty member list, which
                    // is what gets stored.
                    if (names == "Access to everyone") names = "";

                    string authmembers = "";

                    var namesSplit = names.Split(',');


                    foreach (var nameSplit in namesSplit)
                    {

                        var name = nameSplit.Trim();


                        // Names are split on commas and trimmed, and blank entries, such as those
                        // produced by ",,", are skipped.
                        if (name == "") continue;

                        // A name without a backslash is matched against the current user's Windows
                        // groups by an ordinal suffix "\name". The first match is stored in its
                        // qualified form, so "Admins" becomes "DOMAIN\Admins" when such a group
                        // exists. Unmatched names are stored as typed.
                        if (!nameSplit.Contains('\\'))
                        {
                            var searchGroup = User.Current().WindowsGroups.Cast<string>().Where(n => n.EndsWith(@"\" + name, StringComparison.Ordinal)).ToArray();

                            if (searchGroup.Length > 0)
                            {
                                authmembers += searchGroup[0] + ",";
                                continue;
                            }
                        }

                        authmembers += name + ",";
                    }
                    // Each entry was appended with a trailing comma, so the final one is removed,
                    // turning "A,B," into "A,B".
                    if (authmembers.Length > 0)
                    {
                        authmembers = authmembers.Remove(authmembers.Length - 1, 1);
                    }
                    string query = "UPDATE tsysWebRoles SET AuthMembers=@p2 WHERE AuthID=@p1";
                    object[] param = new object[2];
                     
                     param[0] = DB.NewDBParameter("@p1", ID);
                     param[1] = DB.NewDBParameter("@p2", authmembers);
                    DB.ExecuteNonQuery(query, param);

                    // Echoes the normalized list so the client shows the qualified names that were
                    // actually stored.
                    jsRet.AddedRows.Add(new[] { authmembers });
                }
                catch (Exception ex)
                {
                    jsRet.Error = true;
                    jsRet.Emsg = ex.Message;
                    jsRet.AddedRows.Add(new[] { context.Request["originalvalue"] } );
                }
                webpage.Response.Write(jsRet.GetJson());
            }
			else if (context.Request["action"] == "toggleHttps")
			{
				// bool.Parse accepts only "true" or "false", ignoring case, and throws on anything
				// else. The UPDATE has no WHERE clause, so it sets ForceHttps on every tsysconfig
				// row, and no response is written.
				bool enable = bool.Parse(context.Request["value"]);
				string query = "UPDATE tsysconfig SET ForceHttps = @value";
                object[] param = new object[1];
                 
                 param[0] = DB.NewDBParameter("@value", enable);
                DB.ExecuteNonQuery(query, param);
			}

        }



		
    }
}
