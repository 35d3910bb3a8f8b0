// Stand-in for SQL Server, for this project's tests and local runs: translation of T-SQL statements to SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A token or a parenthesised group of nodes.</summary>
    sealed class Node
    {
        public Tok T;
        public List<Node> G;
        public Node(Tok t) { T = t; }
        public Node(List<Node> g) { G = g; }
        public static Node Raw(string text) => new Node(new Tok(TK.Raw, text));
        public bool IsGroup => G != null;
        public bool Is(string word) => T != null && T.Is(word);
        public bool IsAny(params string[] words) => T != null && T.IsAny(words);
        public bool IsOp(string op) => T != null && T.IsOp(op);
        public bool IsIdent => T != null && T.Kind == TK.Ident;
        public bool IsName => T != null && T.IsName;
    }

    /// <summary>What the translator needs to know of the database: which column names hold datetimes.</summary>
    interface ISchemaInfo
    {
        bool IsDateTimeColumn(string name);
        /// <summary>The declared type of a table's column, lower case ("int", "nvarchar(50)"), or null.</summary>
        string ColumnType(string table, string column);
    }

    static class Translator
    {
        public const string GetDate = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        public static List<Node> Tree(List<Tok> toks)
        {
            int i = 0;
            var top = Group(toks, ref i, false);
            if (i < toks.Count) throw new SqlError(102, "Incorrect syntax near ')'.");
            return top;
        }

        static List<Node> Group(List<Tok> toks, ref int i, bool inner)
        {
            var list = new List<Node>();
            while (i < toks.Count)
            {
                var t = toks[i];
                if (t.IsOp("(")) { i++; var g = Group(toks, ref i, true); list.Add(new Node(g)); continue; }
                if (t.IsOp(")")) { if (inner) { i++; return list; } return list; }
                list.Add(new Node(t)); i++;
            }
            if (inner) throw new SqlError(102, "Incorrect syntax near '('.");
            return list;
        }

        public static string Emit(List<Node> nodes)
        {
            var sb = new StringBuilder();
            Emit(nodes, sb);
            return sb.ToString();
        }

        static void Emit(List<Node> nodes, StringBuilder sb)
        {
            Node prev = null;
            foreach (var n in nodes)
            {
                if (prev != null)
                {
                    bool space = true;
                    if (n.IsGroup && prev.T != null && (prev.T.Kind == TK.Ident || prev.T.Kind == TK.QIdent || prev.T.Kind == TK.Raw)) space = false;
                    if (n.IsOp(",") || n.IsOp(".") || prev.IsOp(".")) space = false;
                    if (space) sb.Append(' ');
                }
                if (n.IsGroup) { sb.Append('('); Emit(n.G, sb); sb.Append(')'); }
                else sb.Append(n.T.ToString());
                prev = n;
            }
        }

        // ---------------------------------------------------------------- flat token fix-ups

        static bool IsDbo(Tok t) => t.IsName && string.Equals(t.Text, "dbo", StringComparison.OrdinalIgnoreCase);

        /// <summary>Token-level rewrites: dbo. prefixes, @@IDENTITY.</summary>
        public static List<Tok> Prepare(List<Tok> toks)
        {
            var r = new List<Tok>(toks.Count);
            for (int i = 0; i < toks.Count; i++)
            {
                var t = toks[i];
                // dbo.name, db.dbo.name, db..name -> name
                if (t.IsName && i + 2 < toks.Count && toks[i + 1].IsOp("."))
                {
                    // Database names and the dbo schema are dropped here rather than resolved, so
                    // db.dbo.t, db..t and dbo.t all reach the same table t whatever the database
                    // name is. SQL Server instead checks that the database and schema exist.
                    if (IsDbo(t) && toks[i + 2].IsName) { i += 1; continue; }
                    if (toks[i + 2].IsOp(".") && i + 3 < toks.Count && toks[i + 3].IsName) { i += 2; continue; }
                    if (IsDbo(toks[i + 2]) && i + 4 < toks.Count && toks[i + 3].IsOp(".") && toks[i + 4].IsName) { i += 3; continue; }
                }
                if (t.Kind == TK.SysVar)
                {
                    // SQL Server offers many @@ functions, such as @@ROWCOUNT, @@ERROR and
                    // @@TRANCOUNT. Here every one of them except @@IDENTITY fails with error 137.
                    if (!string.Equals(t.Text, "@@identity", StringComparison.OrdinalIgnoreCase))
                        throw new SqlError(137, "Must declare the scalar variable \"" + t.Text + "\".", 15);
                    r.Add(new Tok(TK.Var, "@__identity")); continue;
                }
                r.Add(t);
            }
            return r;
        }

        // ---------------------------------------------------------------- DML translation

        public static string Dml(List<Tok> toks, ISchemaInfo schema)
        {
            var nodes = Tree(toks);
            // delete t where ... -> delete from t where ...; insert t -> insert into t
            if (nodes.Count > 1 && nodes[0].Is("delete") && !nodes[1].Is("from") && !nodes[1].Is("top"))
                nodes.Insert(1, new Node(new Tok(TK.Ident, "from")));
            if (nodes.Count > 1 && nodes[0].Is("insert") && !nodes[1].Is("into"))
                nodes.Insert(1, new Node(new Tok(TK.Ident, "into")));
            if (schema != null) Assignments(nodes, schema);
            Rewrite(nodes, schema, true);
            return Emit(nodes);
        }

        /// <summary>A string stored into an int column converts as SQL Server converts it on assignment ('' is 0, ' 5' is 5,
        /// 'x' fails): insert ... (cols) values (...) and update ... set col = value, for values that are a literal or a
        /// parameter. (Datetime columns convert in their triggers.)</summary>
        static void Assignments(List<Node> nodes, ISchemaInfo schema)
        {
            if (nodes.Count > 5 && nodes[0].Is("insert") && nodes[1].Is("into") && nodes[2].IsName && nodes[3].IsGroup && nodes[4].Is("values"))
            {
                string table = nodes[2].T.Text;
                var cols = SplitCommas(nodes[3].G);
                for (int i = 5; i < nodes.Count; i++)
                {
                    if (!nodes[i].IsGroup) { if (nodes[i].IsOp(",")) continue; break; }
                    var vals = SplitCommas(nodes[i].G);
                    if (vals.Count != cols.Count) continue;
                    var rebuilt = new List<Node>();
                    for (int k = 0; k < vals.Count; k++)
                    {
                        if (k > 0) rebuilt.Add(new Node(new Tok(TK.Op, ",")));
                        rebuilt.AddRange(cols[k].Count == 1 && cols[k][0].IsName ? Convert(schema, table, cols[k][0].T.Text, vals[k]) : vals[k]);
                    }
                    nodes[i] = new Node(rebuilt);
                }
            }
            else if (nodes.Count > 4 && nodes[0].Is("update") && nodes[1].IsName && nodes[2].Is("set"))
            {
                string table = nodes[1].T.Text;
                int i = 3;
                while (i + 2 < nodes.Count && nodes[i].IsName && nodes[i + 1].IsOp("="))
                {
                    int e = i + 2;
                    while (e < nodes.Count && !nodes[e].IsOp(",") && !nodes[e].IsAny("where", "from", "output")) e++;
                    var value = nodes.GetRange(i + 2, e - i - 2);
                    var conv = Convert(schema, table, nodes[i].T.Text, value);
                    if (!ReferenceEquals(conv, value)) { nodes.RemoveRange(i + 2, e - i - 2); nodes.InsertRange(i + 2, conv); e = i + 2 + conv.Count; }
                    if (e >= nodes.Count || !nodes[e].IsOp(",")) break;
                    i = e + 1;
                }
            }
        }

        static List<Node> Convert(ISchemaInfo schema, string table, string column, List<Node> value)
        {
            if (value.Count != 1 || value[0].T == null || (value[0].T.Kind != TK.Str && value[0].T.Kind != TK.Var)) return value;
            string type = schema.ColumnType(table, column);
            if (type == null) return value;
            int p = type.IndexOf('(');
            switch ((p < 0 ? type : type.Substring(0, p)).Trim())
            {
                case "int": case "integer": case "bigint": case "smallint": case "tinyint":
                    return new List<Node> { Node.Raw("tsql_toint(" + value[0].T + ")") };
                case "bit":
                    return new List<Node> { Node.Raw("tsql_tobit(" + value[0].T + ")") };
                default:
                    return value;
            }
        }

        /// <summary>Translates an expression (a DEFAULT or CHECK) without the +/- rewrite.</summary>
        public static string Expr(List<Node> nodes, ISchemaInfo schema, bool arith)
        {
            Rewrite(nodes, schema, arith);
            return Emit(nodes);
        }

        static void Rewrite(List<Node> level, ISchemaInfo schema, bool arith)
        {
            foreach (var n in level) if (n.IsGroup) Rewrite(n.G, schema, arith);
            Functions(level, schema);
            Top(level);
            if (schema != null) DateComparisons(level, schema);
            if (arith) Arithmetic(level);
        }

        // ---------------------------------------------------------------- functions

        static void Functions(List<Node> level, ISchemaInfo schema)
        {
            for (int i = 0; i < level.Count; i++)
            {
                var n = level[i];
                if (!n.IsIdent) continue;
                bool call = i + 1 < level.Count && level[i + 1].IsGroup && !(i > 0 && level[i - 1].IsOp("."));
                string name = n.T.Text.ToLowerInvariant();
                if (!call) continue;
                switch (name)
                {
                    // SQL Server's ISNULL returns the type of its first argument, so a longer
                    // replacement is cut to fit. SQLite's ifnull returns the chosen value
                    // unchanged.
                    case "isnull": n.T = new Tok(TK.Ident, "ifnull"); break;
                    case "getdate":
                        // The result is text in local time with three fractional digits. SQL
                        // Server's GETDATE returns a datetime rounded to .000, .003 or .007
                        // seconds.
                        level[i] = Node.Raw(GetDate); level.RemoveAt(i + 1); break;
                }
            }
        }

        public static List<List<Node>> SplitCommas(List<Node> nodes)
        {
            var parts = new List<List<Node>> { new List<Node>() };
            foreach (var a in nodes) { if (a.IsOp(",")) parts.Add(new List<Node>()); else parts[parts.Count - 1].Add(a); }
            return parts;
        }

        // ---------------------------------------------------------------- TOP n -> LIMIT n

        static void Top(List<Node> level)
        {
            for (int i = 0; i < level.Count; i++)
            {
                // Only a TOP right after SELECT, or after SELECT DISTINCT or SELECT ALL, becomes
                // LIMIT. SQL Server also accepts TOP in UPDATE and DELETE, but those forms are
                // left as they are here.
                if (!level[i].Is("select")) continue;
                int j = i + 1;
                if (j < level.Count && level[j].IsAny("distinct", "all")) j++;
                if (j + 1 >= level.Count || !level[j].Is("top")) continue;
                var count = level[j + 1];
                level.RemoveRange(j, 2);
                level.Add(new Node(new Tok(TK.Ident, "LIMIT")));
                level.Add(count);
            }
        }

        // ---------------------------------------------------------------- datetime comparisons

        static readonly HashSet<string> Comparisons = new HashSet<string> { "=", "<", ">", "<=", ">=", "<>", "!=", "!<", "!>" };

        static bool IsDateColumnAt(List<Node> level, int i, ISchemaInfo schema)
        {
            if (i < 0 || i >= level.Count || !level[i].IsName) return false;
            if (i + 1 < level.Count && level[i + 1].IsOp(".")) return false; // a table qualifier
            if (i + 1 < level.Count && level[i + 1].IsGroup) return false;  // a function
            return schema.IsDateTimeColumn(level[i].T.Text);
        }

        static bool IsValue(Node n) => n.T != null && (n.T.Kind == TK.Str || n.T.Kind == TK.Var);

        static void DateComparisons(List<Node> level, ISchemaInfo schema)
        {
            for (int i = 1; i + 1 < level.Count; i++)
            {
                var n = level[i];
                if (n.T != null && n.T.Kind == TK.Op && Comparisons.Contains(n.T.Text))
                {
                    if (IsDateColumnAt(level, i - 1, schema) && IsValue(level[i + 1])) level[i + 1] = WrapDate(level[i + 1]);
                    else if (IsValue(level[i - 1]) && IsDateColumnAt(level, i + 1, schema)) level[i - 1] = WrapDate(level[i - 1]);
                }
                else if (n.Is("between") && IsDateColumnAt(level, i - 1, schema) && i + 3 < level.Count && level[i + 2].Is("and"))
                {
                    if (IsValue(level[i + 1])) level[i + 1] = WrapDate(level[i + 1]);
                    if (IsValue(level[i + 3])) level[i + 3] = WrapDate(level[i + 3]);
                }
            }
        }

        static Node WrapDate(Node v) => Node.Raw("tsql_dtc(" + v.T + ")");

        // ---------------------------------------------------------------- + and - (string concatenation or arithmetic)

        static readonly HashSet<string> Boundaries = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "from", "where", "and", "or", "not", "like", "in", "is", "between", "as", "on", "join", "inner", "left", "right",
            "outer", "cross", "full", "group", "order", "by", "having", "union", "all", "distinct", "values", "set", "into", "when",
            "then", "else", "case", "end", "asc", "desc", "exists", "escape", "limit", "offset", "update", "insert", "delete",
            "collate", "over", "partition", "with", "top", "default", "using", "glob", "except", "intersect", "returning",
        };

        static bool IsBoundary(Node n)
        {
            if (n.IsGroup) return false;
            var t = n.T;
            if (t.Kind == TK.Ident) return Boundaries.Contains(t.Text);
            if (t.Kind == TK.Op) return t.Text != "+" && t.Text != "-" && t.Text != "*" && t.Text != "/" && t.Text != "%" && t.Text != "." && t.Text != "~";
            return false;
        }

        static bool IsOperand(Node n)
        {
            if (n.IsGroup) return true;
            var t = n.T;
            switch (t.Kind)
            {
                case TK.Op: return false;
                case TK.Ident: return !Boundaries.Contains(t.Text);
                default: return true;
            }
        }

        static void Arithmetic(List<Node> level)
        {
            // CASE ... END becomes one operand; its inside is a level of its own
            for (int i = 0; i < level.Count; i++)
            {
                if (!level[i].Is("case")) continue;
                int depth = 0, j = i;
                for (; j < level.Count; j++)
                {
                    if (level[j].Is("case")) depth++;
                    else if (level[j].Is("end") && --depth == 0) break;
                }
                if (j >= level.Count) return;
                var inner = level.GetRange(i + 1, j - i - 1);
                Arithmetic(inner);
                var text = "CASE " + Emit(inner) + " END";
                level.RemoveRange(i, j - i + 1);
                level.Insert(i, Node.Raw(text));
            }
            int s = 0;
            while (s < level.Count)
            {
                if (IsBoundary(level[s])) { s++; continue; }
                int e = s;
                while (e < level.Count && !IsBoundary(level[e])) e++;
                var seg = level.GetRange(s, e - s);
                var repl = Additive(seg);
                if (repl != null)
                {
                    level.RemoveRange(s, e - s);
                    level.Insert(s, repl);
                    e = s + 1;
                }
                s = e;
            }
        }

        static Node Additive(List<Node> seg)
        {
            var terms = new List<List<Node>> { new List<Node>() };
            var ops = new List<string>();
            for (int i = 0; i < seg.Count; i++)
            {
                var n = seg[i];
                bool binary = (n.IsOp("+") || n.IsOp("-")) && i > 0 && IsOperand(seg[i - 1]) && terms[terms.Count - 1].Count > 0;
                if (binary) { ops.Add(n.T.Text); terms.Add(new List<Node>()); }
                else terms[terms.Count - 1].Add(n);
            }
            if (ops.Count == 0 || terms.Any(t => t.Count == 0)) return null;
            string acc = Emit(terms[0]);
            for (int i = 0; i < ops.Count; i++)
                acc = (ops[i] == "+" ? "tsql_add(" : "tsql_sub(") + acc + ", " + Emit(terms[i + 1]) + ")";
            return Node.Raw(acc);
        }
    }
}
