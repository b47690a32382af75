/*
 * Turns the saved filter rows of one asset group into a single parameterized SQL query over the
 * asset tables and returns its result. Querybuilder reads the filters ordered by Compare and
 * Operator. For each row it asks From for any join the column needs, GetCompare (through
 * GetOperator) for the condition text, and SoftwareFilter for an extra software clause, while
 * filling a shared parameter array. The counter Teller ties these together: a condition names
 * @Parameter plus Teller, and a Software row also names the next number for its version value, so
 * parameters must be added in exactly that order. FixAdsiPath normalizes OU values, and the two
 * enums hold the numbers stored in the filter table.
 */
using System;
using System.Data;
using GARTATRO.Encryption;
using System.Text;

namespace GARTATRO
{
	public static class DynamicGroup
    {

        public static DataTable Querybuilder(string AssetGroupID)
        {
            DataTable ReturnDataTable = new DataTable();
            try
            {
                // Grouping by every selected column collapses exact duplicate filter rows.
                // Ordering by Compare keeps all filters of one Compare next to each other, which
                // the grouping logic in the loop below depends on.
                string query = "Select FilterID, Compare, Operator, Comparevalue, versioncomparevalue From tsysassetgroupfilter where AssetGroupID = @AssetGroupID group by Compare,Operator,Comparevalue,FilterID,versioncomparevalue order by Compare, Operator";
                ReturnDataTable = DB.ExecuteDataset(query, new object[] { DB.NewDBParameter("@AssetGroupID", AssetGroupID) });
                
                if (ReturnDataTable.Rows.Count <= 0)
                {
                    // no filters applied, return normal query
                    ReturnDataTable = DB.ExecuteDataset("SELECT * FROM tblAssets", new object[0]);
                }
                else
                {
                    // CountVersion1 counts every Software row, because each one binds an extra
                    // version parameter; it sizes the parameter array below.
                    int CountVersion1 = 0;
                    // CountSoftware1 counts Software rows whose operator is neither NotEqual nor
                    // NotLike. When it is above zero the tblSoftware and tblSoftwareUni joins are
                    // added, and SoftwareFilter clauses, which are written only for Equal or Like
                    // rows, read those joined tables.
                    int CountSoftware1 = 0;
                    int CountMemory = 0;
                    string extraselectquery = "";
                    string extrajoinquery = "";
                    string extraselectquery2 = "";

                    //VERSION FILTER COUNTER
                    foreach (DataRow TheSelectedRow in ReturnDataTable.Rows)
                    {
                        // Compare and Operator are compared as text against the enums' numbers, so
                        // a stored Compare of 3 matches Software only if the column prints as the
                        // plain integer.
                        if (TheSelectedRow["Compare"].ToString() == ((int)Compare.Software).ToString())
                            CountVersion1++;
                        if (TheSelectedRow["Compare"].ToString() == ((int)Compare.Software).ToString()
                            && TheSelectedRow["Operator"].ToString() != ((int)Operator.NotEqual).ToString() // 2
                            && TheSelectedRow["Operator"].ToString() != ((int)Operator.NotLike).ToString()) // 4
                            CountSoftware1++;
                        if (TheSelectedRow["Compare"].ToString() == ((int)Compare.Memory).ToString())
                            CountMemory++;
                    }

                    if (CountSoftware1 > 0)
                    {
                        extraselectquery = " ,tblSoftware.softwareVersion,tblSoftwareUni.softwareName ";
                        extrajoinquery = ""
                            + " inner join tblSoftware ON tblSoftware.AssetID = tblA.AssetID\r\n"
                            + "\t\t\t\t\t\t              inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID ";
                    }

                    // Only the column is added here; the tblComp join it reads comes from From
                    // when the Memory row is processed in the loop.
                    if (CountMemory > 0)
                        extraselectquery2 = " ,tblComp.TotalPhysicalMemory ";

                    StringBuilder ASSETnamefromquery = new StringBuilder();
                    StringBuilder ASSETwherequery = new StringBuilder();

                    // The base joins are fixed: the IP range join supplies IPLocation and tblACus
                    // supplies Location, Model, Manufacturer, State and the custom columns, so
                    // filters on those need no join from From. The inner join to tblAssetCustom
                    // leaves out assets without a row there.
                    ASSETnamefromquery.Append("Select tblA.AssetName, tblA.AssetID, tsysAssetTypes.AssetTypeIcon10 As icon,  tblA.Ipaddress AS [IP Address], tsysAssetTypes.AssetTypename AS Type, tblA.Domain, tblA.Description,tblACus.Manufacturer, tblACus.Model, tblACus.Location, tsysIPLocations.IPLocation,tblACus.State AS Thestate, tblA.Lastseen "
                        + extraselectquery2
                        + extraselectquery
                        + " From tblAssets as tblA \r\n"
                        + "                                    LEFT OUTER JOIN tsysIPLocations ON tblA.IPNumeric >= tsysIPLocations.StartIP AND tblA.IPNumeric <= tsysIPLocations.EndIP \r\n"
                        + "                                    inner join tblAssetCustom as tblACus on tblA.AssetID = tblACus.AssetID \r\n"
                        + "                                    Inner Join tsysAssetTypes On tblA.Assettype = tsysAssetTypes.AssetType \r\n"
                        + "                                    "
                        + extrajoinquery);
                    string previous = "";

                    // One slot per filter plus one version slot per Software row, e.g. three
                    // filters of which one is Software give four slots, @Parameter0 to
                    // @Parameter3.
                    object[] Parameters = new object[ReturnDataTable.Rows.Count + CountVersion1];
                    int Teller = 0;
                    StringBuilder OStringBuilder = new StringBuilder();
                    // Osfirstin records that OStringBuilder already holds a clause, so later
                    // Software clauses get a separator first.
                    bool Osfirstin = false;
                    foreach (DataRow TheSelectedRow in ReturnDataTable.Rows)
                    {
                        // The current query text is passed in so From can skip a join that an
                        // earlier row already added; in that case an empty string is appended.
                        ASSETnamefromquery.Append(From(TheSelectedRow, ASSETnamefromquery.ToString()));

                        // GetCompare is called before Teller advances, so the condition names the
                        // same number the parameter below receives.
                        Tuple<string, string> tuple = GetCompare(TheSelectedRow, Teller);
                        var temp = TheSelectedRow["Operator"].ToString();
                        if (previous == "")
                        {
                            previous = TheSelectedRow["Compare"].ToString();
                            ASSETwherequery.Append(" ((");
                            if (TheSelectedRow["Compare"].ToString() == ((int)Compare.Software).ToString()
                                && (TheSelectedRow["Operator"].ToString() == ((int)Operator.Equal).ToString() || TheSelectedRow["Operator"].ToString() == ((int)Operator.Like).ToString()))
                            {
                                OStringBuilder.Append(SoftwareFilter(TheSelectedRow, Teller));
                                Osfirstin = true;
                            }
                        }
                        else if (previous == TheSelectedRow["Compare"].ToString())
                        {
                            // For a row with the same Compare as the previous one, NotEqual and
                            // NotLike rows are joined with And so that each exclusion must hold;
                            // other operators are joined with Or so that any listed value matches.
                            if ((temp == TheSelectedRow["Operator"].ToString() &&
                                 (TheSelectedRow["Operator"].ToString() == ((int)Operator.NotEqual).ToString() ||
                                  TheSelectedRow["Operator"].ToString() == ((int)Operator.NotLike).ToString())))
                            {
                                ASSETwherequery.Append(") And (");
                                if (TheSelectedRow["Compare"].ToString() == ((int) Compare.Software).ToString()
                                    && (TheSelectedRow["Operator"].ToString() == ((int) Operator.Equal).ToString() ||
                                        TheSelectedRow["Operator"].ToString() == ((int) Operator.Like).ToString()))
                                {
                                    if (Osfirstin) OStringBuilder.Append(") And (");
                                    OStringBuilder.Append(SoftwareFilter(TheSelectedRow, Teller));
                                    Osfirstin = true;
                                }
                            }
                            else
                            {
                                ASSETwherequery.Append(" Or ");

                                if (TheSelectedRow["Compare"].ToString() == ((int) Compare.Software).ToString()
                                    && (TheSelectedRow["Operator"].ToString() == ((int) Operator.Equal).ToString() ||
                                        TheSelectedRow["Operator"].ToString() == ((int) Operator.Like).ToString()))
                                {
                                    // Software Equal and Like clauses are joined the same way in
                                    // OStringBuilder, with a separator only once a clause is
                                    // already there.
                                    if (Osfirstin) OStringBuilder.Append(" Or ");
                                    OStringBuilder.Append(SoftwareFilter(TheSelectedRow, Teller));
                                    Osfirstin = true;
                                }
                            }
                        }
                        else
                        {
                            // A new Compare starts a new group joined by And. Rows are ordered by
                            // Compare, so Software rows are contiguous and OStringBuilder is still
                            // empty here, which is why no separator is added.
                            ASSETwherequery.Append(") And (");
                            if (TheSelectedRow["Compare"].ToString() == ((int) Compare.Software).ToString())
                                if (TheSelectedRow["Operator"].ToString() == ((int) Operator.Equal).ToString() ||
                                    TheSelectedRow["Operator"].ToString() == ((int) Operator.Like).ToString())
                                {
                                    OStringBuilder.Append(SoftwareFilter(TheSelectedRow, Teller));
                                    Osfirstin = true;
                                }

                        }
                        // previous holds this row's Compare so the next row can tell whether it
                        // continues the same group.
                        previous = TheSelectedRow["Compare"].ToString();

                        ASSETwherequery.Append(tuple.Item1);

                        // ComputerOU values go through FixAdsiPath first, e.g. 'OU=Sales, DC=corp'
                        // is bound as 'ou=sales,dc=corp', or as '%ou=sales,dc=corp%' with Like or
                        // NotLike.
                        if (TheSelectedRow["Compare"].ToString() == ((int) Compare.ComputerOU).ToString())
                        {
                            string adsi = FixAdsiPath(TheSelectedRow["Comparevalue"].ToString());

                            // Item2 is non-empty only for Like and NotLike, so only those values
                            // are wrapped in % for a substring match.
                            if (!String.IsNullOrWhiteSpace(tuple.Item2))
                                Parameters[Teller] = DB.NewDBParameter("@Parameter" + Teller, String.Format("%{0}%", adsi));
                            else
                                Parameters[Teller] = DB.NewDBParameter("@Parameter" + Teller, adsi);
                        }
                        else
                        {
                            if (!String.IsNullOrWhiteSpace(tuple.Item2))
                                Parameters[Teller] = DB.NewDBParameter("@Parameter" + Teller, String.Format("%{0}%", TheSelectedRow["Comparevalue"]));
                            else
                                Parameters[Teller] = DB.NewDBParameter("@Parameter" + Teller, TheSelectedRow["Comparevalue"].ToString());
                        }
                        Teller++;
                        // A Software row binds a second parameter at the next number, matching the
                        // @Parameter(teller + 1) that GetCompare and SoftwareFilter wrote for the
                        // version.
                        if (TheSelectedRow["Compare"].ToString() == ((int)Compare.Software).ToString())
                        {
                            string value;
                            // A blank version becomes '%' and is bound as '%%%', which Like
                            // matches against any non-null version; '1.2' is bound as '%1.2%'.
                            if (string.IsNullOrWhiteSpace(TheSelectedRow["versioncomparevalue"].ToString()))
                                value = "%";
                            else
                                value = TheSelectedRow["versioncomparevalue"].ToString();
                            Parameters[Teller] = DB.NewDBParameter("@Parameter" + Teller, String.Format("%{0}%", value));
                            Teller++;
                        }

                    }
                    // ' where ' is appended only now so that the joins From added during the loop
                    // come before it.
                    ASSETnamefromquery.Append(" where ");
                    // This closes the ' ((' opened by the first row; when Software Equal or Like
                    // clauses exist, they form a last group joined by AND before both parentheses
                    // close.
                    if (OStringBuilder.Length != 0)
                        ASSETwherequery.Append(") AND (" + OStringBuilder + "))");
                    else
                        ASSETwherequery.Append("))");
                    
                    string excutequery = ASSETnamefromquery + ASSETwherequery.ToString() + " ORDER BY tblA.AssetName";
                    ReturnDataTable = DB.ExecuteDataset(excutequery, Parameters);
                }
            }
            catch (Exception ex)
            {
                // Any failure in building or running either query surfaces as this one exception
                // and message.
                throw new Exception("Could not translate filters into query.");
            }
            return ReturnDataTable;
        }

        /// <summary>
        /// Returns the join a filter's column needs. It returns an empty string when the column
        /// comes from the base joins, or when the same join text already occurs in stringbuilder.
        /// The check is an exact, case-sensitive substring match, so each returned join must stay
        /// identical to the text it searches for. Compare values without a case here, such as
        /// WindowsServicePack or an undefined 4, add no join.
        /// </summary>
        public static string From(DataRow AssetIDTableRow, string stringbuilder)
		{
			// Casting the row value unboxes it, so a DBNull or a value not stored as a 32-bit
			// integer throws InvalidCastException.
			Compare TheCompare = (Compare)AssetIDTableRow["Compare"];
			switch (TheCompare)
			{
				case Compare.Assetname:
				case Compare.Domain:
				case Compare.Software:
				case Compare.Iplocation:
				case Compare.Assettype:
				case Compare.ScanServer:
				case Compare.State:
				case Compare.Location:
				case Compare.Model:
				case Compare.Manufacturer:
				case Compare.Custom1:
				case Compare.Custom2:
				case Compare.Custom3:
				case Compare.Custom4:
				case Compare.Custom5:
				case Compare.Custom6:
				case Compare.Custom7:
				case Compare.Custom8:
				case Compare.Custom9:
				case Compare.Custom10:
				case Compare.Custom11:
				case Compare.Custom12:
				case Compare.Custom13:
				case Compare.Custom14:
				case Compare.Custom15:
				case Compare.Custom16:
				case Compare.Custom17:
				case Compare.Custom18:
				case Compare.Custom19:
				case Compare.Custom20:
					return "";

                // Architecture, Memory and Domainrole all read tblComp, so they share one inner
                // join, which also leaves out assets without a tblComputersystem row.
                case Compare.Architecture:
				case Compare.Memory:
				case Compare.Domainrole:
					if (stringbuilder.Contains("inner join tblComputersystem as tblComp on tblA.AssetID = tblComp.AssetID ")) return "";
					return "inner join tblComputersystem as tblComp on tblA.AssetID = tblComp.AssetID ";

                // The left outer joins keep assets that have no enclosure, AD or OS row;
                // conditions on the missing columns then compare against NULL.
                case Compare.Chassis:
					if (stringbuilder.Contains("left outer join tblSystemEnclosure as tblSysEnc on tblA.AssetID = tblSysEnc.AssetID ")) return "";
					return "left outer join tblSystemEnclosure as tblSysEnc on tblA.AssetID = tblSysEnc.AssetID ";

                case Compare.ComputerOU:
					if (stringbuilder.Contains("left outer join tblADComputers as tblADComp on tblA.AssetID = tblADComp.AssetID ")) return "";
					return "left outer join tblADComputers as tblADComp on tblA.AssetID = tblADComp.AssetID ";

                // Assets with a null OSCode are joined as OSCode '0'.
                case Compare.WindowsOS:
					if (stringbuilder.Contains("left outer join tsysOS on (case when tblA.OSCode is null then '0' else tblA.OSCode end) = tsysOS.OSCode ")) return "";
					return "left outer join tsysOS on (case when tblA.OSCode is null then '0' else tblA.OSCode end) = tsysOS.OSCode ";

                default:
					return "";
			}
		}

        public static Tuple<string, string, string, string> GetOperator(Operator Op, DataRow AssetIDTableRows, int teller)
        {
            Tuple<string, string, string, string> Operator;
            switch (Op)
            {
                case DynamicGroup.Operator.LargerOrEqual:
                    Operator = Tuple.Create("In", ">= ", "@Parameter" + teller, "");
                    break;
                case DynamicGroup.Operator.Like:
                    Operator = Tuple.Create("In", "Like ", "@Parameter" + teller, "@Parameter" + teller);
                    break;
                case DynamicGroup.Operator.NotEqual:
                    Operator = Tuple.Create("Not In", "!= ", "@Parameter" + teller, "");
                    break;
                case DynamicGroup.Operator.NotLike:
                    Operator = Tuple.Create("Not In", "Not Like ", "@Parameter" + teller, "@Parameter" + teller);
                    break;
                case DynamicGroup.Operator.SmallerOrEqual:
                    Operator = Tuple.Create("In", "<= ", "@Parameter" + teller, "");
                    break;
                default:
                    Operator = Tuple.Create("In", "= ", "@Parameter" + teller, "");
                    break;
            }
            return Operator;
        }

        public static Tuple<string, string> GetCompare(DataRow AssetIDTableRow, int teller)
        {
            Tuple<string, string, string, string> Operator = GetOperator((Operator)AssetIDTableRow["Operator"], AssetIDTableRow, teller);

            switch ((Compare)AssetIDTableRow["Compare"])
            {
                case DynamicGroup.Compare.Architecture:
                    return Tuple.Create("tblComp.SystemType " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Assetname:
                    return Tuple.Create("tblA.AssetName " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Assettype:
                    return Tuple.Create("tblA.Assettype " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.ComputerOU:
                    return Tuple.Create("tblADComp.OU " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom1:
                    return Tuple.Create("tblACus.Custom1 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom2:
                    return Tuple.Create("tblACus.Custom2 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom3:
                    return Tuple.Create("tblACus.Custom3 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom4:
                    return Tuple.Create("tblACus.Custom4 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom5:
                    return Tuple.Create("tblACus.Custom5 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom6:
                    return Tuple.Create("tblACus.Custom6 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom7:
                    return Tuple.Create("tblACus.Custom7 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom8:
                    return Tuple.Create("tblACus.Custom8 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom9:
                    return Tuple.Create("tblACus.Custom9 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom10:
                    return Tuple.Create("tblACus.Custom10 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom11:
                    return Tuple.Create("tblACus.Custom11 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom12:
                    return Tuple.Create("tblACus.Custom12 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom13:
                    return Tuple.Create("tblACus.Custom13 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom14:
                    return Tuple.Create("tblACus.Custom14 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom15:
                    return Tuple.Create("tblACus.Custom15 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom16:
                    return Tuple.Create("tblACus.Custom16 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom17:
                    return Tuple.Create("tblACus.Custom17 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom18:
                    return Tuple.Create("tblACus.Custom18 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom19:
                    return Tuple.Create("tblACus.Custom19 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Custom20:
                    return Tuple.Create("tblACus.Custom20 " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Domain:
                    return Tuple.Create("tblA.Domain " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Domainrole:
                    return Tuple.Create("tblComp.Domainrole " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Iplocation:
                    return Tuple.Create("tsysIPLocations.IPLocation  " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Memory:
                    return Tuple.Create("tblComp.TotalPhysicalMemory " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Location:
                    return Tuple.Create("tblACus.Location " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Manufacturer:
                    return Tuple.Create("tblACus.Manufacturer " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Model:
                    return Tuple.Create("tblACus.Model " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.ScanServer:
                    return Tuple.Create("tblA.ScanServer " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Chassis:
                    return Tuple.Create("tblSysEnc.ChassisTypes " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.Software:
                    // Software conditions test the asset ID against a subquery on software name
                    // and version, with the version bound to @Parameter(teller + 1), which
                    // Querybuilder binds right after this row's own parameter.
                    if (Operator.Item1.Contains("Not In"))
                    {
                        // NotLike uses Like inside the subquery and NotEqual uses '=', so Not In
                        // removes assets that have a matching entry; both negative forms also keep
                        // only assets listed in TsysLastscan with the CFGcode shown.
                        if (Operator.Item2.Contains("Like"))
                            return Tuple.Create(" tblA.assetid " + Operator.Item1 + "(Select Top 1000000 tblSoftware.AssetID From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID Where tblSoftwareUni.softwareName Like " + Operator.Item3 + " and tblSoftware.softwareVersion Like @Parameter" + (teller + 1) + " ) and tblA.AssetID in (Select Top 1000000 TsysLastscan.AssetID From TsysLastscan Where TsysLastscan.CFGcode = 56) ", Operator.Item4);
                        return Tuple.Create(" tblA.assetid " + Operator.Item1 + "(Select Top 1000000 tblSoftware.AssetID From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID Where tblSoftwareUni.softwareName = " + Operator.Item3 + " and tblSoftware.softwareVersion Like @Parameter" + (teller + 1) + " ) and tblA.AssetID in (Select Top 1000000 TsysLastscan.AssetID From TsysLastscan Where TsysLastscan.CFGcode = 56) ", Operator.Item4);
                    }
                    else
                        return Tuple.Create(" tblA.assetid " + Operator.Item1 + "(Select Top 1000000 tblSoftware.AssetID From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID Where tblSoftwareUni.softwareName " + Operator.Item2 + Operator.Item3 + " and tblSoftware.softwareVersion Like @Parameter" + (teller + 1) + " ) ", Operator.Item4);
                case DynamicGroup.Compare.State:
                    return Tuple.Create("tblACus.State " + Operator.Item2 + Operator.Item3, Operator.Item4);
                case DynamicGroup.Compare.WindowsOS:
                    // SQL And binds tighter than Or, so this pair stays one term when several
                    // WindowsOS rows are joined with Or.
                    return Tuple.Create("tsysOS.OSname " + Operator.Item2 + Operator.Item3 + " and tblA.Assettype = -1", Operator.Item4);
                default:
                    return Tuple.Create("tblA.SP " + Operator.Item2 + Operator.Item3, Operator.Item4);
            }
        }

        private static string SoftwareFilter(DataRow AssetIDTableRow, int teller)
        {
            Tuple<string, string, string, string> tuple = GetOperator((Operator)AssetIDTableRow["Operator"], AssetIDTableRow, teller);
            return "(tblSoftwareUni.softwareName " + tuple.Item2 + tuple.Item3 + " and tblSoftware.softwareVersion Like @Parameter" + (teller + 1) + ")";
        }

        /// <summary>
        /// Returns an empty string for null. Otherwise it lowercases the path, removes one space on
        /// either side of the comma and the '=' in ',dc=' and ',ou=' separators, and trims. The
        /// replacements run once each in this order, e.g. 'OU=Sales , DC = corp' passes through
        /// 'ou=sales ,dc = corp', 'ou=sales ,dc= corp' and 'ou=sales,dc= corp' to
        /// 'ou=sales,dc=corp'.
        /// </summary>
        public static string FixAdsiPath(string adsi)
        {
            if (adsi is null)
                return "";
            else
                adsi = adsi.ToLowerInvariant();

            adsi = adsi.Replace(", dc", ",dc");
            adsi = adsi.Replace(",dc =", ",dc=");
            adsi = adsi.Replace(" ,dc=", ",dc=");
            adsi = adsi.Replace(",dc= ", ",dc=");

            adsi = adsi.Replace(", ou", ",ou");
            adsi = adsi.Replace(",ou =", ",ou=");
            adsi = adsi.Replace(" ,ou=", ",ou=");
            adsi = adsi.Replace(",ou= ", ",ou=");

            return adsi.Trim();
        }

        /// <summary>
        /// The numbers are what the filter table stores in Compare and are matched as text in
        /// Querybuilder; 4 has no member and falls to the default branches.
        /// </summary>
        public enum Compare
		{
			Assetname = 1,
			Domain = 2,
			Software = 3,
			Iplocation = 5,
			ComputerOU = 6,
			Assettype = 7,
			WindowsOS = 8,
			WindowsServicePack = 9,
			ScanServer = 10,
			Architecture = 11,
			State = 12,
			Memory = 13,
			Domainrole = 14,
			Location = 15,
			Model = 16,
			Manufacturer = 17,
			Chassis = 18,
			Custom1 = 19,
			Custom2 = 20,
			Custom3 = 21,
			Custom4 = 22,
			Custom5 = 23,
			Custom6 = 24,
			Custom7 = 25,
			Custom8 = 26,
			Custom9 = 27,
			Custom10 = 28,
			Custom11 = 29,
			Custom12 = 30,
			Custom13 = 31,
            Custom14 = 32,
            Custom15 = 33,
            Custom16 = 34,
            Custom17 = 35,
            Custom18 = 36,
            Custom19 = 37,
            Custom20 = 38
        }

        /// <summary>
        /// These are the values stored in the Operator column. Filter rows are ordered by this
        /// number, so within one Compare they arrive as Equal, NotEqual, Like, NotLike,
        /// LargerOrEqual, SmallerOrEqual.
        /// </summary>
        public enum Operator
		{
			Equal = 1,
			NotEqual = 2,
			Like = 3,
			NotLike = 4,
			LargerOrEqual = 5,
			SmallerOrEqual = 6
		}
	}
}
