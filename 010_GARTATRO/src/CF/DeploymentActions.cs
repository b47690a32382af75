/*
 * Handles the request actions of the deployment page. Load checks the deployment role and reads
 * the action value. It then either fills one of its ref tables for the page, or calls a private
 * handler that reads its inputs from the current request and writes JSON, plain text or an XML
 * file to the response. Packages are stored in tsysPackages, their ordered steps in
 * tsysPackageSteps and each step's conditions in tsysPackageStepConditions. Steps point to each
 * other by step number through OnSuccess and OnFailure, so reordering and deleting rewrite those
 * links, while duplicating, exporting and importing carry them over unchanged. Many edits finish
 * with UpdateModifiedTime, and several package edits first call UpdateTsys so that a change to a
 * scheduled package is signalled in tsysUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GARTATRO.WS.Exclude;

using System.Web.UI;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Data;

using System.Xml;
using System.IO;
using System.Xml.Linq;


namespace GARTATRO.CF
{
    /// <summary>
    /// this contains all the actions for the Deployment page
    /// the wrapper for these calls is actions.aspx ->  DeploymentActions
    /// </summary>
    public static class DeploymentActions
    {
        /// <summary>
        /// Entry point for the page. When an action is given, a first (non-postback) request
        /// dispatches it through the first switch, and a postback dispatches the save actions
        /// through the second. With no action, or an unknown first-request action, only the server
        /// list is loaded. Each ref argument is assigned only by the branch that fills it, so the
        /// others keep whatever the caller passed in.
        /// </summary>
        public static void Load(ref DataTable stepTypes, ref DataTable packages, ref DataTable steps, ref DataTable stepConditions,
                                    ref DataRow currentStep, ref DataRow currentPackage, ref DataTable conditionTypes, ref Dictionary<int, DataTable> conditionNames,
                                    ref DataTable software, ref DataTable servers)
        {
            // The role check runs before any action, so no handler below executes for a user
            // without the deployment role; what happens on failure is decided inside
            // CheckRoleRedirect.
            User.Current().CheckRoleRedirect(WebRole.Deployment);

            // The handler is cast to Page only to read IsPostBack, which separates first requests
            // from form posts.
            Page p = (Page)HttpContext.Current.Handler;
            
            HttpContext hc = HttpContext.Current;

            //check what action it wants to do
            if (HttpContext.Current.Request["action"] != null)
            {
                //at pageload
                if (p.IsPostBack == false)
                {
                    // Action names are compared in lower case, so the client may send any casing
                    // here; editStep and editstep both reach the editstep case.
                    switch (hc.Request["action"].ToLower())
                    {
                        case "changerunmode":
                            ChangeRunMode();
                            break;
                        case "loadpackages":
                            LoadPackages(ref packages);
                            break;
                        case "editpackage":
                            GetPackageData(ref currentPackage);
                            break;
                        case "editpackagedescription":
                            EditPackageDescription();
                            break;
                        // packagetbl and editpackagename are two names for the same rename
                        // handler.
                        case "packagetbl":
                            EditPackageName();
                            break;
                        case "editshutdownoption":
                            EditShutdownOption();
                            break;
                        case "editshutdowntime":
                            EditShutdownTime();
                            break;
                        case "editenabled":
                            EditPackageEnable();
                            break;
                        case "editpackagename":
                            EditPackageName();
                            break;
                        case "edittimeout":
                            EditTimeout();
                            break;
                        case "editrescan":
                            EditRescan();
                            break;
                        case "editrunmode":
                            EditRunMode();
                            break;
                        case "delpackage":
                            DeletePackage();
                            break;
                        case "cascadepackage":
                            CascadePackage();
                            break;
                        case "duplicatepackage":
                            DublicatePackage();
                            break;
                        // chkpackagetbl is a second name for editenabled and also sets the Enabled
                        // flag.
                        case "chkpackagetbl":
                            EditPackageEnable();
                            break;
                        case "isshutdownpackage":
                            IsShutdownPackage();
                            break;
                        case "getpackagerunmode":
                            GetPackageRunMode();
                            break;
                        case "exportpackage":
                            ExportPackage();
                            break;
                        case "importpackage":
                            ImportPackage();
                            break;
                        case "addstep":
                            // For a new step, the overload without a current step loads the
                            // package's steps plus the lookup tables needed to build an empty step
                            // form.
                            GetStepData(ref stepTypes, ref steps, ref conditionTypes, ref conditionNames, ref software);
                            break;
                        case "editstep":
                            // Editing uses the overload that also loads the step's own row and its
                            // conditions, both found through the stepId request value.
                            GetStepData(ref steps, ref currentStep, ref stepTypes, ref stepConditions, ref conditionTypes, ref conditionNames, ref software);
                            break;
                        case "changestepnr":
                            ChangeStepNumber();
                            break;
                        case "steptbl":
                            EditStepName();
                            break;
                        case "delstep":
                            DeleteStep();
                            break;
                        case "getsteps":
                            // Fills the package's step list together with the package row itself.
                            GetStepData(ref steps, ref currentPackage);
                            break;
                        case "getsoftwarelist":
                            GetSoftwareList();
                            break;
                        case "isreferenced":
                            IsReferenced();
                            break;
                        default:
                            // Any unknown first-request action falls back to loading the server
                            // list.
                            GetServerList(ref servers);
                            break;

                    }//switch

                }
                else
                {
                        // On postback only three actions are handled; any other action value does
                        // nothing.
                        switch (hc.Request["action"].ToLower())
                        {
                        case "addstep":
                            AddPackageStep();
                            break;
                        case "addpackage":
                            AddPackage();
                            break;
                        case "editstep":
                            // Saving an edited step goes through the same AddPackageStep path as
                            // adding; AddExecutableStep later tells the two apart by the raw
                            // action string.
                            AddPackageStep();
                            break;
                    }//postback
                }
            }//action !null
            else
                GetServerList(ref servers);
        }//load

        /// <summary>
        /// loads a list of all servers
        /// </summary>
        /// <param name="servers"></param>
        private static void GetServerList(ref DataTable servers)
        {
            // Servers are returned sorted by ServerName, with every column of tsysASServers.
            servers = DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY ServerName");
        }

        /// <summary>
        /// adds a package step
        /// </summary>
        private static void AddPackageStep()
        {
            HttpContext hc = HttpContext.Current;

            int stepType;
            string stepName;
            int fail, succes, stepID;

            JsReturnObject jro = new JsReturnObject();
            try
            {
                // Every int.Parse here throws on a missing or non-numeric value, and the catch
                // below turns that into a JSON error for the client.
                stepID = int.Parse(hc.Request["id"]); //ID of the package the step belongs to
                stepName = hc.Request["stepName"];
                // Only an exactly empty name is rejected; a missing stepName parameter gives null,
                // which passes this check.
                if (stepName == "")
                    throw new ArgumentException("Step name must be filled in!");
                stepType = int.Parse(hc.Request["type"]);
                fail = int.Parse(hc.Request["fail"]);
                succes = int.Parse(hc.Request["success"]);
             
                // Each step type has its own Manage method, which validates the type-specific
                // fields and writes its own JSON answer. A type outside 1 to 6 falls through, and
                // nothing is written to the response.
                switch (stepType)
                {
                    //File execution step: a file is being executed along with its parameters
                    case 1:
                        ManageFileExecution(stepID, stepName, stepType, fail, succes);                       
                        break;
                    //step with a command and success codes only
                    case 2:
                        ManageDelayExecution(stepID, stepName, stepType, fail, succes);                      
                        break;
                    //Process to KILL: in case we need to kill a remote process
                    case 3:
                        ManageProcessExecution(stepID, stepName, stepType, fail, succes);
                        break;
                    //Command execution step: execute a command with a path and parameters
                    case 4:
                        ManageCommandExecution(stepID, stepName, stepType, fail, succes);                       
                        break;
                    //Condition step: the step's conditions are saved along with it
                    case 5:
                        ManageConditionExecution(stepID, stepName, stepType, fail, succes);
                        break;
                    //MSI step: software name and version
                    case 6:
                        ManageMsiExecution(stepID, stepName, stepType, fail, succes);                       
                        break;
                }
            }
            catch (Exception ex)
            {
                // This catch only sees failures raised before the switch, because each Manage
                // method catches its own errors and writes its own response.
                jro.Error = true;
                jro.Emsg = ex.Message;
                
                //de rest returnen
                hc.Response.Write(jro.GetJson());
            }

        }

        /// <summary>
        /// Saves a file-execution step: path, command and success codes are required, parameters
        /// are free text, and the three optional msi fields are joined into MSIParameters. On
        /// success the response carries one added row for the step grid. On any failure, including
        /// a rethrow from AddExecutableStep, it carries the error message instead.
        /// </summary>
        private static void ManageFileExecution(int stepID, string stepName, int stepType, int fail, int succes)
        {
            HttpContext hc = HttpContext.Current;
            string[] row;

            JsReturnObject jro = new JsReturnObject();
            try
            {
                string path = hc.Request["path"];
                {
                    // The path is refused only when it is exactly a single comma; a null or empty
                    // path is not stopped by this check.
                    if (path == ",")
                        throw new ArgumentException("There is no path filled in!");
                }

                string command = hc.Request["command"];
                {
                    if (command == "")
                        throw new ArgumentException("There is no command!");
                }


                string succesCodes = hc.Request["succesCodes"];
                {
                    if (succesCodes == "")
                        throw new ArgumentException("You must at least fill in one success code!");
                }

                string parameters = hc.Request["parameters"];
                StringBuilder msiParameters = new StringBuilder();
                // editMode is true only when the posted value is exactly "on", the value a checked
                // HTML checkbox sends by default; when the field is absent it is false.
                bool editMode = hc.Request["editMode"] == "on";              

                // Missing msi fields become empty strings, so the result always contains the two
                // separating spaces; only msiOperation set to X gives "X  ". The value is trimmed
                // when an existing step is updated but stored as is when a step is added.
                msiParameters.Append((hc.Request["msiOperation"] ?? "") + " " + (hc.Request["msiQuiet"] ?? "") + " " + (hc.Request["msiNoRestart"] ?? ""));


                // nr and packageID are filled by AddExecutableStep in its parameter order: nr
                // receives the step's PackageStepID and packageID receives its StepNr. stepID here
                // carries the package id in.
                int nr = 0;
                int packageID = 0;
                AddExecutableStep(ref nr, stepID, ref packageID, stepName, stepType, fail, succes, succesCodes, command, path, parameters, msiParameters.ToString(), "", "", editMode);
                List<string[]> jsr = jro.AddedRows;
                // The added row therefore starts with the step number and then the step's database
                // id, followed by name, type name, success and failure targets and two empty
                // cells. GetStepType costs one more query.
                row = new string[] { packageID.ToString(), nr.ToString(), stepName, GetStepType(stepType), succes.ToString(), fail.ToString(), "", "" };
                jsr.Add(row);
            }
            catch (Exception e) 
            {
                jro.Error = true;
                jro.Emsg = e.Message;
            }

            //de rest returnen
            hc.Response.Write(jro.GetJson());

        }

        /// <summary>
        /// Saves a condition step and synchronises its conditions with the JSON map posted by the
        /// client. Entries whose id starts with new_ are inserted, the others are updated by
        /// ConditionID, and stored conditions missing from the map are deleted. The step row itself
        /// is saved first through AddExecutableStep, with every text field empty and edit mode off.
        /// </summary>
        private static void ManageConditionExecution(int stepID, string stepName, int stepType, int fail, int succes)
        {
            HttpContext hc = HttpContext.Current;
            string[] row;

            JsReturnObject jro = new JsReturnObject();
            JsonReader reader = new JsonReader();
            try
            {
                string conditions = hc.Request["conditions"];
                {
                    // Only the exact empty object "{}" counts as having no conditions; a missing
                    // conditions value is not stopped by this check.
                    if (conditions == "{}")
                        throw new ArgumentException("You must create at least one condition!");
                }

                int nr = 0;
                int packageID = 0;
                AddExecutableStep(ref nr, stepID, ref packageID, stepName, stepType, fail, succes, "", "", "", "", "", "", "", false);

                try
                {
                    DataTable existing = null;
                    // The existing condition ids are read before any insert, so conditions added
                    // in this request never appear in this list and cannot be deleted below. For a
                    // newly added step the list is empty. nr stays 0 only when AddExecutableStep
                    // matched neither action name, and then no cleanup happens.
                    if (nr != 0)
                        existing = DB.ExecuteDataset("SELECT ConditionID FROM tsysPackageStepConditions WHERE PackageStepID = @stepID", DB.NewDBParameter("@stepID", nr));

                    // Each map value is an ArrayList read by position: 0 condition type id, 1
                    // condition id, 2 first specification, 3 second specification, 4 condition
                    // name id, 5 value. Positions 2 to 5 may be null and then default to empty
                    // text or 0.
                    Hashtable conditionList = (Hashtable)reader.Read(conditions);
                    foreach (ArrayList condition in conditionList.Values)
                    {
                        int conditionType = int.Parse(condition[0].ToString());

                        string specOne = "";
                        if (condition[2] != null)
                            specOne = condition[2].ToString();

                        int conditionName = 0;
                        if (condition[4] != null)
                            conditionName = int.Parse(condition[4].ToString());

                        string specTwo = "";
                        if (condition[3] != null)
                            specTwo = condition[3].ToString();

                        string value = "";
                        if (condition[5] != null)
                            value = condition[5].ToString();

                        //new conditions have an id starting with "new_"
                        if (condition[1].ToString().Split('_')[0] == "new")
                        {
                            // New conditions are attached to nr, which holds the step's
                            // PackageStepID.
                            AddCondition(nr, conditionType, specOne, specTwo, value, conditionName);
                        }
                        else
                        {
                            // Existing conditions are updated in place, matched by the ConditionID
                            // taken as text from position 1.
                            DB.ExecuteNonQuery(@"UPDATE tsysPackageStepConditions SET ConditionNameID = @Condition, ConditionTypeID = @ConditionTypeID, SpecificationOne = @SpecificationOne, SpecificationTwo = @SpecificationTwo, Value = @Value WHERE ConditionID = @ConditionID",
                                DB.NewDBParameter("@Condition", conditionName),
                                DB.NewDBParameter("@ConditionTypeID", conditionType),
                                DB.NewDBParameter("@SpecificationOne", specOne),
                                DB.NewDBParameter("@SpecificationTwo", specTwo),
                                DB.NewDBParameter("@ConditionID", condition[1].ToString()),
                                DB.NewDBParameter("@Value", value));
                        }
                    }

                    //remove the conditions that are no longer in the list
                    if (existing != null)
                    {
                        // A stored condition is deleted when no posted entry carries its id. With
                        // stored ids 7 and 9 and posted ids 7 and new_1, condition 9 is deleted
                        // and 7 is kept.
                        foreach (DataRow r in existing.Rows)
                        {
                            bool removed = true;
                            foreach (ArrayList condition in conditionList.Values)
                            {
                                if (r["ConditionID"].ToString() == condition[1].ToString())
                                    removed = false;
                            }

                            if (removed)
                                DB.ExecuteNonQuery(@"DELETE tsysPackageStepConditions WHERE ConditionID=@p1", DB.NewDBParameter("@p1", r["ConditionID"]));
                        }
                    }
                }
                catch (ArgumentException ae)
                {
                    // An ArgumentException here is reported in the JSON but does not skip the
                    // added row below, so the response can carry both an error and the step row.
                    jro.Error = true;
                    jro.Emsg = ae.Message;
                }
                catch (Exception)
                {
                    // Every other exception goes to the outer catch, which reports the message
                    // without an added row.
                    throw;
                }

                List<string[]> jsr = jro.AddedRows;
                row = new string[] { packageID.ToString(), nr.ToString(), stepName, GetStepType(stepType), succes.ToString(), fail.ToString(), "", "" };
                jsr.Add(row);
            }
            catch (Exception e)
            {
                jro.Error = true;
                jro.Emsg = e.Message;
            }

            //de rest returnen
            hc.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Saves an MSI step: success codes and the software name are required and the version is
        /// optional. Command, path and parameters are stored empty, and edit mode is off.
        /// </summary>
        private static void ManageMsiExecution(int stepID, string stepName, int stepType, int fail, int succes)
        {
            HttpContext hc = HttpContext.Current;
            string[] row;

            JsReturnObject jro = new JsReturnObject();
            try
            {
                string succesCodes = hc.Request["succesCodes"];
                {
                    if (succesCodes == "")
                        throw new ArgumentException("You must at least fill in one success code!");
                }

                string msiName = hc.Request["MSIName"];
                {
                    if (msiName == "")
                        throw new ArgumentException("The software name must be filled in!");
                }

                string msiVersion = hc.Request["MSIVersion"];

                int nr = 0;
                int packageID = 0;
                AddExecutableStep(ref nr, stepID, ref packageID, stepName, stepType, fail, succes, succesCodes, "", "", "", "", msiName, msiVersion, false);
                List<string[]> jsr = jro.AddedRows;
                row = new string[] { packageID.ToString(), nr.ToString(), stepName, GetStepType(stepType), succes.ToString(), fail.ToString(), "", "" };
                jsr.Add(row);
            }
            catch (Exception e)
            {
                jro.Error = true;
                jro.Emsg = e.Message;
            }

            //de rest returnen
            hc.Response.Write(jro.GetJson());

        }
        
        /// <summary>
        /// Saves a process-kill step: command, success codes and process name are required. The
        /// process name is passed as the path argument, so it is stored in the Path column.
        /// </summary>
        private static void ManageProcessExecution(int stepID, string stepName, int stepType, int fail, int succes)
        {
            HttpContext hc = HttpContext.Current;
            string[] row;

            JsReturnObject jro = new JsReturnObject();
            try
            {
                string command = hc.Request["command"];
                {
                    if (command == "")
                        throw new ArgumentException("There is no command!");
                }


                string succesCodes = hc.Request["succesCodes"];
                {
                    if (succesCodes == "")
                        throw new ArgumentException("You must at least fill in one success code!");
                }

                string processName = hc.Request["processName"];
                {
                    if (processName == "")
                        throw new ArgumentException("The process Name is not filled in!");
                }


                string forceParam = hc.Request["forceParam"];
                string childKillParam = hc.Request["childKillParam"];
                bool editMode = hc.Request["editMode"] == "on";  
                string parameters;

                // String concatenation treats a missing option as empty. With only forceParam set
                // to A, the stored parameters are "A "; with neither option set, they are a single
                // space.
                parameters = forceParam + " " + childKillParam;

                int nr = 0;
                int packageID = 0;
                AddExecutableStep(ref nr, stepID, ref packageID, stepName, stepType, fail, succes, succesCodes, command, processName, parameters, "", "", "", editMode);
                List<string[]> jsr = jro.AddedRows;
                row = new string[] { packageID.ToString(), nr.ToString(), stepName, GetStepType(stepType), succes.ToString(), fail.ToString(), "", "" };
                jsr.Add(row);
            }
            catch (Exception e)
            {
                jro.Error = true;
                jro.Emsg = e.Message;
            }

            //de rest returnen
            hc.Response.Write(jro.GetJson());

        }

        /// <summary>
        /// Saves a command step with the same required fields as a file step (path, command and
        /// success codes) but without the msi option fields, which are stored empty.
        /// </summary>
        private static void ManageCommandExecution(int stepID, string stepName, int stepType, int fail, int succes)
        {
            HttpContext hc = HttpContext.Current;
            string[] row;
            
            JsReturnObject jro = new JsReturnObject();
            try
            {
                string path = hc.Request["path"];
                {
                    if (path == ",")
                        throw new ArgumentException("There is no path filled in!");
                }

                string command = hc.Request["command"];
                {
                    if (command == "")
                        throw new ArgumentException("There is no command!");
                }


                string succesCodes = hc.Request["succesCodes"];
                {
                    if (succesCodes == "")
                        throw new ArgumentException("You must at least fill in one success code!");
                }

                string parameters = hc.Request["parameters"];
                bool editMode = hc.Request["editMode"] == "on";  

                int nr = 0;
                int packageID = 0;
                AddExecutableStep(ref nr, stepID, ref packageID, stepName, stepType, fail, succes, succesCodes, command, path, parameters, "", "", "", editMode);
                List<string[]> jsr = jro.AddedRows;
                row = new string[] { packageID.ToString(), nr.ToString(), stepName, GetStepType(stepType), succes.ToString(), fail.ToString(), "", "" };
                jsr.Add(row);
            }
            catch (Exception e)
            {
                jro.Error = true;
                jro.Emsg = e.Message;
            }

            //de rest returnen
            hc.Response.Write(jro.GetJson());

        }

        /// <summary>
        /// Saves a step that needs only a command and success codes. Path, parameters and the msi
        /// fields are stored empty, and edit mode is always off.
        /// </summary>
        private static void ManageDelayExecution(int stepID, string stepName, int stepType, int fail, int succes)
        {
            HttpContext hc = HttpContext.Current;
            string[] row;

            JsReturnObject jro = new JsReturnObject();
            try
            { 
                string command = hc.Request["command"];
                {
                    if (command == "")
                        throw new ArgumentException("There is no command!");
                }

                string succesCodes = hc.Request["succesCodes"];
                {
                    if (succesCodes == "")
                        throw new ArgumentException("You must at least fill in one success code!");
                }

                int nr = 0; 
                int packageID = 0;
                AddExecutableStep(ref nr, stepID, ref packageID, stepName, stepType, fail, succes, succesCodes, command, "", "", "", "", "", false);
                List<string[]> jsr = jro.AddedRows;
                row = new string[] { packageID.ToString(), nr.ToString(), stepName, GetStepType(stepType), succes.ToString(), fail.ToString(), "", "" };
                jsr.Add(row);
            }
            catch (Exception e)
            {
                jro.Error = true;
                jro.Emsg = e.Message;
            }

            //de rest returnen
            hc.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Inserts or updates one step depending on the raw action value and reports back through
        /// its ref parameters: stepID receives the PackageStepID and stepNr the step's position in
        /// the package. It matches only the exact spellings addStep and editStep; for any other
        /// casing nothing is written and both ref values keep what the caller passed. Errors are
        /// rethrown to the calling Manage method, which turns them into the JSON response.
        /// </summary>
        private static void AddExecutableStep(ref int stepID, int packageID, ref int stepNr, string name, int type, int fail, int succes, string exitCodes, string commandline,
                                              string path, string parameters, string msiParameters, string msiName, string msiVersion, bool editMode)
        {
            HttpContext hc = HttpContext.Current;

            JsReturnObject jro = new JsReturnObject();
            try
            {

                //nieuw
                if (hc.Request["action"] == "addStep")
                {
                    // A new step is appended after the last one, so a package with 4 steps gets
                    // step 5. This relies on step numbers running 1 to n without gaps, which
                    // DeleteStep preserves by closing the gap it leaves.
                    stepNr = (GetStepCount(packageID) + 1);
                    stepID = AddStep(packageID, stepNr, name, type, fail, succes, exitCodes, commandline, path, parameters, msiParameters, msiName, msiVersion, editMode);
                    // The package's Changedby and Lastchanged are refreshed after each successful
                    // insert.
                    UpdateModifiedTime(packageID);
                        
                }
                //bestaande bewerken
                else if (hc.Request["action"] == "editStep")
                {
                    
                    // When editing, the step comes from the stepID request value, not from the
                    // packageID argument. Its current StepNr is read back so the caller still
                    // learns the step's position.
                    stepID = int.Parse(hc.Request["stepID"]);
                    // This lookup throws when no step has that id, which aborts the edit before
                    // any update runs.
                    stepNr = int.Parse(DB.ExecuteDataset("SELECT stepNr FROM tsysPackageSteps WHERE PackageStepID = @p", DB.NewDBParameter("@p", stepID)).Rows[0]["StepNr"].ToString());

                    string str = @"UPDATE tsysPackageSteps SET
                        StepName = @StepName
                        , StepType = @StepType
                        , Path = @Path
                        , Commandline = @Commandline
                        , Parameters = @Parameters
                        , MSIParameters = @MSIParameters
                        , Exitcodes = @Exitcodes
                        , OnFailure = @Failure
                        , OnSuccess = @Success
                        , MSIVersion = @MSIVersion
                        , MSIName = @MSIName
                        , EditMode = @EditMode 
                         WHERE PackageStepID = @StepID";
                    // Text fields are trimmed on update. The step's position, package and
                    // conditions are left unchanged by this statement.
                    DB.ExecuteNonQuery(str, DB.NewDBParameter("@StepName", name.Trim()),
                        DB.NewDBParameter("@StepType", type),
                        DB.NewDBParameter("@Path", path.Trim()),
                        DB.NewDBParameter("@Commandline", commandline.Trim()),
                        DB.NewDBParameter("@MSIParameters", msiParameters.Trim()),
                        DB.NewDBParameter("@Parameters", parameters.Trim()), 
                        DB.NewDBParameter("@Exitcodes", exitCodes.Trim()),
                        DB.NewDBParameter("@Failure", fail),
                        DB.NewDBParameter("@Success", succes),
                        DB.NewDBParameter("@StepID", stepID),
                        DB.NewDBParameter("@MSIName", msiName.Trim()),
                        DB.NewDBParameter("@MSIVersion", msiVersion.Trim()),
                        DB.NewDBParameter("@EditMode", editMode));
                    UpdateModifiedTime(packageID);
                }
            
            }
            catch (Exception e)
            {
                jro.Error = true;
                jro.Emsg = e.Message;
                // Rethrowing lets the calling Manage method's catch put the message into its JSON
                // response.
                throw;
            }

        }
        
        /// <summary>
        /// worker add the step to the DB
        /// </summary>
        /// <param name="packageID">packet where we intend to add the step at</param>
        /// <param name="stepNr">step position</param>
        /// <param name="commandline">command passed to the client</param>
        /// <param name="name">step name</param>
        /// <param name="type">step type</param>
        /// <param name="fail">fail next to get triggered on command fail</param>
        /// <param name="succes">success next to get triggered on command success</param>
        /// <param name="exitCodes">a list of codes client will return when command completed without trouble</param>
        /// <param name="path">what path to check for availability</param>
        /// <param name="parameters">extra parameters to be passed along to the step</param>
        /// <returns></returns>
        private static int AddStep(int packageID, int stepNr, string name, int type, int fail, int succes, string exitCodes, string commandline, 
                                                            string path, string parameters, string msiParameters, string msiName, string msiVersion, bool editMode)
        {
            int id;

            try
            {
                // The values are stored exactly as given, without trimming. The id that
                // ExecuteInsert returns through its out parameter is what this method returns.
                string insertQuery = @"INSERT INTO tsysPackageSteps(PackageID, StepNr, StepName, StepType, Path, Commandline, Parameters, MSIParameters, Exitcodes, OnFailure, OnSuccess, MSIName, MSIVersion, EditMode) 
                        VALUES(@PackageID, @StepNr, @StepName, @StepType, @Path, @Commandline,@Parameters, @MSIParameters, @Exitcodes, @Failure, @Succes, @MSIName, @MSIVersion, @EditMode)";
                DB.ExecuteInsert(insertQuery, out id,
                         DB.NewDBParameter("@StepName", name),
                         DB.NewDBParameter("@StepType", type),
                         DB.NewDBParameter("@Path", path),
                         DB.NewDBParameter("@Commandline", commandline),
                         DB.NewDBParameter("@MSIParameters", msiParameters),
                         DB.NewDBParameter("@Parameters", parameters),
                         DB.NewDBParameter("@Exitcodes", exitCodes),
                         DB.NewDBParameter("@Failure", fail),
                         DB.NewDBParameter("@Succes", succes),
                         DB.NewDBParameter("@PackageID", packageID),                         
                         DB.NewDBParameter("@StepNr", stepNr),
                         DB.NewDBParameter("@MSIName", msiName),
                         DB.NewDBParameter("@MSIVersion", msiVersion),
                         DB.NewDBParameter("@EditMode", editMode)); 
            }
            catch (Exception ex)
            {
                // The exception is rethrown, so callers never receive the 0 assigned here.
                id = 0;
                throw;
            }          

            return id;
        }

        /// <summary>
        /// updates the the step name in the db
        /// </summary>
        private static void EditStepName()
        {
            HttpContext hc = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();

            string value = hc.Request["value"];
            string id;

            // The step is renamed first, and its package is then looked up by the same step id.
            // The name is stored untrimmed and echoed back as the single cell of the added row.
            id = hc.Request["stepID"];
            DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET StepName=@p WHERE PackageStepID=@id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@p", value));

            int packageID;
            packageID = int.Parse(DB.ExecuteScalar("SELECT PackageID FROM tsysPackageSteps WHERE PackageStepID = @PackageStepID", DB.NewDBParameter("@PackageStepID", id)).ToString());

            UpdateModifiedTime(packageID);

            List<string[]> jsr = jro.AddedRows;
            jsr.Add(new string[] { hc.Request["value"] });

            hc.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// move stepposition up or down
        /// </summary>
        private static void ChangeStepNumber()
        {
            // Swaps the positions of two steps of one package and rewrites every OnSuccess and
            // OnFailure link, so that each link keeps pointing at the same step after the swap.
            // All five values come from the request, and nothing is written to the response.
            HttpContext hc = HttpContext.Current;
            int stepNr = int.Parse(hc.Request["stepNr"]);
            int stepID = int.Parse(hc.Request["stepID"]);
            int swapID = int.Parse(hc.Request["swapID"]);
            int swapNr = int.Parse(hc.Request["swapNr"]);
            int packageID = int.Parse(hc.Request["packageID"]);

            //swap the numbers in the db
            DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET StepNr=@StepNr WHERE PackageStepID=@PackageStepID",
                DB.NewDBParameter("@StepNr", swapNr), 
                DB.NewDBParameter("@PackageStepID", stepID));

            // After these two updates the moved step (stepID) has StepNr swapNr, and the other
            // step (swapID) has stepNr.
            DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET StepNr=@StepNr WHERE PackageStepID=@PackageStepID", 
                DB.NewDBParameter("@StepNr", stepNr), 
                DB.NewDBParameter("@PackageStepID", swapID));

            //UPDATE "onSuccess"
            DB.ExecuteNonQuery(@" UPDATE tsysPackageSteps SET OnSuccess=0 WHERE OnSuccess=@stepNr AND StepNr <> @swapNr AND PackageID=@PackageID",
                                        DB.NewDBParameter("@stepNr", stepNr),
                                        DB.NewDBParameter("@swapNr", swapNr),                                                                
                                        DB.NewDBParameter("@PackageID", packageID));
           
            // OnSuccess links are swapped in three passes using 0 as a temporary marker: links to
            // stepNr become 0, links to swapNr become stepNr, then the 0s become swapNr. With
            // stepNr 3 and swapNr 4, a step that continued at 3 ends up continuing at 4, and the
            // reverse. The first pass skips the row now numbered swapNr, and the second skips the
            // row now numbered stepNr.
            DB.ExecuteNonQuery(@" UPDATE tsysPackageSteps SET OnSuccess=@stepNr WHERE OnSuccess=@swapNr AND StepNr <> @stepNr AND PackageID=@PackageID",
                                        DB.NewDBParameter("@stepNr", stepNr),                                                               
                                        DB.NewDBParameter("@swapNr", swapNr),                                                                
                                        DB.NewDBParameter("@PackageID", packageID));
   
            //12 -> 7 => 7 -> 12 (stepnr -> swapnr)
            DB.ExecuteNonQuery(@" UPDATE tsysPackageSteps SET OnSuccess=@swapNr WHERE OnSuccess=0 AND PackageID=@PackageID",
                                                DB.NewDBParameter("@swapNr", swapNr),
                                                DB.NewDBParameter("@PackageID", packageID));

            //UPDATE "onFailure"-steps
            DB.ExecuteNonQuery(@" UPDATE tsysPackageSteps SET OnFailure=0 WHERE OnFailure=@swapNr AND StepNr <> @stepNr AND PackageID=@PackageID",
                                DB.NewDBParameter("@swapNr", swapNr),
                                DB.NewDBParameter("@stepNr", stepNr),
                                DB.NewDBParameter("@PackageID", packageID));

            // OnFailure uses the mirrored order: links to swapNr become 0, links to stepNr become
            // swapNr, then the 0s become stepNr. The final effect is the same exchange of the two
            // numbers.
            DB.ExecuteNonQuery(@" UPDATE tsysPackageSteps SET OnFailure=@swapNr WHERE OnFailure=@stepNr AND StepNr <> @swapNr AND PackageID=@PackageID",                                            
                                            DB.NewDBParameter("@swapNr", swapNr),
                                            DB.NewDBParameter("@stepNr", stepNr),
                                            DB.NewDBParameter("@PackageID", packageID));

            DB.ExecuteNonQuery(@" UPDATE tsysPackageSteps SET OnFailure=@stepNr WHERE OnFailure=0 AND PackageID=@PackageID",
                                    DB.NewDBParameter("@stepNr", stepNr), 
                                    DB.NewDBParameter("@PackageID", packageID));

            // Only the package's modified time is touched after the swap.
            UpdateModifiedTime(packageID);
        }

        /// <summary>
        /// delete step from database
        /// </summary>
        private static void DeleteStep()
        {
            // Removes one step, closes the gap in the numbering and rewrites the links of the
            // remaining steps. All of this works from a snapshot of the package's steps read
            // before any change.
            HttpContext hc = HttpContext.Current;
            DataTable dt;          

            int stepID = int.Parse(hc.Request["stepID"]);

            int packageid;
            packageid = int.Parse(DB.ExecuteScalar("SELECT PackageID FROM tsysPackageSteps WHERE PackageStepID = @id ", DB.NewDBParameter("@id", stepID)).ToString());

            dt = DB.ExecuteDataset(@"SELECT PackageStepID, StepNr, onSuccess, onFailure FROM tsysPackageSteps WHERE PackageID = @p ORDER BY StepNr ",DB.NewDBParameter("@p", packageid));

            
            // The primary key on PackageStepID is what lets Rows.Find look the step up by its id.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["PackageStepID"] };
            int i, idx, pos;
            // count is the index of the last row; it tells whether the deleted step is the last
            // one.
            int count = dt.Rows.Count - 1;
            
            //get the position number of the row we want to delete
            pos = dt.Rows.IndexOf(dt.Rows.Find(stepID));

            //get the row's step Nr
            i = int.Parse(dt.Rows[pos]["StepNr"].ToString());

            //if we're not deleting the last step: lower stepnr of all steps after this one by one
            if (pos != count)
            {
                // Each following row gets i + idx - 1. Deleting step 3 of 5 moves the rows holding
                // steps 4 and 5 to numbers 3 and 4.
                for (idx = 1; idx + pos < dt.Rows.Count; idx++)
                {
                    int r = int.Parse(dt.Rows[pos + idx]["PackageStepID"].ToString());
                    DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps 
                                        SET StepNr=@p WHERE PackageStepID=@id", DB.NewDBParameter("@id", r), DB.NewDBParameter("@p", i + idx - 1));
                }
            }

            // Links are adjusted from the snapshot values: a link to the deleted number becomes
            // -1, and a link to any later number drops by one. With step 3 deleted, OnSuccess 5
            // becomes 4 and OnSuccess 3 becomes -1. The deleted step's own row is visited too, but
            // it is removed next.
            foreach (DataRow r in dt.Rows)
            {
                int onSucces = int.Parse(r["onSuccess"].ToString());
                int onFailure = int.Parse(r["onFailure"].ToString());
                int id = int.Parse(r["PackageStepID"].ToString());

                if (onSucces == i)
                    DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET OnSuccess = @onSuccess WHERE PackageStepID = @StepID", DB.NewDBParameter("@onSuccess", -1), DB.NewDBParameter("@StepID", id));

                else if (onSucces > i)
                    DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET OnSuccess = @onSuccess WHERE PackageStepID = @StepID", DB.NewDBParameter("@onSuccess", onSucces - 1), DB.NewDBParameter("@StepID", id));

                if (onFailure == i)
                    DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET OnFailure = @OnFailure WHERE PackageStepID = @StepID", DB.NewDBParameter("@OnFailure", -1), DB.NewDBParameter("@StepID", id));

                else if (onFailure > i)
                    DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET OnFailure = @OnFailure WHERE PackageStepID = @StepID", DB.NewDBParameter("@OnFailure", onFailure - 1), DB.NewDBParameter("@StepID", id));

            }

            // The step row is deleted last, after all other rows have been renumbered and
            // relinked.
            DB.ExecuteNonQuery(@"DELETE tsysPackageSteps WHERE PackageStepID=@p1", DB.NewDBParameter("@p1", stepID));

            UpdateModifiedTime(packageid);
        }
        
        /// <summary>
        /// calls for all the needed data when adding a step (steps, step types and conditions)
        /// </summary>
        /// <param name="stepTypes"></param>
        /// <param name="steps"></param>
        /// <param name="conditionTypes"></param>
        /// <param name="conditionNames"></param>
        /// <param name="software"></param>
        private static void GetStepData(ref DataTable stepTypes, ref DataTable steps, ref DataTable conditionTypes, ref Dictionary<int, DataTable> conditionNames,
                                    ref DataTable software)
        {
            // GetSteps reads the package id from the id request value.
            GetSteps(ref steps);
            GetStepTypes(ref stepTypes);
            // Condition types must be loaded before GetConditionNames, which issues one query per
            // type row.
            GetConditionTypes(ref conditionTypes);
            GetConditionNames(ref conditionNames, conditionTypes);
            // Unlike GetSoftwareList, this list is neither filtered to MSI software nor searched.
            software = DB.ExecuteDataset(@"SELECT DISTINCT su.SoftwareName, s.SoftwareVersion FROM tblSoftware s
                                           JOIN tblSoftwareUni su ON su.SoftID = s.SoftID");
           
        }

        /// <summary>
        /// Used by getsteps: fills the package's step list and its package row, both found through
        /// the id request value.
        /// </summary>
        private static void GetStepData(ref DataTable steps, ref DataRow currentPackage)
        {
          
            GetSteps(ref steps);
            GetPackageData(ref currentPackage);
           
        }

        /// <summary>
        /// returns the software with an msi that matches the search filters, as json for the datatable
        /// </summary>
        private static void GetSoftwareList()
        {
            // Answers a search over the software tables: the two search fields are matched as
            // substrings. The result is written as a JSON object with iTotalRecords,
            // iTotalDisplayRecords and an aaData array of objects keyed "0" and "1".
            HttpContext hc = HttpContext.Current;
            StringBuilder sb = new StringBuilder();
            string data;

            // Wrapping the value in % makes LIKE a contains-match; an empty or missing search
            // value gives %% and matches any name or version.
            string softwareName = "%" + hc.Request["sSearch_0"] + "%";
            string version = "%" + hc.Request["sSearch_1"] + "%";

            string query = @"SELECT DISTINCT su.SoftwareName, s.SoftwareVersion FROM tblSoftware s
                             JOIN tblSoftwareUni su ON su.SoftID = s.SoftID
                             WHERE s.MSI = @msi
                             AND su.SoftwareName LIKE @softName
                             AND s.SoftwareVersion LIKE @version";
            DataTable dt = DB.ExecuteDataset(query, DB.NewDBParameter("@softName", softwareName),
                                                    DB.NewDBParameter("@version", version),
                                                    DB.NewDBParameter("@msi", true));

            int count = dt.Rows.Count;
            // No paging is applied, so the total and displayed counts are both the full row count.
            int totalRecords = count;
            int displayRecords = count;

            foreach (DataRow r in dt.AsEnumerable())
            {
                sb.Append('{');
                // Each value is HTML-encoded before JSON quoting, so a name containing & reaches
                // the client as &amp;.
                sb.Append(string.Format("\"0\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(r["softwareName"].ToString()))));
                sb.Append(string.Format("\"1\":{0}", JSONHelper.ToJSON(HttpUtility.HtmlEncode(r["softwareVersion"].ToString()))));
                sb.Append("},");
            }

            data = sb.ToString();
            // The loop leaves a trailing comma after the last object, which is cut off here. An
            // empty result stays an empty string, so aaData becomes [].
            if (data.Length > 1)
                data = data.Remove(data.Length - 1);

            sb.Clear();
            sb.Append('{');
            sb.Append("\"iTotalRecords\": ");
            sb.Append(totalRecords);
            sb.Append(',');
            sb.Append("\"iTotalDisplayRecords\": ");
            sb.Append(displayRecords);
            sb.Append(',');
            sb.Append("\"aaData\": [");
            sb.Append(data);
            sb.Append(']');
            sb.Append('}');
            data = sb.ToString();

            // The response is cleared first, so nothing buffered earlier precedes the JSON.
            hc.Response.Clear();
            hc.Response.Write(data);
        }

        /// <summary>
        /// gets the steps of the requested package, ordered by step number
        /// </summary>
        /// <param name="steps"></param>
        private static void GetSteps(ref DataTable steps)
        {
            HttpContext hc = HttpContext.Current;

            // The join on step types drops steps whose type has no entry, and StepType in the
            // result holds the type's name rather than its number.
            int packageID = int.Parse(hc.Request["id"]);
            steps = DB.ExecuteDataset(@"SELECT s.PackageStepID, s.StepNr, s.StepName , s.OnFailure, s.OnSuccess, st.StepTypeName StepType 
                                        FROM tsysPackageSteps s 
                                        JOIN tsysPackageStepTypes st ON st.StepType = s.StepType 
                                        WHERE s.PackageID = @p1 
                                        ORDER BY s.StepNr", DB.NewDBParameter("@p1", packageID));

            // Keyed by PackageStepID so callers can find a step by its id.
            steps.PrimaryKey = new DataColumn[] { steps.Columns["PackageStepID"] };
        }

        /// <summary>
        /// Calls for til the need data when loading an existing step
        /// </summary>
        /// <param name="steps"></param>
        /// <param name="currentStep"></param>
        /// <param name="stepTypes"></param>
        /// <param name="stepConditions"></param>
        /// <param name="conditionTypes"></param>
        /// <param name="conditionNames"></param>
        private static void GetStepData(ref DataTable steps, ref DataRow currentStep, ref DataTable stepTypes, ref DataTable stepConditions, 
                                        ref DataTable conditionTypes, ref Dictionary<int, DataTable> conditionNames, ref DataTable software)
        {
            HttpContext hc = HttpContext.Current;

            int stepID = int.Parse(hc.Request["stepId"]);
            // Rows[0] throws when no step has the requested id. The software argument is not
            // assigned in this overload and keeps what the caller passed.
            currentStep = DB.ExecuteDataset(@"SELECT * FROM tsysPackageSteps WHERE PackageStepID = @p1", DB.NewDBParameter("@p1", stepID)).Rows[0];

            GetStepTypes(ref stepTypes);
            GetSteps(ref steps);
            GetStepConditions(ref stepConditions);
            GetConditionTypes(ref conditionTypes);
            GetConditionNames(ref conditionNames, conditionTypes);
        }

        /// <summary>
        /// obtains the step types
        /// </summary>
        /// <param name="stepTypes"></param>
        private static void GetStepTypes(ref DataTable stepTypes)
        {
            stepTypes = DB.ExecuteDataset("SELECT * FROM tsysPackageStepTypes");
        }

        /// <summary>
        /// obtain the name of the step type
        /// </summary>
        /// <param name="type">step type</param>
        /// <returns>the name of the step type</returns>
        private static string GetStepType(int type)
        {
            DataTable dt;

            string query = "SELECT StepTypeName FROM tsysPackageStepTypes WHERE StepType = @p";
            // One query per call; Rows[0] throws for an unknown type number, which inside the
            // Manage methods becomes the JSON error.
            dt = DB.ExecuteDataset(query, DB.NewDBParameter("@p", type));

            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// check whether a certain step is a linked step (step nr is linked by another steps ON SUCCES or ON FAILURE)
        /// </summary>
        /// <returns>true if it's a linked step</returns>
        private static bool IsReferenced()
        {
            HttpContext hc = HttpContext.Current;

            bool linked;
            int stepID = int.Parse(hc.Request["id"]);
             // A step counts as referenced when another step of the same package has its StepNr as
             // OnSuccess or OnFailure. The step's own links are ignored through the PackageStepID
             // <> @id clause.
             string query = @"SELECT PackageStepID FROM tsysPackageSteps 
                                    WHERE (OnSuccess IN (SELECT StepNr FROM tsysPackageSteps WHERE PackageStepID = @id) 
                                    OR OnFailure IN (SELECT StepNr FROM tsysPackageSteps WHERE PackageStepID = @id))
                                    AND PackageID IN (SELECT PackageID FROM tsysPackageSteps WHERE PackageStepID = @id) 
                                    AND PackageStepID <> @id";
            DataTable dt = DB.ExecuteDataset(query, DB.NewDBParameter("@id", stepID));

            linked = !(dt.Rows.Count == 0);
            // The answer is written as the text True or False, since HttpResponse.Write converts
            // the bool with ToString.
            hc.Response.Write(linked);
            return linked;
        }


        /// <summary>
        /// add a new package
        /// </summary>
        private static void AddPackage()
        {
            HttpContext hc = HttpContext.Current;

            //to pass along the new package's ID
            string[] row;
            JsReturnObject jro = new JsReturnObject();
            try
            {

                string packageName = hc.Request["packageName"];
                {
                    // Only an exactly empty name is rejected.
                    if (packageName == "")
                        throw new ArgumentException("Name must be filled in!");
                }

                string description = hc.Request["description"];

                int timeoutMin = int.Parse(hc.Request["timeOutMins"]);
                int timeoutHour = int.Parse(hc.Request["timeOutHours"]);
                
                // The timeout is stored in seconds, counting minutes and hours only: 30 minutes
                // and 1 hour give 30*60 + 3600 = 5400.
                int runtime = timeoutMin * 60 + timeoutHour * 3600; //minimum one minute

                // A total of 0 is rejected, which happens when both fields are 0.
                if (runtime == 0)
                     throw new ArgumentException("Maximum duration must be at least 1 minute!"); 

                int shutDownOption = 0;
                int shutdownSec = 0;
                int shutdownMin = 0;
                int shutdownHour = 0;

                // An absent shutdownOption counts as 0.
                if (hc.Request["shutdownOption"] != null)
                {
                    shutDownOption = int.Parse(hc.Request["shutdownOption"]);
                }

                //only get the needed shutdown time if we're gonna set it
                if (shutDownOption != 0)
                {
                    // The three time fields are parsed only for a non-zero option, so they may be
                    // missing when no shutdown is chosen; with option 0 the stored shutdown time
                    // is 0.
                    shutdownSec = int.Parse(hc.Request["shutdownSec"]);
                    shutdownMin = int.Parse(hc.Request["shutdownMin"]);
                    shutdownHour = int.Parse(hc.Request["shutdownHour"]);
                }
                
                // 30 seconds, 2 minutes and 1 hour give 30 + 120 + 3600 = 3750 seconds.
                int shutdownTime = shutdownSec + shutdownMin * 60 + shutdownHour * 3600;                    


                //check whether the rescan checkbox was checked by the user
                bool rescan = !(hc.Request["rescan"] == null);
               
                // runMode is required; a missing value makes int.Parse throw, and the error is
                // returned as JSON.
                int runMode = int.Parse(hc.Request["runMode"]);

                int id = AddPackage(packageName, description, shutDownOption, runtime, shutdownTime, rescan, runMode);

                List<string[]> jsr = jro.AddedRows;
                // The row's cells are the enabled flag as the text True, an empty cell, the name,
                // the new id and another empty cell. DublicatePackage and ImportPackage answer
                // with the same layout.
                row = new string[] { true.ToString(), "", packageName, id.ToString(), "" };

                jsr.Add(row);

            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
                

            //de rest returnen
            hc.Response.Write(jro.GetJson());
        }
                
        /// <summary>
        /// Insert the package data in the database
        /// </summary>
        /// <param name="name">user-defined package name</param>
        /// <param name="description">user-defined package description</param>
        /// <param name="shutdownOption">parameter to check whether we should shut down after package completion</param>
        /// <param name="timeOut">after how many seconds client should give up on package</param>
        /// <param name="rescan">after execution package should be re-check for (in case it can't detect afterwards)</param>
        /// <param name="shutdownTime">seconds after package completion we are going to shut down (shutdownOption say so)</param>
        private static int AddPackage(string name, string description, int shutdownOption, int timeOut, int shutdownTime, bool rescan, int runMode)
        {
            int id;

            try
            {
                // Only the name is trimmed. The package is recorded as created by the current
                // user's display name, and the id obtained from ExecuteInsert is returned.
                string  query = "INSERT INTO tsysPackages(PackageName, Description, Timeout, Rescan ,ShutdownOption, ShutdownTime, Createdby, RunMode) VALUES( @PackageName, @Description, @Timeout, @Rescan, @ShutdownOption, @ShutdownTime, @Createdby, @RunMode)";
                DB.ExecuteInsert(query, out id,
                                        DB.NewDBParameter("@Description", description),
                                        DB.NewDBParameter("@PackageName", name.Trim()),
                                        DB.NewDBParameter("@ShutdownOption", shutdownOption),
                                        DB.NewDBParameter("@Timeout", timeOut),
                                        DB.NewDBParameter("@Rescan", rescan),
                                        DB.NewDBParameter("@ShutdownTime", shutdownTime),
                                        DB.NewDBParameter("@Createdby", User.Current().Displayname),
                                        DB.NewDBParameter("@RunMode", runMode)); 
            }
            catch (Exception ex)
            {
                // As in AddStep, the 0 never reaches a caller because the exception is rethrown.
                id = 0;
                throw;
            }            

            return id;
        }

        /// <summary>
        /// update the db to save the changed package name
        /// </summary>
        private static void EditPackageName()
        {
            HttpContext hc = HttpContext.Current;

            JsReturnObject jro = new JsReturnObject();

            string value = hc.Request["value"];
            // The package id comes from PackageID here, while the description and option edits
            // read id.
            string id = hc.Request["PackageID"];
            
            // The author of the change is recorded afterwards by UpdateModifiedTime.
            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET PackageName = @PackageName WHERE PackageID=@PackageID", DB.NewDBParameter("@PackageID", id), DB.NewDBParameter("@PackageName", value.Trim()), DB.NewDBParameter("@Changedby", User.Current().Displayname));

            int packageID = int.Parse(id);

            List<string[]> jsr = jro.AddedRows;
            // The posted value is echoed back untrimmed as the single added cell.
            jsr.Add(new string[] { value });
            UpdateModifiedTime(packageID);

            hc.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// update db to save the changed package description
        /// </summary>
        private static void EditPackageDescription()
        {
            HttpContext hc = HttpContext.Current;
            string value = hc.Request["value"];
            string id = hc.Request["id"];
            
            // The description is stored as posted, without trimming, and no response body is sent.
            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET Description=@Description WHERE PackageID=@id", DB.NewDBParameter("@id", id),
                                                DB.NewDBParameter("@Description", value), DB.NewDBParameter("@Changedby", User.Current().Displayname));

            int packageID = int.Parse(id);

            UpdateModifiedTime(packageID);
        }

        /// <summary>
        /// Updates the database to save the changed shutdown option
        /// </summary>
        private static void EditShutdownOption()
        {
            HttpContext hc = HttpContext.Current;
            int value = int.Parse(hc.Request["value"]);
            string id = hc.Request["id"];

            // UpdateTsys runs before the update and signals a deployment change only when the
            // package has an enabled, visible schedule.
            UpdateTsys(id);
            
            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET ShutdownOption=@ShutdownOption WHERE PackageID=@id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@ShutdownOption", value), DB.NewDBParameter("@Changedby", User.Current().Displayname));

            int packageID = int.Parse(id);

            UpdateModifiedTime(packageID);
        }

        /// <summary>
        /// Updates the database to save the changed shutdown time
        /// </summary>
        private static void EditShutdownTime()
        {
            HttpContext hc = HttpContext.Current;
            int secs = int.Parse(hc.Request["secs"]);
            int mins = int.Parse(hc.Request["mins"]);
            int hours = int.Parse(hc.Request["hours"]);
            string id = hc.Request["id"];

            UpdateTsys(id);

            // Converted to seconds: 0 seconds, 15 minutes and 0 hours give 900.
            int runtime = secs + mins * 60 + hours * 3600;

            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET ShutdownTime=@ShutdownTime WHERE PackageID=@id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@ShutdownTime", runtime));

            int packageID = int.Parse(id);

            UpdateModifiedTime(packageID);
        }

        /// <summary>
        /// Updates the database to save the changed maximum duration
        /// </summary>
        private static void EditTimeout()
        {
            HttpContext hc = HttpContext.Current;
            int mins = int.Parse(hc.Request["mins"]);
            int hours = int.Parse(hc.Request["hours"]);
            string id = hc.Request["id"];

            // Like AddPackage, this counts minutes and hours only: 45 minutes and 2 hours give
            // 2700 + 7200 = 9900.
            int timeout = mins * 60 + hours * 3600;

            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET Timeout=@Timeout WHERE PackageID=@id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@Timeout", timeout));

            int packageID = int.Parse(id);

            UpdateModifiedTime(packageID);
        }

        /// <summary>
        /// updates the package's enabled/disabled checkbox
        /// </summary>
        private static void EditPackageEnable()
        {
            HttpContext hc = HttpContext.Current;
            // Only the value 1 enables; any other number disables, and a non-numeric value throws
            // before anything is written.
            bool value = int.Parse(hc.Request["enabled"]) == 1;
            string id = hc.Request["packageID"];

            UpdateTsys(id);
            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET Enabled=@Enabled WHERE PackageID=@id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@Enabled", value));

            int packageID = int.Parse(id);

            UpdateModifiedTime(packageID);
            
        }

        /// <summary>
        /// updates the rescan flag
        /// </summary>
        private static void EditRescan()
        {
            HttpContext hc = HttpContext.Current;
            // bool.Parse accepts only true or false, in any casing; any other text throws before
            // UpdateTsys runs.
            bool value = bool.Parse(hc.Request["value"]);
            string id = hc.Request["id"];

            UpdateTsys(id);

            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET Rescan=@Rescan WHERE PackageID=@id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@Rescan", value));

            int packageID = int.Parse(id);

            UpdateModifiedTime(packageID);
        }

        /// <summary>
        /// Marks a deployment change by setting tsysUpdate.Deployment to the database's current
        /// time, on every tsysUpdate row. This happens only when the package has at least one
        /// schedule row that is both enabled and visible.
        /// </summary>
        private static void UpdateTsys(string id)
        {
            DataTable dt = DB.ExecuteDataset(@"SELECT * FROM tsysPackageSchedule WHERE PackageID= @id AND Enabled=1 AND Visible=1",DB.NewDBParameter("@id", id));

            if (dt.Rows.Count > 0)
                DB.ExecuteNonQuery("UPDATE tsysUpdate SET Deployment = GETDATE()");
        }

        /// <summary>
        /// updates the runmode of a package
        /// </summary>
        private static void EditRunMode()
        {
            HttpContext hc = HttpContext.Current;
            int value = int.Parse(hc.Request["value"]);
            string id = hc.Request["id"];

            // A new run mode of -1 skips the UpdateTsys signal; the run mode itself is still
            // saved.
            if (value != -1)
            {
                UpdateTsys(id);
            }



            DB.ExecuteNonQuery(@"UPDATE tsysPackages SET RunMode=@RunMode WHERE PackageID=@id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@RunMode", value));

            int packageID = int.Parse(id);

            UpdateModifiedTime(packageID);

        }

        /// <summary>
        /// updates the moddate of the specified package
        /// </summary>
        /// <param name="packageID"></param>
        private static void UpdateModifiedTime(int packageID)
        {
            JsReturnObject jro = new JsReturnObject();
            try
            {
                // Stamps the package with the current user's display name and the database time. A
                // failure is caught here, so the calling edit carries on and its response is
                // unaffected.
                DB.ExecuteNonQuery(@"UPDATE tsysPackages SET Changedby = @Changedby, Lastchanged = getDate() WHERE PackageID=@PackageID", DB.NewDBParameter("@PackageID", packageID), DB.NewDBParameter("@Changedby", User.Current().Displayname));
            }
            catch (Exception ex)
            {
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
        }

        /// <summary>
        /// duplicate packet and all of its steps and conditions
        /// </summary>
        private static void DublicatePackage()
        {
            // Copies a package under a name prefixed with "Copy - ", then each of its steps and
            // each step's conditions, and answers with the new package's row.
            HttpContext hc = HttpContext.Current;
            
            int pid = int.Parse(hc.Request["packageid"]);
            DataRow dr = DB.ExecuteDataset(@"SELECT * FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", pid)).Rows[0];

            int newID;
            // Only the listed columns are carried over, and the creator becomes the current user.
            DB.ExecuteInsert(@" INSERT INTO tsysPackages (PackageName, Description, CreatedBy, Enabled, ShutdownOption, ShutdownTime, Timeout, Rescan) 
                                VALUES (@PackageName,@Description,@CreatedBy,@Enabled,@ShutdownOption,@ShutdownTime,@Timeout,@Rescan)",
                                out newID,
                                DB.NewDBParameter("@CreatedBy", User.Current().Displayname),
                                DB.NewDBParameter("@PackageName", "Copy - " + dr["PackageName"]),
                                DB.NewDBParameter("@Description", dr["Description"]), 
                                DB.NewDBParameter("@Enabled", dr["Enabled"]),
                                DB.NewDBParameter("@ShutdownOption", dr["ShutdownOption"]),
                                DB.NewDBParameter("@ShutdownTime", dr["ShutdownTime"]),
                                DB.NewDBParameter("@Timeout", dr["Timeout"]),
                                DB.NewDBParameter("@Rescan", dr["Rescan"]));

            DataTable dtSteps = DB.ExecuteDataset(@"SELECT * FROM tsysPackageSteps WHERE PackageID = @id", DB.NewDBParameter("@id", pid));
            foreach(DataRow step in dtSteps.Rows){
                int newStepID;
                // StepNr, OnSuccess and OnFailure are copied unchanged. Since links are step
                // numbers within one package, they point at the corresponding steps of the copy.
                DB.ExecuteInsert(@" INSERT INTO tsysPackageSteps (PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Parameters, Exitcodes,Commandline, MSIParameters, MSIName, MSIVersion, EditMode) 
                                    VALUES(@PackageID,@StepNr, @StepType, @StepName, @OnSuccess, @OnFailure, @Path, @Parameters, @Exitcodes, @Commandline, @MSIParameters, @MSIName, @MSIVersion, @EditMode)",
                                    out newStepID,
                                    DB.NewDBParameter("@PackageID", newID),
                                    DB.NewDBParameter("@StepNr", step["StepNr"]),
                                    DB.NewDBParameter("@StepType", step["StepType"]),
                                    DB.NewDBParameter("@StepName", step["StepName"]),
                                    DB.NewDBParameter("@OnSuccess", step["OnSuccess"]),
                                    DB.NewDBParameter("@OnFailure", step["OnFailure"]),
                                    DB.NewDBParameter("@Path", step["Path"]),
                                    DB.NewDBParameter("@Parameters", step["Parameters"]),
                                    DB.NewDBParameter("@Exitcodes", step["Exitcodes"]),
                                    DB.NewDBParameter("@Commandline", step["Commandline"]),
                                    DB.NewDBParameter("@MSIParameters", step["MSIParameters"]),
                                    DB.NewDBParameter("@MSIName", step["MSIName"]),
                                    DB.NewDBParameter("@MSIVersion", step["MSIVersion"]),
                                    DB.NewDBParameter("@EditMode", step["EditMode"]));

                // Conditions are read by the old step's id and inserted under the id of the step
                // just inserted.
                DataTable dtConditions = DB.ExecuteDataset(@"SELECT * FROM tsysPackageStepConditions WHERE PackageStepID = @id", DB.NewDBParameter("@id",step["PackageStepID"]));
                foreach (DataRow cond in dtConditions.Rows)
                {
                    DB.ExecuteNonQuery(@"INSERT INTO tsysPackageStepConditions (PackageStepID, ConditionTypeID, SpecificationOne, SpecificationTwo, ConditionNameID, Value) 
                                         VALUES (@PackageStepID, @ConditionTypeID, @SpecificationOne, @SpecificationTwo, @ConditionNameID, @Value)",
                                        DB.NewDBParameter("@PackageStepID", newStepID), 
                                        DB.NewDBParameter("@ConditionTypeID", cond["ConditionTypeID"]), 
                                        DB.NewDBParameter("@SpecificationOne", cond["SpecificationOne"]), 
                                        DB.NewDBParameter("@SpecificationTwo", cond["SpecificationTwo"]), 
                                        DB.NewDBParameter("@ConditionNameID", cond["ConditionNameID"]), 
                                        DB.NewDBParameter("@Value", cond["Value"]));

                }
            }

            JsReturnObject jro = new JsReturnObject();


            // The new package is read back, so the response shows the values as stored, including
            // its Enabled flag.
            DataRow dr2 = DB.ExecuteDataset("SELECT * FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", newID)).Rows[0];

            List<string[]> jsr = jro.AddedRows;
            jsr.Add(new string[] { dr2["enabled"].ToString(), "", dr2["PackageName"].ToString(), dr2["PackageID"].ToString(), "" });

            hc.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// removes a package, but first checks if there are no scheduling configurations still linking to it
        /// </summary>
        private static void DeletePackage()
        {
            HttpContext hc = HttpContext.Current;

            JsReturnObject jro = new JsReturnObject();

            try
            {
                // Any SqlException or SqlCeException from the delete, such as one raised while
                // schedules still refer to the package, is answered with a Cascade error that asks
                // the client to run cascadePackage. A non-numeric id is not caught by these
                // handlers.
                int id = int.Parse(hc.Request["packageID"]);
                
                DB.ExecuteNonQuery(@"DELETE tsysPackages WHERE PackageID=@p1", DB.NewDBParameter("@p1", id));

            }
            //error when there are tsys link to this package and delete would get stuck
            catch (SqlException)
            {
                jro.Error = true;
                jro.ErrorType = "Cascade";
                jro.Emsg = "There is still one or more deployment configuration(s) linked to this package!<br/>Do you want to delete this package with its configurations?";
                jro.Action = "cascadePackage";
            }
            catch(System.Data.SqlServerCe.SqlCeException ex){
                jro.Error = true;
                jro.ErrorType = "Cascade";
                jro.Emsg = "There is still one or more deployment configuration(s) linked to this package!<br/>Do you want to delete this package with its configurations?";
                jro.Action = "cascadePackage";
            }

            hc.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// removes a package AND all there is scheduled for it
        /// </summary>
        private static void CascadePackage()
        {
            HttpContext hc = HttpContext.Current;

            int id = int.Parse(hc.Request["id"]);

            // Schedule rows are deleted first, so none still refers to the package when it is
            // deleted. The id comes from the id request value, not from packageID as in
            // DeletePackage, and nothing is written to the response.
            DB.ExecuteNonQuery(@"DELETE tsysPackageSchedule WHERE PackageID=@p1", DB.NewDBParameter("@p1", id));

            DB.ExecuteNonQuery(@"DELETE tsysPackages WHERE PackageID=@p1", DB.NewDBParameter("@p1", id));
        }

        /// <summary>
        /// loads a package from xml and imports it into our DB
        /// </summary>
        private static void ImportPackage()
        {
            HttpContext hc = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            string[] row;

            XmlNode step, package;
            try
            {
                // Builds a new package from an uploaded XML file in the layout ExportPackage
                // writes. Any failure is reported with one generic message, and the nested catches
                // remove rows they already inserted.
                if (hc.Request.Files["XML"] == null)
                    throw new Exception("No file was selected");
                
                HttpPostedFile file = hc.Request.Files["XML"];

                // Only the exact content type text/xml, as reported for the upload, is accepted.
                if (file.ContentType != "text/xml")
                    throw new Exception("The uploaded file has a wrong extension. Please select an xml file.");

                // Files larger than 1,000,000 bytes are refused before parsing.
                if (file.ContentLength > 1000000)
                    throw new Exception("This package is too big. Packages of this size are not allowed");

                XmlDocument document = new XmlDocument();
                // A null XmlResolver stops the parser from fetching external resources, such as
                // DTDs or entities, that the file refers to.
                document.XmlResolver = null;
                document.Load(file.InputStream);

                package = document.GetElementsByTagName("Package")[0];

                // Text fields are HTML-decoded. When a required element is missing,
                // SelectSingleNode returns null and the access throws, which ends in the generic
                // error.
                string name = HttpUtility.HtmlDecode(package.SelectSingleNode("Name").InnerText);
                string description = HttpUtility.HtmlDecode(package.SelectSingleNode("Description").InnerText);
                int shutdownOption = int.Parse(package.SelectSingleNode("ShutdownOption").InnerText);
                int shutdownTime = int.Parse(package.SelectSingleNode("ShutdownTime").InnerText);
                int timeOut = int.Parse(package.SelectSingleNode("MaxDuration").InnerText);
                bool rescan = bool.Parse(package.SelectSingleNode("Rescan").InnerText);
                // RunMode is optional, and a file without it imports with run mode -1; EditMode
                // below is optional in the same way and defaults to false.
                int runMode = package.SelectSingleNode("RunMode") != null ? int.Parse(package.SelectSingleNode("RunMode").InnerText) : -1;



                // The package is inserted before its steps are read, so the catch below deletes it
                // again if any later part fails.
                int packageID = AddPackage(name, description, shutdownOption, timeOut, shutdownTime, rescan, runMode);

                try
                {
                    // A file without a Steps element throws here, and the package is deleted.
                    XmlNodeList packageSteps = package.SelectSingleNode("Steps").SelectNodes("Step");

                    foreach (XmlNode element in packageSteps)
                    {
                        int nr = int.Parse(element.SelectSingleNode("Nr").InnerText);
                        string stepName = HttpUtility.HtmlDecode(element.SelectSingleNode("Name").InnerText);
                        int stepType = int.Parse(element.SelectSingleNode("Type").InnerText);
                        string exitCodes = HttpUtility.HtmlDecode(element.SelectSingleNode("ReturnCodes").InnerText);
                        int success = int.Parse(element.SelectSingleNode("Success").InnerText);
                        int failure = int.Parse(element.SelectSingleNode("Failure").InnerText);
                        string path = HttpUtility.HtmlDecode(element.SelectSingleNode("Path").InnerText);
                        string parameters = HttpUtility.HtmlDecode(element.SelectSingleNode("Parameters").InnerText);
                        string msiParameters = HttpUtility.HtmlDecode(element.SelectSingleNode("MSIParameters").InnerText);
                        string msiName = HttpUtility.HtmlDecode(element.SelectSingleNode("MSIName").InnerText);
                        string msiVersion = HttpUtility.HtmlDecode(element.SelectSingleNode("MSIVersion").InnerText);
                        string command = HttpUtility.HtmlDecode(element.SelectSingleNode("Command").InnerText);
                        bool editMode;

                        if(element.SelectSingleNode("EditMode") != null)
                            editMode = bool.Parse(element.SelectSingleNode("EditMode").InnerText);
                        else
                            editMode = false;

                        // Steps keep the numbers and links from the file; they are neither
                        // renumbered nor checked against each other.
                        int stepID = AddStep(packageID, nr, stepName, stepType, failure, success, exitCodes, command, path, parameters, msiParameters, msiName, msiVersion, editMode);

                        try
                        {
                                // Each step needs a Conditions element, even an empty one; without
                                // it this line throws and the step is removed.
                                XmlNodeList conditions = element.SelectSingleNode("Conditions").SelectNodes("Condition");
                                foreach (XmlNode elements in conditions)
                                {
                                    int conditionType = int.Parse(elements.SelectSingleNode("Type").InnerText);
                                    string SpecOne = HttpUtility.HtmlDecode(elements.SelectSingleNode("SpecOne").InnerText);
                                    string SpecTwo = HttpUtility.HtmlDecode(elements.SelectSingleNode("SpecTwo").InnerText);
                                    int conditionName = int.Parse(elements.SelectSingleNode("Operator").InnerText);
                                    string val = HttpUtility.HtmlDecode(elements.SelectSingleNode("Value").InnerText);

                                    AddCondition(stepID, conditionType, SpecOne, SpecTwo, val, conditionName);
                                }
                        }
                        catch (Exception ex)
                        {
                            // Removes the step whose conditions failed, then rethrows so the outer
                            // catch removes the package too.
                            DB.ExecuteNonQuery(@"DELETE tsysPackageSteps WHERE packageStepID = @PackageStepID", DB.NewDBParameter("@PackageStepID", stepID));
                            throw;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Deletes the package row, then rethrows so the outermost catch reports the
                    // failure.
                    DB.ExecuteNonQuery(@"DELETE tsysPackages WHERE packageID = @packageID", DB.NewDBParameter("@packageID", packageID));
                    throw;
                }

                List<string[]> jsr = jro.AddedRows;
                row = new string[] { true.ToString(), "", name, packageID.ToString(), "" };

                jsr.Add(row);

            }
            catch(Exception ex)
            {
                jro.Error = true;
                // The actual exception text is not passed to the client; every failure produces
                // this message.
                jro.Emsg = "Could not process this file. The package might be invalid";
            }

            hc.Response.Write(jro.GetJson());
            
        }


        /// <summary>
        /// get the package as xml and send the file to the client
        /// </summary>
        private static void ExportPackage()
        {
            // Writes the package, its steps in StepNr order and each step's conditions as an XML
            // file download. The element names match what ImportPackage reads.
            HttpContext hc = HttpContext.Current;

            XElement step;
            
            XDocument root = new XDocument(); //document

            int id = int.Parse(hc.Request["PackageID"]);
            // Rows[0] throws when the package id does not exist, before any header is set.
            DataRow dr = DB.ExecuteDataset(@"SELECT * FROM tsysPackages WHERE PackageID = @PackageID", 
                                            DB.NewDBParameter("@PackageID", id)).Rows[0];

            XElement package;
            XElement packageName; 
            XElement description; 
            XElement shutDownOption;
            XElement shutdownTime; 
            XElement timeOut; 
            XElement rescan; 
            XElement steps;
            XElement runMode;
            XElement version;

            XElement stepNr, stepName, stepType, stepReturnCodes, stepSuccess, stepFailure, stepPath, stepParameters,
                     stepMSIParameters, stepMSIName, stepMSIVersion, stepCommand, stepEditMode, stepConditions;

            XElement condition, conditionType, specOne, specTwo, conditionOperator, conditionValue;

            //webversion application constant
            string ver = hc.Application["webversion"].ToString();

            package = new XElement("Package");
            {
                packageName = new XElement("Name");
                description = new XElement("Description");
                shutDownOption = new XElement("ShutdownOption");
                shutdownTime = new XElement("ShutdownTime");
                timeOut = new XElement("MaxDuration");
                rescan = new XElement("Rescan");
                steps = new XElement("Steps");
                runMode = new XElement("RunMode");
                version = new XElement("SoftwareVersion");
            }


            packageName.Value = dr["PackageName"].ToString();
            package.Add(packageName);

            description.Value = dr["Description"].ToString();
            package.Add(description);

            shutDownOption.Value = dr["ShutdownOption"].ToString();
            package.Add(shutDownOption);

            shutdownTime.Value = dr["ShutdownTime"].ToString();
            package.Add(shutdownTime);

            // The Timeout column is written under the MaxDuration tag, which ImportPackage reads
            // back as the timeout.
            timeOut.Value = dr["TimeOut"].ToString();
            package.Add(timeOut);

            rescan.Value = dr["Rescan"].ToString();
            package.Add(rescan);

            // A DBNull run mode becomes empty text through ToString.
            runMode.Value = dr["RunMode"].ToString();
            package.Add(runMode);

            //steps
            DataTable dtSteps = DB.ExecuteDataset(@"SELECT * FROM tsysPackageSteps WHERE PackageID = @PackageID ORDER BY StepNr ASC", 
                                                DB.NewDBParameter("@PackageID", id));
            foreach (DataRow row in dtSteps.Rows)
            {
                step = new XElement("Step");
                {
                    stepNr = new XElement("Nr");
                    stepName = new XElement("Name");
                    stepType = new XElement("Type");
                    stepReturnCodes = new XElement("ReturnCodes");
                    stepSuccess = new XElement("Success");
                    stepFailure = new XElement("Failure");
                    stepPath = new XElement("Path");
                    stepParameters = new XElement("Parameters");
                    stepMSIParameters = new XElement("MSIParameters");
                    stepMSIName = new XElement("MSIName");
                    stepMSIVersion = new XElement("MSIVersion");
                    stepCommand = new XElement("Command");
                    stepEditMode = new XElement("EditMode");
                    stepConditions = new XElement("Conditions");   
                }

                // Nr, Success and Failure are step numbers, so links survive an export and import
                // as long as the numbers are kept.
                stepNr.Value = row["StepNr"].ToString();
                step.Add(stepNr);

                stepName.Value = row["StepName"].ToString();
                step.Add(stepName);

                stepType.Value = row["StepType"].ToString();
                step.Add(stepType);

                stepReturnCodes.Value = row["Exitcodes"].ToString();
                step.Add(stepReturnCodes);

                stepSuccess.Value = row["OnSuccess"].ToString();
                step.Add(stepSuccess);

                stepFailure.Value = row["OnFailure"].ToString();
                step.Add(stepFailure);

                stepPath.Value = row["Path"].ToString();
                step.Add(stepPath);

                stepParameters.Value = row["Parameters"].ToString();
                step.Add(stepParameters);

                stepMSIParameters.Value = row["MSIParameters"].ToString();
                step.Add(stepMSIParameters);

                stepMSIName.Value = row["MSIName"].ToString();
                step.Add(stepMSIName);

                stepMSIVersion.Value = row["MSIVersion"].ToString();
                step.Add(stepMSIVersion);

                stepCommand.Value = row["Commandline"].ToString();
                step.Add(stepCommand);

                stepEditMode.Value = row["EditMode"].ToString();
                step.Add(stepEditMode);

                //conditions
                DataTable dtCond = DB.ExecuteDataset(@"SELECT * FROM tsysPackageStepConditions WHERE PackageStepID = @StepID", 
                                                    DB.NewDBParameter("@StepID", row["PackageStepID"]));
                foreach (DataRow condRow in dtCond.Rows)
                {
                    condition = new XElement("Condition");
                    {
                        conditionType = new XElement("Type");
                        specOne = new XElement("SpecOne");
                        specTwo = new XElement("SpecTwo");
                        conditionOperator = new XElement("Operator");
                        conditionValue = new XElement("Value");
                    }

                    // Operator holds the ConditionNameID, which ImportPackage passes back as the
                    // condition name id.
                    conditionType.Value = condRow["ConditionTypeID"].ToString();
                    condition.Add(conditionType);

                    specOne.Value = condRow["SpecificationOne"].ToString();
                    condition.Add(specOne);

                    specTwo.Value = condRow["SpecificationTwo"].ToString();
                    condition.Add(specTwo);

                    conditionOperator.Value = condRow["ConditionNameID"].ToString();
                    condition.Add(conditionOperator);

                    conditionValue.Value = condRow["Value"].ToString();
                    condition.Add(conditionValue);

                    stepConditions.Add(condition);
                }

                step.Add(stepConditions);
                steps.Add(step);

            }

            package.Add(steps);

            // The web application's version from Application state is appended last; ImportPackage
            // does not read it.
            version.Value = ver;
            package.Add(version);

            root.Add(package);


            //send everything to the client as a file
            string fileName = dr["PackageName"] + ".xml";

            HttpContext.Current.Response.ContentType = "application/XML";
            // The file name is the package name plus .xml, quoted in the Content-Disposition
            // header so the browser saves the response as an attachment.
            HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment; filename=\"" + fileName + "\"");

            using (MemoryStream stream = new MemoryStream())
            {
                // The document is saved to a memory stream first and then copied to the response
                // output in one write.
                root.Save(stream);
                stream.WriteTo(hc.Response.OutputStream);
            }
        }
        
        /// <summary>
        /// gets a list of all registered packages, ordered by name
        /// </summary>
        /// <param name="packs"></param>
        private static void LoadPackages(ref DataTable packs)
        {
            packs = DB.ExecuteDataset(@"SELECT * FROM tsysPackages ORDER BY PackageName");

            // Keyed by PackageID so the page can look packages up by id.
            packs.PrimaryKey = new DataColumn[] { packs.Columns["PackageID"] };

        }
        
        /// <summary>
        /// gets package's properties
        /// </summary>
        /// <param name="currentPackage"></param>
        private static void GetPackageData(ref DataRow currentPackage)
        {
            HttpContext hc = HttpContext.Current;

            int id = int.Parse(hc.Request["id"]);

            try
            {
                // Any failure here, including no matching package, is swallowed, and
                // currentPackage keeps its prior value. A non-numeric id still throws, because the
                // parse happens before the try.
                currentPackage = DB.ExecuteDataset(@"SELECT * FROM tsysPackages WHERE PackageID = @p1", DB.NewDBParameter("@p1", id)).Rows[0];
            }
            catch (Exception e) { }

        }

        /// <summary>
        /// gets the number of steps in the queried package
        /// </summary>
        /// <param name="packID"></param>
        /// <returns></returns>
        private static int GetStepCount(int packID)
        {
            string query = "SELECT COUNT(*) FROM tsysPackageSteps WHERE PackageID = @p";
            DataTable dt;
            dt = DB.ExecuteDataset(query, DB.NewDBParameter("@p", packID));

            // Returns the raw row count, not the highest StepNr; AddExecutableStep adds one to it
            // to get the next position.
            return int.Parse(dt.Rows[0][0].ToString());

        }

        /// <summary>
        /// checks whether the package has shutdown option enabled
        /// </summary>
        /// <returns></returns>
        private static bool IsShutdownPackage()
        {
            HttpContext hc = HttpContext.Current;
            bool shut = false;
            int value;
            string query = @"SELECT ShutdownOption FROM tsysPackages WHERE packageID = @ID";
            value = int.Parse(DB.ExecuteScalar(query, DB.NewDBParameter("@ID", hc.Request["packageID"])).ToString());

            // Any non-zero shutdown option is answered as True, and 0 as False.
            if (value != 0)
                shut = true;
            
            hc.Response.Write(shut);
            return shut;
        }

        /// <summary>
        /// Writes the package's run mode to the response as a plain number and also returns it;
        /// Load ignores the return value.
        /// </summary>
        private static int GetPackageRunMode()
        {
            HttpContext hc = HttpContext.Current;
            
            int packageID = int.Parse(hc.Request["PackageID"]);
            string query = @"SELECT TOP 1 RunMode FROM tsysPackages WHERE PackageID = @PackageID";
            int runMode = int.Parse(DB.ExecuteScalar(query, DB.NewDBParameter("@PackageID", packageID)).ToString());
            
            hc.Response.Write(runMode);
            return runMode;
        }

       /// <summary>
        ///  gets conditons based on the loaded step
       /// </summary>
       /// <param name="stepConditions"></param>
        private static void GetStepConditions(ref DataTable stepConditions)
        {
            HttpContext hc = HttpContext.Current;
            int swapID;
            swapID = int.Parse(hc.Request["stepId"]);
            // The inner joins leave out any condition whose name id or type id has no entry. Each
            // row carries the type's name as ConditionType and the condition name next to the ids.
            stepConditions = DB.ExecuteDataset(@"SELECT c.ConditionID, c.PackageStepID, c.ConditionTypeID, ct.TypeName AS ConditionType, c.SpecificationOne, c.SpecificationTwo, c.ConditionNameID, c.Value, cn.ConditionName 
                                            FROM tsysPackageStepConditions c
                                            JOIN tsysPackageStepConditionNames cn ON c.ConditionNameID = cn.ConditionNameID
                                            JOIN tsysPackageStepConditionTypes ct ON c.ConditionTypeID = ct.ConditionTypeID
                                            WHERE PackageStepID=@PackageStepID",DB.NewDBParameter("@PackageStepID", swapID));


            stepConditions.PrimaryKey = new DataColumn[] { stepConditions.Columns["ConditionID"] };
        }


        /// <summary>
        /// gets types of steps conditions have
        /// </summary>
        /// <param name="conditionTypes"></param>
        private static void GetConditionTypes(ref DataTable conditionTypes)
        {
            conditionTypes = DB.ExecuteDataset(@"SELECT * FROM tsysPackageStepConditionTypes");
        }

        /// <summary>
        /// gets a list of all available conditions for each condition type
        /// </summary>
        /// <param name="conditionNames"></param>
        /// <param name="conditionTypes"></param>
        private static void GetConditionNames(ref Dictionary<int, DataTable> conditionNames, DataTable conditionTypes)
        {
            // Builds a new dictionary from condition type id to the names linked to that type,
            // with one query per type. A type id appearing twice in the types table would make Add
            // throw.
            conditionNames = new Dictionary<int, DataTable>();
            foreach (DataRow c in conditionTypes.Rows)
            {
                string query = @"SELECT * FROM tsysPackageStepConditionNames c 
                                           JOIN tsysPackageStepConditionLinks l ON c.ConditionNameID = l.ConditionNameID
                                           WHERE l.ConditionTypeID = @id";
                DataTable dt = DB.ExecuteDataset(query, DB.NewDBParameter("@id", c["ConditionTypeID"]));
                conditionNames.Add(int.Parse(c["ConditionTypeID"].ToString()), dt);
                
            }

        }

        /// <summary>
        /// inserts the condition in the database
        /// </summary>
        /// <param name="stepID">ID of the step we want to add the condition to</param>
        /// <param name="conditionType">the condition type given to us via the GUI</param>
        /// <param name="specOne">specification one</param>
        /// <param name="specTwo">specification two</param>
        /// <param name="value">what value should be compared between on specification (two)</param>
        /// <param name="conditionName">between wat the condition is checking</param>
        /// <returns></returns>
        private static int AddCondition(int stepID, int conditionType, string specOne, string specTwo, string value, int conditionName)
        {
                int id;
                string insertQuery = @"INSERT INTO tsysPackageStepConditions(PackageStepID, ConditionTypeID, ConditionNameID, SpecificationOne, SpecificationTwo, Value) VALUES( @PackageStepID, @ConditionTypeID, @ConditionNameID, @SpecificationOne, @SpecificationTwo, @Value)";

                // Inserts one condition under the given step id and returns the id from
                // ExecuteInsert. Errors are not caught here, so ManageConditionExecution and
                // ImportPackage deal with them.
                DB.ExecuteInsert(insertQuery, out id,
                    DB.NewDBParameter("@ConditionTypeID", conditionType),
                    DB.NewDBParameter("@ConditionNameID", conditionName),
                    DB.NewDBParameter("@SpecificationOne", specOne),
                    DB.NewDBParameter("@SpecificationTwo", specTwo),
                    DB.NewDBParameter("@Value", value),
                    DB.NewDBParameter("@PackageStepID", stepID));
                return id;
        }

        /// <summary>
        /// change the default package runmode (stealth, passive, active)
        /// </summary>
        private static void ChangeRunMode()
        {
            HttpContext hc = HttpContext.Current;
            
            int runMode = int.Parse(hc.Request["runMode"]);
                                 
            // Sets the default deployment run mode on every tsysConfig row, then stamps
            // tsysupdate.TsysConfig on the rows where Config is 1; no response is written.
            DB.ExecuteNonQuery(@"UPDATE tsysConfig SET DeploymentRunMode = @RunMode", DB.NewDBParameter("@RunMode", runMode));

            DB.ExecuteDataset(@"UPDATE tsysupdate SET TsysConfig=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Not reached through Load. Returns false when the default package share, its user name or
        /// its password is empty in the first tsysConfig row. DBNull reads as empty text, so null
        /// columns count as not filled in.
        /// </summary>
        public static bool IsShareFilledIn()
        {
            bool shareFilled = true;
                        
            // Throws when tsysConfig has no rows.
            DataRow dr = DB.ExecuteDataset(@"SELECT DefaultPackageShare, DefaultShareUsername, DefaultSharePassword FROM tsysConfig").Rows[0];
            
            string profileShare = dr["DefaultPackageShare"].ToString();
            string username = dr["DefaultShareUsername"].ToString();
            string pass = dr["DefaultSharePassword"].ToString();

            if (String.IsNullOrEmpty(profileShare) || String.IsNullOrEmpty(username) || String.IsNullOrEmpty(pass))
                shareFilled = false;             

            return shareFilled;
        }

    }//class
}//namespace
