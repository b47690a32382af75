/*
 * Serves the deployment pages, covering both the schedule list and the deployment configurations
 * that link packages to schedules and targets. The public Load entry point reads the request's
 * action. For non-postback requests it fills the ref outputs the page renders, or it carries out
 * small edits, deletes and the asset lookup. For postbacks it saves a schedule or a configuration.
 * Save and delete handlers write JSON straight to the response through JsReturnObject. Successful
 * schedule and configuration writes call the parameterless Load, which stamps the Deployment time
 * in tsysupdate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Globalization;
using System.Collections;
using System.Text;
using System.Linq;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
	/// <summary>
	/// Keeps no state of its own. Every method reads its input from HttpContext.Current. Each one
	/// either assigns the ref arguments handed down from the page or writes a response body.
	/// </summary>
	public static class DeploymentSchedules
	{
		// outputs
		public static void Load(ref DataTable schedules, ref DataTable configs, ref DataRow currentSchedule, ref DataRow currentConfig, ref DataTable packages, ref DataTable assetGroups, ref DataTable reports, ref DataTable assets, ref DataTable selectedAsset, ref Dictionary<int, List<string>> selectedAssets, ref DataRow settings, ref Dictionary<string, DateTime> executions, ref Dictionary<string, DateTime> execution, ref DataTable scanningServers)
		{
			// The role check runs before any action is handled. Only the outputs that belong to
			// the matched action are assigned, and the rest keep the values the page passed in.
			User.Current().CheckRoleRedirect( WebRole.Deployment );

			Page p = (Page)HttpContext.Current.Handler;
			HttpContext context = HttpContext.Current;

			if (!p.IsPostBack)
			{
				// The action parameter is lowercased and matched exactly. It must be present on
				// every request, because ToLower is called on it without a null check.
				switch (context.Request["action"].ToLower())
				{
					case "loadschedules":
						Load(ref schedules);
						break;
					case "editschedule":
						Load(ref currentSchedule);
						break;
					case "delschedule":
						DeleteSchedule();
						break;
                    case "cascadeschedules":
                        CascadeDelete();
                        break;
					case "scheduletbl":
						UpdateName();
						break;
					case "loadconfigs":
						Load(ref configs, ref selectedAssets, ref execution, ref scanningServers);
						break;
					case "addconfig":
						Load(ref currentConfig, ref packages, ref schedules, ref assetGroups, ref reports, ref assets, ref selectedAsset, ref settings);
						break;
					case "editconfig":
						Load(ref currentConfig, ref packages, ref schedules, ref assetGroups, ref reports, ref assets, ref selectedAsset, ref settings);
						break;
					case "delconfig":
						DeleteConfig();
						break;
					case "showlastexecuted":
						Load(ref executions);
						break;
					case "getassetslist":
						GetAssets();
						break;
				}
				// This check runs after the switch and uses Contains, not equality. Any action
				// whose text includes "chkconfigtbl" toggles a configuration's Enabled flag, even
				// if the switch has already handled that action.
				if (context.Request["action"].ToLower().Contains("chkconfigtbl"))
					UpdateConfig();

				// Returning here keeps the postback save branch below from running on a
				// non-postback request.
				return;
			}

			// Postbacks carry the add and edit forms, so the add and edit actions reach the same
			// save method, which tells the two apart by the action again.
			switch (context.Request["action"].ToLower())
			{
				case "addschedule":
					SaveSchedule();
					break;
				case "editschedule":
					SaveSchedule();
					break;
				case "addconfig":
					SaveConfig();
					break;
				case "editconfig":
					SaveConfig();
					break;
			}
		}

		private static void Load()
		{
			// Called after each schedule or configuration write, so tsysupdate records the time of
			// the latest deployment change on its Config = 1 row.
			DB.ExecuteNonQuery("UPDATE tsysupdate SET Deployment = getDate() WHERE Config = 1");
		}

		private static void Load(ref DataTable schedules)
		{
			schedules = DB.ExecuteDataset("SELECT * FROM tsysSchedule");
		}

		private static void Load(ref DataRow currentSchedule)
		{
			HttpContext context = HttpContext.Current;
			int id = Int32.Parse(context.Request["scheduleID"]);

			// Rows[0] assumes the scheduleID exists; an unknown or non-numeric ID throws instead
			// of returning an empty row.
			currentSchedule = DB.ExecuteDataset("SELECT * FROM tsysSchedule WHERE ScheduleID = @id", DB.NewDBParameter("@id", id)).Rows[0];
		}

		private static void SaveSchedule()
		{
			// Builds the stored fields from the form for the chosen execution mode: StartTime,
			// Interval in ticks, WeekDays and MonthDays bit masks, and ExecutionMode. It also
			// builds the display texts startTimeString and repeat, inserts or updates
			// tsysSchedule, and answers with a JSON row or an error message.
			HttpContext context = HttpContext.Current;
			//return buffer object
			JsReturnObject _return = new JsReturnObject();

			try
			{
				//GetInput
				string execMode = context.Request["executionMode"];
				string scheduleName = context.Request["name"];
				if (scheduleName == "")
					throw new ArgumentException("Schedule name must be filled in");
				if (context.Request["startTime"] == "")
					throw new ArgumentException("Start time must be filled in");

				// The start time must match the current user's DateFormatTime exactly; a mismatch
				// raises FormatException, which is reported as "Invalid date format!".
				DateTime startTime = DateTime.ParseExact(context.Request["startTime"], User.Current().DateFormatTime, null);
				// Only one of the three mode panels posts its ExecuteTimes field, so the first
				// non-null one is used. The value "once" means a single run per selected day.
				string executeTimes = context.Request["DayExecuteTimes"] ?? context.Request["WeekExecuteTimes"] ?? context.Request["MonthExecuteTimes"];

				string startTimeString = "";
				string repeat = "";
				long interval = 0;
				int monthDays = 0;
				int weekDays = 0;

				// An execution mode outside these four cases leaves interval, masks and texts at
				// their defaults of 0 and empty strings.
				switch (execMode)
				{
					case "Interval":
						int repHours = int.Parse(context.Request["repeatHours"]);
						int repMins = int.Parse(context.Request["repeatMins"]);
						int repDays = int.Parse(context.Request["repeatDays"]);
						// At least one of the three parts must be non-zero; 0 days, 0 hours and 0
						// minutes is rejected.
						if (repHours == 0 && repMins == 0 && repDays == 0)
							throw new ArgumentException("Repeat interval should at least have 1 minute");

						// The interval is stored as TimeSpan ticks. For example, 1 day, 2 hours
						// and 30 minutes is 95,400 seconds, which is 954,000,000,000 ticks.
						interval = MakeInterval(repDays, repHours, repMins, 0);
						repeat = "Every " + repDays + "d, " + repHours + "h, " + repMins + "m";
						// Formats with the user's date-time pattern and keeps the text before the
						// first space, which is the date part when the pattern puts the time after
						// a space.
						startTimeString = "Starts on " + startTime.Date.ToString(User.Current().DateFormatTime).Split(' ')[0];

						break;
					case "Daily":
						if (executeTimes != "once")
						{
							// A day that repeats stores its repeat period in hours, taken from
							// DayInterval.
							int hours = int.Parse(context.Request["DayInterval"]);

							interval = MakeInterval(0, hours, 0, 0);
							repeat = "Every " + hours + " hours";
						}
						else
						{
							// A single daily run is stored as a 24-hour interval, with "None"
							// shown as the repeat text.
							interval = MakeInterval(0, 24, 0, 0);
							repeat = "None";
						}
						startTimeString = "Everyday";
						break;
					case "Weekly":
						// When repeatWeekDays is absent altogether, this block is skipped and the
						// schedule is saved with weekDays 0 and an interval of 0. An empty value
						// throws instead.
						if (context.Request["repeatWeekDays"] != null)
						{
							string[] weekdaystr = context.Request["repeatWeekDays"].Split(',');
							ArrayList day = new ArrayList();
							// The en-US abbreviated names are used so the displayed day names do
							// not depend on the server culture. Index 0 is Sunday.
							CultureInfo ci = new CultureInfo("en-US");
							string[] dag = ci.DateTimeFormat.AbbreviatedDayNames;

							//store selected weekdays as string + int/flags
							if (context.Request["repeatWeekDays"] != "")
							{
								foreach (string str in weekdaystr)
								{
									int i = int.Parse(str);
									// Day numbers are 1-based, and day i sets bit i-1. For
									// example, "1,3" gives 1 | 4 = 5 and the names Sun and Tue.
									int bit = 1 << (i - 1);
									weekDays = weekDays | bit;
									day.Add(dag[i - 1]);
								}
							}
							else
								throw new ArgumentException("No days are selected!");

							if (executeTimes != "once")
							{
								int hours = int.Parse(context.Request["WeekInterval"]);
								interval = MakeInterval(0, hours, 0, 0);
								repeat = "Every " + hours + " hours";
							}
							else
							{
								interval = MakeInterval(0, 24, 0, 0);
								repeat = "None";
							}
							startTimeString = "Every " + string.Join(", ", day.ToArray());
						}
						break;
					case "Monthly":
						// As with Weekly, an absent repeatDays field skips the whole block,
						// leaving monthDays and interval at 0.
						if (context.Request["repeatDays"] != null)
						{
							if (context.Request["repeatDays"] != "")
							{
								string[] days = context.Request["repeatDays"].Split(',');
								// The mask and the display text are built from the same day list,
								// so both agree on which days are selected.
								monthDays = StoreMonthDays(days);
								List<string> parsedDaysList = ParseMonthDays(days);
								startTimeString = "Every " + string.Join(", ", parsedDaysList.ToArray());
							}
							else
							{
								throw new ArgumentException("No days are selected!");
							}

							if (executeTimes != "once")
							{
								int hours = int.Parse(context.Request["MonthInterval"]);
								interval = MakeInterval(0, hours, 0, 0);
								repeat = "Every " + hours + " hours";
							}
							else
							{
								interval = MakeInterval(0, 24, 0, 0);
								repeat = "None";
							}
						}
						break;
					case "Once":
						startTimeString = "On " + startTime.Date.ToString(User.Current().DateFormatTime).Split(' ')[0];
						repeat = "None";
						break;
				}

				int scheduleID = 0;
				// On add, ExecuteInsert returns the new ID through scheduleID so it can be sent
				// back in the JSON row.
				if (context.Request["action"].ToLower() == "addschedule")
					DB.ExecuteInsert("INSERT INTO tsysSchedule(ScheduleName, StartTime, MonthDays, WeekDays, Interval, ExecutionMode) VALUES( @ScheduleName, @StartTime, @MonthDays, @WeekDays, @Interval, @ExecutionMode)",
						out scheduleID, DB.NewDBParameter("@ScheduleName", scheduleName.Trim()), DB.NewDBParameter("@StartTime", startTime), DB.NewDBParameter("@MonthDays", monthDays), DB.NewDBParameter("@WeekDays", weekDays), DB.NewDBParameter("@Interval", interval), DB.NewDBParameter("@ExecutionMode", execMode));
				else if (context.Request["action"].ToLower() == "editschedule")
				{
					scheduleID = int.Parse(context.Request["scheduleID"]);

					// The old values are read before the update, so they can be compared with the
					// new ones afterwards.
					DataRow current = DB.ExecuteDataset("SELECT StartTime, Interval, WeekDays, MonthDays, ExecutionMode FROM tsysSchedule WHERE ScheduleID = @scheduleid", DB.NewDBParameter("@scheduleid", scheduleID)).Rows[0];
					DB.ExecuteNonQuery("UPDATE tsysSchedule SET ScheduleName = @ScheduleName, StartTime = @StartTime, MonthDays = @MonthDays, WeekDays = @WeekDays, Interval = @Interval, ExecutionMode = @ExecutionMode WHERE ScheduleID = @ScheduleID", 
						DB.NewDBParameter("@ScheduleName", scheduleName.Trim()), DB.NewDBParameter("@StartTime", startTime), DB.NewDBParameter("@MonthDays", monthDays), DB.NewDBParameter("@WeekDays", weekDays), DB.NewDBParameter("@Interval", interval), DB.NewDBParameter("@ExecutionMode", execMode), DB.NewDBParameter("@ScheduleID", scheduleID));

					// When any timing field changes, every configuration linked to this schedule
					// is flagged HasChanged. A change to the name alone does not set the flag.
					if ((DateTime)current["StartTime"] != startTime || (long)current["Interval"] != interval || (byte)current["WeekDays"] != weekDays || (int)current["MonthDays"] != monthDays || (string)current["ExecutionMode"] != execMode)
						DB.ExecuteNonQuery("UPDATE tsysPackageSchedule SET HasChanged = 1 WHERE ScheduleID = @scheduleid", DB.NewDBParameter("@scheduleid", scheduleID));
				}

				Load();

				// Seven cells for the client table: name, ID, formatted start, mode, start text,
				// repeat text and an empty last cell.
				_return.AddedRows.Add(new string[] { scheduleName, scheduleID.ToString(), startTime.ToString( User.Current().DateFormatTime), execMode, startTimeString, repeat, "" });
			}
			catch (FormatException)
			{
				// Besides the start time, the int.Parse calls on the repeat fields also end up
				// here when the text is not numeric.
				_return.Error = true;
				_return.Emsg = "Invalid date format!";
			}
			catch (NullReferenceException)
			{
				_return.Error = true;
				// Missing request fields surface as nulls that fail on use, and they are reported
				// as a generic "fill in all fields" message.
				_return.Emsg = "All fields must be filled in!";
			}
			catch (ArgumentException ex)
			{
				_return.Error = true;
				_return.Emsg = ex.Message;
			}
			catch (Exception ex)
			{
				_return.Error = true;
				_return.Emsg = ex.Message;
			}

			context.Response.Write(_return.GetJson());
		}

		/// <summary>
		/// Sets bit day-1 for each 1-based day of the month. For example, days "1,15" give 1 |
		/// 16384 = 16385.
		/// </summary>
		private static int StoreMonthDays(string[] days) {
            int monthDays = 0;
			foreach (string str in days)
			{
				int i = int.Parse(str);
				int bit = 1 << (i - 1);
				monthDays = monthDays | bit;
			}
			return monthDays;
		}

        /// <summary>
        /// Appends an English suffix based on the trailing digits of each day string: "st" when the
        /// last digit is 1, "nd" when it is 2, and "th" otherwise. For example, "21" becomes "21st"
        /// and "22" becomes "22nd". The length check protects the two-character Substring on
        /// single-digit input.
        /// </summary>
        private static List<string> ParseMonthDays(string[] days) {
			int length;
			string subDay;
			List<string> parsedDays = new List<string>();
			foreach (string day in days)
			{
				length = day.Length - 2;
				if (day.Substring(day.Length - 1, 1) == "1" || (length >= 0 && day.Substring(length, 2) == "11"))
					subDay = "st";
				else if (day.Substring(day.Length - 1, 1) == "2" || (length >= 0 && day.Substring(length, 2) == "12"))
					subDay = "nd";
				else
					subDay = "th";

				parsedDays.Add(day + subDay);
			}
			return parsedDays;
		}

		/// <summary>
		/// Saves an inline rename of a schedule. The name is trimmed before it is stored, but the
		/// untrimmed request value is what gets echoed back to the client.
		/// </summary>
		private static void UpdateName()
		{
			HttpContext context = HttpContext.Current;
			JsReturnObject _return = new JsReturnObject();

			//get vars
			int scheduleID = Int32.Parse(context.Request["ScheduleID"]);
			string scheduleName = context.Request["value"];

			//exec query
			DB.ExecuteNonQuery("UPDATE tsysSchedule SET ScheduleName = @ScheduleName WHERE ScheduleID = @ScheduleID", DB.NewDBParameter("@ScheduleName", scheduleName.Trim()), DB.NewDBParameter("@ScheduleID", scheduleID));

			//write return
			_return.AddedRows.Add(new string[] { context.Request["value"] });
			context.Response.Write(_return.GetJson());
		}

		/// <summary>
		/// Tries a plain delete. When the database rejects it, the JSON tells the client to confirm
		/// a cascade, and the cascadeschedules action then reaches CascadeDelete.
		/// </summary>
		private static void DeleteSchedule()
		{
			JsReturnObject _return;
			HttpContext context = HttpContext.Current;
			_return = new JsReturnObject();
			try
			{
				//get vars
				int scheduleID = Int32.Parse(context.Request["ScheduleID"]);

				//exec query
				DB.ExecuteNonQuery("DELETE tsysSchedule WHERE ScheduleID=@p1", DB.NewDBParameter("@p1", scheduleID));
				Load();
			}
			catch (Exception ex)
			{
				// Only SQL Server and SQL Server Compact exceptions, or an exception whose message
				// is exactly "sqlException", are turned into the cascade prompt. Any other error
				// is rethrown unchanged.
				if (ex is System.Data.SqlClient.SqlException || ex is System.Data.SqlServerCe.SqlCeException || ex.Message == "sqlException" )
				{
					_return.Error = true;
					_return.ErrorType = "Cascade";
					_return.Emsg = "There is still one or more deployment configuration(s) and/or exports linked to this schedule!<br/>Do you want to delete this schedule with all of its configurations?";
					_return.Action = "cascadeSchedules";
				}
				else
					throw;
			}

			context.Response.Write(_return.GetJson());
		}

		/// <summary>
		/// Converts the parts to TimeSpan ticks, at 10,000,000 ticks per second. This is the unit
		/// stored in tsysSchedule.Interval.
		/// </summary>
		private static long MakeInterval(int Days, int Hours, int Mins, int Secs)
		{
			TimeSpan span = new TimeSpan(Days, Hours, Mins, Secs);
			return span.Ticks;
		}

		/// <summary>
		/// Configurations
		/// </summary>

		private static void Load(ref DataTable configs, ref Dictionary<int, List<string>> selectedAssets, ref Dictionary<string, DateTime> execution, ref DataTable scanServer)
		{
			// Lists the visible configurations. Schedule, asset group and report are outer-joined,
			// so configurations without one still appear with nulls there.
			configs = DB.ExecuteDataset("SELECT ps.PackageScheduleID AS ConfigID, p.PackageName, p.PackageID, s.ScheduleName, a.AssetGroup,r.Reporttitle , \r\n                                          ps.LinkType, ps.Enabled, ps.Creator, ps.CreationDate, ps.Modifier, ps.ModificationDate, ps.WOL, ps.WOLTime, ps.DeployAfterScan, p.RunMode   \r\n                                          FROM TsysPackageSchedule ps \r\n                                          JOIN tsysPackages p ON ps.PackageID = p.PackageID \r\n                                          LEFT OUTER JOIN tsysSchedule s ON ps.ScheduleID = s.ScheduleID \r\n                                          LEFT OUTER JOIN tblAssetGroups a ON ps.AssetGroupID = a.AssetGroupID \r\n                                          LEFT OUTER JOIN tsysReports r ON ps.Reportquery = r.Reportquery\r\n                                          WHERE Visible = 1");
			selectedAssets = new Dictionary<int, List<string>>();
			execution = new Dictionary<string, DateTime>();

			foreach (DataRow config in configs.Rows)
			{
				List<string> assetnames = new List<string>();
				// In tsysPackageScheduleAsset the ScheduleID column holds the PackageScheduleID,
				// as SaveConfig writes it. That is why it is matched against ConfigID here.
				DataTable assets = DB.ExecuteDataset("SELECT a.AssetName FROM tblAssets a JOIN tsysPackageScheduleAsset psa ON psa.AssetID = a.AssetID WHERE psa.ScheduleID = @ScheduleID", DB.NewDBParameter("@ScheduleID", (int)config["ConfigID"]));
				foreach (DataRow asset in assets.Rows)
				{
					assetnames.Add(asset["AssetName"].ToString());
				}
				
				// Each config ID is a primary key from the query, so it is added once. Every
				// config gets a list, which may be empty.
				selectedAssets.Add((int)config["ConfigID"], assetnames);

				// Reassigned on each loop pass. If there are no configurations, scanServer keeps
				// whatever the caller passed in.
				scanServer = DB.ExecuteDataset("SELECT servername FROM tsysASServers");
				
				// A last-run time is only collected when exactly one scan server exists. With
				// several servers the execution dictionary stays empty, and the per-server view
				// served by showlastexecuted gives the details instead.
				if (scanServer.Rows.Count == 1)
				{
					// The RIGHT JOIN returns the server even when it has no execution row for this
					// configuration. In that case LastRun is null and the value falls back to
					// DateTime.MinValue.
					DataTable data = DB.ExecuteDataset("SELECT PackageScheduleID, LastRun, Servername FROM tsysPackageExecution\r\n                                                                                     RIGHT JOIN tsysASServers on Servername = ScanServer \r\n                                                                                     WHERE PackageScheduleID = @ConfigID OR PackageScheduleID IS NULL", DB.NewDBParameter("@ConfigID", (int)config["ConfigID"]));
					DateTime Value;

					if (data.Rows.Count == 0)
						Value = DateTime.MinValue;
					else
						if (data.Rows[0]["LastRun"] != DBNull.Value && !string.IsNullOrEmpty(data.Rows[0]["LastRun"].ToString()))
							Value = (DateTime)data.Rows[0]["LastRun"];
						else
							Value = DateTime.MinValue;

					// The key is the config ID as text, while selectedAssets is keyed by the int
					// ID.
					execution.Add((string)config["ConfigID"].ToString(), Value);
				}
			}
		}

		private static void Load(ref DataRow currentConfig, ref DataTable packages, ref DataTable schedules, ref DataTable assetGroups, ref DataTable reports, ref DataTable assets, ref DataTable selectedAssets, ref DataRow settings)
		{
			// Loads the lists the configuration form needs. On edit, it also loads the
			// configuration row and, for an asset-list link, the assets it targets.
			HttpContext context = HttpContext.Current;
			//load content
			packages = DB.ExecuteDataset("SELECT PackageID, PackageName, RunMode FROM tsysPackages WHERE Enabled = 1 ORDER BY PackageName");
			schedules = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName FROM tsysSchedule ORDER BY ScheduleName");
			assetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup");
			settings = DB.ExecuteDataset("SELECT DeploymentRunMode FROM tsysConfig").Rows[0]; 

			// Only reports whose underlying view has a column containing AssetID can target
			// assets. SQL Server checks this through its system catalogs, and the other engine
			// searches the stored query text in tsysDBobjects.
			if ((bool)HttpContext.Current.Application["IsSqlServer"])
				reports = DB.ExecuteDataset("SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r \r\n                                                JOIN sysobjects v ON v.name = r.Reportquery \r\n                                                JOIN syscolumns c ON c.id = v.id WHERE c.name \r\n                                                LIKE '%AssetID%' AND v.type='v' \r\n                                                ORDER BY r.Reporttitle");
			else
				reports = DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r 
                                            INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                            WHERE o.Query LIKE '%AssetID%' ORDER BY r.Reporttitle");

			if (context.Request["action"].ToLower() == "editconfig")
			{
				int configID = int.Parse(context.Request["configID"]);
				currentConfig = DB.ExecuteDataset("SELECT * FROM TsysPackageSchedule WHERE PackageScheduleID = @ID", DB.NewDBParameter("@ID", configID)).Rows[0];

				// LinkType 2 is an explicit asset list, 0 is a report and 1 is an asset group,
				// matching the cases in SaveConfig.
				if (int.Parse(currentConfig["LinkType"].ToString()) == 2 )//asset
					selectedAssets = DB.ExecuteDataset("SELECT a.AssetID, a.Assetname FROM tblAssets a JOIN tsysPackageScheduleAsset psa ON psa.AssetID = a.AssetID WHERE psa.ScheduleID = @ScheduleID", DB.NewDBParameter("@ScheduleID", configID));
			}
		}

		private static void SaveConfig()
		{
			// Handles three kinds of save. With no config field, it creates or edits a visible
			// configuration, or it creates a hidden configuration that runs immediately. With a
			// config field, it marks that existing configuration to run now.
			HttpContext context = HttpContext.Current;

			JsReturnObject _return = new JsReturnObject();
			//GetInput
			try
			{
				if (context.Request["package"] == null)
					throw new ArgumentException("No package is selected ! If there are no packages please create one !");

				int packageID = Int32.Parse(context.Request["package"]);
				// Wake-on-LAN is on whenever the field is present at all, whatever its value.
				bool wol = context.Request["WakeOnLan"] != null;
				object wolTime = DBNull.Value;
				if (context.Request["WakeOnLanTime"] != null)
				{
					try
					{
						// The boot time must be an integer from 0 to 30 inclusive. A non-integer
						// is turned into an ArgumentException, so its message reaches the client.
						wolTime = Int32.Parse(context.Request["WakeOnLanTime"]);
						if (Int32.Parse(wolTime.ToString()) < 0)
							throw new ArgumentException("The estimated boot time can not be smaller than 0!");
						if (Int32.Parse(wolTime.ToString()) > 30)
							throw new ArgumentException("The estimated boot time can not be bigger than 30!");
					}
					catch (FormatException)
					{
						throw new ArgumentException("The estimated boot time has to be an integer!");
					}
				}

				// When retry is 1, RetryDate becomes the current server time plus retryTime hours.
				// Otherwise RetryDate stays null and RetryTime stays 0.
				bool deployAfterScan = int.Parse(context.Request["retry"]) == 1;
				object retryDate = DBNull.Value;
				int retryTime = 0;
				if (deployAfterScan)
				{
					retryTime = Int32.Parse(context.Request["retryTime"]);
					retryDate = DateTime.Now.AddHours(retryTime);
				}

				// The package's own RunMode is used, unless it is -1, in which case the mode
				// chosen on the form applies.
				int mode = int.Parse(DB.ExecuteScalar("SELECT TOP 1 RunMode FROM tsysPackages WHERE PackageID = @PackageID", DB.NewDBParameter("@PackageID", packageID)).ToString());

				if (mode == -1)
					mode = int.Parse(context.Request["runMode"]);

				object reportParams;
				int configID = 0;
				// A config field in the request means an existing configuration should run now.
				// Without it, a configuration is created or updated.
				if (context.Request["config"] == null)
				{
					#region create the config
					int linkType = int.Parse(context.Request["assetType"]);
					// The raw filters JSON is wrapped together with the user's date format,
					// escaped for a JavaScript string. Without filters, an empty string is stored.
					string filters = context.Request["filters"] == null ? "" : @"{ ""filters"" : " + context.Request["filters"] + @", ""dateFomat"" : """+ HttpUtility.JavaScriptStringEncode(User.Current().DateFormatTime) +@"""}";
					if (!string.IsNullOrEmpty(context.Request["params"]))
						reportParams = context.Request["params"];
					else
						reportParams = DBNull.Value;

					object assetgroup = DBNull.Value;
					object report = DBNull.Value;

					// Only the field for the selected link type is required and set. The other
					// target columns stay null.
					switch (linkType)
					{
						case 0:
							if (context.Request["report"] == null)
								throw new ArgumentException("No report is selected ! If there are no reports please create one or select an assetgroup!");
							report = context.Request["report"];
							break;
						case 1:
							if (context.Request["assetGroup"] == null)
								throw new ArgumentException("No assetgroup is selected ! If there are no assetgroups please create one or select a report!");
							assetgroup = Int32.Parse(context.Request["assetGroup"]);
							break;
						case 2:
							if (string.IsNullOrEmpty(context.Request["assets"]))
								throw new ArgumentException("No assets are selected !");
							break;
					}

					// Without a visible field this is a normal, visible configuration tied to a
					// schedule. With one, it is a hidden, one-off configuration.
					if (context.Request["visible"] == null)
					{
						object schedule;
						// When executionPlan is 1 the configuration gets no schedule (a null
						// ScheduleID), and that same flag is stored as DeployAfterScan.
						bool executionPlan = int.Parse(context.Request["executionPlan"]) == 1;
						if (!executionPlan)
						{
							if (context.Request["schedule"] == null)
								throw new ArgumentException("No schedule is selected ! If there are no schedules please create one !");
							schedule = Int32.Parse(context.Request["schedule"]);
						}
						else
							schedule = DBNull.Value;

						if (context.Request["action"].ToLower() == "addconfig")
							DB.ExecuteInsert(@"INSERT INTO tsysPackageSchedule(PackageID, ScheduleID, AssetGroupID, Reportquery, LinkType, Enabled, Visible, CreationDate, Creator, WOL, WOLTime, DeployAfterScan, RetryDate, RetryTime, RunMode, RunNow) 
                                VALUES (@PackageID, @ScheduleID, @AssetGroupID, @Reportquery, @LinkType, 1, 1, getDate(), @Creator, @WOL, @WOLTime, @DeployAfterScan,@RetryDate, @RetryTime, @RunMode, 0)",
								out configID, DB.NewDBParameter("@PackageID", packageID), DB.NewDBParameter("@ScheduleID", schedule), DB.NewDBParameter("@AssetGroupID", assetgroup), DB.NewDBParameter("@Reportquery", report), DB.NewDBParameter("@LinkType", linkType), DB.NewDBParameter("@Creator", User.Current().Displayname), DB.NewDBParameter("@WOL", wol), DB.NewDBParameter("@WOLTime", wolTime), DB.NewDBParameter("@DeployAfterScan", executionPlan), DB.NewDBParameter("@RetryTime", retryTime), DB.NewDBParameter("@RetryDate", retryDate), DB.NewDBParameter("@RunMode", mode));
						else if (context.Request["action"].ToLower() == "editconfig")
						{
							// The edit path reads the ID from configID, not from config, because
							// config is reserved for the run-now branch.
							configID = int.Parse(context.Request["configID"]);
							DB.ExecuteNonQuery("UPDATE tsysPackageSchedule SET PackageID = @PackageID, ScheduleID = @ScheduleID , AssetGroupID = @AssetGroupID, Reportquery = @Reportquery, LinkType = @LinkType, \r\n                                Modifier = @Modifier, ModificationDate = getDate(), WOL = @WOL, WOLTime = @WOLTime, DeployAfterScan = @DeployAfterScan, RetryTime = @RetryTime, RetryDate = @RetryDate, RunMode = @RunMode\r\n                                WHERE PackageScheduleID = @PackageScheduleID",
								DB.NewDBParameter("@PackageID", packageID), DB.NewDBParameter("@ScheduleID", schedule), DB.NewDBParameter("@AssetGroupID", assetgroup), DB.NewDBParameter("@Reportquery", report), DB.NewDBParameter("@LinkType", linkType), DB.NewDBParameter("@PackageScheduleID", configID), DB.NewDBParameter("@Modifier", User.Current().Displayname), DB.NewDBParameter("@WOL", wol), DB.NewDBParameter("@WOLTime", wolTime), DB.NewDBParameter("@DeployAfterScan", executionPlan), DB.NewDBParameter("@RetryTime", retryTime), DB.NewDBParameter("@RetryDate", retryDate), DB.NewDBParameter("@RunMode", mode));
						}
					}
					else
					{
						// Hidden configurations are inserted with Visible 0 and RunNow 1 and no
						// schedule. They also store the report parameters and filters, which the
						// visible path does not save.
						DB.ExecuteInsert(@"INSERT INTO tsysPackageSchedule(PackageID, ScheduleID, AssetGroupID, Reportquery, LinkType, Enabled, Visible, CreationDate, Creator, Executor, WOL, WOLTime, ReportParams, RetryDate, DeployAfterScan, RetryTime, RunMode, RunNow, Filters) 
                                VALUES (@PackageID, @ScheduleID, @AssetGroupID, @Reportquery, @LinkType, 1, 0, getDate(), @Creator, @Executor, @WOL, @WOLTime, @ReportParams, @RetryDate, @DeployAfterScan, @RetryTime, @RunMode, 1, @Filters)",
							out configID, DB.NewDBParameter("@PackageID", packageID), DB.NewDBParameter("@ScheduleID", DBNull.Value), DB.NewDBParameter("@AssetGroupID", assetgroup), DB.NewDBParameter("@Reportquery", report), DB.NewDBParameter("@LinkType", linkType), DB.NewDBParameter("@Creator", User.Current().Displayname), DB.NewDBParameter("@Executor", User.Current().Displayname), DB.NewDBParameter("@WOL", wol), DB.NewDBParameter("@WOLTime", wolTime), DB.NewDBParameter("@ReportParams", reportParams), DB.NewDBParameter("@RetryDate", retryDate), DB.NewDBParameter("@DeployAfterScan", false), DB.NewDBParameter("@RetryTime", retryTime), DB.NewDBParameter("@RunMode", mode), DB.NewDBParameter("@Filters", filters));
					}

					if (linkType == 2)
					{
						// The asset list is replaced as a whole: the old links are deleted and
						// then every posted ID is inserted. The configID comes from the insert or
						// from the edit request.
						DB.ExecuteNonQuery("DELETE tsysPackageScheduleAsset WHERE ScheduleID = @ScheduleID", DB.NewDBParameter("@ScheduleID", configID));
						string[] assets = context.Request["assets"].Split(',');
						foreach (string asset in assets)
						{
							int asset_id = int.Parse(asset);
							DB.ExecuteNonQuery("INSERT INTO tsysPackageScheduleAsset (ScheduleID,AssetID) VALUES (@ScheduleID, @AssetID)", DB.NewDBParameter("@ScheduleID", configID), DB.NewDBParameter("@AssetID", asset_id));
						}
					}
					#endregion
				}
				else
				{
					//first, retrieve the original row where the changes refer to
					configID = int.Parse(context.Request["config"]);
					DataRow row = DB.ExecuteDataset("SELECT * FROM tsysPackageSchedule WHERE PackageScheduleID = @ConfigID", DB.NewDBParameter("@ConfigID", configID)).Rows[0];

					// Sets RunNow and records the current user as Executor. No other field of the
					// configuration changes.
					DB.ExecuteNonQuery("UPDATE tsysPackageSchedule set RunNow = 1, Executor = @Creator WHERE PackageScheduleID = @PackageScheduleID", DB.NewDBParameter("@Creator", User.Current().Displayname), DB.NewDBParameter("@PackageScheduleID", configID));
				}

				Load();
				// On success the client receives a row of empty strings rather than the saved
				// values.
				_return.AddedRows.Add(new string[] { "","","","","","","","","","","","","","","","","","",""});

			}
			catch (Exception ex)
			{
				_return.Error = true;
				_return.Emsg = ex.Message;
			}
			context.Response.Write(_return.GetJson());
		}

		private static void UpdateConfig()
		{
			// Sets Enabled to the posted value for one configuration. It writes no response body.
			HttpContext context = HttpContext.Current;

			int configID = Int32.Parse(context.Request["ID"]);
			int enabled = Int32.Parse(context.Request["enabled"]);

			DB.ExecuteNonQuery("UPDATE tsysPackageSchedule SET Enabled=@enabled WHERE PackageScheduleID = @PackageScheduleID", DB.NewDBParameter("@PackageScheduleID", configID), DB.NewDBParameter("@enabled", enabled));
			Load();
		}

		private static void DeleteConfig()
		{
			HttpContext context = HttpContext.Current;

			// Removes one configuration row and writes no response body.
			int configID = Int32.Parse(context.Request["ID"]);

			DB.ExecuteNonQuery("DELETE tsysPackageSchedule WHERE PackageScheduleID = @PackageScheduleID", DB.NewDBParameter("@PackageScheduleID", configID));
			Load();
		}

        private static void CascadeDelete()
        {
            HttpContext context = HttpContext.Current;

            // This is the schedule ID from DeleteSchedule's cascade prompt, posted under the name
            // id.
            int sID = Int32.Parse(context.Request["id"]);

            //execute cascading deletes
            DB.ExecuteNonQuery("DELETE tsysPackageSchedule WHERE ScheduleID=@p1", DB.NewDBParameter("@p1", sID));
            // This delete runs after the linked configurations are removed, so the schedule no
            // longer has dependent configurations when it is deleted.
            DB.ExecuteNonQuery("DELETE tsysSchedule WHERE ScheduleID=@p1", DB.NewDBParameter("@p1", sID));
            Load();
        }

		private static void Load(ref Dictionary<string, DateTime> execution)
		{
			// Returns the last run of one configuration on each scan server. Servers that have not
			// run it map to DateTime.MinValue.
			HttpContext context = HttpContext.Current;

			DataTable scanData = DB.ExecuteDataset("SELECT servername FROM tsysASServers");
			String query = "SELECT LastRun FROM tsysPackageExecution\r\n                                            WHERE PackageScheduleID = @ConfigID AND ScanServer = @Server";
			DataTable data;

			execution = new Dictionary<string, DateTime>();
			foreach (DataRow server in scanData.Rows)
			{
				data = DB.ExecuteDataset(query, DB.NewDBParameter("@Server", server["Servername"]), DB.NewDBParameter("@ConfigID", context.Request["ConfigID"]));
				// Server names are the keys, and Dictionary.Add throws if two servers share a
				// name.
				execution.Add(server["Servername"].ToString(), data.Rows.Count == 0 ? DateTime.MinValue : (DateTime)data.Rows[0]["LastRun"]);
			}
		}
		/// <summary>
		/// Asset Selection
		/// </summary>
		private static void GetAssets()
		{
			// Answers a legacy DataTables server-side request with a JSON page of assets that
			// match the name filter. It writes the body directly and ends the response.
			StringBuilder returnJson = new StringBuilder();
			HttpContext context = HttpContext.Current;

			string _json;
			DataTable _data;
			int _filteredRecords;

			#region get the input
			// sEcho is echoed back unchanged so the client can match the reply to its request.
			int sEcho = int.Parse(context.Request.Params["sEcho"]);
			int pageSize = int.Parse(context.Request.Params["iDisplayLength"]);
			int pageIndex = int.Parse(context.Request.Params["iDisplayStart"]);
			// The search text is wrapped in wildcards and passed as a parameter. An empty search
			// matches every name.
			string filterName = "%" + context.Request.Params["sSearch_1"] + "%";
			string sortDir = context.Request["sSortDir_0"];
			#endregion

			//clear the string builder
			returnJson.Clear();

			#region fetch the data
			String Query = @"SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon
                            FROM tblAssets INNER JOIN
                              tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType INNER JOIN
                              tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
                            WHERE (tblAssets.AssetName LIKE @p1) AND (tsysAssetTypes.AssetType = -1) AND (tblAssetCustom.State = 1) ";
			
			// Only the exact value "desc" sorts descending. Anything else, including a missing
			// value, sorts ascending.
			Query += sortDir == "desc" ? "ORDER BY assetName DESC" : "ORDER BY assetName ASC"; 
			
			// The filter keeps only assets whose type is -1 and whose custom State is 1.
			_data = DB.ExecuteDataset(Query, DB.NewDBParameter("@p1", filterName));
			_filteredRecords = _data.Rows.Count;
			#endregion

			#region put results in the json string
			returnJson.Clear();
			_json = string.Empty;

			// Paging happens in memory after the whole filtered set is loaded. For example, a
			// start of 20 with a length of 10 returns rows 21 to 30.
			var allowedColumns = _data.AsEnumerable().Skip(pageIndex).Take(pageSize);
			foreach (DataRow row in allowedColumns)
			{
				returnJson.Append('{');
				// Each row ID is "asset_" plus the asset ID. The name is HTML-encoded before it is
				// JSON-encoded, so it can be inserted into the table as markup.
				returnJson.Append(string.Format("\"DT_RowId\":{0},", JSONHelper.ToJSON("asset_" + row["assetID"].ToString())));
				returnJson.Append(string.Format("\"0\":{0},", JSONHelper.ToJSON("<input type=\"checkbox\" class=\"chksoft\"/>")));
				returnJson.Append(string.Format("\"1\":{0}", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["AssetName"].ToString()))));
				returnJson.Append("},");
			}

			_json = returnJson.ToString();

			// Drops the trailing comma after the last object. With no rows the string is empty,
			// and nothing is removed.
			if (_json.Length > 1)
				_json = _json.Remove(_json.Length - 1);
			#endregion

			#region write final output
			returnJson.Clear();

			returnJson.Append('{');
			returnJson.Append("\"sEcho\": ");
			returnJson.Append(sEcho);
			returnJson.Append(',');

			// Both totals carry the filtered count, because the unfiltered total is never queried.
			returnJson.Append("\"iTotalRecords\": ");
			returnJson.Append(_filteredRecords);
			returnJson.Append(',');

			returnJson.Append("\"iTotalDisplayRecords\": ");
			returnJson.Append(_filteredRecords);
			returnJson.Append(',');

			returnJson.Append("\"aaData\": [");
			returnJson.Append(_json);
			returnJson.Append(']');
			returnJson.Append('}');

			_json = returnJson.ToString();

			context.Response.Clear();

			context.Response.Write(_json);
			// Ending the response stops the rest of the page from running and writing after this
			// JSON.
			context.Response.End();
			#endregion
		}
	}
}
