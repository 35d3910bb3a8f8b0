// Stand-in for SQL Server, for this project's tests and local runs: a TDS server on 127.0.0.1 that keeps its data in
// one SQLite file. Usage: SqlServerStandIn [--port 1433] [--db file.sqlite] [--schema db/schema.sql] [--trace]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1433;
            string dbPath = "standin.db", schema = null;
            bool trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(a + " needs a value");
                switch (a)
                {
                    case "--port": port = int.Parse(Next()); break;
                    case "--db": dbPath = Next(); break;
                    case "--schema": schema = Next(); break;
                    case "--trace": trace = true; break;
                    default:
                        Console.Error.WriteLine("usage: SqlServerStandIn [--port 1433] [--db file.sqlite] [--schema schema.sql] [--trace]");
                        return 2;
                }
            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            bool isNew = !File.Exists(dbPath) || new FileInfo(dbPath).Length == 0;
            string dir = Path.GetDirectoryName(Path.GetFullPath(dbPath));
            Directory.CreateDirectory(dir);
            Engine engine;
            try
            {
                engine = new Engine(dbPath) { Trace = trace };
                if (isNew && schema != null) engine.LoadSchema(schema);
                else if (isNew) Console.WriteLine("SqlServerStandIn: new empty database " + dbPath + " (no --schema)");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("SqlServerStandIn: cannot prepare " + dbPath + ": " + e.Message);
                if (isNew)
                {
                    Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                    foreach (var f in new[] { dbPath, dbPath + "-wal", dbPath + "-shm" }) try { File.Delete(f); } catch { }
                }
                return 1;
            }

            // on SIGTERM/SIGINT the database is closed, which folds its write-ahead log back into the file
            Action<PosixSignalContext> stop = ctx => { engine.Close(); Console.WriteLine("SqlServerStandIn: stopped"); };
            using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop);
            using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, stop);
            // Only loopback connections are accepted, unlike SQL Server, which can listen on other
            // addresses.
            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException e)
            {
                Console.Error.WriteLine("SqlServerStandIn: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("SqlServerStandIn: listening on 127.0.0.1:" + port + ", database " + Path.GetFullPath(dbPath));
            // Session ids start at 51 and only grow, whereas SQL Server reuses the ids of closed
            // sessions.
            int spid = 50;
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var conn = new TdsConnection(client, engine, Interlocked.Increment(ref spid));
                new Thread(conn.Run) { IsBackground = true }.Start();
            }
        }
    }
}
