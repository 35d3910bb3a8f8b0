// Stand-in for SQL Server, for this project's tests and local runs: datetime handling and the T-SQL functions
// that SQLite lacks, registered on the SQLite connection under tsql_* names.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Dates
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public static readonly DateTime Base = new DateTime(1900, 1, 1);
        static readonly Regex CanonRx = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}$", RegexOptions.Compiled);

        static readonly string[] Formats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-M-d H:mm:ss.FFFFFFF", "yyyy-M-d H:mm:ss", "yyyy-M-d H:mm", "yyyy-M-d",
            "yyyy/M/d H:mm:ss.FFFFFFF", "yyyy/M/d H:mm:ss", "yyyy/M/d H:mm", "yyyy/M/d", "yyyy/M/d h:mm:ss tt", "yyyy/M/d tt h:mm:ss",
            "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "M/d/yyyy H:mm:ss.FFFFFFF", "M/d/yyyy H:mm:ss", "M/d/yyyy H:mm", "M/d/yyyy",
            "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyy.M.d H:mm:ss", "yyyy.M.d",
            "yyyy年M月d日 H:mm:ss", "yyyy年M月d日 H时m分s秒", "yyyy年M月d日", "HH:mm:ss", "HH:mm:ss.FFFFFFF", "H:mm",
            "MMM d yyyy h:mmtt", "MMM d yyyy", "d MMM yyyy", "d MMM yyyy H:mm:ss",
        };

        public static bool IsCanonical(string s) => CanonRx.IsMatch(s);

        public static string Canon(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

        /// <summary>Parses the forms SQL Server accepts for datetime (mdy order for slashes, as us_english).</summary>
        public static bool TryParse(string s, out DateTime d)
        {
            s = (s ?? "").Trim();
            if (s.Length == 0) { d = Base; return true; }
            s = s.Replace("上午", "AM").Replace("下午", "PM");
            s = Regex.Replace(s, @"\s+", " ");
            if (DateTime.TryParseExact(s, Formats, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d))
            {
                if (d.Year == 1 && d.Month == 1 && d.Day == 1) d = Base + d.TimeOfDay; // a time alone is on 1900-01-01
                return true;
            }
            // Any other text that .NET can read with the invariant culture is also accepted, so
            // some strings that SQL Server rejects for datetime convert here without error.
            if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return true;
            return false;
        }

        /// <summary>A stored value as a DateTime: canonical text, another accepted form, or a number of days from 1900-01-01.</summary>
        public static bool TryValue(object v, out DateTime d)
        {
            switch (v)
            {
                case string s: return TryParse(s, out d);
                case long l: d = Base.AddDays(l); return true;
                case double x: d = Base.AddDays(x); return true;
                case DateTime t: d = t; return true;
                default: d = default; return false;
            }
        }
    }

    static class Functions
    {
        static bool IsNull(object o) => o == null || o is DBNull;

        public static void Register(SqliteConnection c)
        {
            c.CreateFunction<object, object, object>("tsql_add", (a, b) => Add(a, b, 1), true);
            c.CreateFunction<object, object, object>("tsql_sub", (a, b) => Add(a, b, -1), true);
            c.CreateFunction<object, object>("tsql_dt", a => IsNull(a) ? null : Dates.Canon(ToDate(a)), true);
            c.CreateFunction<object, object>("tsql_dtc", a => IsNull(a) ? null : Dates.TryValue(a, out var d) ? Dates.Canon(d) : a, true);
            // A string that is not integer text, such as '1.5', is read as a number and truncated
            // to 1 here, where SQL Server's conversion to int fails.
            c.CreateFunction<object, object>("tsql_toint", a => IsNull(a) ? null : a is string s && !IsIntText(s)
                ? (object)(long)Math.Truncate(Number(s) is long l ? l : (double)Number(s)) : ToLong(a), true);
            c.CreateFunction<object, object>("tsql_tobit", a => IsNull(a) ? null : a is string s
                ? (s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L : ToLong(s) != 0 ? 1L : 0L)
                : (object)(ToLong(a) != 0 ? 1L : 0L), true);
        }

        public static DateTime ToDate(object o)
        {
            if (Dates.TryValue(o, out var d)) return d;
            throw new Exception("Conversion failed when converting date and/or time from character string.");
        }

        static long ToLong(object o)
        {
            switch (o)
            {
                case long l: return l;
                case double d: return (long)Math.Truncate(d);
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l2)) return l2;
                    throw new Exception("Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
                default: throw new Exception("Conversion failed when converting a value to data type int.");
            }
        }

        static double ToDouble(object o)
        {
            switch (o)
            {
                case long l: return l;
                case double d: return d;
                case string s:
                    if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var x)) return x;
                    throw new Exception("Error converting data type nvarchar to float.");
                default: throw new Exception("Error converting a value to data type float.");
            }
        }

        /// <summary>T-SQL +/-: two strings join; otherwise numbers (a string operand is converted, as SQL Server does);
        /// a datetime plus or minus a number moves by days.</summary>
        static object Add(object a, object b, int sign)
        {
            if (IsNull(a) || IsNull(b)) return null;
            if (a is string sa && b is string sb)
            {
                if (sign > 0) return sa + sb;
                if (Dates.IsCanonical(sa) && Dates.IsCanonical(sb)) return Dates.Canon(Dates.Base + (ToDate(sa) - ToDate(sb)));
                // Two texts that are not both canonical datetimes are converted to numbers and
                // subtracted, whereas SQL Server rejects subtraction between character strings.
                return Arith(Number(sa), Number(sb), sign);
            }
            if (a is byte[] ba && b is byte[] bb && sign > 0) { var r = new byte[ba.Length + bb.Length]; ba.CopyTo(r, 0); bb.CopyTo(r, ba.Length); return r; }
            if (a is string da && Dates.IsCanonical(da) && !(b is string)) return Dates.Canon(ToDate(da).AddDays(sign * ToDouble(b)));
            if (b is string db && Dates.IsCanonical(db) && !(a is string) && sign > 0) return Dates.Canon(ToDate(db).AddDays(ToDouble(a)));
            return Arith(a is string s1 ? Number(s1) : a, b is string s2 ? Number(s2) : b, sign);
        }

        static bool IsIntText(string s) => s.Trim().Length == 0 || long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out _);

        static object Number(string s)
        {
            s = s.Trim();
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            throw new Exception("Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
        }

        static object Arith(object a, object b, int sign)
        {
            if (a is long x && b is long y)
            {
                // Integers are added as 64-bit values, so an int sum past the int range, which
                // overflows in SQL Server, succeeds here; only bigint overflow raises the error.
                try { return checked(sign > 0 ? x + y : x - y); }
                catch (OverflowException) { throw new Exception("Arithmetic overflow error converting expression to data type bigint."); }
            }
            // Non-integer operands are combined as doubles, unlike SQL Server, which keeps decimal
            // operands exact.
            double dx = ToDouble(a), dy = ToDouble(b);
            return sign > 0 ? dx + dy : dx - dy;
        }
    }
}
