/*
 * Handles the requests of the email-alert settings pages: mail groups, reports flagged for
 * mailing, event-log alerts with their filters, and per-server SMTP and schedule options. Load
 * reads the "action" request value and, depending on IsPostBack, sends the request to one private
 * handler; ServerMailOptionsLoad does the same for the SMTP options page. Most handlers collect
 * their result in a JsReturnObject and write its JSON to the response; a few bind a ListView or
 * write plain text. After changing data, the handlers stamp the matching tsysupdate column (Mail,
 * EventAlert or AsServers) with the current time. Every method reads HttpContext.Current and casts
 * its handler to Page, so it only works inside a request served by a Page.
 */
namespace GARTATRO.CF
{
    using GARTATRO.CF;
    using System;
    using System.Collections.Generic;
    using GARTATRO.WS.Exclude;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Stateless: every value comes from the current request or the database, so the methods share
    /// no fields and can be called in any order.
    /// </summary>
    public static class Emailactions
    {
        /// <summary>
        /// AlertID is set from the request, and becomes 0 when the value is missing or not numeric,
        /// because TryParse writes 0 on failure. result is assigned only for the "addeventalert"
        /// action, so the caller's table stays as it was for every other action.
        /// </summary>
        public static void Load(ref DataTable result, ref int AlertID)
        {
            // The cast throws InvalidCastException when the current handler is not a Page, so none
            // of these methods can serve a plain IHttpHandler.
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            int.TryParse(current.Request["AlertID"], out AlertID);
            if (current.Request["action"] == "addeventalert")
            {
                // Counts event-log rows for each source, event type and event code, most frequent
                // first. It runs before the postback test, so both the first request and the
                // postback of "addeventalert" get the table.
                result = DB.ExecuteDataset("SELECT DISTINCT tblNtlogSource.SourcenameID,tblNtlogSource.Sourcename, tblNtlog.Eventcode,tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID GROUP BY tblNtlogSource.Sourcename,tblNtlog.Eventtype, tblNtlog.Eventcode, tblNtlogSource.SourcenameID ORDER BY total DESC", new object[0]);
            }
            // First requests carry the read and inline-edit actions. This branch returns before
            // the final Mail stamp, so each case that changes data stamps Mail itself.
            if (!handler.IsPostBack)
            {
                switch (current.Request["action"])
                {
                    // Read-only cases such as this one add no stamp, so viewing data does not mark
                    // the mail settings as changed.
                    case "getemailgroups":
                        GetEmailGroups();
                        break;

                    case "addmailreport":
                        Addmailreport();
                        break;

                    case "geteventdetails":
                        Geteventdetails();
                        break;

                    case "deltsyseventalerts":
                        Deltsyseventalert();
                        // Config is compared with the string '1' here, while the handlers compare
                        // it with the number 1. Both forms stamp the same row only if the column
                        // converts either way.
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "edittsyseventalerts":
                        Edittsyseventalerts();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "SELECTedittsyseventalerts":
                        SELECTedittsyseventalerts();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "SELECTedittsysreports":
                        SELECTedittsysreports();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "deledittsysreports":
                        Deledittsysreports();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "edittsysmailgroups":
                        Uptsysmilgroups();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "deltsysMailgroups":
                        Deltsysmailgroup();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "PUSHreportstable":
                        Addreportstable();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "PUSHtbleventlogalert":
                        Addeventlogalerttable();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    // Read-only case: it binds a ListView and writes nothing to tsysupdate.
                    case "getalertdetails":
                        Getalertdetails();
                        break;

                    case "tblAlertDetails":
                        Updatefilter();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "SELECTtblAlertDetails":
                        SELECTtblAlertDetails();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "delalertdetails":
                        DelAlertDetails();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    case "addneweventfilter":
                        Addneweventfilter();
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                        break;

                    // Sends a real test message. The request still gets no Mail stamp because no
                    // setting changes.
                    case "testemail":
                        Testsmtp();
                        break;
                }
                // Without this return, the non-postback actions would also fall through to the
                // postback dispatch below.
                return;
            }
            // Postback actions add new records. An action name that matches none of them calls no
            // handler, but the Mail stamp below still runs.
            string str2 = current.Request["action"];
            if (str2 == "addmailgroup")
            {
                Postaddgroup();
            }
            else if (str2 == "addmailreport")
            {
                Postaddreport();
            }
            else if (str2 == "addeventalert")
            {
                Postaddeventalert();
            }
            else if (str2 == "addFilter")
            {
                Postaddfilter();
            }
            else if (str2 == "selecttestemail")
            {
                TestSmtpreturn();
            }
            // Runs after every postback action, including one whose handler reported an error in
            // its JSON, because the handlers catch their own exceptions.
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
        }

        /// <summary>
        /// Adds a blank filter to an alert with Compare 1 ("computer" in the select), Operator 3
        /// ("Like") and an empty value. It returns a row whose two selects come preselected with
        /// those same defaults, so the inserted values and the preselected options must be changed
        /// together.
        /// </summary>
        private static void Addneweventfilter()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                int returnKey;
                // int.Parse throws when "alertid" is missing or not numeric. The catch below turns
                // that into an error reply instead of letting it escape.
                int num = int.Parse(current.Request["alertid"]);
                // ExecuteInsert hands back the generated key through returnKey, which becomes the
                // third cell of the returned row.
                DB.ExecuteInsert("INSERT INTO tsysEventfilter(AlertID, Compare, Operator, Comparevalue) VALUES(@p1,1,3,'')", out returnKey, new object[] { DB.NewDBParameter("@p1", num) });
                string[] row = new string[] { "<select title='Compare'><option value='1' selected='selected' >computer</option><option value='2'>EventID</option><option value='3'>Eventtype</option><option value='4'>Logfile</option><option value='5'>Source</option><option value='6' >User</option><option value='7' >Domain</option><option value='8'>Message</option></select>", "<select title='Operator'><option value='1' >Equal</option><option value='2'>Not Equal</option><option value='3' selected='selected'>Like</option><option value='4'>Not Like</option></select>", returnKey.ToString(CultureInfo.InvariantCulture), "" };
                returnResult.AddedRows.Add(row);
                // This stamp has no WHERE clause, so it sets EventAlert on every row of
                // tsysupdate, not only on Config 1.
                DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()", new object[0]);
            }
            catch (Exception exception)
            {
                // On failure the client gets the message plus its own "originalvalue" back, so an
                // inline editor can restore what it showed before.
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Runs the same steps as Postaddreport, but is reached through the "PUSHreportstable"
        /// action on a first request. It sets the report's Sendmail flag and returns a row with the
        /// query, the title and an empty mail-group select.
        /// </summary>
        private static void Addreportstable()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                string parms = current.Request["Reportquery"];
                string str2 = current.Request["Reporttitle"];
                // Matching is by the full query text, so every report sharing that text is
                // flagged. When no report matches, nothing fails and the row is still returned.
                DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail=1  WHERE Reportquery=@p1", new object[] { DB.NewDBParameter("@p1", parms) });
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1", new object[0]);
                string[] row = new string[] { parms, str2, "<select class='loademail' title='Mailgroup'><option></option></select>" };
                returnResult.AddedRows.Add(row);
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Creates an alert named "&lt;Sourcename&gt; - &lt;EventID&gt;" and attaches two "Equal"
        /// filters. For example, Sourcename "Disk" and EventID "7" give the alert "Disk - 7" with
        /// filters (Compare 2 EventID, "7") and (Compare 5 Source, "Disk"). Compare 2 and 5 match
        /// the EventID and Source options of the filter select.
        /// </summary>
        private static void Addeventlogalerttable()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                StringBuilder builder = new StringBuilder();
                string parms = current.Request["EventID"];
                string str2 = current.Request["Sourcename"];
                builder.Append(str2);
                builder.Append(" - ");
                builder.Append(parms);
                // The insert does not hand back the new key, so the next statement looks it up by
                // name.
                DB.ExecuteNonQuery("INSERT INTO tsysEventAlerts(Alertname,enabled) VALUES(@p1,1)", new object[] { DB.NewDBParameter("@p1", builder.ToString()) });
                // Takes the highest AlertID among enabled alerts with this name and no mail group.
                // If an identical unassigned alert already exists, the newest one is chosen. If
                // nothing matches, Rows[0] throws and the catch reports the error.
                int num2 = int.Parse(DB.ExecuteDataset("SELECT AlertID FROM tsysEventAlerts WHERE Alertname=@p1 AND enabled=1 AND Mailgroup IS NULL ORDER BY AlertID DESC", new object[] { DB.NewDBParameter("@p1", builder.ToString()) }).Rows[0]["AlertID"].ToString());
                // The alert row already exists when the filters are inserted, because both
                // statements use the AlertID found above.
                DB.ExecuteNonQuery("INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,2,1,@p2)", new object[] { DB.NewDBParameter("@p1", num2), DB.NewDBParameter("@p2", parms) });
                DB.ExecuteNonQuery("INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,5,1,@p2)", new object[] { DB.NewDBParameter("@p1", num2), DB.NewDBParameter("@p2", str2) });
                DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1", new object[0]);
                // The row holds the new ID, the composed name and a mail-group select with class
                // 'loademail' whose only option is blank and selected.
                string[] row = new string[] { num2.ToString(), builder.ToString(), "<select class='loademail' title='Mailgroup'><option selected='selected' value=''></option></select>" };
                returnResult.AddedRows.Add(row);
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Clears the Sendmail flag for reports with this query text. It replies with a JSON array
        /// of title then query, in that order. There is no try block, so a database error escapes
        /// through Load.
        /// </summary>
        private static void Deledittsysreports()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string totalrows = current.Request["Reportquery"];
            string str2 = current.Request["Reporttitle"];
            DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail=0 WHERE Reportquery=@p1", new object[] { DB.NewDBParameter("@p1", totalrows) });
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1", new object[0]);
            List<string> result = new List<string>();
            result.Add(str2);
            result.Add(totalrows);
            handler.Response.Write(JSONHelper.ToJSON(result));
        }

        /// <summary>
        /// Deletes one alert by ID and writes no reply body. int.Parse on a missing or non-numeric
        /// AlertID throws out of Load.
        /// </summary>
        private static void Deltsyseventalert()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            int num = int.Parse(current.Request["AlertID"]);
            DB.ExecuteNonQuery("DELETE tsysEventAlerts WHERE AlertID=@p1", new object[] { DB.NewDBParameter("@p1", num) });
            DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1", new object[0]);
        }

        /// <summary>
        /// Deletes a mail group by its name, which works as the key here. Zero or several rows may
        /// be removed.
        /// </summary>
        private static void Deltsysmailgroup()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string parms = current.Request["Mailgroup"];
            DB.ExecuteNonQuery("DELETE tsysMailgroups WHERE Mailgroup=@p1", new object[] { DB.NewDBParameter("@p1", parms) });
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1", new object[0]);
        }

        /// <summary>
        /// Deletes one filter row by FilterID. The stamp that follows, like the others on
        /// EventAlert in this class, has no WHERE clause.
        /// </summary>
        private static void DelAlertDetails()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            int num = int.Parse(current.Request["FilterID"]);
            DB.ExecuteNonQuery("DELETE FROM tsysEventfilter WHERE FilterID=@p1", new object[] { DB.NewDBParameter("@p1", (num)) });
            DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()", new object[0]);
        }

        /// <summary>
        /// Renames an alert from an inline editor. The new name is echoed back as the only cell, or
        /// the original value is returned on failure.
        /// </summary>
        private static void Edittsyseventalerts()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                int num = int.Parse(current.Request["AlertID"]);
                string str = current.Request["value"];
                // An UPDATE sent through ExecuteDataset. Its table result is discarded; only the
                // side effect matters here.
                DB.ExecuteDataset("UPDATE tsysEventAlerts SET Alertname=@p2 WHERE AlertID=@p1", new object[]
                {
                    DB.NewDBParameter("@p1", num),
                    DB.NewDBParameter("@p2", str)
                });
                DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1", new object[0]);
                returnResult.AddedRows.Add(new string[] { str });
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Binds the "lstAlertDetails" ListView on the page to every filter of the requested alert.
        /// If the page has no control with that ID, FindControl returns null and the bind throws.
        /// </summary>
        private static void Getalertdetails()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            int num = int.Parse(current.Request["AlertID"]);
            ListView listView = (ListView) handler.FindControl("lstAlertDetails");
            listView.DataSource = DB.ExecuteDataset("SELECT * FROM tsysEventfilter WHERE AlertID=@p1", new object[] { DB.NewDBParameter("@p1", (num)) });
            listView.DataBind();
        }

        /// <summary>
        /// Lists reports not yet flagged for mailing (Sendmail 0 or NULL) in "lstreports". These
        /// are the ones a user can still add.
        /// </summary>
        private static void Addmailreport()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            ListView listView = (ListView) handler.FindControl("lstreports");
            listView.DataSource = DB.ExecuteDataset("Select * From tsysreports  WHERE Sendmail=0 OR Sendmail IS NULL", new object[0]);
            listView.DataBind();
        }

        /// <summary>
        /// Writes the HTML-encoded message text of one logged event with this event code and source
        /// ID, or an empty body when none exists. TOP 1 has no ORDER BY, so which matching row is
        /// used is not defined.
        /// </summary>
        private static void Geteventdetails()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            int num = int.Parse(current.Request["EventID"]);
            int num2 = int.Parse(current.Request["SourcenameID"]);
            DataTable table = DB.ExecuteDataset("select Top 1 * from tblNtlogMessage inner join tblNtlog ON tblNtlog.MessageID = tblNtlogMessage.MessageID WHERE Eventcode=@p1 AND SourcenameID=@sourcenameid", new object[] { DB.NewDBParameter("@p1", num), DB.NewDBParameter("@sourcenameid", num2) });
            handler.Response.Write((table.Rows.Count == 0) ? "" : HttpUtility.HtmlEncode(table.Rows[0]["Message"].ToString()));
        }

        /// <summary>
        /// Builds a JSON object that maps each group name to itself. For example, groups "Ops" and
        /// "IT" give {"Ops": "Ops","IT": "IT"}. JavaScriptStringEncode escapes quotes and
        /// backslashes so a name cannot break the object.
        /// </summary>
        private static void GetEmailGroups()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            DataTable table = DB.ExecuteDataset("SELECT * FROM tsysMailgroups", new object[0]);
            StringBuilder builder = new StringBuilder();
            builder.Append('{');
            foreach (DataRow row in table.Rows)
            {
                builder.AppendFormat("\"{0}\": \"{1}\",", HttpUtility.JavaScriptStringEncode(row["Mailgroup"].ToString()), HttpUtility.JavaScriptStringEncode(row["Mailgroup"].ToString()));
            }
            // Removes the trailing comma after the last pair, but only when a pair was written.
            // With no groups the result is {}.
            if (table.Rows.Count > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            builder.Append('}');
            handler.Response.Write(builder.ToString());
        }

        /// <summary>
        /// Same alert-plus-two-filters steps as Addeventlogalerttable, shown above with its
        /// example. The returned row also has a fourth cell, an edit link whose title carries the
        /// new AlertID and whose image path starts with General.PathPrefix().
        /// </summary>
        private static void Postaddeventalert()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                StringBuilder builder = new StringBuilder();
                string parms = current.Request["EventID"];
                string str2 = current.Request["Sourcename"];
                string str3 = current.Request["SourcenameID"];
                builder.Append(str2);
                builder.Append(" - ");
                builder.Append(parms);
                DB.ExecuteNonQuery("INSERT INTO tsysEventAlerts(Alertname,enabled) VALUES(@p1,1)", new object[] { DB.NewDBParameter("@p1", builder.ToString()) });
                // Finds the just-inserted alert the same way: highest AlertID with this name,
                // enabled and no mail group. Rows[0] throws into the catch when there is no match.
                int num2 = int.Parse(DB.ExecuteDataset("SELECT AlertID FROM tsysEventAlerts WHERE Alertname=@p1 AND enabled=1 AND Mailgroup IS NULL ORDER BY AlertID DESC", new object[] { DB.NewDBParameter("@p1", builder.ToString()) }).Rows[0]["AlertID"].ToString());
                DB.ExecuteNonQuery("INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,2,1,@p2)", new object[] { DB.NewDBParameter("@p1", num2), DB.NewDBParameter("@p2", parms) });
                DB.ExecuteNonQuery("INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,5,1,@p2)", new object[] { DB.NewDBParameter("@p1", num2), DB.NewDBParameter("@p2", str2) });
                DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate() WHERE Config=1", new object[0]);
                string[] row = new string[] { num2.ToString(), builder.ToString(), "<select class='loademail' title='Mailgroup'><option selected='selected' value=''></option></select>", "<a class='editeventalert' title='" + num2 + "' href='#'><img src='" + General.PathPrefix() + "images/edit.png'></a>" };
                returnResult.AddedRows.Add(row);
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Inserts a filter with the compare field, operator and value chosen by the client. It
        /// then rebuilds the row the editor shows: FilterID, Compare select, Operator select,
        /// FilterID again and the raw value.
        /// </summary>
        private static void Postaddfilter()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                int num = int.Parse(current.Request["AlertID"]);
                string str = current.Request["Filter"];
                // Operator and Compare must both parse as integers. A missing one throws before
                // anything is inserted.
                int num2 = int.Parse(current.Request["Operator"]);
                int num3 = int.Parse(current.Request["Compare"]);
                string parms = "INSERT INTO tsysEventfilter(AlertID,Compare,Operator,Comparevalue) VALUES(@p1,@p2,@p3,@p4)";
                DB.ExecuteNonQuery(parms, new object[] { DB.NewDBParameter("@p1", num), DB.NewDBParameter("@p2", num3), DB.NewDBParameter("@p3", num2), DB.NewDBParameter("@p4", str) });
                // The new FilterID is found by matching all four inserted values, newest first. If
                // an identical filter already exists, the highest FilterID is returned.
                DataTable table = DB.ExecuteDataset("SELECT FilterID FROM tsysEventfilter WHERE AlertID=@p1 AND Compare=@p2 AND Operator= @p3 AND Comparevalue=@p4 ORDER BY FilterID DESC", new object[] { DB.NewDBParameter("@p1", num), DB.NewDBParameter("@p2", num3), DB.NewDBParameter("@p3", num2), DB.NewDBParameter("@p4", str) });
                // Each option gets "selected='selected'" only when its value equals the posted
                // code. For example, Compare 8 marks "Message" and Operator 4 marks "Not Like".
                // The three nulls are placeholders filled in on the next lines.
                string[] row = new string[] { table.Rows[0]["FilterID"].ToString(), "<select title='Compare'><option value='1' " + CompareSelected(num3.ToString(), "1") + " >computer</option><option value='2' " + CompareSelected(num3.ToString(), "2") + ">EventID</option><option value='3' " + CompareSelected(num3.ToString(), "3") + ">Eventtype</option><option value='4' " + CompareSelected(num3.ToString(), "4") + ">Logfile</option><option value='5' " + CompareSelected(num3.ToString(), "5") + ">Source</option><option value='6' " + CompareSelected(num3.ToString(), "6") + " >User</option><option value='7' " + CompareSelected(num3.ToString(), "7") + ">Domain</option><option value='8' " + CompareSelected(num3.ToString(), "8") + ">Message</option></select>", null, null, null };
                row[2] = "<select title='Operator'><option value='1' " + CompareSelected(num2.ToString(), "1") + "  >Equal</option><option value='2' " + CompareSelected(num2.ToString(), "2") + " >Not Equal</option><option value='3' " + CompareSelected(num2.ToString(), "3") + " >Like</option><option value='4' " + CompareSelected(num2.ToString(), "4") + " >Not Like</option></select>";
                row[3] = table.Rows[0]["FilterID"].ToString();
                row[4] = str;
                returnResult.AddedRows.Add(row);
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Adds a mail group. A null value passes the empty-string test, and then the checksum
        /// decides. When either field is an empty string, nothing at all is written to the
        /// response. When the checksum fails, an empty JSON result without an error is written.
        /// </summary>
        private static void Postaddgroup()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            string parms = current.Request["Mailgroup"];
            string str2 = current.Request["Members"];
            if ((parms != "") && (str2 != ""))
            {
                try
                {
                    // The checksum covers the name and members joined with no separator. For
                    // example, "Ops" and "list" are checked as "Opslist", so the client must
                    // compute it over the same concatenation.
                    if (General.ValidChecksum(current.Request["chksm"], (parms + str2)))
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysMailgroups(Mailgroup,Members) VALUES(@p1,@p2)", new object[] { DB.NewDBParameter("@p1", parms), DB.NewDBParameter("@p2", str2) });
                        DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1", new object[0]);
                        // Name and members are stored raw but HTML-encoded for display in the
                        // reply.
                        string[] row = new string[] { HttpUtility.HtmlEncode(parms), HttpUtility.HtmlEncode(str2) };
                        returnResult.AddedRows.Add(row);
                    }
                }
                catch (SqlException exception)
                {
                    // The single-space row gives the client a cell to show alongside the error
                    // message.
                    returnResult.AddedRows.Add(new string[] { " " });
                    returnResult.Error = true;
                    // SQL Server error numbers 2601 and 2627 are treated as a clash on the group
                    // name and get a friendly message. Any other SQL error is reported as "code:
                    // message".
                    if ((exception.Errors[0].Number == 2601) || (exception.Errors[0].Number == 2627))
                    {
                        returnResult.Emsg = "This Groupname already exists! \n Please enter a unique Groupname.";
                    }
                    else
                    {
                        returnResult.Emsg = string.Concat(new object[] { exception.ErrorCode, ": ", exception.Message });
                    }
                }
                catch (SqlCeException exception2)
                {
                    returnResult.AddedRows.Add(new string[] { " " });
                    returnResult.Error = true;
                    // SQL Server Compact native error 25016 is handled the same way, so the
                    // duplicate-name message appears on either database engine.
                    if (exception2.Errors[0].NativeError == 25016)
                    {
                        returnResult.Emsg = "This Groupname already exists! \n Please enter a unique Groupname.";
                    }
                    else
                    {
                        returnResult.Emsg = string.Concat(new object[] { exception2.ErrorCode, ": ", exception2.Message });
                    }
                }
                catch (Exception exception3)
                {
                    returnResult.Error = true;
                    returnResult.Emsg = exception3.Message;
                    returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
                }
                handler.Response.Write(returnResult.GetJson());
            }
        }

        /// <summary>
        /// Flags every report with this query text for mailing. It returns a row of query, title
        /// and an empty mail-group select for the client to fill.
        /// </summary>
        private static void Postaddreport()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                string parms = current.Request["Reportquery"];
                string str2 = current.Request["Reporttitle"];
                DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail=1  WHERE Reportquery=@p1", new object[] { DB.NewDBParameter("@p1", parms) });
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1", new object[0]);
                string[] row = new string[] { parms, str2, "<select class='loademail' title='Mailgroup'><option></option></select>" };
                returnResult.AddedRows.Add(row);
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Assigns a mail group to an alert and stamps both EventAlert and Mail, because the change
        /// affects both. The group name is echoed back as HTML-encoded plain text, not as JSON.
        /// </summary>
        private static void SELECTedittsyseventalerts()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            int AlertID = int.Parse(HttpContext.Current.Request["AlertID"]);
            string str = HttpContext.Current.Request["Mailgroup"];
            DB.ExecuteDataset("UPDATE tsysEventAlerts SET Mailgroup=@p2 WHERE AlertID=@p1", new object[] { DB.NewDBParameter("@p1", AlertID), DB.NewDBParameter("@p2", str) });
            DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert=getdate(), Mail=getdate() WHERE Config=1", new object[0]);
            handler.Response.Write(HttpUtility.HtmlEncode(str));
        }

        /// <summary>
        /// Assigns a mail group to every report with this query text. It writes no reply body.
        /// </summary>
        private static void SELECTedittsysreports()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string parms = current.Request["Mailgroup"];
            string str2 = current.Request["Reportquery"];
            DB.ExecuteNonQuery("UPDATE tsysreports SET Mailgroup=@p2 WHERE Reportquery=@p1", new object[] { DB.NewDBParameter("@p1", str2), DB.NewDBParameter("@p2", parms) });
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1", new object[0]);
        }

        /// <summary>
        /// Changes one field of a filter per request. The new integer comes from the first of
        /// "compare", "Operator" and "filter" that is present, and must parse as an integer.
        /// FilterID and that value are both required, or int.Parse throws out of Load.
        /// </summary>
        private static void SELECTtblAlertDetails()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            int filterID = int.Parse(current.Request["FilterID"]);
            string cmdText = "";
            int num3 = int.Parse(current.Request["compare"] ?? current.Request["Operator"] ?? current.Request["filter"]);
            // The branch is chosen by which field was posted, so a request carrying both
            // "Operator" and "filter" updates only the operator.
            if (current.Request["Operator"] != null)
            {
                cmdText = "UPDATE tsysEventfilter SET Operator=@p2 WHERE FilterID=@p1";
            }
            else if (current.Request["filter"] != null)
            {
                cmdText = "UPDATE tsysEventfilter SET Comparevalue=@p2 WHERE FilterID=@p1";
            }
            else if (num3 == 3)
            {
                cmdText = "UPDATE tsysEventfilter SET Compare=@p2, Comparevalue = 1 WHERE FilterID=@p1";
            }
            else
            {
                cmdText = "UPDATE tsysEventfilter SET Compare=@p2, Comparevalue = '' WHERE FilterID=@p1";
            }
            // The same @p2 feeds whichever column was chosen, so the SQL text and the parsed
            // integer always travel together.
            DB.ExecuteNonQuery(cmdText, new object[] { DB.NewDBParameter("@p1", (filterID)), DB.NewDBParameter("@p2", num3) });
            DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()", new object[0]);
        }

        /// <summary>
        /// Sends a message with subject and body "test" to "testemail", using the SMTP settings
        /// stored for "servername". The reply row is "0" on success, or "1" plus a message when
        /// sending fails. A missing server row, an unparsable port or a NULL flag column throws
        /// into the outer catch instead.
        /// </summary>
        private static void Testsmtp()
        {
            DataTable table;
            string str2;
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                str2 = "";
                string cmdText = "SELECT Servername, SMTPserver, SMTPport, SMTPFROM, SMTPAuthenticate, SMTPUsername, SMTPPassword, SMTPUseSSL FROM tsysASServers WHERE Servername = @p1";
                table = DB.ExecuteDataset(cmdText, new object[] { DB.NewDBParameter("@p1", (current.Request["servername"])) });
                System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(table.Rows[0]["SMTPserver"].ToString(), int.Parse(table.Rows[0]["SMTPport"].ToString()));
                // The flag is cast straight to bool, so the column must hold a bit value; DBNull
                // fails the cast.
                if ((bool) table.Rows[0]["SMTPAuthenticate"])
                {
                    client.UseDefaultCredentials = false;
                    // The stored password is decrypted only when authentication is enabled, and
                    // the username is used as stored.
                    System.Net.NetworkCredential credentialsByHost = new System.Net.NetworkCredential(table.Rows[0]["SMTPUsername"].ToString(), Password.DecryptPassword(table.Rows[0]["SMTPPassword"].ToString()));
                    client.Credentials = credentialsByHost;
                }
                if ((bool) table.Rows[0]["SMTPUseSSL"])
                {
                    client.EnableSsl = true;
                }
                try
                {
                    client.Send(table.Rows[0]["SMTPFROM"].ToString(), current.Request["testemail"], "test", "test");
                }
                catch (System.Net.Mail.SmtpFailedRecipientException)
                {
                }
                catch (Exception exception)
                {
                    // The inner exception's message is preferred because it usually names the
                    // socket or authentication failure more precisely than the outer one.
                    str2 = string.Format("SMTP server connection test failed: {0}", ((exception.InnerException != null) ? exception.InnerException.Message : exception.Message));
                    // Appends a help link when the server is the named Gmail host and "Learn more
                    // at" lies within the last 14 characters. For example, a message ending
                    // exactly in "Learn more at" gives 13, which is below 15. If the phrase is
                    // absent, IndexOf is -1 and the test only passes for messages shorter than 14
                    // characters.
                    if ((table.Rows[0]["SMTPserver"].ToString() == "smtp.gmail.com") && ((str2.Length - str2.IndexOf("Learn more at")) < 15))
                    {
                        str2 = str2 + " <a href=\"https://support.google.com/mail/topic/3398031?hl=en&ref_topic=3394466\">https://support.google.com/mail/topic/3398031?hl=en&ref_topic=3394466</a>";
                    }
                }
                if (str2 == "")
                {
                    returnResult.AddedRows.Add(new string[] {"0"});
                }
                else
                {
                    returnResult.AddedRows.Add(new string[] {"1", str2});
                }
            }
            catch (Exception exception2)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception2.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Echoes the posted "testemail" back in Emsg with Error unset. Nothing is sent.
        /// </summary>
        private static void TestSmtpreturn()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                returnResult.Emsg = current.Request["testemail"];
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Sets Mailnow for one server and stamps AsServers instead of Mail, so whatever reads that
        /// column sees the server record as changed.
        /// </summary>
        private static void UpdateMailOptions()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string parms = current.Request["servername"];
            DB.ExecuteNonQuery("UPDATE tsysASServers SET Mailnow=1 WHERE Servername=@p1", new object[] { DB.NewDBParameter("@p1", parms) });
            // An UPDATE sent through ExecuteDataset; the returned table is not used.
            DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1", new object[0]);
        }

        /// <summary>
        /// Saves the value typed into a filter's inline editor as its Comparevalue, and echoes it
        /// back or returns the original value on failure.
        /// </summary>
        private static void Updatefilter()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                int filterID = int.Parse(current.Request["FilterID"]);
                string str = current.Request["value"];
                DB.ExecuteNonQuery("UPDATE tsysEventfilter SET Comparevalue=@p2 WHERE FilterID=@p1", new object[] { DB.NewDBParameter("@p1", (filterID)), DB.NewDBParameter("@p2", str) });
                DB.ExecuteNonQuery("UPDATE tsysupdate SET EventAlert = GETDATE()", new object[0]);
                returnResult.AddedRows.Add(new string[] { str });
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Renames a mail group or changes its members. Each request field falls back to the
        /// generic editor fields when "Mailgroup" or "Members" is absent. When "Mailgroup" is
        /// posted, the old and new names are the same, so only the members change.
        /// </summary>
        private static void Uptsysmilgroups()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                string name = current.Request["Mailgroup"] ?? current.Request["value"];
                string originalvalue = current.Request["Mailgroup"] ?? current.Request["originalvalue"];
                string parms = current.Request["Members"] ?? current.Request["value"];
                // The names are HTML-decoded because the client shows them encoded, as
                // Postaddgroup returns them. Without decoding, the WHERE clause would not match
                // the stored raw name.
                DB.ExecuteNonQuery("UPDATE tsysMailgroups SET Mailgroup=@p2,Members=@p3 WHERE Mailgroup=@p1", new object[] { DB.NewDBParameter("@p1", HttpUtility.HtmlDecode(originalvalue)), DB.NewDBParameter("@p2", HttpUtility.HtmlDecode(name)), DB.NewDBParameter("@p3", (parms)) });
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config=1", new object[0]);
                returnResult.AddedRows.Add(new string[] { current.Request["value"] });
            }
            catch (SqlException exception)
            {
                // On a name clash the original value is returned, so the editor can revert the
                // cell.
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
                returnResult.Error = true;
                // The same duplicate-key numbers as in Postaddgroup, here for renaming onto an
                // existing group name.
                if ((exception.Errors[0].Number == 2601) || (exception.Errors[0].Number == 2627))
                {
                    returnResult.Emsg = "This Mailgroup already exists! \n Please enter a unique Mailgroup.";
                }
                else
                {
                    returnResult.Emsg = string.Concat(new object[] { exception.ErrorCode, ": ", exception.Message });
                }
            }
            catch (SqlCeException exception2)
            {
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
                returnResult.Error = true;
                if (exception2.Errors[0].NativeError == 25016)
                {
                    returnResult.Emsg = "This Mailgroup already exists! \n Please enter a unique Mailgroup.";
                }
                else
                {
                    returnResult.Emsg = string.Concat(new object[] { exception2.ErrorCode, ": ", exception2.Message });
                }
            }
            catch (Exception exception3)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception3.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// Plain ordinal string equality: "1" and " 1" differ. The argument order does not matter.
        /// </summary>
        public static string CompareSelected(string s, string d)
        {
            return (s == d) ? "selected='selected'" : "";
        }

        /// <summary>
        /// Page event handler that flags several reports at once. "selected" must be a JSON array
        /// of query strings. A non-string element makes the foreach cast throw. A failure part-way
        /// leaves the earlier updates in place, and their rows are still returned with the error.
        /// </summary>
        public static void Addreport(object sender, EventArgs e)
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            JsReturnObject returnResult = new JsReturnObject();
            try
            {
                foreach (string parms in (Array) new JavaScriptSerializer().Deserialize(current.Request["selected"], typeof(object[])))
                {
                    DB.ExecuteNonQuery("UPDATE tsysreports SET Sendmail=1 WHERE Reportquery=@p1", new object[] { DB.NewDBParameter("@p1", parms) });
                    // Reads the title back for the reply. A query with no matching report makes
                    // Rows[0] throw.
                    string str = DB.ExecuteDataset("SELECT Reporttitle FROM tsysreports WHERE ReportQuery=@p1", new object[] { DB.NewDBParameter("@p1", parms) }).Rows[0]["Reporttitle"].ToString();
                    string[] row = new string[] { parms, str, "<select class='loademail' title='Mailgroup'></select>" };
                    returnResult.AddedRows.Add(row);
                }
            }
            catch (Exception exception)
            {
                returnResult.Error = true;
                returnResult.Emsg = exception.Message;
                returnResult.AddedRows.Add(new string[] { current.Request["originalvalue"] });
            }
            handler.Response.Write(returnResult.GetJson());
        }

        /// <summary>
        /// For type "3" (Eventtype in the compare options), it renders the event-type select with
        /// the stored value preselected. For example, value "2" marks "Warning". Any other type
        /// returns the value unchanged and unencoded.
        /// </summary>
        public static string Selectortext(string value, string type)
        {
            if (type != "3")
            {
                return value;
            }
            return ("<select name=\"filter\" class=\"filter\" title=\"filter\" style=\"width:135px;\"><option value=\"1\" " + CompareSelected("1", value) + ">Error</option><option value=\"2\" " + CompareSelected("2", value) + ">Warning</option><option value=\"3\" " + CompareSelected("3", value) + ">Information</option><option value=\"4\" " + CompareSelected("4", value) + ">Failure Audit</option><option value=\"5\" " + CompareSelected("5", value) + ">Success Audit</option></select>");
        }

        /// <summary>
        /// First requests either set the server's Mailnow flag (when mailnow=true) or fill the
        /// form. Postbacks save the form. Each path leads to a different private handler.
        /// </summary>
        public static void ServerMailOptionsLoad(object sender, EventArgs e)
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            if (!handler.IsPostBack)
            {
                if (current.Request["mailnow"] == "true")
                {
                    UpdateMailOptions();
                    return;
                }
                LoadMailOptions();
                return;
            }
            UpdateMailOptionsAction();
        }

        /// <summary>
        /// Saves the SMTP and schedule form, but only when "chksm" validates against "chkr".
        /// Otherwise nothing is written and no reply is sent. Checkboxes count as set only when
        /// their posted value is "on". An unparsable SMTPport throws before anything is saved.
        /// </summary>
        private static void UpdateMailOptionsAction()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            if (General.ValidChecksum(current.Request["chksm"], current.Request["chkr"]))
            {
                object[] parms;
                string query;
                string smtpPassword;
                string serverName = current.Request["servername"];
                string smtpFrom = current.Request["SMTPFROM"];
                string smtpFromDisplay = current.Request["SMTPFROMDISPLAY"];
                string smtpUsername = current.Request["SMTPUsername"] ?? "";
                string smtpServer = current.Request["SMTPserver"];
                int smtpPort = int.Parse(current.Request["SMTPport"]);
                smtpPassword = current.Request["SMTPPassword"] ?? "";
                // "*****" is the placeholder LoadMailOptions puts in the password box, so it and
                // an empty box both mean "keep the stored password". Any other text is encrypted.
                if ((smtpPassword != "*****") && !(smtpPassword == ""))
                {
                    smtpPassword = Password.Encrypt(current.Request["SMTPPassword"]);
                }
                // Unchecked HTML checkboxes are not posted at all, so a null value maps to 0 the
                // same as any value other than "on".
                int sendEventAlerts = (current.Request["SendEventalerts"] == "on") ? 1 : 0;
                int smtpAuthenticate = (current.Request["SMTPAuthenticate"] == "on") ? 1 : 0;
                int sendAlertReports = (current.Request["SendAlertreports"] == "on") ? 1 : 0;
                int smtpUseSsl = (current.Request["SMTPUseSSL"] == "on") ? 1 : 0;
                int friday = (current.Request["chFri"] == "on") ? 1 : 0;
                int monday = (current.Request["chMon"] == "on") ? 1 : 0;
                int saturday = (current.Request["chSat"] == "on") ? 1 : 0;
                int sunday = (current.Request["chSun"] == "on") ? 1 : 0;
                int thursday = (current.Request["chThu"] == "on") ? 1 : 0;
                int tuesday = (current.Request["chTue"] == "on") ? 1 : 0;
                int wednesday = (current.Request["chWed"] == "on") ? 1 : 0;
                string fridayTime = current.Request["txtFri"];
                string mondayTime = current.Request["txtMon"];
                string saturdayTime = current.Request["txtSat"];
                string sundayTime = current.Request["txtSun"];
                string thursdayTime = current.Request["txtThu"];
                string tuesdayTime = current.Request["txtTue"];
                string wednesdayTime = current.Request["txtWed"];
                // The column names Day1 to Day7 follow @p9 to @p15 and @p16 to @p22. By the
                // parameter list below these are Monday to Sunday, matching the controls
                // LoadMailOptions fills.
                query = "UPDATE tsysASServers SET SMTPUseSSL=@p25,SMTPFROM=@p2,SMTPFROMDISPLAY=@p3,SMTPserver=@p5,SMTPport=@p6,SendEventalerts=@p7,SMTPAuthenticate=@p8 ";
                query = query + ",Day1rep=@p9,Day2rep=@p10,Day3rep=@p11,Day4rep=@p12,Day5rep=@p13,Day6rep=@p14,Day7rep=@p15 ";
                query = query + ",Day1timerep=@p16,Day2timerep=@p17,Day3timerep=@p18,Day4timerep=@p19,Day5timerep=@p20,Day6timerep=@p21,Day7timerep=@p22,SendAlertreports=@p24 ";
                // smtpPassword now holds the encrypted text when a new password was typed. The
                // same test then decides whether SMTPPassword is part of the update, so leaving
                // the placeholder keeps the old value.
                if ((smtpPassword != "") && (smtpPassword != "*****"))
                {
                    query = query + ",SMTPPassword=@p23 ";
                }
                // An empty username leaves the stored one untouched, so this form cannot clear it.
                if (smtpUsername != "")
                {
                    query = query + ",SMTPUsername=@p4 ";
                }
                // Parameters are matched by name, not by position, so their order in the array
                // need not follow the placeholder numbers. @p23 and @p4 are always supplied even
                // when the query does not use them.
                parms = new object[] { DB.NewDBParameter("@p1", serverName), DB.NewDBParameter("@p2", smtpFrom), DB.NewDBParameter("@p3", smtpFromDisplay), DB.NewDBParameter("@p4", smtpUsername), DB.NewDBParameter("@p5", smtpServer), DB.NewDBParameter("@p6", smtpPort), DB.NewDBParameter("@p7", sendEventAlerts), DB.NewDBParameter("@p8", smtpAuthenticate), DB.NewDBParameter("@p9", monday), DB.NewDBParameter("@p10", tuesday), DB.NewDBParameter("@p11", wednesday), DB.NewDBParameter("@p12", thursday), DB.NewDBParameter("@p13", friday), DB.NewDBParameter("@p14", saturday), DB.NewDBParameter("@p15", sunday), DB.NewDBParameter("@p16", mondayTime), DB.NewDBParameter("@p17", tuesdayTime), DB.NewDBParameter("@p18", wednesdayTime), DB.NewDBParameter("@p19", thursdayTime), DB.NewDBParameter("@p20", fridayTime), DB.NewDBParameter("@p21", saturdayTime), DB.NewDBParameter("@p22", sundayTime), DB.NewDBParameter("@p24", sendAlertReports), DB.NewDBParameter("@p25", smtpUseSsl), DB.NewDBParameter("@p23", smtpPassword) };
                // Every fragment ends with a space, so adding the WHERE clause last still gives
                // valid SQL.
                DB.ExecuteNonQuery(query + "WHERE Servername=@p1", parms);
                DB.ExecuteNonQuery("UPDATE tsysupdate SET Mail=getdate() WHERE Config='1'", new object[0]);
                DB.ExecuteDataset("UPDATE tsysupdate SET AsServers=getdate() WHERE Config=1", new object[0]);
            }
        }

        /// <summary>
        /// Fills the options form from the server row. Each day gets an hour drop-down and an
        /// enabled checkbox. The list holds 24 entries, "00:00" to "23:00", so a stored time's Hour
        /// is also its index. For example, 14:30 selects "14:00"; the minutes are dropped.
        /// </summary>
        private static void LoadMailOptions()
        {
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            List<string> list = new List<string> { "00:00", "01:00", "02:00", "03:00", "04:00", "05:00", "06:00", "07:00", "08:00", "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "15:00", "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00" };
            // No server row makes the first Rows[0] below throw. The DateTime casts also fail on
            // NULL times, because only the later flag reads are guarded.
            DataTable table = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE Servername=@p1", new object[] { DB.NewDBParameter("@p1", current.Request["servername"]) });
            List<string> dataSource = list;
            // Day1 is shown as Monday, matching the @p9/@p16 mapping in UpdateMailOptionsAction.
            DropDownList list2 = (DropDownList) handler.FindControl("txtMon");
            list2.DataSource = dataSource;
            list2.SelectedIndex = ((DateTime) table.Rows[0]["Day1timerep"]).Hour;
            list2.DataBind();
            ((CheckBox) handler.FindControl("chMon")).Checked = bool.Parse(table.Rows[0]["Day1rep"].ToString());
            DropDownList list3 = (DropDownList) handler.FindControl("txtTue");
            list3.DataSource = dataSource;
            list3.SelectedIndex = ((DateTime) table.Rows[0]["Day2timerep"]).Hour;
            list3.DataBind();
            ((CheckBox) handler.FindControl("chTue")).Checked = bool.Parse(table.Rows[0]["Day2rep"].ToString());
            DropDownList list4 = (DropDownList) handler.FindControl("txtWed");
            list4.DataSource = dataSource;
            list4.SelectedIndex = ((DateTime) table.Rows[0]["Day3timerep"]).Hour;
            list4.DataBind();
            ((CheckBox) handler.FindControl("chWed")).Checked = bool.Parse(table.Rows[0]["Day3rep"].ToString());
            DropDownList list5 = (DropDownList) handler.FindControl("txtThu");
            list5.DataSource = dataSource;
            list5.SelectedIndex = ((DateTime) table.Rows[0]["Day4timerep"]).Hour;
            list5.DataBind();
            ((CheckBox) handler.FindControl("chThu")).Checked = bool.Parse(table.Rows[0]["Day4rep"].ToString());
            DropDownList list6 = (DropDownList) handler.FindControl("txtFri");
            list6.DataSource = dataSource;
            list6.SelectedIndex = ((DateTime) table.Rows[0]["Day5timerep"]).Hour;
            list6.DataBind();
            ((CheckBox) handler.FindControl("chFri")).Checked = bool.Parse(table.Rows[0]["Day5rep"].ToString());
            DropDownList list7 = (DropDownList) handler.FindControl("txtSat");
            list7.DataSource = dataSource;
            list7.SelectedIndex = ((DateTime) table.Rows[0]["Day6timerep"]).Hour;
            list7.DataBind();
            ((CheckBox) handler.FindControl("chSat")).Checked = bool.Parse(table.Rows[0]["Day6rep"].ToString());
            DropDownList list8 = (DropDownList) handler.FindControl("txtSun");
            list8.DataSource = dataSource;
            list8.SelectedIndex = ((DateTime) table.Rows[0]["Day7timerep"]).Hour;
            list8.DataBind();
            ((CheckBox) handler.FindControl("chSun")).Checked = bool.Parse(table.Rows[0]["Day7rep"].ToString());
            ((TextBox) handler.FindControl("SMTPserver")).Text = table.Rows[0]["SMTPserver"].ToString();
            ((TextBox) handler.FindControl("SMTPport")).Text = table.Rows[0]["SMTPport"].ToString();
            ((TextBox) handler.FindControl("SMTPFROM")).Text = table.Rows[0]["SMTPFROM"].ToString();
            ((TextBox) handler.FindControl("SMTPFROMDISPLAY")).Text = table.Rows[0]["SMTPFROMDISPLAY"].ToString();
            ((TextBox) handler.FindControl("SMTPUsername")).Text = table.Rows[0]["SMTPUsername"].ToString();
            ((TextBox) handler.FindControl("SMTPPassword")).Attributes.Add("value", "*****");
            // A NULL flag column becomes an empty string, and bool.Parse throws on it. Each
            // optional flag is read in its own try so such a value shows as unchecked instead of
            // failing the page.
            try
            {
                ((CheckBox) handler.FindControl("SendAlertreports")).Checked = bool.Parse(table.Rows[0]["SendAlertreports"].ToString());
            }
            catch
            {
                ((CheckBox) handler.FindControl("SendAlertreports")).Checked = false;
            }
            try
            {
                ((CheckBox) handler.FindControl("SendEventalerts")).Checked = bool.Parse(table.Rows[0]["SendEventalerts"].ToString());
            }
            catch
            {
                ((CheckBox) handler.FindControl("SendEventalerts")).Checked = false;
            }
            try
            {
                ((CheckBox) handler.FindControl("SMTPAuthenticate")).Checked = bool.Parse(table.Rows[0]["SMTPAuthenticate"].ToString());
                // With authentication off, the username and password boxes are disabled. The catch
                // below also disables them, so they stay locked whenever the flag cannot be read.
                if (!((CheckBox) handler.FindControl("SMTPAuthenticate")).Checked)
                {
                    ((TextBox) handler.FindControl("SMTPUsername")).Enabled = false;
                    ((TextBox) handler.FindControl("SMTPPassword")).Enabled = false;
                }
            }
            catch
            {
                ((CheckBox) handler.FindControl("SMTPAuthenticate")).Checked = false;
                ((TextBox) handler.FindControl("SMTPUsername")).Enabled = false;
                ((TextBox) handler.FindControl("SMTPPassword")).Enabled = false;
            }
            // SSL falls back to unchecked the same way when its column cannot be parsed.
            try
            {
                ((CheckBox) handler.FindControl("SMTPUseSSL")).Checked = bool.Parse(table.Rows[0]["SMTPUseSSL"].ToString());
            }
            catch
            {
                ((CheckBox) handler.FindControl("SMTPUseSSL")).Checked = false;
            }
        }
    }
}
