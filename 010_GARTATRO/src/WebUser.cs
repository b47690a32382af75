/*
 * Builds the per-request picture of the current web user from the ASP.NET identity and the
 * database. The constructor resolves domain and user name, a display name, the report refresh
 * setting and the asset state. It then calls FillDefault to load or create the user's tsyswebusers
 * row and seed default tabs, and RefreshRoles to collect Windows groups and map them to WebRole
 * values through tsyswebroles. IsInRole and the two Check methods read those roles to let a
 * request through or redirect it. Every path reads HttpContext.Current, so an instance can only be
 * built and used inside a request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Principal;
using System.Web;

namespace GARTATRO
{

    //----------------------
    //This object contians the data about the logged in user.
    //--
    public class WebUser
    {
        #region "Variables"

        public ArrayList Groups;
        /// <summary>
        /// Set together with IsAuthenticated in the constructor, always to the opposite value.
        /// </summary>
        public bool IsAnonymous;
        public bool IsAuthenticated;

        /// <summary>
        /// Part of the identity name before the backslash, or "." for an anonymous request.
        /// </summary>
        public string UserDomain;

        public string UserName;
        /// <summary>
        /// Copied from Reportrefresh in Tsysconfig once, when the user is constructed.
        /// </summary>
        public int refreshreporttotal;
        /// <summary>
        /// Client address from Request.UserHostAddress, captured at construction.
        /// </summary>
        public string IP;

        #endregion

        #region "Privates"

        /// <summary>
        /// Stays null unless the constructor finds a tsysconfig row; a DBNull assetstate becomes an
        /// empty string.
        /// </summary>
        private string _assetState;
        private License _license;
        /// <summary>
        /// Filled only by RefreshRoles, which clears it first; readonly, so WebRoles always hands
        /// out this same list object.
        /// </summary>
        private readonly List<WebRole> _roles = new List<WebRole>();
        /// <summary>
        /// Windows group names of the logon identity, held as account names or raw SID strings;
        /// cleared and refilled by RefreshRoles and searched by IsInGroup.
        /// </summary>
        private readonly ArrayList _groupsWindows = new ArrayList();
        private Tr.Language _language;
        public string Displayname = string.Empty;
        /// <summary>
        /// The default of 1 is replaced by FillDefault with the stored page id or the id of a newly
        /// inserted row.
        /// </summary>
        public int PageID = 1;

        /// <summary>
        /// Empty means not loaded yet: the DateFormat getter queries the database while it is
        /// empty, and FillDefault fills it for a new user. It holds the pattern without the quote
        /// escaping the getter adds.
        /// </summary>
        private string _dateFormat = string.Empty;

        #endregion

        #region "Initialisation"

        /// <summary>
        /// Order matters here: UserDomain and UserName must be set before FillDefault and
        /// RefreshRoles, because both key their queries on WindowsName or match against it.
        /// </summary>
        public WebUser()
        {
            License = new License();
            Lang = Tr.Language.En;
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                IsAnonymous = false;
                IsAuthenticated = true;
                string temp = HttpContext.Current.User.Identity.Name;
                var usernamestr = temp.Split('\\');

                UserDomain = usernamestr[0];
                UserName = usernamestr[1];

                // check for displayname in database
                string sqlw =
                    "select displayname from tbladusers where username=@username and userdomain=@userdomain";
                DataTable dsw = DB.ExecuteDataset(sqlw, DB.NewDBParameter("@username", this.UserName),
                                                  DB.NewDBParameter("@userdomain", this.UserDomain));
                if (dsw.Rows.Count > 0)
                {
                    Displayname = dsw.Rows[0]["Displayname"].ToString().Trim();
                    if (this.Displayname == "")
                    {
                        this.Displayname = this.UserDomain + "\\" + this.UserName;
                    }
                }
                else
                {
                    this.Displayname = this.UserDomain + "\\" + this.UserName;
                }

                dsw = null;
            }
            else
            {
                // All anonymous requests share the WindowsName ".\Unauthenticated", so they also
                // share one tsyswebusers row and its tabs.
                IsAnonymous = true;
                IsAuthenticated = false;
                this.UserDomain = ".";
                this.UserName = "Unauthenticated";
                this.Displayname = "Default user";
            }

            // The direct cast needs an int value back from the query.
            this.refreshreporttotal =
                (int)
                DB.ExecuteScalar("SELECT Reportrefresh FROM Tsysconfig");

            // FillDefault may set _dateFormat for a new user, and RefreshRoles relies on the
            // identity fields set above.
            FillDefault();
            RefreshRoles();
            this.IP = HttpContext.Current.Request.UserHostAddress;

            //asset state
            DataTable config = DB.ExecuteDataset("select assetstate from tsysconfig");
            // With no config row _assetState stays null, so AssetState can return null; a DBNull
            // value gives an empty string instead.
            if (config.Rows.Count > 0)
            {
                if (config.Rows[0]["assetstate"] != System.DBNull.Value)
                {
                    _assetState = (string)config.Rows[0]["assetstate"] ?? "";
                }
                else
                {
                    _assetState = "";
                }
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Returns the live list that RefreshRoles fills, not a copy, so changes made through it
        /// affect later IsInGroup checks.
        /// </summary>
        public ArrayList WindowsGroups
        {
            get { return _groupsWindows; }
        }

        public List<WebRole> WebRoles
        {
            get { return _roles; }
        }

        public GARTATRO.License License
        {
            get { return _license; }
            set { _license = value; }
        }

        public Tr.Language Lang
        {
            get { return _language; }
            set { _language = value; }
        }

        /// <summary>
        /// Rebuilt on every read from UserDomain and UserName, and used as the username key for
        /// tsyswebusers rows.
        /// </summary>
        public string WindowsName
        {
            get { return this.UserDomain + "\\" + this.UserName; }
        }

        public string AssetState
        {
            get { return _assetState; }
        }


        /// <summary>
        /// The getter loads the stored pattern once and caches it in _dateFormat; later reads skip
        /// the database until the field is empty again.
        /// </summary>
        public string DateFormat
        {
            get
            {
                if (_dateFormat == "")
                {
                    DataTable dsw;
                    try
                    {
                        string sqlw = "select dateformat from tsyswebusers where username=@username";
                        dsw = DB.ExecuteDataset(sqlw, DB.NewDBParameter("@username", WindowsName));
                        _dateFormat = dsw.Rows[0]["dateformat"].ToString();
                        // Only three patterns are accepted; any other stored value, including an
                        // empty one, becomes MM/dd/yyyy.
                        switch (dsw.Rows[0]["dateformat"].ToString())
                        {
                            case "dd/MM/yyyy":
                            case "MM/dd/yyyy":
                            case "yyyy-MM-dd":
                                _dateFormat = dsw.Rows[0]["dateformat"].ToString();
                                break;
                            default:
                                _dateFormat = "MM/dd/yyyy";
                                break;
                        }
                        if (_dateFormat == "")
                        {
                            _dateFormat = "dd/MM/yyyy";
                        }
                    }
                    catch
                    {
                        // Reached when the query fails or finds no row for WindowsName, because
                        // Rows[0] then throws; the result is dd/MM/yyyy.
                        _dateFormat = "dd/MM/yyyy";
                    }
                    dsw = null;
                }
                // Quotes the separators so .NET date formatting prints them literally instead of
                // the culture's separator: dd/MM/yyyy is returned as dd'/'MM'/'yyyy, and
                // yyyy-MM-dd as yyyy'-'MM'-'dd.
                return _dateFormat.Replace("/", "'/'").Replace("-", "'-'");
            }
            set
            {
                // Caches and saves the raw pattern without escaping; the getter adds the quotes on
                // each read. Setting an empty value makes the next read query the database again.
                _dateFormat = value;
                string sqlw = "update tsyswebusers set dateformat=@dateformat where username=@username";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@dateformat", value), DB.NewDBParameter("@username",
                                                                                                     this.WindowsName));
            }
        }

        public string JDateFormat
        {
            // Traced from the escaped pattern: dd'/'MM'/'yyyy becomes dd'/'mm'/'yyyy, then
            // dd'/'mm'/'yy, then dd/mm/yy; yyyy'-'MM'-'dd ends as yy-mm-dd.
            get { return this.DateFormat.Replace("MM", "mm").Replace("yyyy", "yy").Replace("'/'", "/").Replace("'-'", "-"); }
        }

        public string DateFormatTime
        {
            // Appends a 24-hour time to the escaped date, e.g. dd'/'MM'/'yyyy HH:mm:ss.
            get { return this.DateFormat + " HH:mm:ss"; }
        }

        public bool ShowLicenseWarning
        {
            get
            {
                // Warns for an Edition of 0, a Trial edition or an ExpiredKey status; any other
                // combination returns false.
                if (License.Edition == 0 || this.License.Edition == LicenseType.Trial ||
                    this.License.Status == LicenseStatus.ExpiredKey)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Counts the assets of the given type, with a different threshold per type: Windows
        /// returns true from 75, Monitor never does, and any other type returns true from 5. A type
        /// with no assets yields no row and returns false. Example: 80 Windows assets give true, 4
        /// assets of another type give false.
        /// </summary>
        public bool ShowTrialMaximum(int assettype)
        {
            string sql =
                "SELECT Assettype, COUNT(AssetID) AS total FROM tblAssets GROUP BY Assettype HAVING (Assettype = @Assettype)";
            DataTable dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@Assettype", assettype));
            if (dt != null && dt.Rows.Count > 0)
            {
                if (assettype == AssetType.Windows && (int)dt.Rows[0]["Total"] >= 75)
                {
                    return true;
                }
                if (assettype == AssetType.Monitor)
                {
                    return false;
                }
                if (assettype != AssetType.Windows && (int)dt.Rows[0]["Total"] >= 5)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Loads the user's tsyswebusers row by WindowsName or creates it, then makes sure the
        /// resulting PageID owns at least one tab. A new row gets a date format guessed from the
        /// browser's first preferred language, and its inserted id becomes PageID.
        /// </summary>
        private void FillDefault()
        {
            // GET SAVED CONFIGURATION
            string sqlw = "SELECT * FROM tsyswebusers WHERE username=@username";
            int outid;

            DataTable dsw = DB.ExecuteDataset(sqlw, DB.NewDBParameter("@username", this.WindowsName));
            if (dsw.Rows.Count > 0)
            {
                // An existing user keeps the stored pageid; the date format is left for the
                // DateFormat getter to load lazily.
                PageID = Convert.ToInt32(dsw.Rows[0]["pageid"]);
            }
            else
            {
                try
                {
                    _dateFormat = "dd/MM/yyyy"; // use def int

                    try
                    {
                        // UserLanguages[0] is the first Accept-Language entry; a missing header or
                        // an unknown culture name throws and lands in the catch below, keeping
                        // dd/MM/yyyy.
                        CultureInfo _currentCulture =
                            CultureInfo.CreateSpecificCulture(HttpContext.Current.Request.UserLanguages[0]);
                        // Only the first character of the culture's short date pattern decides.
                        // en-US has M/d/yyyy and gives MM/dd/yyyy, a pattern starting with d gives
                        // dd/MM/yyyy, one starting with y gives yyyy-MM-dd, and anything else
                        // keeps the dd/MM/yyyy set above.
                        if (Strings.Left(_currentCulture.DateTimeFormat.ShortDatePattern, 1) == "M")
                        {
                            _dateFormat = "MM/dd/yyyy";
                        }
                        else if (Strings.Left(_currentCulture.DateTimeFormat.ShortDatePattern, 1) == "d")
                        {
                            _dateFormat = "dd/MM/yyyy";
                        }
                        else if (Strings.Left(_currentCulture.DateTimeFormat.ShortDatePattern, 1) == "y")
                        {
                            _dateFormat = "yyyy-MM-dd";
                        }
                    }
                    catch
                    {
                        _dateFormat = "dd/MM/yyyy";
                    }


                    sqlw = "insert into tsyswebusers (username,Dateformat) values (@username,@dateformat)";
                    // The id handed back through outid becomes PageID, so the tabs seeded below
                    // attach to this new row.
                    DB.ExecuteInsert(sqlw, out outid, DB.NewDBParameter("@username", this.WindowsName),
                                     DB.NewDBParameter("@dateformat", _dateFormat));

                    PageID = outid;
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // Runs for existing users too: any page with no tabs, whether new or emptied, is
            // seeded again with the default set.
            sqlw = "SELECT TemplateID FROM tsysWebTabs WHERE PageID = @p1";
            if (DB.ExecuteDataset(sqlw, DB.NewDBParameter("@p1", PageID)).Rows.Count == 0)
            {
                // The seeded tabs get fixed names and TemplateIDs; Sortorder runs 1 to 6 across
                // the six tabs, and GlobalTabs is 0 for all of them.
                sqlw = "INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) "
                       + "VALUES ('Main page',@PageID,6, 1, 0)";
                // Each tab insert returns its id in outid, and every control insert after it uses
                // that id as TabID. A tab's controls must therefore be inserted after the tab and
                // before the next tab insert overwrites outid.
                DB.ExecuteInsert(sqlw, out outid, DB.NewDBParameter("@PageID", PageID));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,14,1,3,'')";
                // Each control row places a ControlID at a RowID and ColumnID within the tab, with
                // a state string that is either empty or holds that control's settings as XML.
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,11,2,3,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,10,3,3,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,26,5,3,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,12,1,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,18,3,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,13,2,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                // This state holds chart settings as XML: the chart report name, chart type,
                // height, and data and legend options.
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,4,1,'<state><chartreport>web50repchartAssettype</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,2,'<state><chartreport>web50repChartAssetSum</chartreport><charttype>Column</charttype><txtheight>auto</txtheight><showdata>false</showdata><showlegend>false</showlegend><legendposition>e</legendposition></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,9,5,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));

                // Servers Tab
                sqlw = "INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder, GlobalTabs) "
                       + "VALUES ('Servers',@PageID,6,2,0)";
                // The same pattern repeats for each following tab: insert the tab, then insert its
                // controls against the new outid.
                DB.ExecuteInsert(sqlw, out outid, DB.NewDBParameter("@PageID", PageID));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>4</SelectPage></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,15,1,3,'<state><domain></domain><domainrole>2</domainrole><days>7</days></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,25,1,1,'<state><days>7</days><title>Server errors</title><top>50</top><height>350</height><filters><filt><filter>1</filter><operator>1</operator><selector>3</selector></filt><filt><filter>2</filter><operator>1</operator><selector>9</selector></filt><filt><filter>3</filter><operator>1</operator><selector>9</selector></filt></filters></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,25,2,1,'<state><days>7</days><title>Domain controller errors</title><top>50</top><height>350</height><filters><filt><filter>1</filter><operator>1</operator><selector>3</selector></filt><filt><filter>4</filter><operator>1</operator><selector>9</selector></filt><filt><filter>5</filter><operator>1</operator><selector>9</selector></filt></filters></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,2,2,'<state><report>web40repallservers</report><reporttitle>Server: All servers</reporttitle><height>350</height></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));

                // Software Tab
                sqlw = "INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) "
                       + "VALUES ('Software',@PageID,6,3,0)";
                DB.ExecuteInsert(sqlw, out outid, DB.NewDBParameter("@PageID", PageID));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'<state><SelectPage>2</SelectPage></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,4,1,2,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,19,1,3,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,24,2,3,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,17,1,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,3,2,'<state><report>web40repsoftchangeslast24h</report><reporttitle>Software: Changes in the last 24 hours</reporttitle><height>350</height></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));

                // Hardware Tab
                sqlw = "INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) "
                       + "VALUES ('Hardware',@PageID,3,4,0)";
                DB.ExecuteInsert(sqlw, out outid, DB.NewDBParameter("@PageID", PageID));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'<state>  <SelectPage>3</SelectPage></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,6,4,2,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,5,1,2,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repbiosage</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repchartcompmanufacturer</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,16,3,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,3,2,'<state><SelectPage>7</SelectPage></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));

                // Active Directory
                sqlw = "INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) "
                       + "VALUES ('Active Directory',@PageID,2,5,0)";
                DB.ExecuteInsert(sqlw, out outid, DB.NewDBParameter("@PageID", PageID));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,7,1,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,8,2,1,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,2,2,2,'')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>6</SelectPage></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));

                // General
                sqlw = "INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) "
                       + "VALUES ('General',@PageID,6,6,0)";
                DB.ExecuteInsert(sqlw, out outid, DB.NewDBParameter("@PageID", PageID));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,15,2,3,'<state><domain></domain>  <domainrole>3</domainrole>  <days>7</days></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>5</SelectPage></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,22,1,3,'<state><bookmarks><b><title>Google</title><link>http://www.google.com</link></b><b><title>Ralvorix</title><link>http://www.ralvorix.example/</link></b></bookmarks></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repchartwinlang</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,1,1,'<state><chartreport>web50repchartwinOS</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
                sqlw =
                    "INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,2,2,'<state><report>web50repallscanningerrors</report><reporttitle>Error: All scanning errors</reporttitle><height>350</height></state>')";
                DB.ExecuteNonQuery(sqlw, DB.NewDBParameter("@tabid", outid));
            }

            dsw = null;
        }

        /// <summary>
        /// Rebuilds both lists from scratch on every call, so calling it again picks up changed
        /// group membership or role definitions. Unauthenticated requests end with both lists
        /// empty.
        /// </summary>
        public void RefreshRoles()
        {
            _groupsWindows.Clear();
            _roles.Clear();

            // fill windows groups
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                if (HttpContext.Current.Request.LogonUserIdentity != null &&
                    HttpContext.Current.Request.LogonUserIdentity.Groups != null)
                {
                    foreach (IdentityReference grp in HttpContext.Current.Request.LogonUserIdentity.Groups)
                    {
                        try
                        {
                            // Translates each group SID to an account name; if that throws, the
                            // raw SID string is kept instead, and a group for which both fail is
                            // skipped.
                            _groupsWindows.Add(grp.Translate(typeof (NTAccount)).ToString());
                        }
                        catch
                        {
                            try
                            {
                                _groupsWindows.Add(grp.Value);
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Every role row is tested against the collected groups; a match adds its authid,
                // parsed as Int16 and cast to WebRole.
                DataTable dt = DB.ExecuteDataset("select * from tsyswebroles");

                foreach (DataRow r in dt.Rows)
                {
                    if (IsInGroup(r["authmembers"].ToString()))
                    {
                        _roles.Add((WebRole) Convert.ToInt16(r["authid"].ToString()));
                    }
                }
            }
        }

        private bool IsInGroup(string checkr)
        {
            if (checkr.Trim() == "")
            {
                // everyone
                return true;
            }
            // check if in list of groups
            string[] roles = checkr.Split(Convert.ToChar(","));
            foreach (string role in roles)
            {
                foreach (object group in _groupsWindows)
                {
                    if (group.ToString().ToLowerInvariant().Trim() == role.ToLowerInvariant().Trim())
                    {
                        return true;
                    }
                }
                if ((this.UserDomain + "\\" + this.UserName).ToLowerInvariant().Trim() == role.ToLowerInvariant().Trim())
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsInRole(WebRole rolename)
        {
            // An unauthenticated request passes every role check; for authenticated users the
            // result depends on the roles RefreshRoles collected.
            return !HttpContext.Current.User.Identity.IsAuthenticated || _roles.Contains(rolename);
        }

        public void CheckWebsiteAccess()
        {
            // Redirects to noaccess.aspx?failed=1 under General.PathPrefix() when WebsiteAccess is
            // missing; the one-argument Response.Redirect ends the response, so nothing after the
            // call runs.
            if (!IsInRole(WebRole.WebsiteAccess))
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1");
            }
        }

        public void CheckRoleRedirect(WebRole rolename)
        {
            // Applies the same redirect as CheckWebsiteAccess, for whatever role is passed in.
            if (!IsInRole(rolename))
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1");
            }
        }

        #endregion
    }
}
