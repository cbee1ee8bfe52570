// Stand-in for SQL Server: runs the T-SQL that reaches the TDS server on an in-memory SQLite
// database (Mono.Data.Sqlite), with only the rewriting SQLite needs. Stored procedures come from
// the schema file: their parameters (type, default, OUTPUT) are kept and their body statements,
// separated by semicolons, run in order with the parameters bound as SQLite parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>An error that reaches the client as a TDS ERROR token, and so as SqlException.</summary>
    public class StandInException : Exception
    {
        public StandInException(int number, string message) : base(message) { Number = number; }
        public int Number { get; private set; }
        public string Procedure { get; set; }
    }

    /// <summary>One parameter of an RPC request; OutputType and Value are set back for outputs.</summary>
    public class RpcParameter
    {
        public string Name;
        public object Value;
        public bool IsOutput;
        public bool IsDefault;
        public string OutputType = "nvarchar";
    }

    /// <summary>A row count (Columns null) or a result set.</summary>
    public class StatementResult
    {
        public string[] Columns;
        public string[] Types;
        public List<object[]> Rows = new List<object[]>();
        public long RowCount;
    }

    public class ProcedureResult
    {
        public List<StatementResult> Statements = new List<StatementResult>();
    }

    public class SqlEngine
    {
        private class Parameter
        {
            public string Name;
            public string Type;
            public bool HasDefault;
            public object Default;
            public bool IsOutput;
        }

        private class Procedure
        {
            public string Name;
            public List<Parameter> Parameters = new List<Parameter>();
            public List<string> Statements;
        }

        private class Variable
        {
            public string Type;
            public object Value;
        }

        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private readonly SqliteConnection m_db;
        private readonly object m_lock = new object();
        private readonly Dictionary<string, Procedure> m_procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens an empty in-memory database and loads the schema file: batches separated by GO
        /// lines, each a CREATE PROCEDURE or statements to run.
        /// </summary>
        public SqlEngine(string schemaFile)
        {
            m_db = new SqliteConnection("Data Source=:memory:");
            m_db.Open();
            foreach (string batch in Regex.Split(File.ReadAllText(schemaFile), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match m = Regex.Match(StripComments(batch),
                    @"^\s*CREATE\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bAS\b\s*(?:BEGIN\b(.*)\bEND\s*;?|(.*))\s*$",
                    RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    Procedure p = new Procedure { Name = m.Groups[1].Value };
                    p.Parameters = ParseDeclarations(m.Groups[2].Value);
                    p.Statements = SplitStatements(m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
                    m_procedures[p.Name] = p;
                }
                else
                {
                    ExecuteBatch(batch);
                }
            }
        }

        #region Entry points

        public List<StatementResult> ExecuteBatch(string sql)
        {
            // Every request from every connection waits on this one lock and shares one SQLite
            // connection, so nothing runs concurrently, unlike SQL Server.
            lock (m_lock)
            {
                return Run(SplitStatements(StripComments(sql)), new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// sp_executesql: the statement, the declaration list, then the declared values by name.
        /// </summary>
        public ProcedureResult ExecuteParameterised(List<RpcParameter> args)
        {
            Procedure p = new Procedure { Name = "sp_executesql" };
            p.Statements = SplitStatements(args.Count > 0 ? ToText(args[0].Value) : "");
            if (args.Count > 1) p.Parameters = ParseDeclarations(ToText(args[1].Value));
            return Call(p, args.GetRange(Math.Min(2, args.Count), Math.Max(0, args.Count - 2)));
        }

        public ProcedureResult ExecuteProcedure(string name, List<RpcParameter> args)
        {
            Procedure p;
            if (!m_procedures.TryGetValue(Regex.Replace(name, @"^(\[?dbo\]?\.)?\[?|\]$", "", RegexOptions.IgnoreCase), out p))
                throw new StandInException(2812, "Could not find stored procedure '" + name + "'.");
            return Call(p, args);
        }

        #endregion

        #region Procedures

        /// <summary>
        /// Binds the sent values to the declared parameters as SQL Server does: by name, a value
        /// sent as DEFAULT takes the declared default, a parameter without value or default is
        /// refused. Output parameters get their final values back.
        /// </summary>
        private ProcedureResult Call(Procedure p, List<RpcParameter> args)
        {
            lock (m_lock)
            {
                Dictionary<string, Variable> vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
                Dictionary<string, RpcParameter> sent = new Dictionary<string, RpcParameter>(StringComparer.OrdinalIgnoreCase);
                foreach (RpcParameter a in args)
                {
                    if (!p.Parameters.Exists(d => string.Equals(d.Name, a.Name, StringComparison.OrdinalIgnoreCase)))
                        throw new StandInException(8145, a.Name + " is not a parameter for procedure " + p.Name + ".") { Procedure = p.Name };
                    sent[a.Name] = a;
                }
                foreach (Parameter d in p.Parameters)
                {
                    RpcParameter a;
                    object value;
                    if (sent.TryGetValue(d.Name, out a) && !a.IsDefault) value = a.Value;
                    else if (d.HasDefault) value = d.Default;
                    else if (a != null && a.IsOutput) value = DBNull.Value;
                    else throw new StandInException(201, "Procedure or function '" + p.Name + "' expects parameter '" + d.Name + "', which was not supplied.") { Procedure = p.Name };
                    vars[d.Name] = new Variable { Type = d.Type, Value = ToSqlite(value, d.Type) };
                }

                ProcedureResult result = new ProcedureResult();
                try
                {
                    result.Statements = Run(p.Statements, vars);
                }
                catch (StandInException e)
                {
                    e.Procedure = p.Name;
                    throw;
                }
                foreach (RpcParameter a in args)
                {
                    if (!a.IsOutput) continue;
                    Variable v = vars[a.Name];
                    a.OutputType = ClientType(v.Type) ?? "nvarchar";
                    a.Value = v.Value;
                }
                return result;
            }
        }

        /// <summary>
        /// Runs statements in order: SET NOCOUNT, SET @variable = expression, or SQL for SQLite with
        /// the variables it names bound.
        /// </summary>
        private List<StatementResult> Run(List<string> statements, Dictionary<string, Variable> vars)
        {
            List<StatementResult> results = new List<StatementResult>();
            // NOCOUNT starts OFF again for each batch or call here, whereas in SQL Server a SET
            // NOCOUNT ON sent in a batch stays on for the rest of the session.
            bool noCount = false;
            foreach (string statement in statements)
            {
                Match m;
                if ((m = Regex.Match(statement, @"^SET\s+NOCOUNT\s+(ON|OFF)$", RegexOptions.IgnoreCase)).Success)
                {
                    noCount = m.Groups[1].Value.ToUpperInvariant() == "ON";
                }
                else if ((m = Regex.Match(statement, @"^SET\s+(@\w+)\s*=\s*(.+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)).Success)
                {
                    Variable target = Lookup(vars, m.Groups[1].Value);
                    StatementResult r = Execute("SELECT " + m.Groups[2].Value, vars);
                    target.Value = ToSqlite(r.Rows.Count > 0 ? r.Rows[0][0] : DBNull.Value, target.Type);
                }
                else
                {
                    // Anything but the two SET forms above, including DECLARE or IF, goes to
                    // SQLite as Rewrite leaves it, and SQLite has no such T-SQL statements.
                    StatementResult r = Execute(statement, vars);
                    if (r.Columns != null || !noCount) results.Add(r);
                }
            }
            return results;
        }

        private StatementResult Execute(string statement, Dictionary<string, Variable> vars)
        {
            string sql = Rewrite(statement);
            using (SqliteCommand cmd = new SqliteCommand(sql, m_db))
            {
                foreach (Match v in Regex.Matches(Regex.Replace(sql, @"'[^']*'", "''"), @"@\w+"))
                {
                    if (!cmd.Parameters.Contains(v.Value))
                        cmd.Parameters.AddWithValue(v.Value, Lookup(vars, v.Value).Value);
                }
                StatementResult result = new StatementResult();
                try
                {
                    // Only text that starts with SELECT is read as a result set, so a query that
                    // starts with WITH or a parenthesis gives just a row count here, though SQL
                    // Server returns its rows.
                    if (!Regex.IsMatch(sql, @"^\s*SELECT\b", RegexOptions.IgnoreCase))
                    {
                        result.RowCount = cmd.ExecuteNonQuery();
                        return result;
                    }
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        int n = reader.FieldCount;
                        result.Columns = new string[n];
                        result.Types = new string[n];
                        for (int i = 0; i < n; i++)
                        {
                            result.Columns[i] = reader.GetName(i);
                            result.Types[i] = ClientType(reader.GetDataTypeName(i));
                        }
                        while (reader.Read())
                        {
                            object[] row = new object[n];
                            for (int i = 0; i < n; i++)
                            {
                                row[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                                if (result.Types[i] == null && !(row[i] is DBNull)) result.Types[i] = ValueType(row[i]);
                            }
                            result.Rows.Add(row);
                        }
                        for (int i = 0; i < n; i++) result.Types[i] = result.Types[i] ?? "nvarchar";
                        result.RowCount = result.Rows.Count;
                    }
                }
                catch (SqliteException e)
                {
                    // Every SQLite error becomes number 50000, so code that checks
                    // SqlException.Number for SQL Server's own numbers, such as 2627 for a
                    // duplicate key, never sees them.
                    throw new StandInException(50000, e.Message);
                }
                return result;
            }
        }

        private static Variable Lookup(Dictionary<string, Variable> vars, string name)
        {
            Variable v;
            if (!vars.TryGetValue(name, out v))
                throw new StandInException(137, "Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        #endregion

        #region Text

        /// <summary>
        /// The rewriting SQLite needs: no dbo schema, its own clock, identity and null functions,
        /// INTEGER PRIMARY KEY for IDENTITY columns, no (MAX) lengths, no N prefix on literals.
        /// </summary>
        private static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"\[dbo\]\.|\bdbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f','now','localtime')", RegexOptions.IgnoreCase);
            // SQLite's last_insert_rowid() belongs to the connection, and all sessions share m_db
            // here. So both functions give the last insert made by any client, where SQL Server
            // keeps them per session, and SCOPE_IDENTITY also per scope.
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", "", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bN'", "'");
        }

        private static string StripComments(string sql)
        {
            return Regex.Replace(sql, @"--[^\r\n]*", "");
        }

        /// <summary>Splits on semicolons outside quoted strings.</summary>
        private static List<string> SplitStatements(string sql)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            foreach (char c in sql + ";")
            {
                if (c == '\'') quoted = !quoted;
                if (c == ';' && !quoted)
                {
                    if (current.ToString().Trim().Length > 0) statements.Add(current.ToString().Trim());
                    current.Clear();
                }
                else current.Append(c);
            }
            return statements;
        }

        /// <summary>
        /// "@A int OUTPUT, @B varchar(50) = NULL": name, type, default and OUTPUT of each.
        /// </summary>
        private static List<Parameter> ParseDeclarations(string text)
        {
            List<Parameter> list = new List<Parameter>();
            foreach (Match m in Regex.Matches(text,
                @"(@\w+)\s+(?:AS\s+)?(\w+(?:\s*\([^)]*\))?)(?:\s*=\s*('(?:[^']|'')*'|[^,\s]+))?(?:\s+(OUT(?:PUT)?)\b)?",
                RegexOptions.IgnoreCase))
            {
                Parameter p = new Parameter { Name = m.Groups[1].Value, Type = m.Groups[2].Value };
                p.IsOutput = m.Groups[4].Success;
                if (m.Groups[3].Success)
                {
                    string d = m.Groups[3].Value;
                    p.HasDefault = true;
                    long n;
                    if (d.StartsWith("'")) p.Default = d.Substring(1, d.Length - 2).Replace("''", "'");
                    else if (long.TryParse(d, out n)) p.Default = n;
                    else p.Default = DBNull.Value;
                }
                list.Add(p);
            }
            return list;
        }

        #endregion

        #region Types

        /// <summary>The TDS type a declared SQL type is sent back as, or null when none is declared.</summary>
        private static string ClientType(string declared)
        {
            string d = (declared ?? "").ToUpperInvariant();
            if (d.Length == 0) return null;
            if (d.Contains("BIGINT")) return "bigint";
            if (d.Contains("INT")) return "int";
            if (d.Contains("BIT") || d.Contains("BOOL")) return "bit";
            if (d.Contains("DATE") || d.Contains("TIME")) return "datetime";
            if (d.Contains("BINARY") || d.Contains("BLOB") || d.Contains("IMAGE")) return "varbinary";
            // Decimal, numeric and money values go back to the client as float (double), where SQL
            // Server sends them as exact decimal or money values.
            if (d.Contains("REAL") || d.Contains("FLOA") || d.Contains("DOUB") || d.Contains("DEC") || d.Contains("NUMERIC") || d.Contains("MONEY")) return "float";
            return "nvarchar";
        }

        private static string ValueType(object v)
        {
            if (v is long || v is int || v is short || v is byte)
            {
                long n = Convert.ToInt64(v);
                return n < int.MinValue || n > int.MaxValue ? "bigint" : "int";
            }
            if (v is bool) return "bit";
            if (v is DateTime) return "datetime";
            if (v is double || v is float || v is decimal) return "float";
            if (v is byte[]) return "varbinary";
            return "nvarchar";
        }

        /// <summary>
        /// Converts a value to its declared type, in the form it is kept in SQLite: integers,
        /// bits as 0/1, dates as sortable text. A value that does not convert is refused as SQL
        /// Server refuses it.
        /// </summary>
        private static object ToSqlite(object v, string declared)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            try
            {
                switch (ClientType(declared))
                {
                    case "int":
                    case "bigint":
                        return v is string ? long.Parse(((string)v).Trim(), CultureInfo.InvariantCulture) : Convert.ToInt64(v);
                    case "bit": return ToBoolean(v) ? 1L : 0L;
                    case "datetime": return ToDateTime(v).ToString(DateFormat, CultureInfo.InvariantCulture);
                    case "float": return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                    case "varbinary": return ToBytes(v);
                    default: return v is byte[] ? v : ToText(v);
                }
            }
            catch (FormatException)
            {
                throw new StandInException(245, "Conversion failed when converting the value '" + ToText(v) + "' to data type " + declared + ".");
            }
        }

        public static bool ToBoolean(object v)
        {
            string s = v as string;
            if (s != null) return s.Trim() == "1" || string.Equals(s.Trim(), "true", StringComparison.OrdinalIgnoreCase);
            return Convert.ToBoolean(v, CultureInfo.InvariantCulture);
        }

        public static DateTime ToDateTime(object v)
        {
            return v is DateTime ? (DateTime)v : DateTime.Parse(ToText(v), CultureInfo.InvariantCulture);
        }

        public static byte[] ToBytes(object v)
        {
            return v as byte[] ?? Encoding.UTF8.GetBytes(ToText(v));
        }

        public static string ToText(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? "1" : "0";
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
