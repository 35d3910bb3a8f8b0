// Stand-in for SQL Server, for this project's tests and local runs: datetime handling and the T-SQL functions
// that SQLite lacks, registered on the SQLite connection under tsql_* names.
using System;
using System.Globalization;
using System.Text;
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

        public static DateTime RoundToDatetime(DateTime d)
        {
            // SQL Server datetime holds 1/300 s
            long ms = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3) * 10 / 3;
            return d.Date.AddMilliseconds(ms);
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
            c.CreateFunction<object, object>("tsql_date", a => IsNull(a) ? null : Dates.Canon(ToDate(a).Date), true);
            c.CreateFunction<object, object>("tsql_int", a => IsNull(a) ? null : ToLong(a), true);
            c.CreateFunction<object, object>("tsql_toint", a => IsNull(a) ? null : a is string s && !IsIntText(s)
                ? (object)(long)Math.Truncate(Number(s) is long l ? l : (double)Number(s)) : ToLong(a), true);
            c.CreateFunction<object, object>("tsql_tobit", a => IsNull(a) ? null : a is string s
                ? (s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L : ToLong(s) != 0 ? 1L : 0L)
                : (object)(ToLong(a) != 0 ? 1L : 0L), true);
            c.CreateFunction<object, object>("tsql_len", a => IsNull(a) ? null : (object)(long)Str(a).TrimEnd(' ').Length, true);
            c.CreateFunction<object, object>("tsql_datalength", a => IsNull(a) ? null : a is byte[] b ? b.Length : a is string s ? s.Length * 2L : (object)8L, true);
            c.CreateFunction<object>("tsql_newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant(), false);
            c.CreateFunction<object, object, object>("tsql_charindex", (f, s) => CharIndex(f, s, null), true);
            c.CreateFunction<object, object, object, object>("tsql_charindex", (f, s, st) => CharIndex(f, s, st), true);
            c.CreateFunction<object, object, object>("tsql_left", (s, n) => IsNull(s) || IsNull(n) ? null : Left(Str(s), (int)ToLong(n)), true);
            c.CreateFunction<object, object, object>("tsql_right", (s, n) => IsNull(s) || IsNull(n) ? null : Right(Str(s), (int)ToLong(n)), true);
            c.CreateFunction<object, object>("tsql_ceiling", a => IsNull(a) ? null : a is long ? a : (object)Math.Ceiling(ToDouble(a)), true);
            c.CreateFunction<object, object>("tsql_floor", a => IsNull(a) ? null : a is long ? a : (object)Math.Floor(ToDouble(a)), true);
            c.CreateFunction<object, object>("tsql_isnumeric", a => IsNull(a) ? 0L : a is long || a is double ? 1L
                : double.TryParse(Str(a).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? 1L : 0L, true);
            c.CreateFunction<object, object>("tsql_space", n => IsNull(n) ? null : new string(' ', Math.Max(0, (int)ToLong(n))), true);
            c.CreateFunction<object, object, object>("tsql_replicate", (s, n) => IsNull(s) || IsNull(n) ? null : Replicate(Str(s), (int)ToLong(n)), true);
            c.CreateFunction<object, object>("tsql_strfn", a => IsNull(a) ? null : Math.Round(ToDouble(a)).ToString("0", CultureInfo.InvariantCulture).PadLeft(10), true);
            c.CreateFunction<object, object, object, object>("tsql_datediff", (p, a, b) => IsNull(a) || IsNull(b) ? null : (object)DateDiff(Str(p), ToDate(a), ToDate(b)), true);
            c.CreateFunction<object, object, object, object>("tsql_dateadd", (p, n, d) => IsNull(n) || IsNull(d) ? null : Dates.Canon(DateAdd(Str(p), ToDouble(n), ToDate(d))), true);
            c.CreateFunction<object, object, object>("tsql_datepart", (p, d) => IsNull(d) ? null : (object)DatePart(Str(p), ToDate(d)), true);
            c.CreateFunction<object, object, object>("tsql_datename", (p, d) => IsNull(d) ? null : DateName(Str(p), ToDate(d)), true);
            c.CreateFunction<object, object, object, object>("tsql_str", (v, style, len) => ToText(v, style, len), true);
        }

        static string Str(object o) => o switch
        {
            string s => s,
            long l => l.ToString(CultureInfo.InvariantCulture),
            double d => d.ToString("R", CultureInfo.InvariantCulture),
            byte[] b => Encoding.UTF8.GetString(b),
            _ => o?.ToString() ?? "",
        };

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
                try { return checked(sign > 0 ? x + y : x - y); }
                catch (OverflowException) { throw new Exception("Arithmetic overflow error converting expression to data type bigint."); }
            }
            double dx = ToDouble(a), dy = ToDouble(b);
            return sign > 0 ? dx + dy : dx - dy;
        }

        static object CharIndex(object f, object s, object start)
        {
            if (IsNull(f) || IsNull(s)) return null;
            string find = Str(f), str = Str(s);
            int st = IsNull(start) ? 0 : Math.Max(0, (int)ToLong(start) - 1);
            if (st > str.Length) return 0L;
            return (long)(str.IndexOf(find, st, StringComparison.OrdinalIgnoreCase) + 1);
        }

        static string Left(string s, int n) => n < 0 ? throw new Exception("Invalid length parameter passed to the left function.") : n >= s.Length ? s : s.Substring(0, n);
        static string Right(string s, int n) => n < 0 ? throw new Exception("Invalid length parameter passed to the right function.") : n >= s.Length ? s : s.Substring(s.Length - n);
        static string Replicate(string s, int n) { var sb = new StringBuilder(); for (int i = 0; i < n; i++) sb.Append(s); return sb.ToString(); }

        static string Part(string p)
        {
            switch ((p ?? "").ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                default: throw new Exception("'" + p + "' is not a recognized datepart option.");
            }
        }

        static long DateDiff(string p, DateTime a, DateTime b)
        {
            switch (Part(p))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
                case "week": return (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours;
                case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes;
                case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds;
                default: return (long)(Trunc(b, TimeSpan.TicksPerMillisecond) - Trunc(a, TimeSpan.TicksPerMillisecond)).TotalMilliseconds;
            }
        }

        static DateTime Trunc(DateTime d, long ticks) => new DateTime(d.Ticks - d.Ticks % ticks);

        static DateTime DateAdd(string p, double n, DateTime d)
        {
            int i = (int)Math.Truncate(n);
            switch (Part(p))
            {
                case "year": return d.AddYears(i);
                case "quarter": return d.AddMonths(3 * i);
                case "month": return d.AddMonths(i);
                case "week": return d.AddDays(7 * i);
                case "hour": return d.AddHours(i);
                case "minute": return d.AddMinutes(i);
                case "second": return d.AddSeconds(i);
                case "millisecond": return d.AddMilliseconds(i);
                default: return d.AddDays(i);
            }
        }

        static long DatePart(string p, DateTime d)
        {
            switch (Part(p))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                case "week": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                default: return d.Millisecond;
            }
        }

        static string DateName(string p, DateTime d)
        {
            switch (Part(p))
            {
                case "month": return d.ToString("MMMM", CultureInfo.InvariantCulture);
                case "weekday": return d.DayOfWeek.ToString();
                default: return DatePart(p, d).ToString(CultureInfo.InvariantCulture);
            }
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>CONVERT/CAST to a character type, with the date styles of CONVERT.</summary>
        static object ToText(object v, object style, object len)
        {
            if (IsNull(v)) return null;
            string s;
            if (v is string str && Dates.IsCanonical(str))
            {
                var d = Dates.RoundToDatetime(ToDate(str));
                int st = IsNull(style) ? 0 : (int)ToLong(style);
                s = st switch
                {
                    1 => d.ToString("MM/dd/yy", Inv), 101 => d.ToString("MM/dd/yyyy", Inv),
                    2 => d.ToString("yy.MM.dd", Inv), 102 => d.ToString("yyyy.MM.dd", Inv),
                    3 => d.ToString("dd/MM/yy", Inv), 103 => d.ToString("dd/MM/yyyy", Inv),
                    4 => d.ToString("dd.MM.yy", Inv), 104 => d.ToString("dd.MM.yyyy", Inv),
                    5 => d.ToString("dd-MM-yy", Inv), 105 => d.ToString("dd-MM-yyyy", Inv),
                    8 or 108 or 24 => d.ToString("HH:mm:ss", Inv),
                    10 => d.ToString("MM-dd-yy", Inv), 110 => d.ToString("MM-dd-yyyy", Inv),
                    11 => d.ToString("yy/MM/dd", Inv), 111 => d.ToString("yyyy/MM/dd", Inv),
                    12 => d.ToString("yyMMdd", Inv), 112 => d.ToString("yyyyMMdd", Inv),
                    20 or 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv),
                    21 or 121 or 25 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
                    23 => d.ToString("yyyy-MM-dd", Inv),
                    126 or 127 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
                    _ => d.ToString("MMM", Inv) + " " + d.Day.ToString(Inv).PadLeft(2) + " " + d.ToString("yyyy h:mmtt", Inv),
                };
            }
            else if (v is double x) s = x.ToString("G6", Inv).Replace("E+", "e+").Replace("E-", "e-");
            else s = Str(v);
            long n = IsNull(len) ? 30 : ToLong(len);
            if (n > 0 && s.Length > n) s = s.Substring(0, (int)n);
            return s;
        }
    }
}
