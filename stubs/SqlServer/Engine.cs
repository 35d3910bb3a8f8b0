// Stand-in for SQL Server, for this project's tests and local runs: runs translated T-SQL on one SQLite database,
// creates tables from T-SQL DDL, and carries out the two paging procedures of db/schema.sql itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    enum Wire { Int, BigInt, Bit, Float, Decimal, DateTime, NVarChar, NVarCharMax, VarBinary }

    sealed class Col
    {
        public string Name; public Wire Type; public byte Precision = 18, Scale;
    }

    sealed class ResultSet
    {
        public List<Col> Cols = new List<Col>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>Where results go: the TDS token writer, or nothing while the schema loads.</summary>
    interface IResponse
    {
        void Result(ResultSet rs);
        void Done(ushort curCmd, long? count);
    }

    sealed class Session
    {
        public int Spid;
        public long? Identity;
    }

    static class CurCmd
    {
        public const ushort None = 0, Select = 0xC1, Insert = 0xC3, Delete = 0xC4, Update = 0xC5, Exec = 0xE0;
    }

    /// <summary>A parameter of an RPC call or of an EXEC statement.</summary>
    sealed class ProcArg
    {
        public string Name;       // with '@', or "" when positional
        public object Value;      // long, double, string, byte[] or null
        public bool Output;
        public int Ordinal;
        public byte[] TypeInfo;   // the TYPE_INFO the client sent (RPC only)
    }

    sealed class Engine : ISchemaInfo
    {
        readonly SqliteConnection conn;
        readonly sqlite3 db;
        readonly object gate = new object();
        HashSet<string> dateColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> columnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public bool Trace;

        public Engine(string path)
        {
            conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            conn.Open();
            db = conn.Handle;
            Functions.Register(conn);
            // Foreign keys are left off, so SQLite never enforces the FOREIGN KEY and REFERENCES
            // clauses copied into the tables. SQL Server rejects rows that break them.
            Exec("PRAGMA journal_mode=WAL; PRAGMA synchronous=NORMAL; PRAGMA trusted_schema=ON; PRAGMA foreign_keys=OFF; PRAGMA busy_timeout=5000;");
            RefreshSchema();
        }

        public bool IsDateTimeColumn(string name) => dateColumns.Contains(name);

        public string ColumnType(string table, string column) =>
            columnTypes.TryGetValue(table + "." + column, out var t) ? t : null;

        void Exec(string sql)
        {
            if (raw.sqlite3_exec(db, sql, null, null, out var err) != raw.SQLITE_OK) throw new SqlError(50000, err);
        }

        void RefreshSchema()
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var names = new List<string>();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select name from sqlite_master where type in ('table','view') and name not like 'sqlite%'";
                using var rd = cmd.ExecuteReader();
                while (rd.Read()) names.Add(rd.GetString(0));
            }
            foreach (var n in names)
            {
                using var cmd = conn.CreateCommand();
                cmd.CommandText = "select name, type from pragma_table_xinfo(@t)";
                cmd.Parameters.AddWithValue("@t", n);
                using var rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    string type = rd.IsDBNull(1) ? "" : rd.GetString(1);
                    if (IsDateType(type)) set.Add(rd.GetString(0));
                    types[n + "." + rd.GetString(0)] = type.ToLowerInvariant();
                }
            }
            dateColumns = set;
            columnTypes = types;
        }

        static bool IsDateType(string type)
        {
            string t = BaseType(type);
            return t == "datetime" || t == "smalldatetime" || t == "date" || t == "datetime2" || t == "datetimeoffset";
        }

        static string BaseType(string type)
        {
            type = (type ?? "").Trim().ToLowerInvariant();
            int p = type.IndexOf('(');
            return (p < 0 ? type : type.Substring(0, p)).Trim();
        }

        // ================================================================ schema file

        public void LoadSchema(string path)
        {
            string text = File.ReadAllText(path);
            // A count after GO is accepted but ignored, so the batch runs once, whereas sqlcmd
            // runs it that many times.
            var batches = Regex.Split(text, @"^[ \t]*GO[ \t]*(?:\d+)?[ \t]*(?:--[^\n]*)?\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            var s = new Session { Spid = 1 };
            var sink = new NullResponse();
            int count = 0;
            lock (gate)
            {
                // All batches share one transaction, and any error rolls back every earlier batch.
                // SQL Server, run batch by batch without an explicit transaction, keeps the work
                // of the batches that already ran.
                Exec("BEGIN");
                try
                {
                    foreach (var b in batches)
                    {
                        if (string.IsNullOrWhiteSpace(b)) continue;
                        try { ExecuteBatch(s, b, null, sink); }
                        catch (SqlError e)
                        {
                            throw new SqlError(e.Number, e.Message + "\n  in batch: " + b.Trim());
                        }
                        count++;
                    }
                    Exec("COMMIT");
                }
                catch
                {
                    Exec("ROLLBACK");
                    throw;
                }
            }
            Console.WriteLine("SqlServerStandIn: ran " + count + " batches of " + path);
        }

        sealed class NullResponse : IResponse
        {
            public void Result(ResultSet rs) { }
            public void Done(ushort curCmd, long? count) { }
        }

        // ================================================================ batches

        static readonly Dictionary<string, object> NoParams = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Runs every statement of a batch; the first error stops the batch and is thrown.</summary>
        public void ExecuteBatch(Session s, string sql, Dictionary<string, object> prms, IResponse r)
        {
            prms ??= NoParams;
            lock (gate)
            {
                try
                {
                    var toks = Lexer.Lex(sql);
                    var stmts = Lexer.Split(toks);
                    // A batch that starts with CREATE, CREATE OR ALTER or ALTER of a PROC,
                    // PROCEDURE, FUNCTION or TRIGGER is skipped whole and reported as done, so
                    // nothing is created. SQL Server would create or change that module.
                    if (stmts.Count > 0 && IsModuleDefinition(stmts[0]))
                    {
                        if (Trace) Console.WriteLine("skipped: " + string.Join(" ", stmts[0].Take(3).Select(t => t.Text)) + " (the stand-in carries out the paging procedures itself)");
                        r.Done(CurCmd.None, null);
                        return;
                    }
                    // The first SqlError here ends the batch. In SQL Server, a statement-level
                    // error such as a duplicate key leaves the following statements of the batch
                    // to run.
                    foreach (var st in stmts) Statement(s, st, prms, r);
                }
                catch (SqlError e)
                {
                    if (!e.Logged) Console.Error.WriteLine("error " + e.Number + ": " + e.Message + "\n  sql: " + Shorten(sql));
                    e.Logged = true;
                    throw;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("stand-in failure: " + e + "\n  sql: " + Shorten(sql));
                    throw new SqlError(50000, "The SQL Server stand-in failed on this statement: " + e.Message) { Logged = true };
                }
            }
        }

        /// <summary>Closes the database (its WAL is folded back into the file).</summary>
        public void Close()
        {
            lock (gate) conn.Close();
        }

        static string Shorten(string sql)
        {
            sql = Regex.Replace(sql, @"\s+", " ").Trim();
            return sql.Length > 600 ? sql.Substring(0, 600) + " ..." : sql;
        }

        static bool IsModuleDefinition(List<Tok> st)
        {
            int i = 0;
            if (st.Count > 3 && st[0].Is("create") && st[1].Is("or") && st[2].Is("alter")) i = 2;
            else if (st.Count > 1 && (st[0].Is("create") || st[0].Is("alter"))) i = 0;
            else return false;
            return st.Count > i + 1 && st[i + 1].IsAny("proc", "procedure", "function", "trigger");
        }

        void Statement(Session s, List<Tok> st, Dictionary<string, object> prms, IResponse r)
        {
            var first = st[0];
            if (first.Kind != TK.Ident) throw new SqlError(102, "Incorrect syntax near '" + first.Text + "'.", 15);
            switch (first.Text.ToLowerInvariant())
            {
                case "select": case "with":
                    Run(s, Translator.Dml(Translator.Prepare(st), this), prms, r, CurCmd.Select); return;
                case "insert":
                    Run(s, Translator.Dml(Translator.Prepare(st), this), prms, r, CurCmd.Insert); return;
                case "update":
                    Run(s, Translator.Dml(Translator.Prepare(st), this), prms, r, CurCmd.Update); return;
                case "delete":
                    Run(s, Translator.Dml(Translator.Prepare(st), this), prms, r, CurCmd.Delete); return;
                case "set":
                    if (st.Count > 1 && st[1].Kind == TK.Var) throw Unsupported("variables (SET @x)");
                    // Every SET without a variable is ignored. In particular, SET NOCOUNT ON does
                    // not stop Run from sending row counts, as it would in SQL Server.
                    return; // SET NOCOUNT, IDENTITY_INSERT, ANSI_NULLS, QUOTED_IDENTIFIER, DATEFORMAT ...: nothing to do here
                case "declare":
                    throw Unsupported("variables (DECLARE)");
                case "exec": case "execute":
                    ExecStatement(s, st, prms, r); return;
                case "create":
                    Create(s, st, prms, r); return;
                default:
                    throw new SqlError(102, "Incorrect syntax near '" + first.Text + "'.", 15);
            }
        }

        static SqlError Unsupported(string what) => new SqlError(50000, "The SQL Server stand-in does not support " + what + ".");

        // ================================================================ running one SQLite statement

        /// <summary>Prepares, binds and runs one translated statement; sends its rows or its row count.</summary>
        void Run(Session s, string sql, Dictionary<string, object> prms, IResponse r, ushort curCmd)
        {
            if (Trace) Console.WriteLine("sqlite> " + sql);
            if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out string tail) != raw.SQLITE_OK)
                throw MapError(raw.sqlite3_errmsg(db).utf8_to_string(), sql);
            try
            {
                if (stmt == null || stmt.IsInvalid) { return; }
                Bind(s, stmt, prms);
                int cols = raw.sqlite3_column_count(stmt);
                if (cols == 0)
                {
                    int rc;
                    while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW) { }
                    if (rc != raw.SQLITE_DONE) throw MapError(raw.sqlite3_errmsg(db).utf8_to_string(), sql);
                    if (curCmd == CurCmd.Insert || curCmd == CurCmd.Update || curCmd == CurCmd.Delete)
                    {
                        long changes = raw.sqlite3_changes(db);
                        if (curCmd == CurCmd.Insert && changes > 0) s.Identity = raw.sqlite3_last_insert_rowid(db);
                        r.Done(curCmd, changes);
                    }
                    else r.Done(CurCmd.None, null);
                    return;
                }
                var rs = Read(stmt, cols, sql);
                r.Result(rs);
                r.Done(CurCmd.Select, rs.Rows.Count);
            }
            finally
            {
                stmt?.Dispose();
            }
        }

        void Bind(Session s, sqlite3_stmt stmt, Dictionary<string, object> prms)
        {
            int n = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= n; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                object v;
                if (name == null) throw new SqlError(102, "Incorrect syntax near '?'.", 15);
                if (name == "@__identity") v = s.Identity;
                else if (!prms.TryGetValue(name, out v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".", 15);
                BindValue(stmt, i, v);
            }
        }

        static void BindValue(sqlite3_stmt stmt, int i, object v)
        {
            switch (v)
            {
                case null: case DBNull _: raw.sqlite3_bind_null(stmt, i); break;
                case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                case int n: raw.sqlite3_bind_int64(stmt, i, n); break;
                case bool b: raw.sqlite3_bind_int64(stmt, i, b ? 1 : 0); break;
                case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                // Decimal values are bound as doubles, so digits beyond a double's precision
                // (about 15 to 17 significant digits) are lost. SQL Server keeps a decimal
                // exactly.
                case decimal m: raw.sqlite3_bind_double(stmt, i, (double)m); break;
                case DateTime t: raw.sqlite3_bind_text(stmt, i, Dates.Canon(t)); break;
                case byte[] bytes: raw.sqlite3_bind_blob(stmt, i, bytes); break;
                default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
            }
        }

        static readonly Regex SimpleName = new Regex(@"^[A-Za-z_#][\w#$]*$", RegexOptions.Compiled);

        ResultSet Read(sqlite3_stmt stmt, int cols, string sql)
        {
            var rs = new ResultSet();
            var decl = new string[cols];
            for (int i = 0; i < cols; i++)
            {
                string name = raw.sqlite3_column_name(stmt, i).utf8_to_string() ?? "";
                string origin = raw.sqlite3_column_origin_name(stmt, i).utf8_to_string();
                decl[i] = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                // an expression without an alias has no name in SQL Server
                if (origin == null && !SimpleName.IsMatch(name)) name = "";
                rs.Cols.Add(new Col { Name = name });
            }
            int rc;
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                var row = new object[cols];
                for (int i = 0; i < cols; i++)
                {
                    switch (raw.sqlite3_column_type(stmt, i))
                    {
                        case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(stmt, i); break;
                        case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(stmt, i); break;
                        case raw.SQLITE_TEXT: row[i] = raw.sqlite3_column_text(stmt, i).utf8_to_string(); break;
                        case raw.SQLITE_BLOB: row[i] = raw.sqlite3_column_blob(stmt, i).ToArray(); break;
                        default: row[i] = null; break;
                    }
                }
                rs.Rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw MapError(raw.sqlite3_errmsg(db).utf8_to_string(), sql);
            for (int i = 0; i < cols; i++) Decide(rs, i, decl[i]);
            return rs;
        }

        /// <summary>Picks the wire type of a column from its declared type, or from its values for an expression.</summary>
        static void Decide(ResultSet rs, int i, string decl)
        {
            var col = rs.Cols[i];
            string bt = BaseType(decl);
            bool anyLong = false, anyDouble = false, anyText = false, anyBlob = false, allDates = true, anyValue = false, wide = false, longText = false;
            foreach (var row in rs.Rows)
            {
                var v = row[i];
                if (v == null) continue;
                anyValue = true;
                switch (v)
                {
                    case long l: anyLong = true; if (l > int.MaxValue || l < int.MinValue) wide = true; allDates = false; break;
                    case double _: anyDouble = true; allDates = false; break;
                    case string str: anyText = true; if (str.Length > 4000) longText = true; if (!Dates.IsCanonical(str)) allDates = false; break;
                    default: anyBlob = true; allDates = false; break;
                }
            }
            switch (bt)
            {
                case "int": case "integer": case "smallint": case "tinyint": col.Type = wide ? Wire.BigInt : Wire.Int; return;
                case "bigint": col.Type = Wire.BigInt; return;
                case "bit": col.Type = Wire.Bit; return;
                case "float": case "real": case "double": col.Type = Wire.Float; return;
                case "money": case "smallmoney": col.Type = Wire.Decimal; col.Precision = 19; col.Scale = 4; return;
                case "decimal": case "numeric":
                {
                    col.Type = Wire.Decimal;
                    var m = Regex.Match(decl, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
                    if (m.Success)
                    {
                        col.Precision = (byte)Math.Min(38, int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
                        col.Scale = m.Groups[2].Success ? (byte)Math.Min(col.Precision, int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)) : (byte)0;
                    }
                    return;
                }
                case "datetime": case "smalldatetime": case "date": case "datetime2": case "datetimeoffset": col.Type = Wire.DateTime; return;
                case "text": case "ntext": case "xml": col.Type = Wire.NVarCharMax; return;
                case "char": case "varchar": case "nchar": case "nvarchar": case "sysname": case "uniqueidentifier": case "time":
                {
                    var m = Regex.Match(decl, @"\(\s*(\d+)\s*\)");
                    bool max = m.Success && long.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) > 4000;
                    col.Type = max || longText ? Wire.NVarCharMax : Wire.NVarChar;
                    return;
                }
                case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": col.Type = Wire.VarBinary; return;
            }
            // an expression: from its values
            if (!anyValue) col.Type = Wire.NVarChar;
            else if (anyText) col.Type = allDates && !anyLong && !anyDouble && !anyBlob ? Wire.DateTime : longText ? Wire.NVarCharMax : Wire.NVarChar;
            else if (anyBlob) col.Type = Wire.VarBinary;
            else if (anyDouble) col.Type = Wire.Float;
            else col.Type = wide ? Wire.BigInt : Wire.Int;
        }

        static SqlError MapError(string msg, string sql)
        {
            msg ??= "unknown error";
            Match m;
            if ((m = Regex.Match(msg, @"^no such table: (?:main\.)?(.+)$")).Success) return new SqlError(208, "Invalid object name '" + m.Groups[1].Value + "'.");
            if ((m = Regex.Match(msg, @"^no such column: (.+)$")).Success) return new SqlError(207, "Invalid column name '" + m.Groups[1].Value + "'.");
            if ((m = Regex.Match(msg, @"^table \S+ has no column named (.+)$")).Success) return new SqlError(207, "Invalid column name '" + m.Groups[1].Value + "'.");
            if ((m = Regex.Match(msg, "^near \"(.*)\": syntax error$")).Success) return new SqlError(102, "Incorrect syntax near '" + m.Groups[1].Value + "'.", 15);
            if (msg.EndsWith("incomplete input")) return new SqlError(102, "Incorrect syntax near the end of the statement.", 15);
            // Every UNIQUE failure, including one on a UNIQUE constraint, is reported as a PRIMARY
            // KEY violation without a constraint name. SQL Server's error 2627 names both the kind
            // and the name of the constraint.
            if ((m = Regex.Match(msg, @"^UNIQUE constraint failed: (\w+)\.")).Success) return new SqlError(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object 'dbo." + m.Groups[1].Value + "'.", 14);
            if ((m = Regex.Match(msg, @"^NOT NULL constraint failed: (\w+)\.(\w+)")).Success) return new SqlError(515, "Cannot insert the value NULL into column '" + m.Groups[2].Value + "', table 'dbo." + m.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
            if ((m = Regex.Match(msg, @"^(?:table|view|index|trigger) (\S+) already exists$")).Success) return new SqlError(2714, "There is already an object named '" + m.Groups[1].Value + "' in the database.");
            if ((m = Regex.Match(msg, @"^no such function: (.+)$")).Success) return new SqlError(195, "'" + m.Groups[1].Value + "' is not a recognized built-in function name.", 15);
            if (msg.StartsWith("Conversion failed when converting date")) return new SqlError(241, msg);
            if (msg.StartsWith("Conversion failed")) return new SqlError(245, msg);
            if (msg.StartsWith("Arithmetic overflow")) return new SqlError(8115, msg);
            return new SqlError(50000, msg);
        }

        // ================================================================ DDL

        void Create(Session s, List<Tok> st, Dictionary<string, object> prms, IResponse r)
        {
            st = Translator.Prepare(st);
            if (st.Count < 2) throw new SqlError(102, "Incorrect syntax near 'create'.", 15);
            if (st[1].Is("table")) { CreateTable(st, 2); return; }
            if (st[1].Is("view"))
            {
                int asAt = st.FindIndex(1, t => t.Is("as"));
                if (asAt < 0) throw new SqlError(102, "Incorrect syntax near 'view'.", 15);
                string name = st[2].Text;
                Run(s, "CREATE VIEW " + Q(name) + " AS " + Translator.Dml(st.GetRange(asAt + 1, st.Count - asAt - 1), this), prms, r, CurCmd.None);
                RefreshSchema();
                return;
            }
            throw Unsupported("CREATE " + st[1].Text);
        }

        static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname", "xml", "uniqueidentifier" };

        void CreateTable(List<Tok> st, int at)
        {
            var nodes = Translator.Tree(st.GetRange(at, st.Count - at));
            if (nodes.Count < 2 || !nodes[0].IsName || !nodes[1].IsGroup) throw new SqlError(102, "Incorrect syntax near 'table'.", 15);
            string table = nodes[0].T.Text;
            bool temp = table.StartsWith("#");
            var defs = Translator.SplitCommas(nodes[1].G);
            var colSql = new List<string>();
            var consSql = new List<string>();
            var dateCols = new List<string>();
            string identity = null; long seed = 1;
            var pkCols = new List<(List<Node> cols, int index)>();

            foreach (var def in defs)
            {
                if (def.Count == 0) continue;
                int k = 0;
                if (def[0].Is("constraint")) k = 2;
                if (def[k].IsAny("primary", "unique", "foreign", "check", "index"))
                {
                    var head = def[k];
                    // Inline INDEX definitions are dropped, so no index is built; SQL Server would
                    // create it.
                    if (head.Is("index")) continue;
                    if (head.Is("check")) { consSql.Add("CHECK (" + Translator.Expr(def[k + 1].G, this, true) + ")"); continue; }
                    if (head.Is("foreign")) { consSql.Add(Translator.Emit(def.GetRange(k, def.Count - k))); continue; }
                    var group = def.Skip(k).FirstOrDefault(n => n.IsGroup);
                    if (group == null) throw new SqlError(102, "Incorrect syntax near '" + head.T.Text + "'.", 15);
                    string cols = Translator.Emit(group.G.Where(n => !n.IsAny("asc", "desc")).ToList());
                    // SQLite lets a UNIQUE column hold any number of NULLs, whereas a SQL Server
                    // UNIQUE constraint allows only one.
                    if (head.Is("primary")) { pkCols.Add((group.G, consSql.Count)); consSql.Add("PRIMARY KEY (" + cols + ")"); }
                    else consSql.Add("UNIQUE (" + cols + ")");
                    continue;
                }
                if (!def[0].IsName) throw new SqlError(102, "Incorrect syntax near '" + Translator.Emit(def) + "'.", 15);
                string name = def[0].T.Text;
                k = 1;
                var sb = new StringBuilder(Q(name));
                if (k < def.Count && def[k].Is("as"))
                {
                    // a computed column
                    if (k + 1 >= def.Count || !def[k + 1].IsGroup) throw new SqlError(102, "Incorrect syntax near 'as'.", 15);
                    colSql.Add(sb + " AS (" + Translator.Expr(def[k + 1].G, this, true) + ")");
                    continue;
                }
                if (k >= def.Count || !def[k].IsName) throw new SqlError(173, "The definition for column '" + name + "' must include a data type.");
                string type = def[k].T.Text.ToLowerInvariant(); k++;
                string args = null;
                if (k < def.Count && def[k].IsGroup)
                {
                    args = Translator.Emit(def[k].G);
                    if (args.Equals("max", StringComparison.OrdinalIgnoreCase)) args = "2147483647";
                    k++;
                }
                string collate = null;
                bool isIdentity = false, pk = false;
                var cons = new StringBuilder();
                while (k < def.Count)
                {
                    var n = def[k];
                    if (n.Is("identity"))
                    {
                        isIdentity = true; k++;
                        if (k < def.Count && def[k].IsGroup)
                        {
                            var p = Translator.SplitCommas(def[k].G);
                            // Only the seed of IDENTITY(seed, increment) is read, so rows always
                            // step by one here. SQL Server steps by the increment: IDENTITY(1,10)
                            // gives 1, 11, 21 there but 1, 2, 3 here.
                            if (p.Count > 0 && p[0].Count > 0) long.TryParse(Translator.Emit(p[0]), NumberStyles.Integer, CultureInfo.InvariantCulture, out seed);
                            k++;
                        }
                    }
                    else if (n.Is("not") && k + 1 < def.Count && def[k + 1].Is("null")) { cons.Append(" NOT NULL"); k += 2; }
                    else if (n.Is("not") && k + 2 < def.Count && def[k + 1].Is("for") && def[k + 2].Is("replication")) k += 3;
                    else if (n.Is("null")) { k++; }
                    else if (n.Is("primary") && k + 1 < def.Count && def[k + 1].Is("key"))
                    {
                        pk = true; k += 2;
                        while (k < def.Count && def[k].IsAny("clustered", "nonclustered", "asc", "desc")) k++;
                    }
                    else if (n.Is("unique")) { cons.Append(" UNIQUE"); k++; while (k < def.Count && def[k].IsAny("clustered", "nonclustered")) k++; }
                    else if (n.Is("constraint")) k += 2;
                    else if (n.Is("default"))
                    {
                        k++;
                        var expr = new List<Node>();
                        if (k < def.Count && (def[k].IsOp("-") || def[k].IsOp("+"))) expr.Add(def[k++]);
                        if (k < def.Count) expr.Add(def[k++]);
                        if (k < def.Count && def[k].IsGroup && expr.Count > 0 && expr[expr.Count - 1].IsIdent) expr.Add(def[k++]);
                        cons.Append(" DEFAULT (" + Translator.Expr(expr, null, false) + ")");
                    }
                    else if (n.Is("collate") && k + 1 < def.Count) { collate = def[k + 1].T.Text; k += 2; }
                    else if (n.Is("check") && k + 1 < def.Count && def[k + 1].IsGroup) { cons.Append(" CHECK (" + Translator.Expr(def[k + 1].G, this, true) + ")"); k += 2; }
                    else if (n.Is("references"))
                    {
                        int e = k + 1;
                        while (e < def.Count && !def[e].IsAny("not", "null", "default", "check", "constraint", "unique", "primary", "collate", "identity")) e++;
                        cons.Append(" " + Translator.Emit(def.GetRange(k, e - k))); k = e;
                    }
                    else if (n.IsAny("rowguidcol", "sparse", "filestream", "persisted")) k++;
                    else if (n.Is("with") && k + 1 < def.Count && def[k + 1].IsGroup) k += 2;
                    else throw new SqlError(102, "Incorrect syntax near '" + Translator.Emit(def.GetRange(k, 1)) + "'.", 15);
                }
                if (isIdentity)
                {
                    identity = name;
                    // The identity column loses its declared type and becomes the rowid, always
                    // INTEGER and always the primary key. A bigint identity is therefore reported
                    // as int until a value passes the int range. Duplicate values are refused even
                    // where SQL Server, which does not make an identity column a key by itself,
                    // would accept them.
                    sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT");
                }
                else
                {
                    sb.Append(' ').Append(type);
                    if (args != null) sb.Append('(').Append(args).Append(')');
                    if (pk) sb.Append(" PRIMARY KEY");
                }
                if (TextTypes.Contains(type))
                {
                    bool cs = collate != null && (collate.IndexOf("_CS", StringComparison.OrdinalIgnoreCase) >= 0 || collate.IndexOf("_BIN", StringComparison.OrdinalIgnoreCase) >= 0);
                    // Text columns compare through SQLite's NOCASE, which folds only ASCII
                    // letters, so 'É' and 'é' differ here though a SQL Server case-insensitive
                    // collation matches them. A collation name containing _CS or _BIN gets BINARY
                    // instead.
                    sb.Append(cs ? " COLLATE BINARY" : " COLLATE NOCASE");
                }
                sb.Append(cons);
                if (IsDateType(type)) dateCols.Add(name);
                colSql.Add(sb.ToString());
            }
            if (identity != null)
            {
                // the identity column is the rowid; a table-level primary key on it goes, one on other columns becomes unique
                foreach (var (cols, index) in pkCols)
                {
                    var names = cols.Where(n => n.IsName).Select(n => n.T.Text).ToList();
                    consSql[index] = names.Count == 1 && string.Equals(names[0], identity, StringComparison.OrdinalIgnoreCase) ? null
                        : "UNIQUE (" + string.Join(", ", names.Select(Q)) + ")";
                }
            }
            var all = colSql.Concat(consSql.Where(c => c != null));
            Exec("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Q(table) + " (\n  " + string.Join(",\n  ", all) + "\n)");
            if (identity != null && seed != 1)
                Exec("INSERT INTO sqlite_sequence(name, seq) VALUES ('" + table.Replace("'", "''") + "', " + (seed - 1) + ")");
            foreach (var c in dateCols) DateTriggers(table, c);
            RefreshSchema();
        }

        /// <summary>Keeps datetime columns in one sortable text form, whatever form the value came in.</summary>
        void DateTriggers(string table, string col)
        {
            string t = Q(table), c = Q(col), name = table + "_" + col;
            string when = "WHEN NEW." + c + " IS NOT NULL AND NEW." + c + " IS NOT tsql_dt(NEW." + c + ")";
            string body = " BEGIN UPDATE " + t + " SET " + c + " = tsql_dt(NEW." + c + ") WHERE rowid = NEW.rowid; END";
            Exec("CREATE TRIGGER " + Q("__dt_i_" + name) + " AFTER INSERT ON " + t + " FOR EACH ROW " + when + body);
            Exec("CREATE TRIGGER " + Q("__dt_u_" + name) + " AFTER UPDATE OF " + c + " ON " + t + " FOR EACH ROW " + when + body);
        }

        sealed class Capture : IResponse
        {
            public List<ResultSet> Sets = new List<ResultSet>();
            public void Result(ResultSet rs) => Sets.Add(rs);
            public void Done(ushort curCmd, long? count) { }
        }

        // ================================================================ procedures

        void ExecStatement(Session s, List<Tok> st, Dictionary<string, object> prms, IResponse r)
        {
            var toks = Translator.Prepare(st.GetRange(1, st.Count - 1));
            int i = 0;
            // The procedure's return status is not stored in @ret, as SQL Server would store it.
            if (toks.Count > 2 && toks[0].Kind == TK.Var && toks[1].IsOp("=")) i = 2; // exec @ret = proc
            if (i >= toks.Count || !toks[i].IsName) throw new SqlError(102, "Incorrect syntax near 'exec'.", 15);
            string name = toks[i].Text;
            var args = new List<ProcArg>();
            var parts = Translator.SplitCommas(Translator.Tree(toks.GetRange(i + 1, toks.Count - i - 1)));
            int ord = 0;
            foreach (var p in parts)
            {
                if (p.Count == 0) continue;
                var a = new ProcArg { Name = "", Ordinal = ord++ };
                int k = 0;
                if (p.Count > 2 && p[0].T?.Kind == TK.Var && p[1].IsOp("=")) { a.Name = p[0].T.Text; k = 2; }
                var v = p.GetRange(k, p.Count - k);
                if (v.Count > 0 && v[v.Count - 1].IsAny("output", "out")) { a.Output = true; v.RemoveAt(v.Count - 1); }
                a.Value = Literal(v, prms);
                args.Add(a);
            }
            RunProc(s, name, args, r, true);
        }

        static object Literal(List<Node> v, Dictionary<string, object> prms)
        {
            bool neg = false;
            if (v.Count == 2 && v[0].IsOp("-")) { neg = true; v = v.GetRange(1, 1); }
            if (v.Count != 1 || v[0].IsGroup) throw Unsupported("expressions as procedure arguments");
            var t = v[0].T;
            switch (t.Kind)
            {
                case TK.Str: return t.Text;
                case TK.Num:
                    if (long.TryParse(t.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return neg ? -l : l;
                    var d = double.Parse(t.Text, CultureInfo.InvariantCulture); return neg ? -d : d;
                case TK.Var:
                    if (prms.TryGetValue(t.Text, out var pv)) return pv;
                    throw new SqlError(137, "Must declare the scalar variable \"" + t.Text + "\".", 15);
                case TK.Ident: case TK.QIdent:
                    // DEFAULT is passed as NULL, whereas SQL Server uses the default declared for
                    // that parameter.
                    return t.Is("null") ? null : t.Is("default") ? null : t.Text;
                default: throw Unsupported("this procedure argument");
            }
        }

        /// <summary>Runs a procedure by name. Returns its return status; output values are set on the args.</summary>
        public int RunProc(Session s, string name, List<ProcArg> args, IResponse r, bool fromBatch)
        {
            string n = name.Trim().Trim('[', ']');
            if (n.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) n = n.Substring(4).Trim('[', ']');
            lock (gate)
            {
                try
                {
                    switch (n.ToLowerInvariant())
                    {
                        case "p_page": PPage(s, args, r); return 0;
                        case "getrecordfrompage": GetRecordFromPage(s, args, r); return 0;
                        case "sp_executesql":
                        {
                            if (args.Count == 0 || !(args[0].Value is string stmt)) throw new SqlError(214, "Procedure expects parameter '@statement' of type 'ntext/nchar/nvarchar'.");
                            var p = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                            // The second argument, the parameter definition list, is skipped, so
                            // values are bound without its types, and only arguments passed by
                            // name are used. SQL Server takes the types from that list and also
                            // accepts the values by position.
                            foreach (var a in args.Skip(2)) if (a.Name != "") p[a.Name] = a.Value;
                            ExecuteBatch(s, stmt, p, r);
                            return 0;
                        }
                        default:
                            // Any other procedure named sp_ does nothing and returns 0, whereas
                            // SQL Server runs the system procedure.
                            if (n.StartsWith("sp_", StringComparison.OrdinalIgnoreCase)) return 0; // system procedures: nothing to do here
                            throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
                    }
                }
                catch (Exception e) when (!(e is SqlError))
                {
                    Console.Error.WriteLine("stand-in failure: " + e + "\n  proc: " + name);
                    throw new SqlError(50000, "The SQL Server stand-in failed on this procedure call: " + e.Message) { Logged = true };
                }
                catch (SqlError e)
                {
                    if (!e.Logged) Console.Error.WriteLine("error " + e.Number + ": " + e.Message + "\n  proc: " + name + " " + string.Join(", ", args.Select(a => a.Name + "=" + Shorten(Convert.ToString(a.Value, CultureInfo.InvariantCulture) ?? "NULL"))));
                    throw;
                }
            }
        }

        static ProcArg Arg(List<ProcArg> args, string name, int position)
        {
            var a = args.FirstOrDefault(x => string.Equals(x.Name.TrimStart('@'), name, StringComparison.OrdinalIgnoreCase));
            if (a == null && position < args.Count && args[position].Name == "") a = args[position];
            return a;
        }

        static string StrArg(List<ProcArg> args, string name, int position, string proc)
        {
            var a = Arg(args, name, position);
            if (a == null) throw new SqlError(201, "Procedure or function '" + proc + "' expects parameter '@" + name + "', which was not supplied.");
            return a.Value == null ? null : Convert.ToString(a.Value, CultureInfo.InvariantCulture);
        }

        static long IntArg(List<ProcArg> args, string name, int position, string proc)
        {
            string v = StrArg(args, name, position, proc);
            if (v == null) return 0;
            if (long.TryParse(v.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
            if (bool.TryParse(v.Trim(), out var b)) return b ? 1 : 0;
            throw new SqlError(8114, "Error converting data type nvarchar to int.");
        }

        long Scalar(Session s, string tsql, Dictionary<string, object> prms)
        {
            var sink = new Capture();
            Run(s, Translator.Dml(Translator.Prepare(Lexer.Lex(tsql)), this), prms, sink, CurCmd.Select);
            var v = sink.Sets.Count > 0 && sink.Sets[0].Rows.Count > 0 ? sink.Sets[0].Rows[0][0] : null;
            return v is long l ? l : v is double d ? (long)d : 0;
        }

        void Page(Session s, string tsql, long pageSize, long pageIndex, IResponse r)
        {
            string sql = Translator.Dml(Translator.Prepare(Lexer.Lex(tsql)), this)
                + " LIMIT " + Math.Max(0, pageSize) + " OFFSET " + Math.Max(0, (pageIndex - 1) * pageSize);
            Run(s, sql, NoParams, r, CurCmd.Select);
        }

        /// <summary>P_page: one page of "select AllFields from TablesAndWhere OrderFields"; RecordCount and PageCount out.</summary>
        void PPage(Session s, List<ProcArg> args, IResponse r)
        {
            const string P = "P_page";
            string allFields = StrArg(args, "AllFields", 1, P) ?? "*";
            string tablesAndWhere = StrArg(args, "TablesAndWhere", 2, P) ?? "";
            string orderFields = StrArg(args, "OrderFields", 3, P) ?? "";
            long pageSize = IntArg(args, "PageSize", 4, P), pageIndex = IntArg(args, "PageIndex", 5, P);
            if (pageIndex < 1) pageIndex = 1;
            long count = Scalar(s, "select count(*) from " + tablesAndWhere, NoParams);
            long pages = pageSize > 0 ? (count + pageSize - 1) / pageSize : 0;
            Page(s, "select " + allFields + " from " + tablesAndWhere + " " + orderFields, pageSize, pageIndex, r);
            SetOut(args, "RecordCount", 6, count);
            SetOut(args, "PageCount", 7, pages);
        }

        /// <summary>GetRecordFromPage: one page of tblName [where strWhere] ordered by OrderfldName; with IsCount=1 a
        /// second result set holds the total.</summary>
        void GetRecordFromPage(Session s, List<ProcArg> args, IResponse r)
        {
            const string P = "GetRecordFromPage";
            string tbl = StrArg(args, "tblName", 0, P) ?? "";
            string fld = StrArg(args, "fldName", 1, P);
            string order = StrArg(args, "OrderfldName", 2, P) ?? "";
            string stat = StrArg(args, "StatfldName", 3, P);
            long pageSize = IntArg(args, "PageSize", 4, P), pageIndex = IntArg(args, "PageIndex", 5, P);
            bool isCount = IntArg(args, "IsCount", 6, P) == 1, desc = IntArg(args, "OrderType", 7, P) == 1;
            string strWhere = StrArg(args, "strWhere", 8, P) ?? "";
            if (pageIndex < 1) pageIndex = 1;
            string where = strWhere.Trim() == "" ? "" : " where " + strWhere;
            if (string.IsNullOrWhiteSpace(fld)) fld = "*";
            Page(s, "select " + fld + " from " + tbl + where + " order by " + order + (desc ? " desc" : " asc"), pageSize, pageIndex, r);
            if (isCount)
            {
                string what = string.IsNullOrWhiteSpace(stat) ? "*" : stat;
                Run(s, Translator.Dml(Translator.Prepare(Lexer.Lex("select count(" + what + ") as Total from " + tbl + where)), this), NoParams, r, CurCmd.Select);
            }
        }

        static void SetOut(List<ProcArg> args, string name, int position, long value)
        {
            var a = Arg(args, name, position);
            if (a != null) a.Value = value;
        }
    }
}
