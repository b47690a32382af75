// Stands in for Active Query Builder's query model: the query text, the database's tables read
// through a metadata provider, filters that hide tables, and a check of the tables a query names.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;

namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    public enum MessageObjectType
    {
        Information,
        Error
    }

    public struct Pos
    {
        public int line;
        public int col;
    }

    public delegate void SQLErrorEventHandler(object sender, string sql, string error, string errorToken, Pos errorTokenPos);

    public class MSSQLSyntaxProvider
    {
    }

    public class MSSQLCESyntaxProvider : MSSQLSyntaxProvider
    {
    }

    /// <summary>
    /// Reads the table names of a database.
    /// </summary>
    public abstract class MetadataProvider
    {
        internal abstract DbConnection Db { get; }

        internal virtual string TablesSql
        {
            get { return "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES"; }
        }

        internal List<string> Tables()
        {
            var names = new List<string>();
            bool opened = Db.State != ConnectionState.Open;
            if (opened) Db.Open();
            try
            {
                using (DbCommand cmd = Db.CreateCommand())
                {
                    cmd.CommandText = TablesSql;
                    using (DbDataReader reader = cmd.ExecuteReader())
                        while (reader.Read()) names.Add(reader.GetString(0));
                }
            }
            finally
            {
                if (opened) Db.Close();
            }
            return names;
        }
    }

    public class MSSQLMetadataProvider : MetadataProvider
    {
        public SqlConnection Connection { get; set; }

        internal override DbConnection Db
        {
            get { return Connection; }
        }
    }

    public class MSSQLCEMetadataProvider : MetadataProvider
    {
        public SqlCeConnection Connection { get; set; }

        internal override DbConnection Db
        {
            get { return Connection; }
        }

        internal override string TablesSql
        {
            get { return "SELECT DISTINCT TABLE_NAME FROM INFORMATION_SCHEMA.COLUMNS"; }
        }
    }

    public class MetadataFilterItem
    {
        public bool Exclude { get; set; }
        public string ObjectMask { get; set; }
        public bool ObjectMaskCaseSensitive { get; set; }

        /// <summary>
        /// The mask's % stands for any text, as in SQL LIKE.
        /// </summary>
        internal bool Matches(string name)
        {
            string pattern = "^" + Regex.Escape(ObjectMask ?? "").Replace("%", ".*") + "$";
            return Regex.IsMatch(name, pattern, ObjectMaskCaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
        }
    }

    public class MetadataFilter : List<MetadataFilterItem>
    {
        public MetadataFilterItem Add()
        {
            var item = new MetadataFilterItem();
            Add(item);
            return item;
        }
    }

    public class Query
    {
        private readonly QueryBuilder builder;

        internal Query(QueryBuilder builder)
        {
            this.builder = builder;
        }

        public string SQL
        {
            get { return builder.SQL; }
        }
    }

    /// <summary>
    /// Holds the query text. Setting it checks that every table it names (after FROM or JOIN)
    /// is a table of the metadata not hidden by a filter: SQLError is raised for the first one
    /// that is not, when ParsingErrorOnUnknownObjects is set; SQLUpdated follows a good query.
    /// </summary>
    public class QueryBuilder
    {
        private static readonly Regex TableName = new Regex(@"\b(?:FROM|JOIN)\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
        private string sql = "";

        public QueryBuilder()
        {
            MetadataFilter = new MetadataFilter();
            Query = new Query(this);
            Tables = new List<string>();
        }

        public event EventHandler SQLUpdated;
        public event SQLErrorEventHandler SQLError;

        public MSSQLSyntaxProvider SyntaxProvider { get; set; }
        public MetadataProvider MetadataProvider { get; set; }
        public MetadataFilter MetadataFilter { get; private set; }
        public bool ParsingErrorOnUnknownObjects { get; set; }
        public Query Query { get; private set; }

        /// <summary>
        /// The tables the metadata provider gave, less the filtered ones.
        /// </summary>
        public List<string> Tables { get; private set; }

        public void RefreshMetadata()
        {
            Tables = MetadataProvider.Tables().FindAll(t => !MetadataFilter.Exists(f => f.Exclude && f.Matches(t)));
        }

        public string SQL
        {
            get { return sql; }
            set
            {
                foreach (Match m in TableName.Matches(value ?? ""))
                {
                    if (ParsingErrorOnUnknownObjects && !Tables.Exists(t => t.Equals(m.Groups[1].Value, StringComparison.OrdinalIgnoreCase)))
                    {
                        string before = value.Substring(0, m.Groups[1].Index);
                        var pos = new Pos { line = before.Split('\n').Length, col = before.Length - before.LastIndexOf('\n') };
                        SQLError?.Invoke(this, value, "Unknown object", m.Groups[1].Value, pos);
                        return;
                    }
                }
                sql = value ?? "";
                SQLUpdated?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
