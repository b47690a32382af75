/*
 * Checks, and then imports, rows of a CSV asset list into the asset tables. Columns sit at fixed
 * positions: 0 domain, 1 IPv4, 2 OS code, 3 SP, 4 description, 5 asset type, 6 asset name, 7 FQDN,
 * 8 MAC, 9 memory, 10 processors, 11 processor, 12 state, 13–17 dates, 18–28 text fields of
 * tblAssetCustom, 29 scan server and 30–49 custom fields. Validate returns an HTML report of every
 * row's problems. Import writes each row across several tables and returns false if anything
 * throws. Both treat row 0 as a header, trim cells in place and skip rows that are blank apart
 * from columns 2, 5 and 11. Import stores unknown asset types and states as defaults and parses
 * dates with ParseExact, so it relies on Validate having passed the same rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>
    /// Holds no state of its own: each call reads its lookup tables from the database again, so
    /// results follow the database contents at the time of the call.
    /// </summary>
    public static class AssetImports
    {
        /// <summary>
        /// This method will validate all the fields and will output an error message if field doesn't validate.
        /// This is for the bulk import of new assets.
        /// </summary>
        /// <param name="data">A list of arrays wich holds all the data from the csv file.</param>
        /// <returns>An error string with the import validation results.</returns>
        public static String Validate(List<String[]> data)
        {
            int i;
            String error, result = "";
            int k;
            Boolean rowWError = false;

            // The four lookup tables are read once and reused for every row. Rows accepted earlier
            // in this same call are not in them, which is why the in-list duplicate lists below
            // are needed.
            DataTable dtOSCheck = DB.ExecuteDataset("SELECT OScode FROM tsysOS");
            DataTable dtAssetTypeCheck = DB.ExecuteDataset("SELECT AssetType, AssetTypeName FROM tsysAssetTypes");
            // This snapshot feeds the FQDN check and the Windows name check. The IP and MAC checks
            // query the database per row instead, matching on AssetUnique.
            DataTable dtAssetUniqueCheck = DB.ExecuteDataset("SELECT AssetUnique, AssetName, Domain, Mac, IPAddress, FQDN FROM tblAssets");
            DataTable dtStateCheck = DB.ExecuteDataset("SELECT State, Statename FROM tblstate");

            // Keys of rows already accepted in this call. A value that appears twice in the CSV is
            // therefore caught even though neither copy exists in the database yet.
            List<String> allAssetNames = new List<string>();
            List<String> allMACaddresses = new List<string>();
            List<String> allIPaddresses = new List<string>();

            bool rowEmpty;

            try
            {
                int j, l;
                // The loop starts at 1 because row 0 is the header. Reports use i + 1, so i = 1 is
                // reported as "Row 2", which matches the line number in the file.
                for (i = 1; i < data.Count; i++)
                {
                    rowEmpty = true;
                    for (j = 0; j < data[i].Length; j++)
                    {
                        // Trimming writes back into the caller's arrays, so a later Import over
                        // the same list sees trimmed values. Every row needs at least 30 cells
                        // because index 29 is read below. A shorter row throws
                        // IndexOutOfRangeException, and the catch makes that message the whole
                        // result.
                        data[i][j] = data[i][j].Trim();

                        // These three columns do not count toward emptiness. A row whose only
                        // content is in columns 2, 5 or 11 is skipped with no errors and is not
                        // imported either.
                        switch (j)
                        {
                            case 2: continue;
                            case 5: continue;
                            case 11: continue;
                        }

                        if (data[i][j] != "")
                        {
                            rowEmpty = false;
                        }

                    }

                    if (!rowEmpty)
                    {

                        // Each problem found in this row is appended as an indented HTML span. If
                        // the string is still empty after all checks, the row passed.
                        error = "";

                        //check for domain name if assettype is windows
                        if (data[i][0] == "" && data[i][5] == "Windows")
                        {
                            // The test against "Windows" is case-sensitive, so an asset type
                            // written as "windows" does not trigger this rule.
                            error += "<span style=\"margin-left:10px;\">Domain name cannot be empty when assettype is Windows.</span>";
                        }


                        //check if FQDN doesn't have duplicates
                        if (data[i][7] != "")
                        {
                            // There is no break in this loop, so the message is appended once for
                            // each existing asset that has the same FQDN.
                            foreach (DataRow dr in dtAssetUniqueCheck.Rows)
                            {
                                if (data[i][7] == dr["FQDN"].ToString())
                                {
                                    error += "<span style=\"margin-left:10px;\">FQDN has already been added</span>";
                                } 
                            }
                        }


                        if (data[i][1] != "")
                        {

                            // Stays true only if the address passed every check that ran. It
                            // decides whether the address is recorded for the in-file duplicate
                            // check.
                            bool validIP = true;

                            if (!RegexValidation.IPv4(data[i][1]))
                            {
                                error += "<span style=\"margin-left:10px;\">Invalid IPv4 address entered. <b>(" + HttpUtility.HtmlEncode(data[i][1]) + ")</b></span>";
                                validIP = false;
                            }
                            else if (data[i][5] != "Windows" && data[i][8] == "")
                            {
                                // The duplicate and in-use checks run only for non-Windows rows
                                // with no MAC. Import then keys such assets on the IP address.
                                foreach (string ip in allIPaddresses)
                                {
                                    if (ip == data[i][1])
                                    {
                                        error += "<span style=\"margin-left:10px;\">This IP4 address appears more than once in this list. <b>(" + HttpUtility.HtmlEncode(data[i][1]) + ")</b></span>";
                                        validIP = false;
                                        break;
                                    }
                                }

                                if (validIP)
                                {
                                    string query = "SELECT AssetUnique FROM tblAssets WHERE AssetUnique=@p1";

                                    if (DB.ExecuteDataset(query, DB.NewDBParameter("@p1", data[i][1] + "\\1")).Rows.Count > 0)
                                    {
                                        error += "<span style=\"margin-left:10px;\">This IP4 address is already in use. <b>(" + HttpUtility.HtmlEncode(data[i][1]) + ")</b></span>";
                                        validIP = false;
                                    }
                                }

                            }
                            // Only addresses that passed are recorded. When two rows share an
                            // address, the second row is the one reported.
                            if (data[i][5] != "Windows" && data[i][8] == "")
                            {
                                if (validIP)
                                {
                                    allIPaddresses.Add(data[i][1]);
                                }
                            }
                        }




                        // The flag works in reverse of its name. It ends true only when a
                        // non-empty code matches no OScode row, and that is the error case. An
                        // empty OS code passes.
                        Boolean validOSCode = data[i][2] != "";
                        if (validOSCode)
                        {
                            foreach (DataRow dr in dtOSCheck.Rows)
                            {
                                if (data[i][2] == dr["OScode"].ToString())
                                {
                                    validOSCode = false;
                                    break;
                                }
                            }
                        }

                        if (validOSCode)
                        {
                            error += "<span style=\"margin-left:10px;\">Invalid OS code. <b>(" + HttpUtility.HtmlEncode(data[i][2]) + ")</b></span>";
                        }


                        if (data[i][5] == "")
                        {
                            //Assetype is required.
                            error += "<span style=\"margin-left:10px;\">Asset type is required.</span>";
                        }
                        else
                        {
                            // Same reversed flag as the OS check: it stays true only when no
                            // AssetTypeName equals the cell exactly, including case, and then the
                            // row is reported.
                            Boolean validAssetType = true;
                            int assetTypeID = 0;
                            foreach (DataRow dr in dtAssetTypeCheck.Rows)
                            {
                                if (data[i][5] == dr["AssetTypeName"].ToString())
                                {
                                    validAssetType = false;
                                    break;
                                }

                                assetTypeID++;
                            }

                            if (validAssetType)
                            {
                                error += "<span style=\"margin-left:10px;\">Asset type not found. <b>(" + HttpUtility.HtmlEncode(data[i][5]) + ")</b></span>";
                            }
                        }


                        // Windows assets are identified by domain\name. That key is compared
                        // case-insensitively with earlier rows of the file and with
                        // Domain\AssetName of existing assets.
                        Boolean validAssetName = true;
                        if (data[i][6] == "")
                        {
                            //Assetname is required.
                            error += "<span style=\"margin-left:10px;\">Asset name is required.</span>";
                            validAssetName = false;
                        }
                        else if (data[i][5] == "Windows")
                        {
                            allAssetNames.Add(data[i][0] + "\\" + data[i][6]);
                            // The bound Count - 1 leaves out the entry added just above, so the
                            // row is compared only with keys from earlier rows.
                            for (k = 0; k < allAssetNames.Count - 1; k++)
                            {
                                if ((data[i][0] + "\\" + data[i][6]).ToLower() == allAssetNames[k].ToLower())
                                {
                                    error += "<span style=\"margin-left:10px;\">Windows asset name already in this list. <b>(" + HttpUtility.HtmlEncode(data[i][0] + "\\" + data[i][6]) + ")</b></span>";
                                    validAssetName = false;
                                    break;
                                }
                            }

                            for (l = 0; l < dtAssetUniqueCheck.Rows.Count; l++)
                            {
                                // Case is ignored on both sides. For example, domain "CORP" with
                                // name "pc01" matches an existing asset with Domain "Corp" and
                                // AssetName "PC01".
                                if ((dtAssetUniqueCheck.Rows[l]["Domain"].ToString() + "\\" + dtAssetUniqueCheck.Rows[l]["AssetName"].ToString()).ToLower() == (data[i][0] + "\\" + data[i][6]).ToLower())
                                {
                                    error += "<span style=\"margin-left:10px;\">Windows asset name already found in the database. <b>(" + HttpUtility.HtmlEncode(data[i][0] + "\\" + data[i][6]) + ")</b></span>";
                                    validAssetName = false;
                                    break;
                                }
                            }
                        }

                        if (validAssetName && data[i][5] == "Windows")
                        {
                            allAssetNames.Add(data[i][0] + "\\" + data[i][6]);
                        }


                        if (data[i][8] != "")
                        {
                            // A MAC that fails the format check stops the duplicate and in-use
                            // checks for this row. Both of those run only for non-Windows assets.
                            Boolean validMAC = true;

                            if (!RegexValidation.MAC(data[i][8]))
                            {
                                error += "<span style=\"margin-left:10px;\">Invalid MAC address entered. <b>(" + HttpUtility.HtmlEncode(data[i][8].ToUpper()) + ")</b></span>";
                                validMAC = false;
                            }
                            else if (data[i][5] != "Windows")
                            {
                                // Recorded MACs are uppercase and the cell is uppercased before
                                // comparing, so "aa-bb-cc-dd-ee-ff" and "AA-BB-CC-DD-EE-FF" count
                                // as the same address.
                                foreach (string s in allMACaddresses)
                                {
                                    if (s == data[i][8].ToUpper())
                                    {
                                        error += "<span style=\"margin-left:10px;\">This MAC address appears more than once in this list. <b>(" + HttpUtility.HtmlEncode(data[i][8].ToUpper()) + ")</b></span>";
                                        validMAC = false;
                                        break;
                                    }
                                }

                                if (validMAC)
                                {
                                    string query = "SELECT AssetUnique FROM tblAssets WHERE AssetUnique=@p1";

                                    // Import keys non-Windows assets on the uppercase MAC when
                                    // that value is free. This query tests that same AssetUnique.
                                    if (DB.ExecuteDataset(query, DB.NewDBParameter("@p1", data[i][8].ToUpper())).Rows.Count > 0)
                                    {
                                        error += "<span style=\"margin-left:10px;\">This MAC address is already in use. <b>(" + HttpUtility.HtmlEncode(data[i][8].ToUpper()) + ")</b></span>";
                                        validMAC = false;
                                    }
                                }
                            }

                            if (validMAC && data[i][5] != "Windows")
                            {
                                allMACaddresses.Add(data[i][8].ToUpper());
                            }
                        }





                        //memory
                        long tryint;
                        // Any whole number that fits a long passes, and an empty cell is allowed.
                        // Decimals or units such as "4 GB" are rejected.
                        if (data[i][9] != "" && !long.TryParse(data[i][9], out tryint))
                        {
                            error += "<span style=\"margin-left:10px;\">Memory value needs to be numeric. <b>(" + HttpUtility.HtmlEncode(data[i][9]) + ")</b></span>";
                        }

                        //numprocessors
                        if (data[i][10] != "" && !long.TryParse(data[i][10], out tryint))
                        {
                            error += "<span style=\"margin-left:10px;\">Nr of processors value needs to be numeric. <b>(" + HttpUtility.HtmlEncode(data[i][10]) + ")</b></span>";
                        }



                        //State
                        if (data[i][12] == "")
                        {
                            //State is required
                            error += "<span style=\"margin-left:10px;\">State is required.</span>";
                        }
                        else
                        {
                            // The state must equal a Statename exactly, including case. Import
                            // looks up the same column to find the State id.
                            Boolean validstate = false;

                            foreach (DataRow dr in dtStateCheck.Rows)
                            {
                                if (data[i][12] == dr["Statename"].ToString())
                                {
                                    validstate = true;
                                    break;
                                }
                            }
                            if (!validstate)
                            {
                                error += "<span style=\"margin-left:10px;\">Invalid state. <b>(" + HttpUtility.HtmlEncode(data[i][12]) + ")</b></span>";
                            }
                        }


                       

                        //dates
                        DateTime trydt;
                        // The date must match the current user's DateFormat exactly under the
                        // invariant culture. Import parses columns 13–17 with DateTime.ParseExact
                        // and the same arguments, so a date that passes here parses there for the
                        // same user.
                        if (data[i][13] != "" && !DateTime.TryParseExact(data[i][13], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out trydt))
                        {
                            error += "<span style=\"margin-left:10px;\">Purchase date invalid. <b>(" + HttpUtility.HtmlEncode(data[i][13]) + ")</b></span>";
                        }
                        if (data[i][14] != "" && !DateTime.TryParseExact(data[i][14], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out trydt))
                        {
                            error += "<span style=\"margin-left:10px;\">Warranty date invalid. <b>(" + HttpUtility.HtmlEncode(data[i][14]) + ")</b></span>";
                        }
                        if (data[i][15] != "" && !DateTime.TryParseExact(data[i][15], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out trydt))
                        {
                            error += "<span style=\"margin-left:10px;\">Last patched date invalid. <b>(" + HttpUtility.HtmlEncode(data[i][15]) + ")</b></span>";
                        }
                        if (data[i][16] != "" && !DateTime.TryParseExact(data[i][16], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out trydt))
                        {
                            error += "<span style=\"margin-left:10px;\">Last full backup date invalid. <b>(" + HttpUtility.HtmlEncode(data[i][16]) + ")</b></span>";
                        }
                        if (data[i][17] != "" && !DateTime.TryParseExact(data[i][17], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out trydt))
                        {
                            error += "<span style=\"margin-left:10px;\">Last full image date invalid. <b>(" + HttpUtility.HtmlEncode(data[i][17]) + ")</b></span>";
                        }   

                        //customfields - don't need to check types, csv are all strings

                        //scanserver
                        if(data[i][29] != "")
                        {
                            // The server name is checked only when given. Import fills an empty
                            // cell with the first server in tsysASServers.
                            string query = "SELECT Servername FROM tsysASServers WHERE servername = @p1";

                            if (DB.ExecuteDataset(query, DB.NewDBParameter("@p1", data[i][29])).Rows.Count == 0)
                            {
                                error += "<span style=\"margin-left:10px;\">Scanserver not found in the database. Please enter the name of an existing scanning server or leave the scanserver field blank. <b>(" + HttpUtility.HtmlEncode(data[i][29]) + ")</b></span>";
                            }
                        }

                        if (error != "")
                        {
                            rowWError = true;

                            // A failing row adds a red block such as "Row 2 has some errors:"
                            // followed by its spans. Blocks from several rows are concatenated
                            // with no separator.
                            result = result + "<span style=\"color:red\">Row " + (i + 1)+ " has some errors:";
                            result += error;
                            result += "</span>";
                        }
                    }

                }


            }

            catch(Exception ex)
            {
                // Setting rowWError keeps the exception message from being overwritten by the
                // success text below. Row errors found before the failure are lost.
                rowWError = true;
                result = ex.Message;
            }

            // The success text is returned only if no row produced an error and nothing threw. A
            // list holding only a header row also gets it.
            if (!rowWError)
            {
                result = "Everything checked out.";
            }

            return result;
        }

        /// <summary>
        /// This method will import a bulk csv into the database.
        /// </summary>
        /// <param name="data">A list of arrays wich holds all the data from the csv file.</param>
        /// <returns>Returns wether or not the insert of the bulk succeeded.</returns>
        public static bool Import(List<String[]> data)
        {

            // Each non-empty row goes through the same steps in order: choose AssetUnique, insert
            // into tblAssets, set the IP and MAC, link the asset to group 0, insert into
            // tblAssetCustom, set the dates, record the MAC, set the lock flags and queue a scan
            // of type 2. Every step after the first insert uses the assetID it returns. This
            // method issues no rollback, so rows written before a failure stay in the database.
            List<System.Data.IDbDataParameter> parametersCustom;
            List<object> extraParameters;
            object[] parameters;
            //- variables
            int i, k;
            string query, values, customQuery;
            int assetID, n, w, q, id;
            string assetUnique;
            string colname, cell;

            try
            {

            //- non mandatory

            customQuery = "INSERT INTO tblAssetCustom (AssetID, State, OrderNumber, Comments, Location, Building, Department, Branchoffice, BarCode, Manufacturer, Contact, Model, Serialnumber, Custom1, Custom2, Custom3, Custom4, Custom5, Custom6, Custom7, Custom8, Custom9, Custom10, Custom11, Custom12, Custom13, Custom14, Custom15, Custom16, Custom17, Custom18, Custom19, Custom20, Lastchanged)VALUES (@assetID, @state, @orderNumber, @comments, @location, @building, @department, @branchoffice, @barCode, @manufacturer, @contact, @model, @serialnumber, @custom1, @custom2, @custom3, @custom4, @custom5, @custom6, @custom7, @custom8, @custom9, @custom10, @custom11, @custom12, @custom13, @custom14, @custom15, @custom16, @custom17, @custom18, @custom19, @custom20, @lastchanged)";

            // customQuery is built once before the loop and names 34 parameters. Each row supplies
            // 11 text fields, 20 custom fields, and then assetID, state and lastchanged.
            for (i = 1; i < data.Count; i++)
            {
                // Both strings are rebuilt for every row because optional columns are appended to
                // them below. Uptime is always inserted as NULL.
                query = "INSERT INTO tblAssets (Scanserver, Domain, OScode, Description, AssetType, AssetName, FQDN, Memory, Processor, AssetUnique, SiteID, Firstseen, Lastseen, Lasttried, Uptime";
                values = "VALUES (@scanserver, @domain, @OScode, @description, @assetType, @assetName, @FQDN, @memory, @processor, @assetUnique, @siteID, @firstSeen, @lastSeen, @lastTried, NULL";

                //- - - determine AssetUnique

                bool rowEmpty = true;
                // Uses the same emptiness rule as Validate, so both methods skip exactly the same
                // rows.
                for (k = 0; k < data[i].Length; k++)
                {
                    data[i][k] = data[i][k].Trim();

                    switch (k)
                    {
                        case 2: continue;
                        case 5: continue;
                        case 11: continue;
                    }

                    if (data[i][k] != "")
                    {
                        rowEmpty = false;
                    }

                }

                if (!rowEmpty)
                {

                    // AssetUnique is chosen in priority order. Windows gives domain\name\1.
                    // Otherwise the uppercase MAC is used if no asset has it yet, then IP\1 if
                    // free, then a monitor key, and finally a new GUID.
                    assetUnique = "";
                    //- - - - manual
                    if (data[i][5].ToLower() == "windows")
                    {
                        // The Windows test here ignores case, and this key is not checked against
                        // the database. For example, domain "CORP" with name "pc01" gives
                        // "CORP\pc01\1".
                        assetUnique = data[i][0] + "\\" + data[i][6] + "\\1";
                    }
                    else if (data[i][8] != "" && DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", data[i][8].ToUpper())).Rows.Count == 0)
                    {
                        // A MAC already used as some asset's AssetUnique is passed over, and the
                        // next option is tried.
                        assetUnique = data[i][8].ToUpper();
                    }
                    else if (data[i][1] != "" && DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", data[i][1] + "\\1")).Rows.Count == 0)
                    {
                        assetUnique = data[i][1] + "\\1";
                    }
                    else if (data[i][5].ToLower() == "monitor" && data[i][25] != "" && data[i][25].Length > 2 && data[i][28] != ""
                        && DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", "Mon:" + data[i][25] + ":" + data[i][28])).Rows.Count == 0)
                    {
                        // The monitor key needs a manufacturer in column 25 longer than two
                        // characters and a serial number in column 28. For example, "ABC" and
                        // "S100" give "Mon:ABC:S100".
                        assetUnique = "Mon:" + data[i][25] + ":" + data[i][28];
                    }
                    else
                    {
                        // The GUID fallback ensures every imported asset gets a key even when none
                        // of its identifiers is free.
                        assetUnique = Guid.NewGuid().ToString();
                    }

                    //- - - - manual end
                    //- - "linked tables"
                    //- - - Asset type
                    DataTable dtAssetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypeName FROM tsysAssetTypes");
                    // -1 is stored as the asset type when no AssetTypeName matches exactly. Both
                    // lookup tables are queried again for every row.
                    int assetTypeID = -1;
                    foreach (DataRow dr in dtAssetTypes.Rows)
                    {
                        if (dr["AssetTypeName"].ToString() == data[i][5])
                        {
                            assetTypeID = int.Parse(dr["AssetType"].ToString());
                            break;
                        }
                    }




                    //- - - State
                    DataTable dtStates = DB.ExecuteDataset("SELECT State, Statename FROM tblstate");
                    // The state defaults to id 1 when no Statename matches exactly.
                    int stateID = 1;
                    foreach (DataRow dr in dtStates.Rows)
                    {
                        if (dr["Statename"].ToString() == data[i][12])
                        {
                            stateID = int.Parse(dr["State"].ToString());
                            break;
                        }

                    }

                    //- - Parameters and query
                    int memory = 0;
                    // int.TryParse leaves memory at 0 for empty or unparsable text. For example,
                    // "4096" gives 4096 and "" gives 0, which is stored as NULL below.
                    int.TryParse(data[i][9].ToString(), out memory);

                    extraParameters = new List<object>();

                    // SP (column 3) and NrProcessors (column 10) are added to the column list only
                    // when present. Their parameters go into extraParameters in the same order.
                    if (data[i][3].ToString() != "")
                    {
                        query += ",SP";
                        values += ",@SP";
                        extraParameters.Add(DB.NewDBParameter("@SP", data[i][3].ToString()));
                    }

                    if (data[i][10].ToString() != "") //Nr Processors
                    {
                        query += ",NrProcessors";
                        values += ",@nrProcessors";
                        extraParameters.Add(DB.NewDBParameter("@nrProcessors", data[i][10].ToString()));
                    }

                    // The closing parentheses must come after the optional columns, so the column
                    // list and the value list stay the same length.
                    query += ")";
                    values += ")";

                    IDbDataParameter paramOSCode = DB.NewDBParameter("@OScode", data[i][2]);
                    // An OS code of "0" is stored as NULL. Any other value, including an empty
                    // one, is passed as text.
                    if (data[i][2] == "0")
                    {
                        paramOSCode = DB.NewDBParameter("@OScode", DBNull.Value);
                    }

                    IDbDataParameter paramMemory = DB.NewDBParameter("@memory", memory);
                    if (memory == 0)
                    {
                        paramMemory = DB.NewDBParameter("@memory", DBNull.Value);
                    }

                    IDbDataParameter paramDomain = DB.NewDBParameter("@domain", data[i][0]);
                    if (data[i][0] == "")
                    {
                        paramDomain = DB.NewDBParameter("@domain", DBNull.Value);
                    }

                    IDbDataParameter paramDesc = DB.NewDBParameter("@description", data[i][4]);
                    if (data[i][4] == "")
                    {
                        paramDesc = DB.NewDBParameter("@description", DBNull.Value);
                    }

                    IDbDataParameter paramProc = DB.NewDBParameter("@processor", data[i][11]);
                    if (data[i][11] == "")
                    {
                        paramProc = DB.NewDBParameter("@processor", DBNull.Value);
                    }

                    IDbDataParameter paramFQDN = DB.NewDBParameter("@FQDN", data[i][7]);
                    if (data[i][7] == "")
                    {
                        paramFQDN = DB.NewDBParameter("@FQDN", DBNull.Value);
                    }

                    // The first 14 slots hold the fixed parameters and the optional ones follow
                    // from index 14. Adding a fixed parameter means changing both the 14 in the
                    // array size and the CopyTo offset.
                    parameters = new object[14 + extraParameters.Count];

                    parameters[0] = paramDomain;
                    parameters[1] = paramOSCode;
                    parameters[2] = paramDesc;
                    parameters[3] = DB.NewDBParameter("@assetType", assetTypeID);
                    parameters[4] = DB.NewDBParameter("@assetName", data[i][6]);
                    parameters[5] = paramFQDN;
                    parameters[6] = paramMemory;
                    parameters[7] = paramProc;
                    parameters[8] = DB.NewDBParameter("@assetUnique", assetUnique);
                    parameters[9] = DB.NewDBParameter("@siteID", 1);
                    parameters[10] = DB.NewDBParameter("@firstSeen", DateTime.Now);
                    parameters[11] = DB.NewDBParameter("@lastSeen", DateTime.Now);
                    parameters[12] = DB.NewDBParameter("@lastTried", DateTime.Now);
                    // An empty scanserver cell falls back to the first row returned by
                    // tsysASServers. If that table is empty, Rows[0] throws and the whole import
                    // returns false.
                    parameters[13] = DB.NewDBParameter("@scanserver", (data[i][29].ToString() == "" ? DB.ExecuteDataset("SELECT TOP 1 Servername FROM tsysASServers").Rows[0][0].ToString() : data[i][29].ToString()));
                    extraParameters.CopyTo(parameters, 14);

                    // assetID receives the new tblAssets row id. Every later statement for this
                    // row depends on it.
                    DB.ExecuteInsert(query + values, out assetID, parameters);

                    if (data[i][1] != "")
                    {
                        //convert data[i][1] to numeric
                        string[] arrSplittedIP = data[i][1].Split('.');
                        for (w = 0; w < arrSplittedIP.Length; w++)
                        {
                            if (arrSplittedIP[w].Length == 1)
                            {
                                arrSplittedIP[w] = "00" + arrSplittedIP[w];
                            }

                            if (arrSplittedIP[w].Length == 2)
                            {
                                arrSplittedIP[w] = "0" + arrSplittedIP[w];
                            }
                        }

                        // Only parts 0–3 are used. An address with fewer than four dotted parts
                        // throws here and ends the import with false.
                        DB.ExecuteNonQuery("UPDATE tblAssets SET IPAddress=@p1, IPNumeric=@p2 WHERE AssetID=@p3", DB.NewDBParameter("@p1", data[i][1]), DB.NewDBParameter("@p2", arrSplittedIP[0] + arrSplittedIP[1] + arrSplittedIP[2] + arrSplittedIP[3]), DB.NewDBParameter("@p3", assetID));
                    }

                    if (data[i][8] != "")
                    {
                        // The MAC is stored uppercase, the same form used for AssetUnique and for
                        // the duplicate checks. The asset is then linked to group 0.
                        DB.ExecuteNonQuery("UPDATE tblAssets SET Mac=@p1 WHERE AssetID=@p2", DB.NewDBParameter("@p1", data[i][8].ToUpper()), DB.NewDBParameter("@p2", assetID));
                    }

                    //-- AssetGroup
                    DB.ExecuteNonQuery("INSERT tblAssetGroupLink (AssetID, AssetGroupID) VALUES (@p1, 0)", DB.NewDBParameter("@p1", assetID));

                    // A fresh list is built for every row. Each empty text column from 18 to 28
                    // becomes NULL rather than an empty string.
                    parametersCustom = new List<IDbDataParameter>();

                    //- - - - - non mandatory
                    if (data[i][18] != "") { parametersCustom.Add(DB.NewDBParameter("@orderNumber", data[i][18])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@orderNumber", DBNull.Value)); }

                    if (data[i][19] != "") { parametersCustom.Add(DB.NewDBParameter("@comments", data[i][19])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@comments", DBNull.Value)); }

                    if (data[i][20] != "") { parametersCustom.Add(DB.NewDBParameter("@location", data[i][20])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@location", DBNull.Value)); }

                    if (data[i][21] != "") { parametersCustom.Add(DB.NewDBParameter("@building", data[i][21])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@building", DBNull.Value)); }

                    if (data[i][22] != "") { parametersCustom.Add(DB.NewDBParameter("@department", data[i][22])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@department", DBNull.Value)); }

                    if (data[i][23] != "") { parametersCustom.Add(DB.NewDBParameter("@branchoffice", data[i][23])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@branchoffice", DBNull.Value)); }

                    if (data[i][24] != "") { parametersCustom.Add(DB.NewDBParameter("@barCode", data[i][24])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@barCode", DBNull.Value)); }

                    if (data[i][25] != "") { parametersCustom.Add(DB.NewDBParameter("@manufacturer", data[i][25])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@manufacturer", DBNull.Value)); }

                    if (data[i][26] != "") { parametersCustom.Add(DB.NewDBParameter("@contact", data[i][26])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@contact", DBNull.Value)); }

                    if (data[i][27] != "") { parametersCustom.Add(DB.NewDBParameter("@model", data[i][27])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@model", DBNull.Value)); }

                    if (data[i][28] != "") { parametersCustom.Add(DB.NewDBParameter("@serialnumber", data[i][28])); }
                    else { parametersCustom.Add(DB.NewDBParameter("@serialnumber", DBNull.Value)); }

                    //{{ CUSTOM FIELDS }}

                    DataTable dtCustomFieldsDatatype = DB.ExecuteDataset("SELECT Type, SUBSTRING(Customname, 6, 2) AS a FROM tsysCustomNames ORDER BY a");


                    // Column q (30–49) maps to custom field n = q − 29. Its type comes from row n
                    // − 1 of tsysCustomNames, ordered by the two characters of Customname starting
                    // at position 6.
                    n = 1; //custom field number
                    for (q = 30; q < 50; q++)
                    {

                        // Missing trailing cells are stored as NULL. A row of exactly 30 cells
                        // gives 20 NULL custom fields.
                        if (data[i].Length <= q)
                        {
                            //if missing cell, insert null
                            parametersCustom.Add(DB.NewDBParameter("@custom" + (n), DBNull.Value));
                        }
                        else
                        {
                            // There must be a type row for every custom column present in the row.
                            // Fewer rows throw IndexOutOfRangeException here, and the import
                            // returns false.
                            colname = dtCustomFieldsDatatype.Rows[n - 1]["Type"].ToString();
                            // For type "3", an empty cell becomes "no" and any other value is kept
                            // as given. For type "2", a date in the user's format is stored as
                            // DateTime.ToString() text, and an unparsable one becomes "" because
                            // DBNull.ToString() is empty. For other types the text is kept as
                            // given.
                            cell = (data[i][q] == "" ? (colname == "3" ? "no" : "") : (colname == "3" ? data[i][q] : (colname == "2" ? AssetImports.ParseDate(data[i][q]).ToString() : data[i][q])));
                            parametersCustom.Add(DB.NewDBParameter("@custom" + (n), cell));
                        }
                        n++;

                    }

                    // These three complete the 34 parameters named in customQuery. They are bound
                    // by name, not by position.
                    parametersCustom.Add(DB.NewDBParameter("@assetID", assetID));
                    parametersCustom.Add(DB.NewDBParameter("@state", stateID));
                    parametersCustom.Add(DB.NewDBParameter("@lastchanged", DateTime.Now));

                    // This insert must come before the date updates, because those updates target
                    // this tblAssetCustom row by AssetID.
                    DB.ExecuteInsert(customQuery, out id, parametersCustom.ToArray());


                    //-------- manual
                    //- - - - - purchaseDate
                    if (data[i][13].ToString() != "") //purchaseDate
                    {
                        query = "UPDATE tblAssetCustom SET PurchaseDate=@date WHERE AssetID=@id";
                        // ParseExact throws on a date that does not match the user's DateFormat,
                        // ending the whole import with false. The scalar result is not used.
                        DB.ExecuteScalar(query, DB.NewDBParameter("@date", DateTime.ParseExact(data[i][13], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None)), DB.NewDBParameter("@id", assetID));
                    }
                    //- - - - - warrantyDate
                    if (data[i][14].ToString() != "")
                    {
                        query = "UPDATE tblAssetCustom SET WarrantyDate=@date WHERE AssetID=@id";
                        DB.ExecuteScalar(query, DB.NewDBParameter("@date", DateTime.ParseExact(data[i][14], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None)), DB.NewDBParameter("@id", assetID));
                    }
                    //- - - - - lastPatched
                    if (data[i][15].ToString() != "")
                    {
                        query = "UPDATE tblAssetCustom SET LastPatched=@date WHERE AssetID=@id";
                        DB.ExecuteScalar(query, DB.NewDBParameter("@date", DateTime.ParseExact(data[i][15], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None)), DB.NewDBParameter("@id", assetID));
                    }

                    if (data[i][16].ToString() != "")
                    {
                        query = "UPDATE tblAssetCustom SET LastFullBackup=@date WHERE AssetID=@id";
                        DB.ExecuteScalar(query, DB.NewDBParameter("@date", DateTime.ParseExact(data[i][16], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None)), DB.NewDBParameter("@id", assetID));
                    }

                    if (data[i][17].ToString() != "")
                    {
                        query = "UPDATE tblAssetCustom SET LastFullimage=@date WHERE AssetID=@id";
                        DB.ExecuteScalar(query, DB.NewDBParameter("@date", DateTime.ParseExact(data[i][17], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None)), DB.NewDBParameter("@id", assetID));
                    }

                    if (data[i][8] != "") { 
                        DataTable dt = DB.ExecuteDataset("SELECT AssetID FROM tblAssetMacAddress WHERE Mac = @p1", DB.NewDBParameter("@p1", data[i][8].ToUpper()));
                        // The MAC is recorded in tblAssetMacAddress only when no row there already
                        // holds it.
                        if (dt.Rows.Count == 0)//if is not a secondary MAC
                        {
                            DB.ExecuteNonQuery("INSERT tblAssetMacAddress (Mac, AssetID) VALUES (@p1, @p2)", DB.NewDBParameter("@p1", data[i][8].ToUpper()), DB.NewDBParameter("@p2", assetID));
                        }
                    }

                    //- - - - - Locks - will lock when a value is provided
                    DB.ExecuteNonQuery("UPDATE tblAssets SET DescriptionLock = @p1, AssetTypeLock = @p2, AssetNameLock = @p3 WHERE AssetID = @id",
                        DB.NewDBParameter("@p1", data[i][4] != "" ? 1 : 0),
                        DB.NewDBParameter("@p2", data[i][5] != "" ? 1 : 0),
                        DB.NewDBParameter("@p3", 1),
                        DB.NewDBParameter("@id", assetID));

                    // AssetNameLock is always set to 1. DescriptionLock and AssetTypeLock are set
                    // only when columns 4 and 5 had values. Here a lock is set for each of
                    // location, manufacturer, contact, model, serial, purchase date and warranty
                    // date that was provided.
                    DB.ExecuteNonQuery("UPDATE tblAssetCustom SET LocationLock = @p1, ManufacturerLock = @p2, ContactLock = @p3, ModelLock = @p4, SerialnumberLock = @p5, PurchaseDateLock = @p6, WarrantyDateLock = @p7 WHERE AssetID = @id",
                        DB.NewDBParameter("@p1", data[i][20] != "" ? 1 : 0),
                        DB.NewDBParameter("@p2", data[i][25] != "" ? 1 : 0),
                        DB.NewDBParameter("@p3", data[i][26] != "" ? 1 : 0),
                        DB.NewDBParameter("@p4", data[i][27] != "" ? 1 : 0),
                        DB.NewDBParameter("@p5", data[i][28] != "" ? 1 : 0),
                        DB.NewDBParameter("@p6", data[i][13] != "" ? 1 : 0),
                        DB.NewDBParameter("@p7", data[i][14] != "" ? 1 : 0),
                        DB.NewDBParameter("@id", assetID));

                    //scantask
                    DB.ExecuteNonQuery("INSERT tsysscanqueue (Servername,Type,Scantarget) VALUES(@p1,@p2,@p3)",
                        DB.NewDBParameter("@p1", (data[i][29].ToString() == "" ? DB.ExecuteDataset("SELECT TOP 1 Servername FROM tsysASServers").Rows[0][0].ToString() : data[i][29].ToString())),
                        DB.NewDBParameter("@p2", 2),
                        DB.NewDBParameter("@p3", assetID));
                }
            }

            }
            catch(Exception)
            {
                // Any exception from any row ends the loop, and later rows are not attempted.
                return false;
            }

            // True means every non-empty row finished all of its steps. A list with only a header
            // row also returns true.
            return true;

        }

        //Auxiliaries

        private static object ParseDate(string i_CSVData)
        {
            // Returns object so that a failed parse can yield DBNull.Value instead of a default
            // DateTime. Unlike the other date parses in this class, it uses
            // DateTimeStyles.AdjustToUniversal.
            DateTime oDateTime;
            if (DateTime.TryParseExact(i_CSVData, User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out oDateTime))
            {

                return oDateTime;
            }

            return DBNull.Value;
        }
    }
}
