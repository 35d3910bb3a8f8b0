// Stand-in for SQL Server, for this project's tests and local runs: the TDS 7.4 protocol as System.Data.SqlClient
// speaks it (PRELOGIN without encryption, LOGIN7, SQL batches, RPC, attention).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    sealed class TdsWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        public int Position => (int)ms.Position;
        public void B(byte b) => ms.WriteByte(b);
        public void U16(int v) { ms.WriteByte((byte)v); ms.WriteByte((byte)(v >> 8)); }
        public void I32(int v) { U16(v & 0xFFFF); U16((v >> 16) & 0xFFFF); }
        public void U32(uint v) => I32((int)v);
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void Ucs2(string s) => Bytes(Encoding.Unicode.GetBytes(s));
        public void BVarchar(string s) { if (s.Length > 255) s = s.Substring(0, 255); B((byte)s.Length); Ucs2(s); }
        public void UsVarchar(string s) { if (s.Length > 65535) s = s.Substring(0, 65535); U16(s.Length); Ucs2(s); }
        public void PatchU16(int pos, int v) { var p = ms.Position; ms.Position = pos; U16(v); ms.Position = p; }
        public byte[] ToArray() => ms.ToArray();
    }

    sealed class TdsReader
    {
        readonly byte[] b; public int Pos; readonly int end;
        public TdsReader(byte[] buf, int start = 0) { b = buf; Pos = start; end = buf.Length; }
        public bool More => Pos < end;
        public int Remaining => end - Pos;
        void Need(int n) { if (Pos + n > end) throw new InvalidDataException("TDS message ends early"); }
        public byte B() { Need(1); return b[Pos++]; }
        public byte Peek() { Need(1); return b[Pos]; }
        public ushort U16() { Need(2); var v = (ushort)(b[Pos] | b[Pos + 1] << 8); Pos += 2; return v; }
        public int I32() { Need(4); var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
        public uint U32() => (uint)I32();
        public long I64() { Need(8); var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { Need(n); var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
        public string Ucs2(int chars) { Need(chars * 2); var s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarchar() => Ucs2(B());
        public byte[] Slice(int from, int to) { var r = new byte[to - from]; Buffer.BlockCopy(b, from, r, 0, to - from); return r; }
        public void SkipAllHeaders()
        {
            if (Remaining < 4) return;
            int total = BitConverter.ToInt32(b, Pos);
            if (total >= 4 && total <= Remaining) Pos += total;
        }
    }

    static class TdsTypes
    {
        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case, width and kana; sort id 0. The client encodes varchar
        // parameters (the paging procedures take their where text as varchar) in code page 936 with it.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        static readonly Dictionary<int, int> LcidCodePage = new Dictionary<int, int>
        {
            [0x0804] = 936, [0x1004] = 936, [0x0404] = 950, [0x0C04] = 950, [0x1404] = 950, [0x0411] = 932, [0x0412] = 949,
            [0x0419] = 1251, [0x0402] = 1251, [0x0422] = 1251, [0x0408] = 1253, [0x041F] = 1254, [0x040D] = 1255,
            [0x0401] = 1256, [0x0425] = 1257, [0x0426] = 1257, [0x0427] = 1257, [0x041E] = 874, [0x042A] = 1258,
            [0x0405] = 1250, [0x0415] = 1250, [0x040E] = 1250, [0x041A] = 1250, [0x041B] = 1250, [0x0424] = 1250, [0x0418] = 1250,
        };

        public static Encoding EncodingOf(byte[] collation)
        {
            if (collation == null || collation.Length < 5) return Encoding.GetEncoding(1252);
            int info = collation[0] | collation[1] << 8 | collation[2] << 16 | collation[3] << 24;
            if (((info >> 26) & 1) == 1) return Encoding.UTF8;
            int sortId = collation[4];
            int lcid = info & 0xFFFFF;
            // Any non-zero sort id gives code page 1252 here, although in SQL Server some SQL
            // collations with a sort id use other code pages.
            int cp = sortId != 0 ? 1252 : LcidCodePage.TryGetValue(lcid, out var c) ? c : 1252;
            try { return Encoding.GetEncoding(cp); } catch { return Encoding.GetEncoding(1252); }
        }
    }

    /// <summary>Writes the token stream of one response (results, DONE tokens, errors, return values).</summary>
    sealed class TdsResponse : IResponse
    {
        public readonly TdsWriter W = new TdsWriter();
        public bool InProc;
        int lastDone = -1;

        const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        public void Result(ResultSet rs)
        {
            W.B(0x81);
            W.U16(rs.Cols.Count);
            foreach (var c in rs.Cols)
            {
                W.U32(0);          // user type
                // Every column is sent with these flags whatever its real nullability, where SQL
                // Server reports each column's own flags.
                W.U16(0x0009);     // nullable, updatable unknown
                TypeInfo(c);
                W.BVarchar(c.Name);
            }
            foreach (var row in rs.Rows)
            {
                W.B(0xD1);
                for (int i = 0; i < rs.Cols.Count; i++) Value(rs.Cols[i], row[i]);
            }
        }

        public void Done(ushort curCmd, long? count) => WriteDone(InProc ? (byte)0xFF : (byte)0xFD, DoneMore | (count.HasValue ? DoneCount : 0), curCmd, count ?? 0);

        void WriteDone(byte token, int status, ushort curCmd, long count)
        {
            W.B(token);
            lastDone = W.Position;
            W.U16(status);
            W.U16(curCmd);
            W.I64(count);
        }

        public void Error(SqlError e, string server)
        {
            var msg = new TdsWriter();
            msg.I32(e.Number); msg.B(1); msg.B(e.Class);
            msg.UsVarchar(e.Message); msg.BVarchar(server); msg.BVarchar(""); msg.I32(1);
            var body = msg.ToArray();
            W.B(0xAA); W.U16(body.Length); W.Bytes(body);
        }

        /// <summary>Ends a batch response: the last DONE loses its "more" bit; an error ends with a DONE that says so.</summary>
        public void FinishBatch(bool error)
        {
            if (error) { WriteDone(0xFD, DoneError, CurCmd.None, 0); return; }
            if (lastDone < 0) WriteDone(0xFD, 0, CurCmd.None, 0);
            else
            {
                var bytes = W.ToArray();
                int status = bytes[lastDone] | bytes[lastDone + 1] << 8;
                if (bytes[lastDone - 1] == 0xFD) W.PatchU16(lastDone, status & ~DoneMore);
                else WriteDone(0xFD, 0, CurCmd.None, 0);
            }
        }

        public void ReturnStatus(int status) { W.B(0x79); W.I32(status); }

        public void DoneProc(bool error, bool more) => WriteDone(0xFE, (error ? DoneError : 0) | (more ? DoneMore : 0), CurCmd.Exec, 0);

        public void Attention() => WriteDone(0xFD, DoneAttn, CurCmd.None, 0);

        /// <summary>RETURNVALUE of an output parameter, in the type the client declared for it.</summary>
        public void ReturnValue(ProcArg a)
        {
            W.B(0xAC);
            W.U16(a.Ordinal);
            W.BVarchar(a.Name);
            W.B(0x01);
            W.U32(0);
            W.U16(0x0009);
            var ti = a.TypeInfo;
            byte type = ti[0];
            object v = a.Value;
            switch (type)
            {
                case 0x26: case 0x38: case 0x30: case 0x34: case 0x7F: // int types
                {
                    int len = type == 0x26 ? ti[1] : type == 0x30 ? 1 : type == 0x34 ? 2 : type == 0x38 ? 4 : 8;
                    W.B(0x26); W.B((byte)len);
                    if (v == null) { W.B(0); break; }
                    long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    W.B((byte)len);
                    if (len == 1) W.B((byte)l); else if (len == 2) W.U16((int)l); else if (len == 4) W.I32((int)l); else W.I64(l);
                    break;
                }
                case 0x68: case 0x32:
                    W.B(0x68); W.B(1);
                    if (v == null) W.B(0); else { W.B(1); W.B(Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0 ? (byte)1 : (byte)0); }
                    break;
                case 0x6D: case 0x3E: case 0x3B:
                    W.B(0x6D); W.B(8);
                    // A real output parameter comes back as an 8-byte float rather than the 4-byte
                    // real that the client declared.
                    if (v == null) W.B(0); else { W.B(8); W.I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, CultureInfo.InvariantCulture))); }
                    break;
                case 0x6F: case 0x3D:
                    TypeInfo(new Col { Type = Wire.DateTime }); Value(new Col { Type = Wire.DateTime }, v);
                    break;
                case 0x6A: case 0x6C:
                {
                    var c = new Col { Type = Wire.Decimal, Precision = ti[2], Scale = ti[3] };
                    TypeInfo(c); Value(c, v);
                    break;
                }
                // Any other declared type, such as varchar, uniqueidentifier, date or money, is
                // returned as nvarchar(max) text and not in the type that SQL Server would use.
                default:
                {
                    var c = new Col { Type = Wire.NVarCharMax };
                    TypeInfo(c); Value(c, v);
                    break;
                }
            }
        }

        void TypeInfo(Col c)
        {
            switch (c.Type)
            {
                case Wire.Int: W.B(0x26); W.B(4); break;
                case Wire.BigInt: W.B(0x26); W.B(8); break;
                case Wire.Bit: W.B(0x68); W.B(1); break;
                case Wire.Float: W.B(0x6D); W.B(8); break;
                case Wire.Decimal: W.B(0x6A); W.B((byte)(1 + DecimalBytes(c.Precision))); W.B(c.Precision); W.B(c.Scale); break;
                case Wire.DateTime: W.B(0x6F); W.B(8); break;
                case Wire.NVarChar: W.B(0xE7); W.U16(8000); W.Bytes(TdsTypes.Collation); break;
                case Wire.NVarCharMax: W.B(0xE7); W.U16(0xFFFF); W.Bytes(TdsTypes.Collation); break;
                case Wire.VarBinary: W.B(0xA5); W.U16(0xFFFF); break;
            }
        }

        static int DecimalBytes(int precision) => precision <= 9 ? 4 : precision <= 19 ? 8 : precision <= 28 ? 12 : 16;

        static string Text(object v) => v switch
        {
            string s => s,
            long l => l.ToString(CultureInfo.InvariantCulture),
            double d => d.ToString("R", CultureInfo.InvariantCulture),
            byte[] b => "0x" + Convert.ToHexString(b),
            _ => Convert.ToString(v, CultureInfo.InvariantCulture),
        };

        static long? AsLong(object v)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return (long)Math.Truncate(d);
                case bool b: return b ? 1 : 0;
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l2)) return l2;
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d2)) return (long)Math.Truncate(d2);
                    if (bool.TryParse(s, out var b2)) return b2 ? 1 : 0;
                    return null;
                default: return null;
            }
        }

        static double? AsDouble(object v)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return d;
                case string s: return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var x) ? x : (double?)null;
                default: return null;
            }
        }

        void Value(Col c, object v)
        {
            switch (c.Type)
            {
                case Wire.Int:
                case Wire.BigInt:
                {
                    var l = v == null ? null : AsLong(v);
                    if (l == null) { W.B(0); break; }
                    if (c.Type == Wire.Int) { W.B(4); W.I32((int)l.Value); } else { W.B(8); W.I64(l.Value); }
                    break;
                }
                case Wire.Bit:
                {
                    var l = v == null ? null : AsLong(v);
                    if (l == null) { W.B(0); break; }
                    W.B(1); W.B(l.Value != 0 ? (byte)1 : (byte)0);
                    break;
                }
                case Wire.Float:
                {
                    var d = v == null ? null : AsDouble(v);
                    if (d == null) { W.B(0); break; }
                    W.B(8); W.I64(BitConverter.DoubleToInt64Bits(d.Value));
                    break;
                }
                case Wire.Decimal:
                {
                    decimal m;
                    try
                    {
                        var d = v == null ? null : v is long l ? l : v is string s && decimal.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var ds) ? ds : (decimal?)(AsDouble(v) is double x ? (decimal)x : null);
                        if (d == null) { W.B(0); break; }
                        m = Math.Round(d.Value, c.Scale, MidpointRounding.AwayFromZero);
                    }
                    catch (OverflowException) { W.B(0); break; }
                    var mag = BigInteger.Abs(new BigInteger(m * Pow10(c.Scale)));
                    int n = DecimalBytes(c.Precision);
                    var bytes = mag.ToByteArray();
                    var outb = new byte[n];
                    Array.Copy(bytes, outb, Math.Min(n, bytes.Length));
                    W.B((byte)(1 + n)); W.B(m >= 0 ? (byte)1 : (byte)0); W.Bytes(outb);
                    break;
                }
                case Wire.DateTime:
                {
                    if (v == null || !Dates.TryValue(v, out var dt)) { W.B(0); break; }
                    // Dates before 1753-01-01, where SQL Server's datetime range begins, are
                    // raised to that day instead of failing with an out-of-range error.
                    if (dt < new DateTime(1753, 1, 1)) dt = new DateTime(1753, 1, 1);
                    int days = (dt.Date - Dates.Base).Days;
                    long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                    if (ticks >= 25920000) { days++; ticks = 0; }
                    W.B(8); W.I32(days); W.U32((uint)ticks);
                    break;
                }
                case Wire.NVarChar:
                {
                    if (v == null) { W.U16(0xFFFF); break; }
                    var bytes = Encoding.Unicode.GetBytes(Text(v));
                    // Text longer than 4000 UTF-16 code units is cut to that length with no error
                    // or warning, whereas SQL Server does not shorten a result value.
                    if (bytes.Length > 8000) Array.Resize(ref bytes, 8000);
                    W.U16(bytes.Length); W.Bytes(bytes);
                    break;
                }
                case Wire.NVarCharMax:
                case Wire.VarBinary:
                {
                    if (v == null) { W.I64(-1); break; }
                    var bytes = c.Type == Wire.VarBinary && v is byte[] raw ? raw : Encoding.Unicode.GetBytes(Text(v));
                    W.I64(bytes.Length);
                    if (bytes.Length > 0) { W.U32((uint)bytes.Length); W.Bytes(bytes); }
                    W.U32(0);
                    break;
                }
            }
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }
    }

    /// <summary>One client connection: reads TDS messages and answers them.</summary>
    sealed class TdsConnection
    {
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly Engine engine;
        readonly Session session;
        int packetSize = 4096;
        string database = "master";
        const string ServerName = "localhost";

        public TdsConnection(TcpClient c, Engine e, int spid)
        {
            client = c; stream = c.GetStream(); engine = e;
            session = new Session { Spid = spid };
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = ReadMessage(out byte type);
                    if (msg == null) return;
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(msg); break;
                        case 0x01: Batch(msg); break;
                        case 0x03: Rpc(msg); break;
                        // Messages are handled one at a time, so an attention is read only after
                        // the previous request has been fully answered; here it cancels nothing
                        // and is acknowledged with a DONE that carries the attention bit, whereas
                        // SQL Server stops the running request.
                        case 0x06: { var r = new TdsResponse(); r.Attention(); Send(r.W.ToArray()); break; }
                        default:
                            // Among the types that end up here are the transaction manager request
                            // (0x0E) that SqlClient sends for BeginTransaction, SSPI (0x11) and
                            // bulk load (0x07); SQL Server answers these, but here the connection
                            // closes.
                            Console.Error.WriteLine("SqlServerStandIn: unsupported TDS message type 0x" + type.ToString("X2") + "; closing the connection");
                            return;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine("SqlServerStandIn: connection " + session.Spid + ": " + ex); }
            finally { client.Close(); }
        }

        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadFull(header, 8)) return null;
                type = header[0];
                int len = header[2] << 8 | header[3];
                if (len < 8) throw new InvalidDataException("bad TDS packet length");
                var data = new byte[len - 8];
                if (!ReadFull(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadFull(byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = stream.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Send(byte[] payload, byte type = 0x04)
        {
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, payload.Length - off);
                bool last = off + n >= payload.Length;
                var pkt = new byte[n + 8];
                pkt[0] = type; pkt[1] = (byte)(last ? 0x01 : 0x00);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[4] = (byte)(session.Spid >> 8); pkt[5] = (byte)session.Spid;
                pkt[6] = id++; pkt[7] = 0;
                Buffer.BlockCopy(payload, off, pkt, 8, n);
                stream.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < payload.Length);
            stream.Flush();
        }

        void PreLogin()
        {
            // options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            var w = new TdsWriter();
            int headerLen = 5 * 5 + 1;
            var opts = new (byte id, byte[] data)[]
            {
                (0x00, new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x03, new byte[0]),
                (0x04, new byte[] { 0x00 }),
            };
            int off = headerLen;
            foreach (var o in opts)
            {
                w.B(o.id); w.B((byte)(off >> 8)); w.B((byte)off); w.B((byte)(o.data.Length >> 8)); w.B((byte)o.data.Length);
                off += o.data.Length;
            }
            w.B(0xFF);
            foreach (var o in opts) w.Bytes(o.data);
            Send(w.ToArray());
        }

        void Login(byte[] msg)
        {
            var r = new TdsReader(msg);
            r.Pos = 8;
            int requested = r.I32();
            string Field(int at)
            {
                int o = msg[at] | msg[at + 1] << 8, n = msg[at + 2] | msg[at + 3] << 8;
                return n == 0 || o + n * 2 > msg.Length ? "" : Encoding.Unicode.GetString(msg, o, n * 2);
            }
            // The password is never read, so every login succeeds, unlike SQL Server, which
            // authenticates the user.
            string user = Field(40), app = Field(48), db = Field(68);
            // The requested database is taken as given without any check that it exists, whereas
            // SQL Server refuses a login to a missing database.
            if (!string.IsNullOrEmpty(db)) database = db;
            int newSize = requested <= 0 ? 4096 : Math.Max(512, Math.Min(32767, requested));

            var resp = new TdsResponse();
            var w = resp.W;
            EnvChange(w, 1, database, "master");
            EnvChangeBytes(w, 7, TdsTypes.Collation, new byte[0]);
            EnvChange(w, 2, "us_english", "");
            // LOGINACK: SQL interface, TDS 7.4, program name, version 16.0
            var ack = new TdsWriter();
            ack.B(1); ack.B(0x74); ack.B(0x00); ack.B(0x00); ack.B(0x04);
            ack.BVarchar("Microsoft SQL Server");
            ack.B(16); ack.B(0); ack.B(0x07); ack.B(0xD0);
            var ackBytes = ack.ToArray();
            w.B(0xAD); w.U16(ackBytes.Length); w.Bytes(ackBytes);
            EnvChange(w, 4, newSize.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
            resp.FinishBatch(false);
            Send(w.ToArray());
            packetSize = newSize;
            if (engine.Trace) Console.WriteLine("login " + session.Spid + ": user " + user + ", app " + app + ", database " + database);
        }

        static void EnvChange(TdsWriter w, byte type, string nv, string ov)
        {
            var body = new TdsWriter();
            body.B(type); body.BVarchar(nv); body.BVarchar(ov);
            var b = body.ToArray();
            w.B(0xE3); w.U16(b.Length); w.Bytes(b);
        }

        static void EnvChangeBytes(TdsWriter w, byte type, byte[] nv, byte[] ov)
        {
            var body = new TdsWriter();
            body.B(type); body.B((byte)nv.Length); body.Bytes(nv); body.B((byte)ov.Length); body.Bytes(ov);
            var b = body.ToArray();
            w.B(0xE3); w.U16(b.Length); w.Bytes(b);
        }

        void Batch(byte[] msg)
        {
            var r = new TdsReader(msg);
            // The ALL_HEADERS block, which carries the transaction descriptor and the outstanding
            // request count, is skipped unread, while SQL Server uses it.
            r.SkipAllHeaders();
            string sql = r.Ucs2(r.Remaining / 2);
            var resp = new TdsResponse();
            bool error = false;
            try { engine.ExecuteBatch(session, sql, null, resp); }
            catch (SqlError e) { resp.Error(e, ServerName); error = true; }
            resp.FinishBatch(error);
            Send(resp.W.ToArray());
        }

        void Rpc(byte[] msg)
        {
            var r = new TdsReader(msg);
            r.SkipAllHeaders();
            var resp = new TdsResponse { InProc = true };
            while (r.More)
            {
                string name;
                int nameLen = r.U16();
                if (nameLen == 0xFFFF)
                {
                    int id = r.U16();
                    // Only well-known procedure id 10 gets a real name; others, such as 13
                    // (sp_prepexec in SQL Server), are named sp_procid_13 here.
                    name = id == 10 ? "sp_executesql" : "sp_procid_" + id;
                }
                else name = r.Ucs2(nameLen);
                r.U16(); // option flags
                var args = new List<ProcArg>();
                try
                {
                    while (r.More && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
                    {
                        var a = ReadParam(r);
                        a.Ordinal = args.Count;
                        args.Add(a);
                    }
                }
                catch (InvalidDataException e)
                {
                    Console.Error.WriteLine("error: RPC " + name + ": " + e.Message);
                    resp.Error(new SqlError(8016, "The incoming RPC request for " + name + " has a parameter the SQL Server stand-in cannot read: " + e.Message), ServerName);
                    resp.DoneProc(true, false);
                    break;
                }
                bool more = r.More;
                if (more) r.B();
                try
                {
                    int status = engine.RunProc(session, name, args, resp, false);
                    resp.ReturnStatus(status);
                    foreach (var a in args.Where(a => a.Output)) resp.ReturnValue(a);
                    resp.DoneProc(false, more);
                }
                catch (SqlError e)
                {
                    resp.Error(e, ServerName);
                    resp.DoneProc(true, more);
                }
            }
            Send(resp.W.ToArray());
        }

        // ---------------------------------------------------------------- RPC parameters

        static readonly DateTime Day0 = new DateTime(1, 1, 1);
        static readonly HashSet<byte> ByteLen = new HashSet<byte> { 0x24, 0x26, 0x37, 0x3F, 0x68, 0x6A, 0x6C, 0x6D, 0x6E, 0x6F, 0x28, 0x29, 0x2A, 0x2B, 0x2F, 0x27, 0x2D, 0x25 };

        static ProcArg ReadParam(TdsReader r)
        {
            var a = new ProcArg();
            a.Name = r.BVarchar();
            byte status = r.B();
            a.Output = (status & 0x01) != 0;
            int tiStart = r.Pos;
            byte type = r.B();
            int maxLen = 0; byte prec = 0, scale = 0; byte[] collation = null;
            switch (type)
            {
                case 0x1F: case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x7F:
                    break;
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x2F: case 0x27: case 0x2D: case 0x25:
                    maxLen = r.B(); break;
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    maxLen = r.B(); prec = r.B(); scale = r.B(); break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: scale = r.B(); break;
                case 0xA5: case 0xAD: maxLen = r.U16(); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: maxLen = r.U16(); collation = r.Bytes(5); break;
                case 0x23: case 0x63: maxLen = r.I32(); collation = r.Bytes(5); break;
                case 0x22: maxLen = r.I32(); break;
                case 0xF1:
                    if (r.B() != 0) { r.BVarchar(); r.BVarchar(); r.Ucs2(r.U16()); }
                    maxLen = 0xFFFF; break;
                // Table-valued (0xF3), sql_variant (0x62) and CLR UDT (0xF0) parameters end here,
                // and the request is refused with error 8016, while SQL Server accepts them.
                default:
                    throw new InvalidDataException("unsupported RPC parameter type 0x" + type.ToString("X2") + " for " + a.Name);
            }
            a.TypeInfo = r.Slice(tiStart, r.Pos);
            a.Value = ReadValue(r, type, maxLen, prec, scale, collation);
            return a;
        }

        static object ReadValue(TdsReader r, byte type, int maxLen, byte prec, byte scale, byte[] collation)
        {
            switch (type)
            {
                case 0x1F: return null;
                case 0x30: return (long)r.B();
                case 0x32: return (long)(r.B() != 0 ? 1 : 0);
                case 0x34: return (long)(short)r.U16();
                case 0x38: return (long)r.I32();
                case 0x7F: return r.I64();
                case 0x3B: return (double)BitConverter.Int32BitsToSingle(r.I32());
                case 0x3E: return BitConverter.Int64BitsToDouble(r.I64());
                case 0x3C: return Money(r, 8);
                case 0x7A: return Money(r, 4);
                case 0x3D: return Dates.Canon(DateTimeValue(r, 8));
                case 0x3A: return Dates.Canon(DateTimeValue(r, 4));
            }
            if (ByteLen.Contains(type))
            {
                int len = r.B();
                if (len == 0) return null;
                switch (type)
                {
                    case 0x26:
                        return len switch { 1 => (long)r.B(), 2 => (long)(short)r.U16(), 4 => (long)r.I32(), _ => r.I64() };
                    case 0x68: return (long)(r.B() != 0 ? 1 : 0);
                    case 0x6D: return len == 4 ? BitConverter.Int32BitsToSingle(r.I32()) : BitConverter.Int64BitsToDouble(r.I64());
                    case 0x6E: return Money(r, len);
                    case 0x6F: return Dates.Canon(DateTimeValue(r, len));
                    case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    {
                        bool positive = r.B() == 1;
                        var mag = new BigInteger(r.Bytes(len - 1), isUnsigned: true);
                        if (!positive) mag = -mag;
                        // Decimal and numeric values with a scale become doubles, so digits beyond
                        // double precision are lost, whereas SQL Server keeps them exact.
                        if (scale == 0 && mag >= long.MinValue && mag <= long.MaxValue) return (long)mag;
                        return (double)mag / Math.Pow(10, scale);
                    }
                    case 0x24: return new Guid(r.Bytes(len)).ToString("D").ToUpperInvariant();
                    case 0x28: return Dates.Canon(Day0.AddDays(Days3(r)));
                    // Canon keeps three fraction digits and drops the rest, so time, datetime2 and
                    // datetimeoffset values lose the sub-millisecond precision that SQL Server
                    // keeps.
                    case 0x29: return Dates.Canon(new DateTime(1900, 1, 1).Add(Time(r, scale, len)));
                    case 0x2A:
                    {
                        var t = Time(r, scale, len - 3);
                        return Dates.Canon(Day0.AddDays(Days3(r)).Add(t));
                    }
                    case 0x2B:
                    {
                        var t = Time(r, scale, len - 5);
                        var utc = Day0.AddDays(Days3(r)).Add(t);
                        int offset = (short)r.U16();
                        // The offset is applied and then discarded, which leaves local wall-clock
                        // time, whereas SQL Server keeps a datetimeoffset's offset.
                        return Dates.Canon(utc.AddMinutes(offset));
                    }
                    case 0x27: case 0x2F: return TdsTypes.EncodingOf(collation).GetString(r.Bytes(len));
                    default: return r.Bytes(len);
                }
            }
            switch (type)
            {
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xF1:
                {
                    byte[] data;
                    if (maxLen == 0xFFFF) data = Plp(r);
                    else
                    {
                        int len = r.U16();
                        data = len == 0xFFFF ? null : r.Bytes(len);
                    }
                    if (data == null) return null;
                    if (type == 0xA5 || type == 0xAD) return data;
                    if (type == 0xE7 || type == 0xEF || type == 0xF1) return Encoding.Unicode.GetString(data);
                    return TdsTypes.EncodingOf(collation).GetString(data);
                }
                case 0x23: case 0x63: case 0x22:
                {
                    int len = r.I32();
                    if (len < 0) return null;
                    var data = r.Bytes(len);
                    if (type == 0x22) return data;
                    return type == 0x63 ? Encoding.Unicode.GetString(data) : TdsTypes.EncodingOf(collation).GetString(data);
                }
            }
            throw new InvalidDataException("unsupported RPC parameter type 0x" + type.ToString("X2"));
        }

        static byte[] Plp(TdsReader r)
        {
            long total = r.I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = r.I32();
                if (chunk == 0) break;
                var b = r.Bytes(chunk);
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        static object Money(TdsReader r, int len)
        {
            long v = len == 4 ? r.I32() : ((long)r.I32() << 32) | r.U32();
            return v % 10000 == 0 ? (object)(v / 10000) : v / 10000.0;
        }

        static DateTime DateTimeValue(TdsReader r, int len)
        {
            if (len == 4)
            {
                int days = r.U16(), mins = r.U16();
                return Dates.Base.AddDays(days).AddMinutes(mins);
            }
            int d = r.I32(); uint ticks = r.U32();
            return Dates.Base.AddDays(d).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
        }

        static int Days3(TdsReader r) => r.B() | r.B() << 8 | r.B() << 16;

        static TimeSpan Time(TdsReader r, byte scale, int len)
        {
            long v = 0;
            for (int i = 0; i < len; i++) v |= (long)r.B() << (8 * i);
            for (int i = scale; i < 7; i++) v *= 10;
            return new TimeSpan(v);
        }
    }
}
