/*
 * Handles the requests of a credential management screen, reading parameters from the current
 * HttpContext and answering with JSON built in a JsReturnObject or by filling page controls. Load
 * dispatches on the "action" parameter. Postbacks add, edit or change global credentials in
 * tsysCredentials. Other requests delete rows, rename domain or IP keys, reorder priorities or
 * prepare the global-credential form. SelectLoad lists unassigned non-global credentials on a
 * first request; on postback it links the selected credentials to a domain, IP address, IP range
 * or Windows computer, or creates and links a new one through AddCustomCredential. Passwords pass
 * through Password.Encrypt before storage, and the marker "*****" means the stored password is
 * kept. Most writes end by stamping tsysupdate.Credentials.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GARTATRO.WS.Exclude;
using System.Web.Script.Serialization;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;


namespace GARTATRO.CF
{
    /// <summary>
    /// This class contains all actions while managing credentials.
    /// </summary>
    public static class Credentialsactions
    {
        /// <summary>
        /// This is the main method that contains a switch with all credentials actions
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            // The current handler is cast to Page, so Load has to run inside a page request; for
            // any other handler type the cast throws before any action runs.
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // One reply object is shared with the postback actions by ref. They add rows or set
            // Error and Emsg, and Load serialises it once at the end or in a catch block.
            JsReturnObject ret = new JsReturnObject();
            // Postbacks carry the form data of add and edit dialogs and get a single JSON reply
            // from Load. First requests run actions that mostly write their own reply, or none at
            // all.
            if (p.IsPostBack)
            {
                try { //try cacth sql errors
                    // A missing action becomes the empty string and reaches the default branch.
                    // Its exception is caught below and returned to the client as a JSON error
                    // message.
                    switch (context.Request.QueryString["action"] ?? "")
                    {
                        case ("editglobal"):
                            EditGlobalCreds(ref ret);
                            break;
                        case ("editcred"):
                            EditCredentials(ref ret);
                            break;
                        case ("addcred"):
                            AddCredential(ref ret);
                            break;
                        default:
                            throw new Exception("Action not found");

                    }
                    if (context.Request.QueryString["action"] != "confirmation")
                    {
                        // The reply is written here only when the action returned without
                        // throwing; otherwise one of the catch blocks below writes it instead.
                        p.Response.Write(ret.GetJson());
                    }

                    //Update the GlobalAssetUpdated so the Administration page knows there is an update in credentials.
                    DB.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");

                }
                catch (SqlException sqlex)
                {
                    // A single-space placeholder row is added before the error is reported, so
                    // AddedRows still holds one row in the error reply.
                    ret.AddedRows.Add(new string[] { " " });
                    ret.Error = true;
                    // The duplicate-name message is chosen only for this exact ErrorCode. Any
                    // other SQL Server error is reported as its code followed by its message.
                    if (sqlex.ErrorCode == -2146232060)
                        ret.Emsg = "This credential name already exists! \n Please enter a unique credential name.";
                    else
                        ret.Emsg = sqlex.ErrorCode + ": " + sqlex.Message;
                    p.Response.Write(ret.GetJson());
                }
                catch (SqlCeException e4)
                {
                    ret.AddedRows.Add(new string[] { " " });
                    ret.Error = true;
                    // The SQL Server Compact provider gets the same handling, matched by its own
                    // ErrorCode value.
                    if (e4.ErrorCode == -2147467259)
                        ret.Emsg = "This credential name already exists! \n Please enter a unique credential name.";
                    else
                        ret.Emsg = e4.ErrorCode + ": " + e4.Message;
                    p.Response.Write(ret.GetJson());
                }
                catch (Exception ex)
                {
                    // Any other failure, including an unknown action, sets Error and passes the
                    // exception text to the client, without a placeholder row.
                    ret.Error = true;
                    ret.Emsg = ex.Message;
                    p.Response.Write(ret.GetJson());
                }
            }
            else
            {
                // First requests read "action" through the Request indexer. That indexer also
                // searches form fields, cookies and server variables, not only the query string.
                switch (context.Request["action"])
                {
                    case "editglobal":
                        LoadGlobalCreds();
                        break;
                    case "delcred":
                        DeleteCredentials();
                        break;
                    case "domaincredentials":
                        // SetUpDomainCredentials writes its own JSON reply through ret, so Load
                        // writes nothing more for this branch.
                        SetUpDomainCredentials(ref ret);
                        break;
                    case "delDomain":
                        DeleteDomainCreds();
                        break;
                    case "CredDomainPrior":
                        SetDomainCredPriorities();
                        break;
                    case "DeleteAssignedCred":
                        DeleteCredential();
                        break;
                    case "uniqueiptable":
                        // EditIPaddress writes its reply itself; the shared ret object only
                        // carries the new value into it.
                        EditIPaddress(ref ret);
                        break;
                    case "delIP":
                        DeleteUnique();
                        break;
                    case "deluniwindowscred":
                        DeleteuniqueWindowsCrenentials();
                        break;
                    case "clearsshcred":
                        ClearSSHCredential();
                        break;
                    case "clearvmwarecred":
                        ClearVMwareCredential();
                        break;
                    case "delMapping":
                        DeleteMapping();
                        break;
                    // Editing and adding have nothing to do on a first load because their work
                    // happens in the postback branch. These two cases only fall through to the
                    // update stamp below.
                    case "editcred":
                        break;
                    case "addcred":
                        break;
                    default:
                        // Unlike in the postback branch, nothing here catches this exception, so
                        // an unknown action on a first request propagates out of Load.
                        throw new Exception("Action not found");
                }

                //Update the GlobalAssetUpdated so the Administration page knows there is an update in credentials.
                DB.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");

            }
        }

        /// <summary>
        /// This method clears any used VMware credentials
        /// </summary>
        private static void ClearVMwareCredential()
        {
            // Blanks the username and password of the global VMware row (CredType 4, GlobalKey 1)
            // instead of deleting it, so EditGlobalCreds can still update that row later.
            DB.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 4 and GlobalKey = 1");
        }

        /// <summary>
        /// This method clears any SSH credentials
        /// </summary>
        private static void ClearSSHCredential()
        {
            // Same as the VMware case, for the global SSH row with CredType 3.
            DB.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 3 and GlobalKey = 1");
        }

        /// <summary>
        /// This method loads a credential's details based on it's id.
        /// </summary>
        /// <param name="id">Credential id</param>
        public static DataTable Loadcreddetails(int id)
        {
            int credInt = id;

            // Selects only the columns the edit form needs. The Password column is not among them.
            string datasetQuery = "SELECT CredID,Credname,Username,Credtype,Blank,flags FROM tsysCredentials WHERE CredID=@id";
            DataTable ds = DB.ExecuteDataset(datasetQuery, DB.NewDBParameter("@id", credInt));

            return ds;
        }

        /// <summary>
        /// This method deletes a unique windows credential from database.
        /// </summary>
        private static void DeleteuniqueWindowsCrenentials()
        {
            HttpContext context = HttpContext.Current;
            // Int32.Parse throws when CredID is missing or not numeric. Nothing here catches that
            // exception, so it leaves Load.
            int id = Int32.Parse(context.Request["CredID"]);
            string AssetUnique = context.Request["AssetUnique"];

            // Both the asset key and the credential id must match. Only that one pairing is
            // removed; other credentials of the same computer stay.
            string strDelete = "DELETE FROM tsysUniqueWindowsCredentials WHERE  AssetUnique=@asun AND CredID=@cid";

            DB.ExecuteNonQuery(strDelete, DB.NewDBParameter("@asun", AssetUnique), DB.NewDBParameter("@cid", id));

        }

        /// <summary>
        /// This method deletes an IP address(from dropdown list when saving priorities)
        /// </summary>
        private static void DeleteUnique()
        {
            HttpContext context = HttpContext.Current;
            string id = context.Request["DomainName"]; // just using DomainName since id can't be passed via DAL

            // Only IPAddress is matched, so every credential assigned to that address is removed,
            // not a single pairing.
            string strDelete = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@id";

            DB.ExecuteNonQuery(strDelete, DB.NewDBParameter("@id", id));

        }

        /// <summary>
        /// This method returns a json object that is later read in cred managemnt js. ({"Error":false,"Emsg":"","AddedRows":[["Ip Address"]]})
        /// </summary>
        private static void EditIPaddress(ref JsReturnObject res)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // The two values come from an inline edit. The old key locates the rows and the new
            // one replaces it.
            string original = context.Request["originalvalue"];
            string neu = context.Request["value"];

            // Renames the IP key on all of its assignment rows in one statement; CredID and
            // Priority are not part of the SET.
            string editQuery = "UPDATE tsysUniqueIPCredentials SET IPAddress=@newid WHERE IPAddress=@id";

            DB.ExecuteNonQuery(editQuery, DB.NewDBParameter("@id", original), DB.NewDBParameter("@newid", neu));
            // The new value is echoed back as the only added row, in the shape shown in the
            // summary, so the client can redraw the edited cell.
            res.AddedRows.Add(new string[] { neu });
            p.Response.Write(res.GetJson());
        }

        /// <summary>
        /// This method deletes a credential from credentials assigned to iprange,domain,ipaddress, and workstation
        /// </summary>
        private static void DeleteCredential()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // CredID, id and type are read only from the query string here. Most other actions use
            // the Request indexer and so also accept form fields.
            int id = Int32.Parse(context.Request.QueryString["CredID"]);
            string assigned_id = context.Request.QueryString["id"];
            // Spaces are stripped from type first, so "ip r" selects the same branch as "ipr". A
            // missing type parameter makes Replace throw before the try.
            string type = (context.Request.QueryString["type"]).Replace(" ", "");
            try
            {
                // A type other than "dom", "ip", "ipr" or "iprange" matches no branch and deletes
                // nothing, without raising an error.
                if (type == "dom")
                {
                    string q1 = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1 AND CredID=@p2";
                    DB.ExecuteDataset(q1, DB.NewDBParameter("@p1", assigned_id), DB.NewDBParameter("@p2", id));
                }
                else if (type == "ip")
                {
                    string q5 = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@p1 AND CredID=@p2";
                    DB.ExecuteDataset(q5, DB.NewDBParameter("@p1", assigned_id), DB.NewDBParameter("@p2", id));
                }
                else if (type == "ipr" || type == "iprange")
                {
                    string q = "DELETE FROM tsysIPRangeCredentials WHERE CredID=@p2 AND IPrangeID=@p1";
                    DB.ExecuteNonQuery(q, DB.NewDBParameter("@p2", id), DB.NewDBParameter("@p1", assigned_id));
                }
            }
            catch (Exception)
            {
                // Any database failure is rethrown with this generic message. The original
                // exception is not attached as its inner exception.
                throw new Exception("Error while deleting Credential from database");
            }
        }

        /// <summary>
        /// This method updates a priority of a credential from credlist in cred management
        /// </summary>
        private static void SetDomainCredPriorities()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // type selects the table. In every branch the key (domain name, IP address or range
            // id) comes from the "domain" query parameter.
            string type = context.Request.QueryString["type"];

            // Priorities start at 1 and follow the order of the posted form keys. For example,
            // fields a=12 and b=7 give CredID 12 priority 1 and CredID 7 priority 2.
            int i = 1;
            foreach (string key in context.Request.Form)
            {
                // The counter is written to the response before each update, so two posted fields
                // with a known type produce the text "12" rather than JSON.
                p.Response.Write(i);
                // Only the first value of each form key is used. It must parse as an integer;
                // otherwise Int32.Parse throws, and this happens outside the try.
                int id = Int32.Parse(context.Request.Form.GetValues(key)[0]);
                try
                {
                    // "All" updates the unique IP table. An unrecognised type updates nothing and
                    // leaves the counter unchanged, since i is only incremented inside a matching
                    // branch.
                    if (type == "domain")
                    {
                        string q1 = "UPDATE tsysDomainCredentials SET Priority=@p1 WHERE DomainName=@p2 AND CredID=@p3";
                        DB.ExecuteDataset(q1, DB.NewDBParameter("@p1", i++), DB.NewDBParameter("@p2", context.Request.QueryString["domain"]), DB.NewDBParameter("@p3", id));
                    }
                    else if (type == "All")
                    {
                        string q5 = "UPDATE tsysUniqueIPCredentials SET Priority=@p1 WHERE IpAddress=@p2 AND CredID=@p3";
                        DB.ExecuteDataset(q5, DB.NewDBParameter("@p1", i++), DB.NewDBParameter("@p2", context.Request.QueryString["domain"]), DB.NewDBParameter("@p3", id));
                    }
                    else if (type == "iprange")
                    {
                        string q = "UPDATE tsysIPRangeCredentials SET Priority=@p1 WHERE IPrangeID=@p2 AND CredID=@p3";
                        DB.ExecuteDataset(q, DB.NewDBParameter("@p1", i++), DB.NewDBParameter("@p2", context.Request.QueryString["domain"]), DB.NewDBParameter("@p3", id));
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Error while saving priority to database");
                }
            }
            //Update the GlobalAssetUpdated so the Administration page knows there is an update in credentials.
            DB.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
        }

        /// <summary>
        /// This method deletes a domain from dropdown list when saving credential list (cfrc)
        /// </summary>
        private static void DeleteDomainCreds()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string id = context.Request["DomainName"]; // just using DomainName since id can't be passed via DAL

            // Deletes every credential row of the domain, so the domain drops out of the domain
            // list entirely.
            string strDelete = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1";

            DB.ExecuteNonQuery(strDelete, DB.NewDBParameter("@p1", id));
        }

        /// <summary>
        /// This method sets up a domain edit and returns a json object that is read and deciphered in cred mangt js (ajax([["Domain","ADMIN"]]})
        /// </summary>
        /// <param name="res">Json object returned</param>
        private static void SetUpDomainCredentials(ref JsReturnObject res)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                // value is the new domain name and originalvalue the current one. All rows with
                // the old name are renamed together, keeping their CredID and Priority.
                string dom = context.Request["value"];
                string original = context.Request["originalvalue"];
                string q1 = "UPDATE tsysDomainCredentials SET DomainName=@p2 WHERE DomainName=@p1";
                DB.ExecuteNonQuery(q1, DB.NewDBParameter("@p1", original), DB.NewDBParameter("@p2", dom));
                res.AddedRows.Add(new string[] { dom });
                // On success the new name is returned as the only row. On failure the catch sends
                // Error and the message instead. In both cases this method writes the reply
                // itself.
                p.Response.Write(res.GetJson());
            }
            catch (Exception e1)
            {
                res.Error = true;
                res.Emsg = e1.Message;
                p.Response.Write(res.GetJson());
            }
        }

        /// <summary>
        /// This method is adding a new unique credential for a unique assetUnique(NetBios)
        /// </summary>
        /// <param name="res">json object returned</param>
        private static void AddCredential(ref JsReturnObject res)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                //Send in the username, password and blank username into the db
                string login = context.Request["login"] ?? "SNMP Community String";
                // name is stored as Credname. If the insert fails with a duplicate-key error, the
                // catch blocks below report it as a repeated credential name.
                string name = context.Request["name"];
                string password = context.Request["password"];
                // Password2 defaults to DBNull, so every type except SNMP v3 stores NULL in that
                // column.
                object auth_2 = DBNull.Value;
                // CredType is numeric: 1 Windows, 2 SNMP v1/v2, 3 SSH, 4 VMware, 5 SNMP v3, the
                // same mapping GetType uses. A non-numeric value throws and is caught as a general
                // error.
                int type = int.Parse(context.Request["type"]);
                int blank = 0;
                // Blank records that an empty password was submitted. The "*****" marker counts as
                // non-blank.
                if (password == "") blank = 1;
                //do the flags

                int flags = 0;
                #region flags
                // Flags packs SNMP options. For v3, authtype adds 1 or 2 in the low bits and
                // privacytype adds a multiple of 16 above them. For example, authtype "2" with
                // privacytype "3" gives 2 + 48 = 50. Missing or unknown values add nothing.
                switch (type)
                {
                    case 5:
                        //auth
                        switch (context.Request["authtype"])
                        {
                            case "1":
                                flags += 1;
                                break;
                            case "2":
                                flags += 2;
                                break;
                        }
                        switch (context.Request["privacytype"])
                        {
                            case "1":
                                flags += 16;
                                break;
                            case "2":
                                flags += 32;
                                break;
                            case "3":
                                flags += 48; //32 + 16
                                break;
                            case "4":
                                flags += 64;
                                break;
                            case "5":
                                flags += 80; //64 + 16
                                break;
                        }

                        break;
                    // For SNMP v1/v2 the two checkboxes give 1 for v1 only, 2 for v2 only, and 0
                    // when both or neither are ticked. A checkbox counts only when its value is
                    // exactly "on".
                    case 2:
                        {
                            int som1 = context.Request["usesnmp1"] == null ? 0 : (context.Request["usesnmp1"] == "on" ? 1 : 0);
                            int som2 = context.Request["usesnmp2"] == null ? 0 : (context.Request["usesnmp2"] == "on" ? 1 : 0);
                            if (som1 == 1 && som2 == 0)
                                flags = 1;
                            else if (som1 == 0 && som2 == 1) flags = 2;
                            break;
                        }
                }
                #endregion

                // A Windows credential with a typed password is validated before saving. A failed
                // validation throws, so nothing is inserted.
                if (type == 1 && password != "*****") //make sure it's windows cred
                {

                    string rLogin = "";

                    UserValidator.CredentialStatus st = UserValidator.CredentialStatus.LoginFailure;

                    if (password != "*****")
                    {
                        st = UserValidator.ValidateCredentials(login, password, ref rLogin);

                    }

                    // The stored username is the one returned through rLogin, which may differ
                    // from the login that was typed.
                    login = rLogin;
                    if (st == UserValidator.CredentialStatus.LoginFailure)
                    {
                        throw new Exception("Password or username are incorrect...");
                    }
                }

                // For SNMP v3 the second secret is encrypted when it is non-empty. An empty value
                // is stored as an empty string rather than NULL.
                if (type == 5)
                {
                    auth_2 = context.Request["password2"];
                    if (auth_2.ToString() != "")
                    {
                        auth_2 = Password.Encrypt(auth_2.ToString());
                    }

                }

                // This shorter insert omits the Password column. It stays in use only when the
                // client sends the "*****" marker.
                string query = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType,Flags,Password2) VALUES(@login,@name,@blank,@type,@flags,@pw2) ";
                if (password != "*****") //if we are not using stored password
                {
                    query = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType,Flags,Password2) VALUES(@login,@name,@blank, @password,@type,@flags,@pw2) ";
                }

                // Encryption runs after the query is chosen, because that choice compares the
                // plain marker text. The marker itself is encrypted too, but the short query never
                // references @password.
                if (password != "") //it should always be encrypted
                {
                    password = Password.Encrypt(password);
                }

                string q = query;

                //save the value for future query in add custom credential
                int newid;

                // ExecuteInsert returns the new CredID through newid. @password is bound even when
                // the chosen query does not use it.
                DB.ExecuteInsert(q, out newid, DB.NewDBParameter("@login", login), DB.NewDBParameter("@name", name),
                    DB.NewDBParameter("@password", password), DB.NewDBParameter("@blank", blank), DB.NewDBParameter("@type", type), DB.NewDBParameter("@flags", flags), DB.NewDBParameter("@pw2", auth_2));


                // The reply row holds the id, the type name, the credential name and the stored
                // login, in that order, so the client can append a table row.
                res.AddedRows.Add(new string[] { newid.ToString(), GetType(type), name, login });
            }
            catch (SqlException sqlEx)
            {
                res.Error = true;
                // SQL Server error numbers 2601 and 2627 report a unique index or unique
                // constraint violation, so either one is shown as a repeated credential name. Only
                // the first error in the collection is checked.
                if (sqlEx.Errors[0].Number == 2601 || sqlEx.Errors[0].Number == 2627)
                    res.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                else
                    res.Emsg = sqlEx.ErrorCode + ": " + sqlEx.Message;
            }
            catch (SqlCeException sqlEx)
            {
                res.Error = true;
                // For SQL Server Compact, only the native error number of the first error is
                // compared to pick the same message.
                if (sqlEx.Errors[0].NativeError == 25016)
                    res.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                else
                    res.Emsg = sqlEx.ErrorCode + ": " + sqlEx.Message;
            }
            catch (Exception ex)
            {
                // Validation, parse and database failures all end in these catch blocks. Load
                // therefore never sees them: it writes the reply and stamps tsysupdate just as it
                // does on success.
                res.Error = true;
                res.Emsg = ex.Message;
            }
        }

        /// <summary>
        /// This method deletes current credential being edited
        /// </summary>
        private static void DeleteCredentials()
        {
            // Builds its own reply object instead of using Load's. It always writes that reply,
            // with Error set when parsing the id or the delete fails.
            JsReturnObject res = new JsReturnObject();
            try
            {
                int id = int.Parse(HttpContext.Current.Request["id"]);

                string query = "DELETE FROM tsyscredentials WHERE CredID=@id";
                DB.ExecuteNonQuery(query, DB.NewDBParameter("@id", id));
            }
            catch (Exception eee)
            {
                res.Error = true;
                res.Emsg = eee.Message;
            }
            Page p = (Page)HttpContext.Current.Handler;
            p.Response.Write(res.GetJson());
        }

        /// <summary>
        /// This method edits a credential depending on the credential type by updating details.
        /// </summary>
        /// <param name="res">Json object returned</param>
        private static void EditCredentials(ref JsReturnObject res)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // The id must come from the query string and parse as an integer. If it does not, the
            // exception reaches Load's catch and is reported as a general error.
            int id = int.Parse(context.Request.QueryString["id"]);
            //Send in the username, password and blank username into the db
            string login = context.Request["login"] ?? "SNMP Community String";
            string name = context.Request["name"];
            string password = context.Request["password"];
            // auth_2 starts empty, so non-v3 types bind an empty string for @pw2, which their
            // queries do not reference.
            string auth_2 = "";
            string type = context.Request["credtype"];
            //do the flags
            int flags = 0;
            #region flags
            // The UPDATE is assembled piece by piece. Username and Credname are always set; the
            // other columns depend on the password and the type. SSH and VMware add no
            // type-specific part.
            string query = "UPDATE tsyscredentials SET Username=@login, Credname=@name ";
            // The marker "*****" keeps the stored password. Any other value, including an empty
            // one, replaces it.
            if (password != "*****")
                query += ", Password=@password ";

            // Blank follows the same rule: an empty password sets 1, a real password sets 0, and
            // the marker leaves Blank as it was.
            if (password == "") query += ", Blank=1 ";
            else if (password != "*****") query += ", Blank=0 ";

            #region adding special check for type

            // For SNMP v3, Flags is always rewritten. Password2 is rewritten only when its own
            // field is not the marker.
            if (type == "5")//snmp v3
            {
                #region SNMPV3 v3
                query += ", Flags=@flags ";
                auth_2 = context.Request["password2"];
                if (auth_2 != "*****")
                {
                    query += ", Password2=@pw2 ";
                }

                if (auth_2 != "") //it should always be encrypted
                {
                    auth_2 = Password.Encrypt(auth_2);
                }

                // Here the flags are the plain sum of the two posted numbers; for example,
                // authtype "1" and privacytype "16" give 17. Both fields must be present and
                // numeric, or int.Parse throws.
                flags += int.Parse(context.Request["authtype"]) + int.Parse(context.Request["privacytype"]);

                #endregion SNMPV3 v3

            }
            else if (type == "2")
            {
                // SNMP v1/v2 uses the same checkbox rule as AddCredential, setting Flags to 1, 2
                // or 0.
                query += ", Flags=@flags ";
                int snmp1 = context.Request["usesnmp1"] == null ? 0 : (context.Request["usesnmp1"] == "on" ? 1 : 0);
                int snmp2 = context.Request["usesnmp2"] == null ? 0 : (context.Request["usesnmp2"] == "on" ? 1 : 0);
                if (snmp1 == 1 && snmp2 == 0)
                    flags = 1;
                else if (snmp1 == 0 && snmp2 == 1) flags = 2;
            }
            else if (type == "1") //make sure it's windows cred
            {
                //try validation - if fails throw exception from this method and thus do not save into databse
                if (password != "*****")
                {
                    string rLogin = "";
                    // As in AddCredential, a typed Windows password must validate, and the stored
                    // username becomes the rLogin value.
                    UserValidator.CredentialStatus st = UserValidator.ValidateCredentials(login, password, ref rLogin);

                    login = rLogin;
                    if (st == UserValidator.CredentialStatus.LoginFailure)
                    {
                        throw new Exception("Password is not correct for this username.");
                    }
                }
                else
                {
                    // When the marker is sent, a login with neither "@" nor "\" is treated as a
                    // local account and prefixed. So "admin" becomes ".\admin", while "dom\admin"
                    // or "admin@dom" stay as typed. Split yields two or more parts only when the
                    // separator occurs.
                    string[] parts = login.Split(('@').ToString().ToCharArray());
                    string[] partsx = login.Split(('\\').ToString().ToCharArray());
                    if (partsx.Length < 2 && parts.Length < 2)
                        login = ".\\" + login;
                }
            }


            #endregion adding special check for type

            // The WHERE clause is appended last, after every optional SET part.
            query += " WHERE CredID=@id";
            // Encryption runs after the query is built, so the marker tests above compare plain
            // text.
            if (password != "")
                password = Password.Encrypt(password);

            string q = query;
            // All six parameters are bound every time. Any that the assembled text does not
            // mention go unused.
            DB.ExecuteNonQuery(q, DB.NewDBParameter("@id", id), DB.NewDBParameter("@login", login),
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@password", password), DB.NewDBParameter("@flags", flags), DB.NewDBParameter("@pw2", auth_2));
            #endregion flags

            // The reply row holds the name and the username actually stored, which may differ from
            // the typed login after validation or prefixing.
            res.AddedRows.Add(new string[] { name, login });
        }

        /// <summary>
        /// This method edits Global Credentials of Windows, SNMP, SSH, VMware by updating target credential type with new username and password
        /// </summary>
        /// <param name="res">json object returned</param>
        private static void EditGlobalCreds(ref JsReturnObject res)
        {
            Page p = (Page)HttpContext.Current.Handler;
            string error = "", login, windows;
            HttpContext context = HttpContext.Current;

            // login and password1 come from the posted form. For every credential kind, password1
            // is held in the variable named windows.
            login = context.Request.Form["login"];


            string query, type;
            string rLogin = login;
            windows = context.Request.Form["password1"];
            error = "";
            query = "";

            type = "";
            // The query-string id names the global credential kind and is compared in lower case.
            // The variable error only holds that lower-cased name.
            switch ((error = context.Request.QueryString["id"].ToLower() ?? ""))
            {
                // For Windows the username is always updated. The password is set, and first
                // validated, only when a new one was typed.
                case ("windows"):
                    query = "UPDATE TsysCredentials SET Username = @p1";
                    if (windows != "*****")
                    {
                        query += ", Password = @p2";

                        UserValidator.CredentialStatus st = UserValidator.ValidateCredentials(login, context.Request.Form["password1"], ref rLogin);
                        login = rLogin;
                        if (st == UserValidator.CredentialStatus.LoginFailure)
                            throw new Exception("Password is not correct for this username.");
                    }
                    else
                    {
                        // With the marker and a login lacking "@" or "\", the username is reloaded
                        // from the existing global Windows row instead of being stored as typed.
                        // Rows[0] throws if no such row exists.
                        string[] parts = login.Split(('@').ToString().ToCharArray());
                        string[] partsx = login.Split(('\\').ToString().ToCharArray());
                        if (partsx.Length < 2 && parts.Length < 2)
                        {
                            DataRow dr = DB.ExecuteDataset("select username from tsyscredentials where globalkey=1 and credtype=1").Rows[0];
                            login = dr["username"].ToString();
                        }
                    }

                    type = "1";
                    break;
                // SNMP has no username, so only the community string held in Password is updated,
                // and only when a new one is given.
                case ("snmp"):
                    query = "select * from TsysConfig";
                    type = "2";
                    if (windows != "*****")
                        query = "UPDATE TsysCredentials SET Password=@p2 ";

                    break;
                // SSH and VMware update the username and, unless the marker was sent, the
                // password.
                case ("ssh"):
                    query = "UPDATE TsysCredentials SET Username=@p1 ";
                    type = "3";
                    if (windows != "*****")
                        query += ", Password = @p2 ";
                    break;
                case ("vmware"):
                    query = "UPDATE TsysCredentials SET Username = @p1";
                    type = "4";
                    if (windows != "*****")
                    {
                        query += ", Password = @p2 ";
                    }

                    break;
            }
            //Encrypted means true
            if (context.Request.Form["password1"] != "")
                windows = Password.Encrypt(windows);

            // Every kind targets only the global row of its CredType, selected through @p3 and
            // GlobalKey 1.
            query += " WHERE CredType=@p3 and GlobalKey = 1";
            string q = query;
            // @p2 carries the encrypted password. When the marker was sent, it is still bound but
            // no SET part references it.
            DB.ExecuteNonQuery(q, DB.NewDBParameter("@p1", login), DB.NewDBParameter("@p2", windows), DB.NewDBParameter("@p3", type));
            // The stored username is echoed back as the only row; Load writes the reply.
            res.AddedRows.Add(new string[] { login });
        }

        /// <summary>
        /// This method loads up global credentials
        /// </summary>
        private static void LoadGlobalCreds()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // The URL-decoded "logins" query value is put into the login input, so the form opens
            // showing the current global username.
            string loginfield = context.Request.QueryString["logins"];
            ((HtmlInputText)p.FindControl("login")).Value =
                context.Server.UrlDecode(loginfield);
            // For SNMP the login field is hidden and filled with a fixed value, and the password
            // label reads "Community:", because only a community string is edited.
            if (context.Request.QueryString["id"] == "SNMP")
            {
                p.FindControl("lblLogin").Visible = false;
                ((HtmlInputText)p.FindControl("login")).Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                ((HtmlInputText)p.FindControl("login")).Value = "Community";
                ((HtmlGenericControl)p.FindControl("lblPassword")).InnerText = "Community:";
            }
        }

        /// <summary>
        /// This method returns a string name o credential type based off its value
        /// </summary>
        /// <param name="type">type is based off column CredType which is a number</param>
        /// <returns>Name of type</returns>
        public static string GetType(object type)
        {
            // The parameter is an object, so both ints and DataRow values work; ToString turns
            // either into the digits compared here. For example, 5 and "5" both give "SNMP(v3)".
            switch (type.ToString())
            {
                case ("1"):
                    return "Windows";
                case ("2"):
                    return "SNMP(v1/v2)";
                case ("3"):
                    return "SSH";
                case ("4"):
                    return "VMware";
                case ("5"):
                    return "SNMP(v3)";
            }
            // An unknown type returns an HTML span with red text instead of a name, so callers
            // that insert the result as markup show an error label.
            return "<span style='color: rgb(255, 0, 0);'>error</span>";
        }

        /// <summary>
        /// This method loads a list of unassigned credentials depending on the credential type Account found on the page.
        /// 
        /// Dependant on Adding, editing prority when # querystring is set to new, also deletes credentials depending on cred type.
        /// For instance deletes data into tsysDomain if windows since a windows uses a domain key, ip range needs another query for deleteting specific credential
        /// </summary>
        /// <returns>DataTable that is rebound everytime a credential is added</returns>
        public static DataTable SelectLoad(object sender, EventArgs e)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // type names the assignment target: Windows for domains, iprange, uniquewin, mapping,
            // or any other value for IP addresses. For mapping, mtype narrows the target to
            // windows, dom or ipr.
            string type = context.Request.QueryString["type"];
            string mtype = context.Request["mtype"];
            JsReturnObject res = new JsReturnObject();
            DataTable dt = new DataTable();
            // A first request returns credentials for the picker. A postback saves the selection,
            // writes JSON and returns an empty table.
            if (!p.IsPostBack)
            {
                if (type == "uniquewin" || (type == "mapping" && mtype == "windows"))
                {
                    // A Windows computer can pick any non-global Windows credential, even one
                    // already assigned, because its previous set is deleted on save.
                    dt = DB.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND GlobalKey = 0");
                    return dt;
                }

                if (context.Request.QueryString["new"] != "1" && (type == "Windows" || (type == "mapping" && mtype == "dom")))
                {
                    // For an existing domain, only non-global Windows credentials not yet assigned
                    // to that domain are listed.
                    dt = DB.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND CredID NOT IN (SELECT CredID FROM tsysDomainCredentials WHERE DomainName=@p1) AND GlobalKey = 0",
                                           DB.NewDBParameter("@p1", context.Request.QueryString["id"]));
                    return dt;
                }

                if (context.Request.QueryString["new"] != "1" && (type == "iprange" || (type == "mapping" && mtype.Replace(" ", "") == "ipr")))
                {
                    // An IP range lists non-global credentials of every type not yet linked to it.
                    // Spaces in mtype are ignored for this test.
                    dt = DB.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE CredID NOT IN (SELECT CredID FROM tsysIPRangeCredentials WHERE IPrangeID = @id) AND GlobalKey = 0",
                                           DB.NewDBParameter("@id", context.Request.QueryString["id"]));
                    return dt;
                }

                if (context.Request.QueryString["new"] != "1")
                {
                    // Any other existing target falls back to the unique IP table and lists
                    // credentials not yet assigned to that address.
                    dt = DB.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE CredID NOT IN (SELECT CredID FROM tsysuniqueipcredentials WHERE IPAddress=@p1) AND GlobalKey = 0",
                                           DB.NewDBParameter("@p1", context.Request.QueryString["id"]));
                }
                else if (context.Request.QueryString["type"] == "Windows" && context.Request.QueryString["new"] == "1")
                {
                    // new=1 means the target does not exist yet, so nothing can be excluded.
                    // Domains get all non-global Windows credentials; any other target gets every
                    // non-global credential.
                    dt = DB.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND GlobalKey = 0");
                }
                else if (context.Request.QueryString["type"] != "Windows" && context.Request.QueryString["new"] == "1")
                {
                    dt = DB.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE GlobalKey = 0");
                }

            }
            else
            {
                // A postback carrying both a name and a password creates a new credential instead
                // of assigning existing ones.
                if (!String.IsNullOrEmpty(context.Request["password"]) && !String.IsNullOrEmpty(context.Request["name"]))
                {
                    // AddCustomCredential stamps tsysupdate itself, so this path stamps it a
                    // second time right after.
                    AddCustomCredential(ref res);
                    //Update the GlobalAssetUpdated so the Administration page knows there is an update in credentials.
                    DB.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
                    p.Response.Write(res.GetJson());
                    return dt;
                }

                try
                {
                    #region Adding credential on previously saved ip, workgroup, windowscomputer
                    JavaScriptSerializer ser = new JavaScriptSerializer();
                    // selected is a JSON array of credential ids, such as ["7","9"]. Each element
                    // is cast to string and parsed in the loop below.
                    Array ar = (Array)ser.Deserialize(context.Request["selected"], typeof(object[]));

                    string assetorid = context.Request.QueryString["id"];

                    // New assignments start at priority 500 and count up, so ids 7 and 9 get 500
                    // and 501. Windows computer rows take no priority.
                    int Priority = 500;

                    if (context.Request["new"] == "1")
                    {
                        // For a target being created, its key comes from newID instead of the
                        // query-string id.
                        assetorid = context.Request["newID"];
                    }

                    // Only the exact text "False" clears the workgroup flag. A missing value
                    // counts as a workgroup (1).
                    int isworkgroup = context.Request["isworkgroup"] == "False" ? 0 : 1;
                    if (type == "uniquewin" || (type == "mapping" && mtype == "windows"))
                    {
                        // Windows computer assignments are replaced, not merged. Every existing
                        // row of the asset is removed first, with the key compared
                        // case-insensitively.
                        DB.ExecuteNonQuery("DELETE FROM tsysUniqueWindowsCredentials WHERE LOWER(AssetUnique)=LOWER(@p1)", DB.NewDBParameter("@p1", assetorid));
                    }
                    else if (type == "Windows" || (type == "mapping" && mtype == "dom"))
                    {
                        // For a domain, an existing spelling is reused, so "Dom" and "DOM" end up
                        // under one DomainName.
                        DataTable dtx = DB.ExecuteDataset("SELECT DomainName FROM tsysDomainCredentials WHERE LOWER(DomainName) = LOWER(@p1)",
                                                          DB.NewDBParameter("@p1", assetorid));
                        if (dtx.Rows.Count > 0)
                        {
                            assetorid = dtx.Rows[0][0].ToString();
                        }
                    }
                    foreach (string id in ar)
                    {

                        int credid = int.Parse(id);
                        if (type == "Windows" || (type == "mapping" && mtype == "dom"))
                        {
                            DB.ExecuteNonQuery("INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@p1,@p2,@p3,@p4)",
                                              DB.NewDBParameter("@p1", assetorid), DB.NewDBParameter("@p2", credid), DB.NewDBParameter("@p3", Priority++), DB.NewDBParameter("@p4", isworkgroup));
                        }
                        else if (type == "iprange" || (type == "mapping" && mtype == "ipr"))
                        {
                            // When iprangeselect is sent, it overrides the target key, so a
                            // mapping can point at a range picked from a dropdown.
                            string ip = context.Request["iprangeselect"] != null ? context.Request["iprangeselect"] : assetorid;
                            DB.ExecuteNonQuery("INSERT INTO tsysIPRangeCredentials(IprangeID, CredID, Priority) values(@p1,@p2,@p3)",
                                             DB.NewDBParameter("@p1", ip), DB.NewDBParameter("@p2", credid), DB.NewDBParameter("@p3", Priority++));
                        }
                        else if (type == "uniquewin" || (type == "mapping" && mtype == "windows"))
                        {
                            DB.ExecuteNonQuery("INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@p1,@p2)",
                                             DB.NewDBParameter("@p1", assetorid), DB.NewDBParameter("@p2", credid));
                        }
                        else
                        {
                            DB.ExecuteNonQuery("INSERT INTO tsysUniqueIPCredentials(IpAddress, CredID, Priority) values(@p1,@p2,@p3)",
                                             DB.NewDBParameter("@p1", assetorid), DB.NewDBParameter("@p2", credid), DB.NewDBParameter("@p3", Priority++));
                        }

                        // Each linked credential is read back to fill the reply with its name and
                        // type label.
                        DataTable dt1 = DB.ExecuteDataset("SELECT Credname,CredType FROM tsysCredentials WHERE CredID=@p1", DB.NewDBParameter("@p1", credid));
                        // Mapping replies carry two extra cells. The first is a readable asset
                        // label, which DeleteMapping later matches. The second is a display value,
                        // which for IP ranges is the range text instead of its id.
                        if (type == "mapping")
                        {
                            string asset = "IP Address";
                            switch (mtype)
                            {
                                case "windows":
                                    asset = "Windows Computer";
                                    break;
                                case "ipr":
                                    asset = "IP Range";
                                    break;
                                case "dom":
                                    asset = "Workgroup or Domain";
                                    break;
                            }
                            res.AddedRows.Add(new string[] { credid.ToString(), GetType(dt1.Rows[0]["CredType"].ToString()), dt1.Rows[0]["Credname"].ToString(), assetorid, asset, mtype == "ipr" ? context.Request["iprangetext"] : assetorid });
                        }
                        else
                        {
                            res.AddedRows.Add(new string[] { credid.ToString(), GetType(dt1.Rows[0]["CredType"].ToString()), dt1.Rows[0]["Credname"].ToString(), assetorid });
                        }


                    }

                    //Update the GlobalAssetUpdated so the Administration page knows there is an update in credentials.
                    DB.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");

                    // The tsysupdate stamp and the reply are written only after every insert
                    // succeeded. Inserts made before a failure are not undone here.
                    p.Response.Write(res.GetJson());

                    #endregion

                    return dt;
                }
                catch (SqlException se)
                {
                    #region SQLExcepctions
                    // The label names the duplicated key in the error message. It is chosen by the
                    // same type tests as the insert branch.
                    string ddd = "";
                    if (context.Request["type"] == "uniquewin" || (type == "mapping" && mtype == "windows"))
                    {
                        ddd = "Computer netbios name";
                    }
                    else if (context.Request["type"] == "Windows" || (type == "mapping" && mtype.Replace("\\", "") == "dom"))
                    {
                        ddd = "Domain/Workgroup";
                    }
                    else if (type == "iprange" || (type == "mapping" && mtype.Replace(" ", "") == "ipr"))
                    {
                        ddd = "IP range + credential";
                    }
                    else
                    {
                        ddd = "IP address + credential";
                    }

                    res.Error = true;
                    // As in Load, only this ErrorCode produces the "already exists" message.
                    if (se.ErrorCode == -2146232060)
                        res.Emsg = "This " + ddd + " already exists! \n Please enter a unique " + ddd + ".";
                    else
                        res.Emsg = se.ErrorCode + ": " + se.Message;
                    p.Response.Write(res.GetJson());
                    #endregion
                }
                catch (SqlCeException se)
                {
                    #region SQLCEExceptions
                    string ddd = "";
                    if (context.Request["type"] == "uniquewin" || (type == "mapping" && mtype == "windows"))
                    {
                        ddd = "Computer netbios name";
                    }
                    else if (context.Request["type"] == "Windows" || (type == "mapping" && mtype.Replace("\\", "") == "dom"))
                    {
                        ddd = "Domain/Workgroup";
                    }
                    else if (type == "iprange" || (type == "mapping" && mtype.Replace(" ", "") == "ipr"))
                    {
                        ddd = "IP range + credential";
                    }
                    else
                    {
                        ddd = "IP address + credential";
                    }

                    res.Error = true;
                    // The SQL Server Compact branch builds the same message, matched by its own
                    // ErrorCode value.
                    if (se.ErrorCode == -2147467259)
                        res.Emsg = "This " + ddd + " already exists! \n Please enter a unique " + ddd + ".";
                    else
                        res.Emsg = se.ErrorCode + ": " + se.Message;
                    p.Response.Write(res.GetJson());
                    #endregion
                }

                catch (Exception ex)
                {
                    // Other failures, such as a malformed selected value or a non-numeric id, are
                    // reported as plain messages.
                    res.Error = true;
                    res.Emsg = ex.Message;
                    p.Response.Write(res.GetJson());
                }


            }
            // Reached by first requests that ended in the fallback queries and by postback paths
            // that did not return earlier.
            return dt;
        }

        /// <summary>
        /// This method adds a custom credential to the database with a status of unused
        /// </summary>
        /// <param name="res"></param>
        private static void AddCustomCredential(ref JsReturnObject res)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                //Send in the username, password and blank username into the db
                string login = context.Request["login"] ?? "SNMP Community String";
                string name = context.Request["name"];
                string password = context.Request["password"];
                // Without a posted type, the new credential is created as a Windows one (1).
                int type = 1;
                if (context.Request.Form["type"] != null)
                {
                    type = int.Parse(context.Request.Form["type"]);
                }
                int blank = 0;
                if (password == "") blank = 1;

                // The query is chosen the same way as in AddCredential, but without the Flags or
                // Password2 columns.
                string query = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType) VALUES(@login,@name,@blank,@type) ";
                if (password != "*****") //if we are not using stored password
                {
                    query = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType) VALUES(@login,@name,@blank, @password,@type) ";
                }

                if (password != "") //it should always be encrypted
                {
                    password = Password.Encrypt(password);
                }

                string q = query;


                //save the value for future query in add custom credential
                int newid;

                // newid is the new CredID, used right away to link the credential to its target.
                DB.ExecuteInsert(q, out newid, DB.NewDBParameter("@login", login), DB.NewDBParameter("@name", name),
                    DB.NewDBParameter("@password", password), DB.NewDBParameter("@blank", blank), DB.NewDBParameter("@type", type));

                string _id = "";
                // The Request indexer checks the query string before the form. This therefore
                // reads the target kind (Windows, All, uniquewin), while the numeric type above
                // came only from the form.
                if (context.Request["type"] == "Windows")
                {
                    // The target key is id, or newID when id is absent. A domain link gets
                    // priority 500 and IsWorkgroup 0.
                    _id = context.Request["id"] ?? context.Request["newID"];
                    string q1 = "INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@p1,@p2,@p3,@p4)";

                    DB.ExecuteNonQuery(q1, DB.NewDBParameter("@p1", _id), DB.NewDBParameter("@p2", newid), DB.NewDBParameter("@p3", 500), DB.NewDBParameter("@p4", 0));
                }
                else if (context.Request["type"] == "All")
                {
                    // "All" links the credential to an IP address with priority 500.
                    _id = context.Request["id"] ?? context.Request["newID"];
                    string q5 = "INSERT INTO tsysuniqueipcredentials(IPAddress, CredID, Priority) values(@p1,@p2,@p3)";
                    DB.ExecuteNonQuery(q5, DB.NewDBParameter("@p1", _id), DB.NewDBParameter("@p2", newid), DB.NewDBParameter("@p3", 500));
                }
                else if (context.Request["type"] == "uniquewin") //windows newly added credential
                {
                    _id = context.Request["id"] ?? context.Request["newID"];
                    string q5 = "INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@p1,@p2)";
                    DB.ExecuteNonQuery(q5, DB.NewDBParameter("@p1", _id), DB.NewDBParameter("@p2", newid));
                }

                // Emsg "new credential" marks this reply as describing a created credential. The
                // row adds the target key as a fifth cell, which stays empty when no link was
                // made.
                res.Emsg = "new credential";
                res.AddedRows.Add(new string[] { newid.ToString(), GetType(type), name, login, _id });

            }
            catch (SqlException sqlEx)
            {
                // Duplicate-key errors are reported as a repeated Domain/Workgroup for Windows
                // targets and as a repeated IP address for any other target.
                string tReplace = "";
                if (context.Request["type"] == "Windows")
                {
                    tReplace = "Domain/Workgroup";
                }
                else
                {
                    tReplace = "IP address";
                }
                res.Error = true;
                if (sqlEx.Errors[0].Number == 2601 || sqlEx.Errors[0].Number == 2627)
                    res.Emsg = "This " + tReplace + " already exists! \n Please enter a unique " + tReplace + ".";
                else
                    res.Emsg = sqlEx.ErrorCode + ": " + sqlEx.Message;
            }
            catch (SqlCeException sqlEx)
            {
                string tReplace = "";
                if (context.Request["type"] == "Windows")
                {
                    tReplace = "Domain/Workgroup";
                }
                else
                {
                    tReplace = "IP address";
                }
                res.Error = true;
                if (sqlEx.Errors[0].NativeError == 25016)
                    res.Emsg = "This " + tReplace + " already exists! \n Please enter a unique " + tReplace + ".";
                else
                    res.Emsg = sqlEx.ErrorCode + ": " + sqlEx.Message;
            }
            catch (Exception ex)
            {
                res.Error = true;
                res.Emsg = ex.Message;
            }
            // The stamp sits after the catch blocks, so it runs even when the insert or the link
            // failed.
            DB.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
        }

        /// <summary>
        /// This method deletes a mapping from credentials. It is strict, takes in a type and id then based off if it's assests from IP, workgroup, ipr, workstation,
        /// deletes from the database
        /// </summary>
        private static void DeleteMapping()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // id is used only for IP ranges. The other kinds take their key from DomainName, per
            // the comment below.
            string id = context.Request["id"];
            string valueHolder = context.Request["DomainName"]; // just using DomainName since id can't be passed via DAL

            string type = context.Request["type"];
            // type must be one of the asset labels that SelectLoad puts in mapping replies; any
            // other value deletes nothing. Each case removes all credentials of that asset, not a
            // single pairing.
            switch (type)
            {
                case "Workgroup or Domain":
                    {
                        string strDelete = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1";
                        DB.ExecuteNonQuery(strDelete, DB.NewDBParameter("@p1", valueHolder));
                    }
                    break;
                case "IP Address":
                    {
                        string strDelete = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@id";
                        DB.ExecuteNonQuery(strDelete, DB.NewDBParameter("@id", valueHolder));
                    }
                    break;
                case "IP Range":
                    {
                        string strDelete = "DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @id";
                        DB.ExecuteNonQuery(strDelete, DB.NewDBParameter("@id", id));
                    }
                    break;
                case "Windows Computer":
                    {
                        string strDelete = "DELETE FROM tsysUniqueWindowsCredentials WHERE  AssetUnique=@asun";
                        DB.ExecuteNonQuery(strDelete, DB.NewDBParameter("@asun", valueHolder));
                    }
                    break;
            }

        }


    }
}
