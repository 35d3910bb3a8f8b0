// Stand-in for SQL Server, for this project's tests and local runs: T-SQL lexer and batch splitter.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    enum TK { Ident, QIdent, Str, Num, Var, SysVar, Op, Blob, Raw }

    /// <summary>One T-SQL token. Text is the identifier, the unescaped string value, the number, "@name" or the operator.</summary>
    sealed class Tok
    {
        public TK Kind;
        public string Text;
        public Tok(TK kind, string text) { Kind = kind; Text = text; }
        public bool Is(string word) => Kind == TK.Ident && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsAny(params string[] words) { foreach (var w in words) if (Is(w)) return true; return false; }
        public bool IsOp(string op) => Kind == TK.Op && Text == op;
        public bool IsName => Kind == TK.Ident || Kind == TK.QIdent;
        public override string ToString() => Kind switch
        {
            TK.QIdent => "\"" + Text.Replace("\"", "\"\"") + "\"",
            TK.Ident when Text.IndexOfAny(new[] { '#', '$', '@' }) >= 0 => "\"" + Text + "\"",
            TK.Str => "'" + Text.Replace("'", "''") + "'",
            TK.Blob => "X'" + Text + "'",
            _ => Text,
        };
    }

    /// <summary>An error that goes back to the client as an ERROR token.</summary>
    sealed class SqlError : Exception
    {
        public int Number; public byte Class; public bool Logged;
        public SqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
    }

    static class Lexer
    {
        public static List<Tok> Lex(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (i + 1 < n && sql[i] == '/' && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (i + 1 < n && sql[i] == '*' && sql[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    } while (depth > 0 && i < n);
                    if (depth > 0) throw new SqlError(113, "Missing end comment mark '*/'.");
                    continue;
                }
                // The N prefix is dropped, so N'...' and '...' give the same token, and the
                // difference SQL Server makes between nvarchar and varchar literals is lost.
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'')
                {
                    var sb = new StringBuilder(); int start = i; i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sql.Substring(start + 1) + "'.");
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TK.Str, sb.ToString()));
                    continue;
                }
                // Double-quoted text is always an identifier here, while SQL Server reads it as a
                // string when QUOTED_IDENTIFIER is OFF.
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TK.QIdent, sb.ToString()));
                    continue;
                }
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int s = i + 2; i = s;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    string hex = sql.Substring(s, i - s);
                    if (hex.Length % 2 == 1) hex = "0" + hex;
                    list.Add(new Tok(TK.Blob, hex));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && char.IsDigit(sql[i])) i++;
                    if (i < n && sql[i] == '.') { i++; while (i < n && char.IsDigit(sql[i])) i++; }
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < n && (sql[j] == '+' || sql[j] == '-')) j++;
                        if (j < n && char.IsDigit(sql[j])) { i = j; while (i < n && char.IsDigit(sql[i])) i++; }
                    }
                    list.Add(new Tok(TK.Num, sql.Substring(s, i - s)));
                    continue;
                }
                if (c == '@')
                {
                    int s = i; i++;
                    bool sys = i < n && sql[i] == '@';
                    if (sys) i++;
                    while (i < n && IsIdentChar(sql[i])) i++;
                    list.Add(new Tok(sys ? TK.SysVar : TK.Var, sql.Substring(s, i - s)));
                    continue;
                }
                if (IsIdentStart(c))
                {
                    int s = i;
                    while (i < n && IsIdentChar(sql[i])) i++;
                    list.Add(new Tok(TK.Ident, sql.Substring(s, i - s)));
                    continue;
                }
                if (i + 1 < n)
                {
                    string two = sql.Substring(i, 2);
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||")
                    {
                        list.Add(new Tok(TK.Op, two)); i += 2; continue;
                    }
                }
                list.Add(new Tok(TK.Op, c.ToString()));
                i++;
            }
            return list;
        }

        static bool IsIdentStart(char c) => char.IsLetter(c) || c == '_' || c == '#';
        static bool IsIdentChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@';

        /// <summary>
        /// Only these words start a new statement without ';', so a statement that opens with
        /// another word, such as drop or if, and follows another with no ';' stays joined to it,
        /// whereas SQL Server parses it as a statement of its own.
        /// </summary>
        static readonly HashSet<string> StatementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "set", "exec", "execute", "declare", "create",
        };

        /// <summary>Splits a batch into statements: at ';' and where a new statement keyword starts at depth 0
        /// (T-SQL needs no separator: "insert ... values (...) select @@identity").</summary>
        public static List<List<Tok>> Split(List<Tok> toks)
        {
            var result = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            string kind = null; // first keyword of the current statement
            bool sawSet = false, sawValuesOrSelect = false;
            for (int i = 0; i < toks.Count; i++)
            {
                var t = toks[i];
                if (t.IsOp("(")) depth++;
                else if (t.IsOp(")")) depth--;
                // This check runs before the create-procedure rule, so a ';' at depth 0 also ends
                // a CREATE PROCEDURE, FUNCTION or TRIGGER here, while SQL Server keeps the rest of
                // the batch in its body.
                if (depth == 0 && t.IsOp(";"))
                {
                    Flush(); continue;
                }
                if (depth == 0 && t.Kind == TK.Ident && StatementWords.Contains(t.Text) && cur.Count > 0)
                {
                    if (!ContinuesStatement(t, cur, kind, sawSet, sawValuesOrSelect)) Flush();
                }
                if (cur.Count == 0 && t.Kind == TK.Ident)
                {
                    kind = t.Text.ToLowerInvariant();
                    sawSet = false; sawValuesOrSelect = false;
                }
                else if (depth == 0 && t.Kind == TK.Ident)
                {
                    if (t.Is("set")) sawSet = true;
                    if (t.Is("values") || t.Is("select") || t.Is("exec") || t.Is("execute") || t.Is("default")) sawValuesOrSelect = true;
                }
                cur.Add(t);
            }
            Flush();
            return result;

            void Flush()
            {
                if (cur.Count > 0) result.Add(cur);
                cur = new List<Tok>(); kind = null; sawSet = false; sawValuesOrSelect = false;
            }
        }

        static bool ContinuesStatement(Tok t, List<Tok> cur, string kind, bool sawSet, bool sawValuesOrSelect)
        {
            var prev = cur[cur.Count - 1];
            string w = t.Text.ToLowerInvariant();
            if (kind == "create" && cur.Count > 1 && (cur[1].IsAny("proc", "procedure", "function", "trigger"))) return true;
            switch (w)
            {
                case "select":
                    if (prev.IsAny("union", "all", "except", "intersect", "as")) return true;
                    if (kind == "insert" && !sawValuesOrSelect) return true;
                    if (kind == "with" || kind == "create" && cur.Count > 1 && cur[1].Is("view")) return !sawValuesOrSelect || prev.Is("as");
                    return false;
                case "set":
                    return kind == "update" && !sawSet;
                case "insert":
                case "update":
                case "delete":
                    return prev.IsAny("on", "for", "after", "of", "instead") || prev.IsOp(",");
                case "exec":
                case "execute":
                    return kind == "insert" && !sawValuesOrSelect;
                default:
                    return false;
            }
        }
    }
}
