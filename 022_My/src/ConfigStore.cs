/// <summary>
/// Holds a two-table System.Data.DataSet that is saved and loaded as XML: the first table holds
/// record rows and the second holds entry rows, each with three columns. The named constructor
/// builds both tables empty. The parameterless constructor plus LoadXml fills them from a file
/// instead. Every accessor reads Tables[0] or Tables[1] by position, so both tables must exist
/// before any accessor runs. AddRecord and AddEntryFromPath append rows in column order, and
/// SaveXml writes the whole set back.
/// </summary>
public sealed class ConfigStore {
    private System.Data.DataSet data;

    public ConfigStore(string tableName) {
        data = new System.Data.DataSet();
        data.DataSetName = StringTable.Get(-514701328);
        // This table is added before the bare tableName table, so in a freshly built store it is
        // Tables[0] and the bare one is Tables[1], which are the positions every accessor uses.
        data.Tables.Add(tableName + StringTable.Get(-514701540));
        data.Tables[tableName + StringTable.Get(-514701540)].Columns.Add(StringTable.Get(-514701552));
        data.Tables[tableName + StringTable.Get(-514701540)].Columns.Add(StringTable.Get(-514701531));
        data.Tables[tableName + StringTable.Get(-514701540)].Columns.Add(StringTable.Get(-514701490));
        data.Tables.Add(tableName);
        data.Tables[tableName].Columns.Add(StringTable.Get(-514701473));
        data.Tables[tableName].Columns.Add(StringTable.Get(-514701458));
        data.Tables[tableName].Columns.Add(StringTable.Get(-514701442));
    }

    public ConfigStore() {
        data = new System.Data.DataSet();
    }

    public void LoadXml(string path) {
        data.ReadXml(path);
    }

    public bool HasDefaultEntry() {
        // A first table with exactly two columns has no third column to test, so the result is
        // false without touching any row; otherwise Rows[0] must exist.
        if (data.Tables[0].Columns.Count == 2) {
            return false;
        }
        // AddRecord stores the flag as isDefault.ToString() text, so this is an ordinal string
        // match against one fixed value, and a cell that is not a string never matches.
        if (StringTable.Get(-514703217).Equals(data.Tables[0].Rows[0][StringTable.Get(-514701490)])) {
            return true;
        }
        return false;
    }

    public string GetEntryTableName() {
        return data.Tables[1].TableName;
    }

    public string GetPrimaryValue() {
        return (string)data.Tables[0].Rows[0][StringTable.Get(-514701552)];
    }

    public string GetSecondaryValue() {
        return (string)data.Tables[0].Rows[0][StringTable.Get(-514701531)];
    }

    public string[] GetNamesWithPrefix(string prefix) {
        System.Collections.ArrayList names = new System.Collections.ArrayList();
        foreach (System.Data.DataRow row in data.Tables[1].Rows) {
            // A null or empty prefix gives the bare first-column value; otherwise each name is
            // prefix, separator, value. An empty table gives an empty array.
            names.Add((string.IsNullOrEmpty(prefix) ? string.Empty : prefix + StringTable.Get(-514701849)) + row[StringTable.Get(-514701473)]);
        }
        return (string[])names.ToArray(typeof(string));
    }

    public string FindEndingName() {
        foreach (System.Data.DataRow row in data.Tables[1].Rows) {
            // Returns the first row in table order whose first column ends with a fixed suffix, or
            // an empty string when none does.
            if (row[StringTable.Get(-514701473)].ToString().EndsWith(StringTable.Get(-514703230))) {
                return row[StringTable.Get(-514701473)].ToString();
            }
        }
        return string.Empty;
    }

    public void AddRecord(string primaryValue, string secondaryValue, bool isDefault) {
        data.Tables[0].Rows.Add(new object[] { primaryValue, secondaryValue, isDefault.ToString() });
    }

    public void AddEntryFromPath(string datastorePath, string value) {
        string datastore = datastorePath.Substring(datastorePath.IndexOf(StringTable.Get(-514703208)) + 1, datastorePath.LastIndexOf(StringTable.Get(-514703216)) - 1);
        string fileName = datastorePath.Substring(datastorePath.LastIndexOf(StringTable.Get(-514701849)) + 1);
        // Values go in the second table's column order: the file name after the last separator,
        // then the datastore part, then value.
        data.Tables[1].Rows.Add(new object[] { fileName, datastore, value });
    }

    public void SaveXml(string path) {
        data.WriteXml(path);
    }
}
