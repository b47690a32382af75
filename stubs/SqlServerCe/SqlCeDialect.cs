// Part of the SQL Server Compact 4.0 stand-in: the one place where SQL Server Compact's connection
// strings and SQL are carried over to SQLite. Everything else is handed to SQLite as given.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        /// <summary>
        /// SQL Server Compact's INFORMATION_SCHEMA.COLUMNS view, made from SQLite's catalogue.
        /// Table names compare without regard to case, as in SQL Server Compact.
        /// </summary>
        private const string Columns =
            "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, p.name AS COLUMN_NAME FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table')";

        private static readonly Regex DropConstraint = new Regex(
            @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+DROP\s+CONSTRAINT\s+\[?(\w+)\]?\s*;?\s*$", RegexOptions.IgnoreCase);

        private static readonly Regex AddConstraint = new Regex(
            @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ADD\s+CONSTRAINT\s+\[?(\w+)\]?\s+(FOREIGN\s+KEY\b.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex Top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?\s*", RegexOptions.IgnoreCase);

        private static readonly Regex GetDateMinus = new Regex(@"\bGETDATE\s*\(\s*\)\s*([-+])\s*(\d+|@\w+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// SQL Server Compact's INFORMATION_SCHEMA.TABLES and .INDEXES views. SQLite keeps no row
        /// count with an index, so CARDINALITY is empty.
        /// </summary>
        private const string Tables =
            "(SELECT name COLLATE NOCASE AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table')";

        private const string Indexes =
            "(SELECT tbl_name COLLATE NOCASE AS TABLE_NAME, name AS INDEX_NAME, 0 AS PRIMARY_KEY, NULL AS CARDINALITY FROM sqlite_master WHERE type = 'index')";

        internal static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.COLUMNS\b", Columns, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\b", Tables, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.INDEXES\b", Indexes, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^\s*INSERT\s+(?!INTO\b)", "INSERT INTO ", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", RegexOptions.IgnoreCase);
            sql = GetDateMinus.Replace(sql, m => "datetime('now','localtime',(" + m.Groups[1].Value + m.Groups[2].Value + ") || ' days')");
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bSUBSTRING\s*\(", "substr(", RegexOptions.IgnoreCase);
            sql = Call(sql, "CHARINDEX", a => a.Length == 2 ? "instr(" + a[1] + ", " + a[0] + ")"
                : "(CASE WHEN instr(substr(" + a[1] + ", " + a[2] + "), " + a[0] + ") > 0 THEN instr(substr(" + a[1] + ", " + a[2] + "), " + a[0] + ") + " + a[2] + " - 1 ELSE 0 END)");
            sql = Regex.Replace(sql, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            sql = Call(sql, "DATEADD", a => "datetime(" + a[2] + ", ((" + a[1] + ") * " + Unit(a[0]).Item2 + ") || ' " + Unit(a[0]).Item1 + "')");
            sql = Call(sql, "DATEDIFF", a => "CAST((julianday(" + a[2] + ") - julianday(" + a[1] + ")) / " + Unit(a[0]).Item2 + " * " + Unit(a[0]).Item3 + " AS int)");
            sql = Call(sql, "CONVERT", a => Regex.IsMatch(a[0], "char", RegexOptions.IgnoreCase) ? "CAST(" + a[1] + " AS TEXT)"
                : Regex.IsMatch(a[0], "int", RegexOptions.IgnoreCase) ? "CAST(" + a[1] + " AS INTEGER)" : "(" + a[1] + ")");
            // String concatenation: + next to a quoted string is SQLite's ||.
            sql = Regex.Replace(sql, @"('(?:[^']|'')*')\s*\+", "$1 ||");
            sql = Regex.Replace(sql, @"\+\s*('(?:[^']|'')*')", "|| $1");
            sql = NestedJoins(sql);
            // TOP n becomes LIMIT n at the end of its own SELECT (the end of the statement or of
            // the brackets around it); the innermost first.
            MatchCollection tops = Top.Matches(sql);
            for (int i = tops.Count - 1; i >= 0; i--)
            {
                Match m = tops[i];
                int end = End(sql, m.Index + m.Length, true);
                string tail = sql.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd();
                string close = tail.EndsWith(";") ? ";" : "";
                // A part of a UNION takes no LIMIT in SQLite: there TOP is left out.
                bool union = end < sql.Length && sql[end] != ')';
                sql = sql.Substring(0, m.Index) + "SELECT " + m.Groups[1].Value + (union ? tail + " " : tail.TrimEnd(';') + " LIMIT " + m.Groups[2].Value + close) + sql.Substring(end);
            }
            return sql;
        }

        private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|\[[^\]]*\]|\w+|\s+|.", RegexOptions.Singleline);

        private static readonly Regex JoinWord = new Regex("^(INNER|LEFT|RIGHT|FULL|CROSS|JOIN)$", RegexOptions.IgnoreCase);

        private static readonly Regex ClauseWord = new Regex("^(ON|WHERE|GROUP|ORDER|HAVING|UNION)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// SQL Server's nested joins, "A JOIN B JOIN C ON x ON y", become SQLite's
        /// "A JOIN (B JOIN C ON x) ON y"; bracketed parts (sub-queries) the same way.
        /// </summary>
        private static string NestedJoins(string sql)
        {
            var t = new System.Collections.Generic.List<string>();
            for (int p = 0; p < sql.Length;)
            {
                if (sql[p] == '(')
                {
                    int end = End(sql, p + 1);
                    t.Add("(" + NestedJoins(sql.Substring(p + 1, Math.Min(end, sql.Length) - p - 1)) + (end < sql.Length ? ")" : ""));
                    p = end + 1;
                    continue;
                }
                Match m = Token.Match(sql, p);
                t.Add(m.Value);
                p += m.Length;
            }
            var sb = new System.Text.StringBuilder();
            int select = -1;
            for (int i = 0; i < t.Count;)
            {
                bool from = t[i].Equals("FROM", StringComparison.OrdinalIgnoreCase);
                if (t[i].Equals("SELECT", StringComparison.OrdinalIgnoreCase))
                {
                    select = sb.Length + t[i].Length;
                }
                if (from && select >= 0)
                {
                    int start = i + 1;
                    string chain = Chain(t, ref start, false);
                    if (chain != string.Concat(t.GetRange(i + 1, start - i - 1)))
                    {
                        // SQLite reads a bracketed join as a sub-query, whose same-named columns
                        // it renames (AssetType:1): a plain table.column keeps its name by an alias.
                        string list = sb.ToString(select, sb.Length - select);
                        sb.Length = select;
                        sb.Append(Regex.Replace(list, @"(?<=^|,)(\s*\[?\w+\]?\.\[?(\w+)\]?)(?=\s*(,|$))", "$1 AS [$2]"));
                    }
                    sb.Append(t[i]).Append(chain);
                    i = start;
                    select = -1;
                    continue;
                }
                sb.Append(t[i++]);
                if (from)
                {
                    sb.Append(Chain(t, ref i, false));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// A table and the joins that follow it before the next ON; bracketed when it is the
        /// right side of an enclosing join.
        /// </summary>
        private static string Chain(System.Collections.Generic.List<string> t, ref int i, bool right)
        {
            string r = Until(t, ref i);
            while (IsJoin(t, Next(t, i)))
            {
                string join = "";
                while (!t[i].Equals("JOIN", StringComparison.OrdinalIgnoreCase))
                {
                    join += t[i++];
                }
                join += t[i++];
                string table = Chain(t, ref i, true);
                string on = "";
                if (Next(t, i) < t.Count && t[Next(t, i)].Equals("ON", StringComparison.OrdinalIgnoreCase))
                {
                    for (int n = Next(t, i); i <= n; i++)
                    {
                        on += t[i];
                    }
                    on += Until(t, ref i);
                }
                r = right && on != "" ? "(" + r + join + table + on + ")" : r + join + table + on;
            }
            return r;
        }

        /// <summary>
        /// The tokens up to the next join or clause word.
        /// </summary>
        private static string Until(System.Collections.Generic.List<string> t, ref int i)
        {
            var sb = new System.Text.StringBuilder();
            while (i < t.Count && !IsJoin(t, i) && !ClauseWord.IsMatch(t[i]))
            {
                sb.Append(t[i++]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A join word, not the LEFT/RIGHT function.
        /// </summary>
        private static bool IsJoin(System.Collections.Generic.List<string> t, int i)
        {
            return i < t.Count && JoinWord.IsMatch(t[i]) && !(Regex.IsMatch(t[i], "^(LEFT|RIGHT)$", RegexOptions.IgnoreCase) && i + 1 < t.Count && t[i + 1].StartsWith("("));
        }

        private static int Next(System.Collections.Generic.List<string> t, int i)
        {
            while (i < t.Count && t[i].Trim() == "")
            {
                i++;
            }
            return i;
        }

        /// <summary>
        /// SQLite's modifier unit for a DATEADD/DATEDIFF part, the number of such units in one
        /// modifier step, and the units per day.
        /// </summary>
        private static Tuple<string, string, string> Unit(string part)
        {
            switch (part.Trim().ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return Tuple.Create("years", "1", "1.0/365.25");
                case "month": case "mm": case "m": return Tuple.Create("months", "1", "12.0/365.25");
                case "week": case "wk": case "ww": return Tuple.Create("days", "7", "1.0/7");
                case "hour": case "hh": return Tuple.Create("hours", "1", "24");
                case "minute": case "mi": case "n": return Tuple.Create("minutes", "1", "1440");
                case "second": case "ss": case "s": return Tuple.Create("seconds", "1", "86400");
                default: return Tuple.Create("days", "1", "1");
            }
        }

        /// <summary>
        /// Rewrites each call name(a, b, ...) with its arguments split at the top-level commas.
        /// </summary>
        private static string Call(string sql, string name, Func<string[], string> rewrite)
        {
            Regex call = new Regex(@"\b" + name + @"\s*\(", RegexOptions.IgnoreCase);
            Match m;
            while ((m = call.Match(sql)).Success)
            {
                int start = m.Index + m.Length;
                int end = End(sql, start);
                var args = new System.Collections.Generic.List<string>();
                int depth = 0, from = start;
                for (int i = start; i < end; i++)
                {
                    if (sql[i] == '(') depth++;
                    else if (sql[i] == ')') depth--;
                    else if (sql[i] == ',' && depth == 0)
                    {
                        args.Add(sql.Substring(from, i - from).Trim());
                        from = i + 1;
                    }
                }
                args.Add(sql.Substring(from, end - from).Trim());
                sql = sql.Substring(0, m.Index) + rewrite(args.ToArray()) + sql.Substring(Math.Min(end + 1, sql.Length));
            }
            return sql;
        }

        /// <summary>
        /// The index of the bracket that closes the one open at start (quoted text skipped), or
        /// the text's length; with union, also of a UNION at that level.
        /// </summary>
        private static int End(string sql, int start, bool union = false)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = start; i < sql.Length; i++)
            {
                if (sql[i] == '\'') quoted = !quoted;
                else if (quoted) continue;
                else if (sql[i] == '(') depth++;
                else if (sql[i] == ')' && depth-- == 0) return i;
                else if (union && depth == 0 && Regex.IsMatch(sql.Substring(i), @"^\bUNION\b", RegexOptions.IgnoreCase) && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]))) return i;
            }
            return sql.Length;
        }

        /// <summary>
        /// The file named by "Data Source" ("|DataDirectory|" is the application domain's
        /// DataDirectory); Windows path separators are turned into this system's.
        /// </summary>
        internal static string DataSource(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object path;
            builder.TryGetValue("data source", out path);
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            return ((path as string) ?? "").Replace("|DataDirectory|", dataDirectory).Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// SQLite's connection string: the same file, which must exist; "default lock timeout"
        /// (milliseconds) becomes the busy timeout (seconds). The size limits have no counterpart.
        /// </summary>
        internal static string ConnectionString(string connectionString)
        {
            DbConnectionStringBuilder source = new DbConnectionStringBuilder { ConnectionString = connectionString };
            DbConnectionStringBuilder target = new DbConnectionStringBuilder();
            target["Data Source"] = DataSource(connectionString);
            target["FailIfMissing"] = "True";
            object timeout;
            if (source.TryGetValue("default lock timeout", out timeout))
            {
                target["Default Timeout"] = Math.Max(1, Convert.ToInt32(timeout) / 1000);
            }
            return target.ConnectionString;
        }

        /// <summary>
        /// SQLite has no ALTER TABLE ... ADD/DROP CONSTRAINT: a foreign key is added to or taken
        /// from the table's CREATE TABLE text in the catalogue (the table's rows are stored the
        /// same either way). Returns false for any other statement.
        /// </summary>
        internal static bool AlterConstraint(string sql, SqliteConnection conn)
        {
            Match drop = DropConstraint.Match(sql);
            Match add = AddConstraint.Match(sql);
            if (!drop.Success && !add.Success)
            {
                return false;
            }
            string table = (drop.Success ? drop : add).Groups[1].Value;
            string name = (drop.Success ? drop : add).Groups[2].Value;

            string create = Convert.ToString(Scalar(conn, "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", table));
            if (create == "")
            {
                throw new SqlCeException("The specified table does not exist. [ " + table + " ]", 1);
            }
            Regex existing = new Regex(@",\s*CONSTRAINT\s+\[?" + name + @"\]?\s.*?(?=,\s*CONSTRAINT\s|\)\s*$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            bool exists = existing.IsMatch(create);
            if (drop.Success && !exists)
            {
                throw new SqlCeException("The constraint specified does not exist. [ " + name + " ]", 1);
            }
            if (add.Success && exists)
            {
                throw new SqlCeException("A constraint already exists with this name. [ " + name + " ]", 1);
            }

            string changed = drop.Success
                ? existing.Replace(create, "")
                : create.Substring(0, create.LastIndexOf(')')) + ", CONSTRAINT [" + name + "] " + add.Groups[3].Value + ")";
            WriteCreate(conn, table, changed);

            if (add.Success && Scalar(conn, "PRAGMA foreign_key_check([" + table + "])", null) != null)
            {
                WriteCreate(conn, table, create);
                throw new SqlCeException("The constraint cannot be added: existing rows violate it. [ " + name + " ]", 1);
            }
            return true;
        }

        /// <summary>
        /// SQLite names no foreign key that an INSERT or UPDATE breaks: the statement is run again
        /// with the keys deferred, and the row it leaves without a parent gives the key's number;
        /// SQLite numbers a table's keys from the last one written in its CREATE TABLE text, where
        /// the name is. The run is undone. Null for any other statement.
        /// </summary>
        internal static string ForeignKey(SqliteCommand cmd)
        {
            Match table = Regex.Match(cmd.CommandText, @"^\s*(?:INSERT\s+INTO|UPDATE)\s+\[?(\w+)", RegexOptions.IgnoreCase);
            if (!table.Success)
            {
                return null;
            }
            Scalar(cmd.Connection, "SAVEPOINT fk", null);
            try
            {
                Scalar(cmd.Connection, "PRAGMA defer_foreign_keys = ON", null);
                cmd.ExecuteNonQuery();
                object key = Scalar(cmd.Connection, "SELECT fkid FROM pragma_foreign_key_check(@t)", table.Groups[1].Value);
                MatchCollection keys = Regex.Matches(Convert.ToString(Scalar(cmd.Connection, "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", table.Groups[1].Value)),
                    @"(?:CONSTRAINT\s+\[?(\w+)\]?\s+(?:FOREIGN\s+KEY\s*\([^)]*\)\s*)?)?\bREFERENCES\b", RegexOptions.IgnoreCase);
                return key == null ? null : keys[keys.Count - 1 - Convert.ToInt32(key)].Groups[1].Value;
            }
            finally
            {
                Scalar(cmd.Connection, "ROLLBACK TO fk", null);
                Scalar(cmd.Connection, "RELEASE fk", null);
                Scalar(cmd.Connection, "PRAGMA defer_foreign_keys = OFF", null);
            }
        }

        private static void WriteCreate(SqliteConnection conn, string table, string create)
        {
            long version = Convert.ToInt64(Scalar(conn, "PRAGMA schema_version", null));
            Scalar(conn, "PRAGMA writable_schema = ON", null);
            try
            {
                Scalar(conn, "UPDATE sqlite_master SET sql = @t WHERE type = 'table' AND name = @n COLLATE NOCASE", create, table);
            }
            finally
            {
                Scalar(conn, "PRAGMA writable_schema = OFF", null);
            }
            // A new schema version makes SQLite read the changed catalogue again.
            Scalar(conn, "PRAGMA schema_version = " + (version + 1), null);
        }

        private static object Scalar(SqliteConnection conn, string sql, string value, string name = null)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                if (value != null)
                {
                    cmd.Parameters.Add(new SqliteParameter("@t", value));
                }
                if (name != null)
                {
                    cmd.Parameters.Add(new SqliteParameter("@n", name));
                }
                return cmd.ExecuteScalar();
            }
        }
    }
}
