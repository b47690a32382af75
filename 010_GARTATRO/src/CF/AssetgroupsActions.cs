/*
 * Handles the asset group admin page's requests: creating, renaming and deleting asset groups,
 * adding and removing group members, editing the filter rules of dynamic groups, and managing IP
 * range locations. Load is the single entry point. It reads the "action" request value and uses
 * the page's postback state to pick one private handler. Some handlers write a JSON result
 * straight to the response through JsReturnObject. Others fill the ref tables and rows that Load
 * passes back to the page for rendering. The two static dictionaries map numeric filter type ids
 * to labels (1–18) and to custom field keys (19–38), and several handlers here use them.
 */
using System;
using System.Collections.Generic;

using System.Web;
using System.Data;

using GARTATRO.WS.Exclude;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Net;


namespace GARTATRO.CF
{
    /// <summary>
    /// Stateless apart from the two read-only lookup dictionaries, so every call works only on the
    /// current HttpContext's request and response.
    /// </summary>
    public static class AssetgroupsActions
    {
        /// <summary>
        /// Built-in filter type ids 1–18 mapped to their display labels; SaveFilter uses this field
        /// (not Load's same-named ref parameter) for any filter type below 19.
        /// </summary>
        private static Dictionary<int, string> filterTypes = new Dictionary<int, string>()
        {
            {11,"Architecture"},
            {1,"Asset Name"},
            {7,"Asset Type"},
            {18,"Chassis"},
            {6,"Computer OU"},
            {2,"Domain"},
            {14,"Domain Role"},
            {5,"IP Location"},
            {15,"Location"},
            {17,"Manufacturer"},
            {13,"Memory"},
            {16,"Model"},
            {10,"Scan Server"},
            {3,"Software Installed"},
            {12,"State"},
            {8,"Windows OS"},
            {9,"Windows Service Pack"}
        };


        /// <summary>
        /// Ids 19–38 mapped to the Customname keys stored in tsysCustomNames. Looking up any id
        /// outside this range throws KeyNotFoundException in SaveFilter, GetCustom and
        /// GetCustomType.
        /// </summary>
        private static Dictionary<int, string> customFiltername = new Dictionary<int, string>()
        {
            {19,"Custom01"},
            {20,"Custom02"},
            {21,"Custom03"},
            {22,"Custom04"},
            {23,"Custom05"},
            {24,"Custom06"},
            {25,"Custom07"},
            {26,"Custom08"},
            {27,"Custom09"},
            {28,"Custom10"}, 
            {29,"Custom11"},
            {30,"Custom12"},
            {31,"Custom13"},
            {32,"Custom14"},
            {33,"Custom15"},
            {34,"Custom16"},
            {35,"Custom17"},
            {36,"Custom18"},
            {37,"Custom19"},
            {38,"Custom20"}
        };

        /// <summary>
        /// Each ref argument is assigned only by the handler that the action selects, so the page
        /// must treat every argument except the ones that handler fills as unchanged. A missing
        /// "action" value makes the ToLower calls throw before any handler runs.
        /// </summary>
        public static void Load(ref DataTable filters, ref Dictionary<int, string> filterTypes,ref DataRow currentFilter,
            ref DataTable assetTypes, ref DataTable domainRoles, ref DataTable oss, ref DataTable states, 
            ref DataTable scanServers, ref DataTable customFields, ref Dictionary<int, string> customNames,
            ref DataTable iplocations, ref DataTable chassiss, ref DataRow currentIPLocation )
        {
            // The current handler is cast to Page, so this only works when called from an ASP.NET
            // Web Forms page request.
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext context = System.Web.HttpContext.Current;

            // ##################################
            // Post back
            // ##################################
            if (page.IsPostBack)
            {
                // Postbacks carry form submissions that change data; the matching is
                // case-insensitive because the value is lowercased here.
                switch (context.Request["action"].ToLower())
                {
                    // iprange
                    case "frmaddiprangelocation":
                        AddIPRangeLocation();
                        break;

                    // ##################################
                    // Asset group
                    // ##################################
                    case "frmaddgroup":
                    // Both the plain and the dynamic add go to one handler, which itself checks
                    // for "adddynamicgroup" to decide whether to seed a filter row.
                    case "adddynamicgroup":
                        AddAssetGroup();
                        break;

                    // ##################################
                    // Asset group filter
                    // ##################################
                    case "addfilter":
                    // SaveFilter compares the raw action against "addFilter" and "editFilter" with
                    // exact case, so only those spellings actually write anything, even though any
                    // casing reaches it.
                    case "editfilter":
                        SaveFilter();
                        break;
                    // ##################################
                    // IP Range Location editing
                    // ##################################
                    case "editiplocation":
                        EditIPRangeLocation();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Non-postback requests are the page's GET and AJAX calls: inline edits, deletes,
                // and loads of the lookup data the page renders.
                switch (context.Request["action"].ToLower())
                {
                    // IPrangeLocation
                    case "iprangelocations":
                        // This handler updates the location label of one range in place and writes
                        // a JSON result.
                        GetIPRangeLocations();
                        break;
                    case "deliplocation":
                        DelIPRangeLocation();
                        break;
                    // ##################################
                    // Asset groups
                    // ##################################
                    case "assetgrouptable":
                        // Inline rename of a static group; "dynassetgrouptbl" below reuses the
                        // same rename for dynamic groups.
                        UpdateAssetGroupName();
                        break;

                    case "delassetgroup":
                        DelAssetGroup();
                        break;
                        
                    // ##################################
                    // Asset groups > Group
                    // ##################################
                    case "delfromgroup":
                        DelFromAssetGroup();
                        break;

                    case "addtogroup":
                        AddToAssetGroup();
                        break;

                    // ##################################
                    // Asset groups > Dynamic
                    // ##################################
                    case "loadfilters":
                        // Fills the filter list of the group named by "assetGroupID" together with
                        // the custom field definitions and both dictionaries.
                        GetFilters(ref filters, ref filterTypes, ref customFields, ref customNames);
                        break;

                    case "addfilter":
                        // The add form needs only the dropdown sources; the edit case below also
                        // loads the filter being edited into currentFilter.
                        GetRunningFilter(ref filterTypes, ref assetTypes,ref domainRoles, ref oss, ref states, ref scanServers, ref customFields, 
                            ref customNames, ref iplocations, ref chassiss);
                        break;
                        
                    case "editfilter":
                        GetRunningFilter(ref filterTypes, ref currentFilter, ref assetTypes,ref domainRoles, ref oss, ref states, ref scanServers, ref customFields, 
                            ref customNames, ref iplocations, ref chassiss);
                        break;

                    case "delfilter":
                        delFilter();
                        break;

                    case "deldynassetgroup":
                        DelAssetGroup();
                        break;

                    case "getcustomtype":
                        GetCustom();
                        break;

                    case "dynassetgrouptbl":
                        UpdateAssetGroupName();
                        break;

                    case "editiplocation":
                        // Fills currentIPLocation so the page can pre-populate the edit form for
                        // one range.
                        GetCurrentIPLocation(ref currentIPLocation);
                        break;

                    default:
                        break;
                }
            }
        }

      
        /// <summary>
        /// Updates one IP range, found by its old numeric start and end, and writes a JSON result
        /// holding the new values plus the old bounds, so the client can find the row it must
        /// replace.
        /// </summary>
        private static void EditIPRangeLocation()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext context = System.Web.HttpContext.Current;  
            JsReturnObject returnObject = new JsReturnObject();
            try
            {
                string realstart = Regex.Replace(context.Request["Realstart"], "0*([0-9]+)", "${1}");
                string realend = Regex.Replace(context.Request["Realend"], "0*([0-9]+)", "${1}");
                string iprange = context.Request["IPLocation"];
                string packageshare = context.Request["PackageShare"];
                string username = context.Request["ShareUsername"];
                string password = context.Request["SharePassword"];

                IPAddress start = IPAddress.Parse(realstart);
                IPAddress end = IPAddress.Parse(realend);
                // The old bounds come straight from the request without the zero-stripping, so
                // they must be sent in the same form the stored key was built from.
                object _oldstart = IPtoIPnumeric(context.Request["OldStartIP"]);
                object _oldend = IPtoIPnumeric(context.Request["OldEndIP"]);
                object _newstart = IPtoIPnumeric(start.ToString());
                object _newend = IPtoIPnumeric(end.ToString());

                // The masked password means the stored password is kept
                if (password != "*****")
                {
                    // Only when a new password is typed and a share path is given must both the
                    // password and the username be non-empty; with an empty share path either may
                    // be blank.
                    if (context.Request["PackageShare"] != string.Empty)
                    {
                        if (context.Request["SharePassword"] == string.Empty)
                            throw new System.ArgumentException("Password can not be empty.");
                        if (context.Request["ShareUsername"] == string.Empty)
                            throw new System.ArgumentException("Username can not be empty.");
                    }

                    // An empty password is stored as an empty string rather than passed through
                    // Password.Encrypt.
                    string pw = password == "" ? "" : Password.Encrypt(password);

                    // The WHERE clause uses the old bounds and the SET clause the new ones, so a
                    // single statement both moves and relabels the range.
                    string sql = @"UPDATE tsysIPLocations  SET StartIP=@p3,EndIP=@p4,IPLocation=@p5,Realstart=@p6,Realend=@p7 , 
                    PackageShare=@PackageShare, ShareUsername=@ShareUsername, SharePassword=@SharePassword WHERE StartIP=@p1 AND EndIP=@p2";
                    DB.ExecuteDataset(sql,
                        DB.NewDBParameter("@p1", _oldstart),
                        DB.NewDBParameter("@p2", _oldend),
                        DB.NewDBParameter("@p3", _newstart),
                        DB.NewDBParameter("@p4", _newend),
                        DB.NewDBParameter("@p5", iprange),
                        DB.NewDBParameter("@p6",start.ToString()),
                        DB.NewDBParameter("@p7", end.ToString()),
                        DB.NewDBParameter("@PackageShare", packageshare),
                        DB.NewDBParameter("@ShareUsername", username),
                        DB.NewDBParameter("@SharePassword", pw));
                }
                else
                {
                    // Same update without SharePassword, which leaves the stored encrypted
                    // password untouched.
                    string sql = @"UPDATE tsysIPLocations  SET StartIP=@p3,EndIP=@p4,IPLocation=@p5,Realstart=@p6,Realend=@p7 , 
                    PackageShare=@PackageShare, ShareUsername=@ShareUsername WHERE StartIP=@p1 AND EndIP=@p2";
                    DB.ExecuteDataset(sql,
                        DB.NewDBParameter("@p1", _oldstart),
                        DB.NewDBParameter("@p2", _oldend),
                        DB.NewDBParameter("@p3", _newstart),
                        DB.NewDBParameter("@p4", _newend),
                        DB.NewDBParameter("@p5", iprange),
                        DB.NewDBParameter("@p6", start.ToString()),
                        DB.NewDBParameter("@p7", end.ToString()),
                        DB.NewDBParameter("@PackageShare", packageshare),
                        DB.NewDBParameter("@ShareUsername", username));
                }

                // Seven entries: location, start, end, share, username, then the original start
                // and end as the request sent them.
                string[] row = { iprange, start.ToString() ,end.ToString(),packageshare,username,
                    context.Request["OldStartIP"],context.Request["OldEndIP"]};
                returnObject.AddedRows.Add(row);
            }
            catch (SqlException e)
            {
                returnObject.Error = true;
                // SQL Server numbers 2601 and 2627 are duplicate-key violations of a unique index
                // or constraint, here meaning the new start/end pair already exists.
                if (e.Errors[0].Number == 2601 || e.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This IP location already exists! \n Please enter a unique IP location.";
                }
                else returnObject.Emsg = e.ErrorCode + ": " + e.Message;
            }
            catch (SqlCeException e)
            {
                returnObject.Error = true;
                // 25016 is SQL Server Compact's duplicate value in a unique index error; its
                // message also appends the raw code and text, unlike the SQL Server branch.
                if (e.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This IP location already exists! \n Please enter a unique IP location. <br /> (" +
                        e.ErrorCode + ": " + e.Message + ")";
                }
                else returnObject.Emsg = e.ErrorCode + ": " + e.Message;
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }
            page.Response.Write(returnObject.GetJson());
        }
      
        /// <summary>
        /// Deletes the range whose numeric bounds match Realstart and Realend; no response is
        /// written and any exception leaves Load uncaught.
        /// </summary>
        private static void DelIPRangeLocation()
        {
            HttpContext context = System.Web.HttpContext.Current;
            
            // The bounds go through IPtoIPnumeric, so they must have the same four-part shape used
            // when the row was inserted.
            object realstart = IPtoIPnumeric(context.Request["Realstart"]);
            object realend = IPtoIPnumeric(context.Request["Realend"]);

            string sql = "DELETE FROM tsysIPLocations WHERE StartIP=@p1 AND EndIP=@p2";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", realstart), DB.NewDBParameter("@p2", realend));
        }
        /// <summary>
        /// Despite the read-style name, this writes: it sets the IPLocation label of one range and
        /// echoes the value back as an inline-edit response.
        /// </summary>
        private static void GetIPRangeLocations()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext context = System.Web.HttpContext.Current;  
            JsReturnObject returnObject = new JsReturnObject();
            
            try
            {
                // Form posts send "IPLocation"; the inline editor sends "value" instead, so either
                // request shape works.
                string value = context.Request["IPLocation"] ?? context.Request["value"];
                // With the inline editor both start and end fall back to "originalvalue", giving
                // the same numeric key for both bounds.
                object start = IPtoIPnumeric(context.Request["Realstart"] ?? context.Request["originalvalue"]);
                object end = IPtoIPnumeric(context.Request["Realend"] ?? context.Request["originalvalue"]);

                const string sql = "UPDATE tsysIPLocations  SET IPLocation=@IPLocation WHERE StartIP=@StartIP AND EndIP=@EndIp";
                DB.ExecuteDataset(sql, DB.NewDBParameter("@StartIP", start), DB.NewDBParameter("@EndIp", end), DB.NewDBParameter("@IPLocation", value));

                returnObject.AddedRows.Add(new string[] { context.Request["value"] }); // SEND: send to client the same requesting value
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;

                // On failure the previous text goes back in the row, so the inline editor can
                // restore what was shown before.
                returnObject.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }
            page.Response.Write(returnObject.GetJson());
        }

       

        /// <summary>
        /// Converts the startIP and endIP request values and loads the first matching
        /// tsysIPLocations row; when nothing matches, Rows[0] throws and the exception leaves Load
        /// uncaught.
        /// </summary>
        private static void GetCurrentIPLocation(ref DataRow currentIPLocation)
        {
            HttpContext context = System.Web.HttpContext.Current;
            object realStart = IPtoIPnumeric(context.Request["startIP"]);
            object realEnd = IPtoIPnumeric(context.Request["endIP"]);
            if (realStart != DBNull.Value && realEnd != DBNull.Value)
            {
                const string sql = "SELECT * FROM tsysIPLocations WHERE StartIP=@StartIP AND EndIP=@EndIP";
                currentIPLocation = DB.ExecuteDataset(sql, DB.NewDBParameter("@StartIP", realStart),
                DB.NewDBParameter("@EndIP", realEnd)).Rows[0];
            }      
        }


        /// <summary>
        /// Inserts a new IP range, optionally with a package share and credentials that are checked
        /// before saving, and writes the new row or an error as JSON.
        /// </summary>
        private static void AddIPRangeLocation()
        {
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext context = System.Web.HttpContext.Current;  
            JsReturnObject returnObject = new JsReturnObject();
            try
            {
                // Leading zeros are removed the same way as in EditIPRangeLocation, and the parsed
                // address's ToString gives the canonical dotted text stored in Realstart and
                // Realend.
                IPAddress start = IPAddress.Parse(Regex.Replace(context.Request["Realstart"], "0*([0-9]+)", "${1}"));
                IPAddress end = IPAddress.Parse(Regex.Replace(context.Request["Realend"], "0*([0-9]+)", "${1}"));
                string realstart = start.ToString();
                string realend = end.ToString();
                string iprange = context.Request["IPLocation"];
                object _newstart = IPtoIPnumeric(realstart);
                object _newend = IPtoIPnumeric(realend);
                string packageshare = context.Request["PackageShare"];
                string username = context.Request["ShareUsername"];
                string password = context.Request["SharePassword"];
                
                // Validate Credentials if set
                if (context.Request["PackageShare"] != string.Empty)
                {
                    // uid receives an out value from the validator and is not used afterwards.
                    string uid = "";
                    if (context.Request["SharePassword"] == string.Empty)
                        throw new System.ArgumentException("Password can not be empty.");
                    // Credentials are checked only when a share path is given; only the
                    // LoginFailure status rejects the request, so any other status lets the insert
                    // continue.
                    UserValidator.CredentialStatus status = UserValidator.ValidateCredentials(username, password, ref uid);

                    if (status == UserValidator.CredentialStatus.LoginFailure)
                        throw new System.ArgumentException("Password or username are incorrect...");
                }
                
                // Unlike the edit path, the password goes through Password.Encrypt even when it is
                // empty.
                string pw = Password.Encrypt(password);
                
                string sql = "INSERT INTO tsysIPLocations(StartIP,EndIP,IPLocation,Realstart,Realend,PackageShare,ShareUsername, SharePassword) VALUES(@p1,@p2,@p3,@p4,@p5,@PackageShare,@ShareUsername,@SharePassword)";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", _newstart), DB.NewDBParameter("@p2", _newend),
                    DB.NewDBParameter("@p3", iprange), DB.NewDBParameter("@p4", realstart), DB.NewDBParameter("@p5", realend),
                    DB.NewDBParameter("@PackageShare", packageshare), DB.NewDBParameter("@ShareUsername", username), DB.NewDBParameter("@SharePassword", pw));

                // Six entries: location, start, end, share, username and an empty last entry.
                string[] row = { iprange, realstart, realend,packageshare,username,"" };
                returnObject.AddedRows.Add(row);
            }
            catch (SqlException e)
            {
                returnObject.Error = true;
                if (e.Errors[0].Number == 2601 || e.Errors[0].Number == 2627)
                {
                    returnObject.Emsg = "This IP location already exists! \n Please enter a unique IP location.";
                }
                else returnObject.Emsg = e.ErrorCode + ": " + e.Message;
            }
            catch (SqlCeException e)
            {
                returnObject.Error = true;
                if (e.Errors[0].NativeError == 25016)
                {
                    returnObject.Emsg = "This IP location already exists! \n Please enter a unique IP locations.";
                }
                else returnObject.Emsg = e.ErrorCode + ": " + e.Message;
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;
            }
            page.Response.Write(returnObject.GetJson());
        }

        public static object IPtoIPnumeric(string ipAddress)
        {
            // DBNull is the fallback; because the method ends with ToString, an empty or
            // unparseable input comes back as an empty string.
            System.Object _retValue = System.DBNull.Value;

            // A null input passes this check, then Split throws and the catch below turns it into
            // the fallback.
            if (ipAddress != "")
            {
                try
                {
                    int i = 0;
                    // The separator array holds the single '.' character.
                    string[] _splitStr = ipAddress.Split(Convert.ToChar(".").ToString().ToCharArray());
                    _retValue = _splitStr[0];
                    
                    // Only indices 1–3 are read; fewer than four parts throws
                    // IndexOutOfRangeException, which the catch absorbs, and parts beyond the
                    // fourth are ignored.
                    for (i = 1; i <= 3; i++)
                    {
                        switch (_splitStr[i].Length)
                        {
                            case 1:
                                _retValue = _retValue + "00" + _splitStr[i];
                                break;
                            case 2:
                                _retValue = _retValue + "0" + _splitStr[i];
                                break;
                            case 3:
                                _retValue = _retValue + _splitStr[i];
                                break;
                            // An empty part or one longer than three characters is skipped
                            // silently, so "1..2.3" yields "10023" rather than an error.
                            default:
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    _retValue = System.DBNull.Value;
                }
            }

            // Callers get a string in every case, including the DBNull fallback, which becomes "".
            return _retValue.ToString();
        }


        #region create / edit / remove
        /// <summary>
        /// Deletes a group by id from the "groupID" request value; int.Parse throws on a missing or
        /// non-numeric id before anything is deleted. No response is written.
        /// </summary>
        private static void DelAssetGroup()
        {
            HttpContext context = System.Web.HttpContext.Current;

            int groupID = int.Parse(context.Request["groupID"]);

            const string sql = "DELETE FROM tblAssetGroups WHERE AssetGroupID=@p1";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", groupID));

            // Stamps the AssetGroups column of the Config=1 row in tsysupdate with the server
            // time, as the rename and add paths also do after changing tblAssetGroups.
            DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Inline-edit rename: the new name arrives as "value" and the old one as "originalvalue",
        /// and the response row carries whichever name the client should show.
        /// </summary>
        private static void UpdateAssetGroupName()
        {
            // ##############################
            // Update asset group name
            // ##############################
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext context = System.Web.HttpContext.Current;  
            JsReturnObject returnObject = new JsReturnObject();

            try
            {
                // The parse sits inside the try, so a bad group id comes back as a JSON error with
                // the original text restored rather than as an unhandled exception.
                int groupID = int.Parse(context.Request["groupID"]);
                string groupName = context.Request["value"];

                const string sql = "UPDATE tblAssetGroups SET AssetGroup=@p2 WHERE AssetGroupID=@p1";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", groupID), DB.NewDBParameter("@p2", groupName));

                DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1");

                returnObject.AddedRows.Add(new string[] { groupName });
            }
            catch (Exception ex)
            {
                returnObject.Error = true;
                returnObject.Emsg = ex.Message;

                returnObject.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }
            page.Response.Write(returnObject.GetJson());
        }
        /// <summary>
        /// Adds a static or dynamic group, computing its id as the current maximum plus one. A
        /// dynamic group also gets one starter filter. The JSON response goes out only when the
        /// name is non-empty and the request passes the checks below; otherwise nothing is written.
        /// </summary>
        private static void AddAssetGroup()
        {
            // ##############################
            // ADD asset group
            // ##############################
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            JsReturnObject returnObject = new JsReturnObject();
            string groupName = System.Web.HttpContext.Current.Request["groupname"];
            // Reads the raw action again because Load does not pass which of its two cases
            // matched.
            bool isDynamic = System.Web.HttpContext.Current.Request["action"].ToLower() == "adddynamicgroup";
            HttpContext context = System.Web.HttpContext.Current;

            // A missing User-Agent header becomes "" so Contains cannot throw.
            string browserUser = HttpContext.Current.Request.UserAgent ?? "";

            // A null name passes this check and later fails at Trim inside the try, ending in the
            // generic error branch.
            if (groupName != "")
            {
                // && binds tighter than ||, so the request passes either when the user agent
                // carries the Trident/6.0 token and the user is authenticated, or when
                // General.ValidChecksum accepts "chksm" for this name.
                if (browserUser.Contains("Trident/6.0") && User.Current().IsAuthenticated || General.ValidChecksum(context.Request["chksm"], groupName))
                {
                    try
                    {
                        // An empty table gives a NULL maximum, whose empty text makes int.Parse
                        // throw, and that failure lands in the generic catch.
                        int groupID = int.Parse(DB.ExecuteDataset("SELECT MAX(tblAssetGroups.AssetGroupID) As maxi FROM  tblAssetGroups").Rows[0]["maxi"].ToString());
                        string sql = "INSERT INTO tblAssetGroups(AssetGroupID,AssetGroup,Builtin,Dynamic) VALUES(@p2,@p1,0, @Dynamic)";
                        // The pre-increment inside the argument list leaves groupID holding the
                        // new id, e.g. maximum 41 becomes 42, and every later use in this method
                        // sees 42.
                        DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", groupName.Trim()), DB.NewDBParameter("@p2", ++groupID), DB.NewDBParameter("@Dynamic", isDynamic));
                        DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1");

                        string[] row;

                        // Static groups return "0" in the second slot, while dynamic groups repeat
                        // the id there.
                        if (!isDynamic)
                        {
                            row = new string[3] { groupName, "0", groupID.ToString() };
                        }
                        else
                        {
                            // Create a dynamic query
                            sql = "INSERT INTO tsysAssetGroupFilter (AssetGroupID, Compare, Operator, Comparevalue) VALUES (@AssetGroupID, @Compare, @Operator, @Comparevalue)";
                            // The starter rule uses operator 1, which SaveFilter labels "Equal
                            // To", with compare value 1, so a new dynamic group starts with one
                            // State filter.
                            DB.ExecuteDataset(sql, DB.NewDBParameter("@AssetGroupID", groupID),
                                DB.NewDBParameter("@Compare", 12), // 12 = STATE
                                DB.NewDBParameter("@Operator", 1),
                                DB.NewDBParameter("@Comparevalue", 1));
                            
                            DB.ExecuteDataset("UPDATE tsysupdate SET AssetGroups=getdate() WHERE Config=1");
                            row = new string[3] { groupName, groupID.ToString(), groupID.ToString() };
                        }
                        returnObject.AddedRows.Add(row);
                    }
                    catch (SqlException e)
                    {
                        returnObject.Error = true;
                        if (e.Errors[0].Number == 2601 || e.Errors[0].Number == 2627)
                        {
                            returnObject.Emsg = "This Asset group already exists! \n Please enter a unique Asset group.";
                        }
                        else returnObject.Emsg = e.ErrorCode + ": " + e.Message;
                    }
                    catch (SqlCeException e)
                    {
                        returnObject.Error = true;
                        if (e.Errors[0].NativeError == 25016)
                        {
                            returnObject.Emsg = "This Asset group already exists! \n Please enter a unique Asset group.";
                        }
                        else returnObject.Emsg = e.ErrorCode + ": " + e.Message;
                    }
                    catch (Exception ex)
                    {
                        returnObject.Error = true;
                        returnObject.Emsg = ex.Message;

                        // Only the generic failure path adds a row, echoing "originalvalue"; the
                        // SQL error paths return the message alone.
                        returnObject.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                    }
                    page.Response.Write(returnObject.GetJson());
                }
            }
        }

        /// <summary>
        /// Removes each asset in the '|'-separated "data" list from group "ID", running one DELETE
        /// per item; no response is written.
        /// </summary>
        private static void DelFromAssetGroup()
        {
            HttpContext context = System.Web.HttpContext.Current; 
            const string sql = "DELETE FROM tblAssetGroupLink WHERE AssetGroupID=@gid AND AssetID=@assetID";

            // Empty "data" still yields one empty item, so one statement runs with an empty asset
            // id; a missing "data" makes Split throw.
            string[] items = context.Request["data"].Split(new char[] { '|' });
            foreach (string item in items)
            {
                // The group id goes through as the raw request string, leaving conversion to the
                // database parameter.
                DB.ExecuteDataset(sql, DB.NewDBParameter("@gid", context.Request["ID"]), DB.NewDBParameter("@assetID", item));
            }   
        }

        /// <summary>
        /// Links each asset in the '|'-separated "data" list to group "ID" with one INSERT per item
        /// and writes no response; a failing insert stops the loop with the earlier items already
        /// added.
        /// </summary>
        private static void AddToAssetGroup()
        {
            HttpContext context = System.Web.HttpContext.Current;  
            const string sql = "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (@assetID, @gid)";

            string[] items = context.Request["data"].Split(new char[] { '|' });
            foreach (string item in items)
            {
                DB.ExecuteDataset(sql, DB.NewDBParameter("@gid", context.Request["ID"]), DB.NewDBParameter("@assetID", item));
            }            
        }
        #endregion

        #region asset groups filters

        /// <summary>
        /// Loads the filter rows of one group plus every custom field definition, and hands back
        /// the shared dictionaries by reference.
        /// </summary>
        private static void GetFilters(ref DataTable filters, ref Dictionary<int, string> filterTypes,  
            ref DataTable customFields, ref Dictionary<int, string> customNames)
        {
            HttpContext context = System.Web.HttpContext.Current;
            int _currentAssetGroupID = 0;
            // With no "assetGroupID" the query runs for group 0.
            if (!string.IsNullOrEmpty(context.Request["assetGroupID"]))
            {
                _currentAssetGroupID = int.Parse(context.Request["assetGroupID"]);
            }

            const string sql = @"SELECT f.FilterID, f.Operator, f.CompareValue, f.Compare, f.VersionCompareValue FROM tsysAssetGroupFilter f
                                        WHERE AssetGroupID = @AssetGroupID";

            filters = DB.ExecuteDataset(sql, DB.NewDBParameter("@AssetGroupID", _currentAssetGroupID));
            customFields = DB.ExecuteDataset("SELECT Customname, Displayname, Type, [Values] FROM tsysCustomNames");
            // Qualified with the class name because the ref parameter of the same name would
            // otherwise be the target on both sides.
            filterTypes = AssetgroupsActions.filterTypes;
            customNames = customFiltername;
        }

        /// <summary>
        /// Loads every lookup table the add-filter form offers as choices; none of them depend on
        /// the request.
        /// </summary>
        private static void GetRunningFilter(ref Dictionary<int, string> filterTypes, ref DataTable assetTypes,ref DataTable domainRoles, ref DataTable oss,
            ref DataTable states, ref DataTable scanServers, ref DataTable customFields, ref Dictionary<int, string> customNames,
            ref DataTable iplocations, ref DataTable chassiss)
        {
            // ##########################
            // Get running filter
            // ##########################
            filterTypes = AssetgroupsActions.filterTypes;
            assetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypeName");
            domainRoles = DB.ExecuteDataset("SELECT * FROM tbldomainroles ORDER BY Domainrolename");

            // Several OS codes can share one name; grouping keeps each name once with its lowest
            // code as the value.
            oss = DB.ExecuteDataset("SELECT MIN(OScode) AS OScode, OSname FROM tsysOS GROUP BY OSname ORDER BY OSname");
            states = DB.ExecuteDataset("SELECT * FROM tblState ORDER BY Statename");
            scanServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            customFields = DB.ExecuteDataset("SELECT Customname, Displayname, Type, [Values] FROM tsysCustomNames");

            // Grouping by IPLocation lists each location label once, even when several ranges
            // share it.
            iplocations = DB.ExecuteDataset("SELECT IPLocation FROM tsysIPLocations GROUP BY IPLocation");
            chassiss = DB.ExecuteDataset("SELECT chassisType, chassisname FROM tsysChassisTypes ORDER BY chassisname");

            customNames = customFiltername;
        }  

        /// <summary>
        /// Same lookups as the add overload, plus the filter row picked by "filterID"; a missing id
        /// makes int.Parse throw, and an unknown id makes Rows[0] throw.
        /// </summary>
        private static void GetRunningFilter(ref Dictionary<int, string> filterTypes, ref DataRow currentFilter, ref DataTable assetTypes,ref DataTable domainRoles, ref DataTable oss,
            ref DataTable states, ref DataTable scanServers, ref DataTable customFields, ref Dictionary<int, string> customNames,
            ref DataTable iplocations, ref DataTable chassiss)
        {
            // ########################################
            // Get running filter when editing a filter
            // ########################################
            HttpContext context = System.Web.HttpContext.Current;
            int _filterID = int.Parse(context.Request["filterID"]);

            filterTypes = AssetgroupsActions.filterTypes;

            const string sql = "SELECT * FROM tsysAssetGroupFilter WHERE FilterID = @id";
            currentFilter = DB.ExecuteDataset(sql, DB.NewDBParameter("@id", _filterID)).Rows[0];

            assetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypeName");
            domainRoles = DB.ExecuteDataset("SELECT * FROM tbldomainroles ORDER BY Domainrolename");

            oss = DB.ExecuteDataset("SELECT MIN(OScode) AS OScode, OSname FROM tsysOS GROUP BY OSname ORDER BY OSname");
            states = DB.ExecuteDataset("SELECT * FROM tblState ORDER BY Statename");
            scanServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            customFields = DB.ExecuteDataset("SELECT Customname, Displayname, Type, [Values] FROM tsysCustomNames");

            iplocations = DB.ExecuteDataset("SELECT IPLocation FROM tsysIPLocations GROUP BY IPLocation");
            chassiss = DB.ExecuteDataset("SELECT chassisType, chassisname FROM tsysChassisTypes ORDER BY chassisname");

            customNames = customFiltername;
        }

        /// <summary>
        /// Inserts or updates one filter row of a dynamic group. It then writes back a grid row
        /// with the filter id, type id, type label, operator label, display value and an empty last
        /// entry. None of this is inside a try, so any failure leaves Load unhandled.
        /// </summary>
        private static void SaveFilter()
        {
            // ##########################
            // Add or edit a filter
            // ##########################
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext context = System.Web.HttpContext.Current;
            JsReturnObject returnObject = new JsReturnObject();

            int assetGroupID = int.Parse(context.Request["assetGroupID"]);
            // filter is the stored value and displayValue the text shown in the grid; both start
            // from the trimmed request and can diverge below for custom dates and lookup ids.
            string filter = context.Request["filter"] != null ? context.Request["filter"].Trim() : null;
            string displayValue = context.Request["filter"] != null ? context.Request["filter"].Trim() : null;
            int filterType = int.Parse(context.Request["filterType"]);
            string version = context.Request["version"] != null ? context.Request["version"].Trim() : "";

            string filterName;
            // Ids 1–18 take their label from the static map; anything else is treated as a custom
            // field and takes its Displayname from the database.
            if (filterType < 19)
            {
                filterName = filterTypes[filterType];
            }
            else
            {
                const string nameSql = "SELECT Displayname FROM tsysCustomNames WHERE Customname = @value";
                filterName = DB.ExecuteScalar(nameSql, DB.NewDBParameter("@value", customFiltername[filterType])).ToString();
            }

            // Custom field types are read from tsysCustomNames; type 3 gets a default and type 2 a
            // date conversion, and all other types are stored as given.
            if (filterType > 18)
            {
                const string typeSql = "SELECT Type FROM tsysCustomNames WHERE Customname = @value";
                int customType = int.Parse(DB.ExecuteScalar(typeSql, DB.NewDBParameter("@value", customFiltername[filterType])).ToString());

                // Yes/No field without a value
                if (customType == 3 && filter == null)
                {
                    // The stored and shown values both become "No".
                    filter = "No";
                    displayValue = "No";
                }
                // Date field
                if (customType == 2)
                {
                    // Parses with the user's own date format and the current culture, then stores
                    // month-day-year with dashes, while displayValue keeps the text the user
                    // typed; a value not matching the format throws FormatException.
                    filter = DateTime.ParseExact(filter, User.Current().DateFormat, null).ToString("MM-dd-yyyy");
                }
            }

            // Operator ids 1–6 are labelled here; any other id is still saved, but with an empty
            // label in the response.
            int op = int.Parse(context.Request["operator"]);
            string operatorName;
            switch (op)
            {
                case 1:
                    operatorName = "Equal To";
                    break;
                case 2:
                    operatorName = "Not Equal To";
                    break;
                case 3:
                    operatorName = "Like";
                    break;
                case 4:
                    operatorName = "Not Like";
                    break;
                case 5:
                    operatorName = ">=";
                    break;
                case 6:
                    operatorName = "<=";
                    break;
                default:
                    operatorName = "";
                    break;
            }

            int filterID = 0;
            // Exact-case match, so only "addFilter" inserts and only "editFilter" updates; any
            // other value skips both and returns filter id 0.
            if (context.Request["action"] == "addFilter")
            {
                const string sql = "INSERT INTO tsysAssetGroupFilter (AssetGroupID, Compare, Operator, CompareValue, VersionCompareValue) VALUES (@assetGroup, @filterType , @op, @filter, @version)";
                // ExecuteInsert hands back the new filter id through its out parameter, and the
                // response row sends that id to the client.
                DB.ExecuteInsert(sql, out filterID, DB.NewDBParameter("@assetGroup", assetGroupID),
                    DB.NewDBParameter("@filterType", filterType),
                    DB.NewDBParameter("@op", op),
                    DB.NewDBParameter("@filter", filter),
                    DB.NewDBParameter("@version", version));
            }
            else if (context.Request["action"] == "editFilter")
            {
                // For edits the filter id comes from the request, and AssetGroupID is not changed.
                filterID = int.Parse(context.Request["filterID"]);
                const string sql = "UPDATE tsysAssetGroupFilter SET Compare=@filterType , Operator=@op, CompareValue=@filter, VersionCompareValue = @version WHERE FilterID = @id";
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@filterType", filterType),
                    DB.NewDBParameter("@op", op),
                    DB.NewDBParameter("@filter", filter),
                    DB.NewDBParameter("@id", filterID),
                    DB.NewDBParameter("@version", version));
            }

            // Value shown in the grid
            switch (filterType)
            {
                // Type 3 shows the software value followed by its version compare text.
                case 3:
                    displayValue = filter + " " + version;
                    break;
                // Types 7, 12, 14 and 18 store an id; the grid shows the matching name, looked up
                // with the same queries as the public GetXByID helpers below.
                case 7:
                    displayValue = DB.ExecuteScalar("SELECT AssetTypeName FROM tsysAssetTypes WHERE AssetType = @ID",
                        DB.NewDBParameter("@ID", filter)).ToString();
                    break;
                case 12:
                    displayValue = DB.ExecuteScalar("SELECT StateName FROM tblState WHERE State = @ID",
                        DB.NewDBParameter("@ID", filter)).ToString();
                    break;
                case 14:
                    displayValue = DB.ExecuteScalar("SELECT Domainrolename FROM tblDomainroles WHERE Domainrole = @ID",
                        DB.NewDBParameter("@ID", filter)).ToString();
                    break;
                case 18:
                    displayValue = DB.ExecuteScalar("SELECT Chassisname FROM tsysChassisTypes WHERE ChassisType = @ID",
                        DB.NewDBParameter("@ID", filter)).ToString();
                    break;
                default:
                    break;
            }

            // The trailing empty string keeps the row the same width as the one the filter grid
            // already renders.
            returnObject.AddedRows.Add(new string[] { filterID.ToString(), filterType.ToString(), filterName, operatorName, displayValue, "" });
            page.Response.Write(returnObject.GetJson());
        }

        /// <summary>
        /// Deletes one filter row by "filterID" and writes no response; a missing or non-numeric id
        /// throws before the delete.
        /// </summary>
        private static void delFilter()
        {
            HttpContext context = System.Web.HttpContext.Current;
            int filterID = int.Parse(context.Request["filterID"]);

            const string sql = "DELETE tsysAssetGroupFilter WHERE FilterID = @id";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@id", filterID));
        }

        /// <summary>
        /// function to get assettype by to dynamic item compare
        /// </summary>
        /// <param name="id">tyep ID</param>
        /// <returns></returns>
        public static string GetAssetTypeByID(int id)
        {
            // Returns the asset type name for an id, the same lookup SaveFilter runs for filter
            // type 7.
            const string sql = "SELECT AssetTypeName FROM tsysAssetTypes WHERE AssetType = @ID";
            string name = DB.ExecuteScalar(sql, DB.NewDBParameter("@ID", id)).ToString();
            return name;
        }

        /// <summary>
        /// function to get state name relative to the ID
        /// </summary>
        /// <param name="id">state ID</param>
        /// <returns>the related name in tblState</returns>
        public static string GetStateByID(int id)
        {
            // Same lookup SaveFilter runs for filter type 12.
            const string sql = "SELECT StateName FROM tblState WHERE State = @ID";
            string name = DB.ExecuteScalar(sql, DB.NewDBParameter("@ID", id)).ToString();
            return name;
        }

        /// <summary>
        /// function to get domain role by id
        /// </summary>
        /// <param name="id">unique domain role</param>
        /// <returns></returns>
        public static string GetDomainRoleByID(int id)
        {
            // Same lookup SaveFilter runs for filter type 14.
            const string sql = "SELECT Domainrolename FROM tblDomainroles WHERE Domainrole = @ID";
            string name = DB.ExecuteScalar(sql, DB.NewDBParameter("@ID", id)).ToString();
            return name;
        }

        /// <summary>
        /// function to get Chassis by id
        /// </summary>
        /// <param name="id">unique Chassis</param>
        /// <returns></returns>
        public static string GetChassisByID(int id)
        {
            // Same lookup SaveFilter runs for filter type 18.
            const string sql = "SELECT Chassisname FROM tsysChassisTypes WHERE ChassisType = @ID";
            string name = DB.ExecuteScalar(sql, DB.NewDBParameter("@ID", id)).ToString();
            return name;
        }

        /// <summary>
        /// get the custom value format for the operator depending on the selected dynamic item
        /// </summary>
        public static void GetCustom()
        {
            // Writes the Type and Values columns of one custom field as a small JSON object, so
            // the client can pick the right input for the chosen filter.
            HttpContext context = System.Web.HttpContext.Current;

            // "compare" must be a custom filter id from 19 to 38; other ids throw at the
            // dictionary lookup, and a key with no definition row throws at Rows[0].
            int index = int.Parse(context.Request["compare"]);

            const string sql = "SELECT * FROM tsysCustomNames WHERE Customname = @customName";
            DataTable _table =   DB.ExecuteDataset(sql, DB.NewDBParameter("@customName",customFiltername[index]));

            // The JSON is built by string concatenation, so the two column values appear in it
            // exactly as stored.
            string tipo = "{\"type\":\"" + _table.Rows[0]["Type"] + "\",\"values\":\"" + _table.Rows[0]["Values"] + "\"}";

            context.Response.Write(tipo);
        }

        /// <summary>
        /// Returns the numeric type of the custom field behind a filter id from 19 to 38, the same
        /// value SaveFilter reads before deciding on the Yes/No default or the date conversion.
        /// </summary>
        public static int GetCustomType(int compare)
        {
            const string sql = "SELECT Type FROM tsysCustomNames WHERE Customname = @customName";
            int type = int.Parse(DB.ExecuteScalar(sql, DB.NewDBParameter("@customName", customFiltername[compare])).ToString());
            return type;
        }
        #endregion
    }
}
