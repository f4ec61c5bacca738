// Stands in for Microsoft SQL Server. A small TDS 7.x server on 127.0.0.1 that System.Data.SqlClient
// logs in to (prelogin without encryption, login7 with an SQL login) and whose SQL batches and
// sp_executesql calls (string parameters) run on a SQLite database file. What the callers send gets
// SQL Server's meaning: LEFT, RIGHT, SUBSTRING, + on strings, dbo. names, sysobjects and
// information_schema.tables; results go back as int, bigint, float, nvarchar or datetime columns,
// errors as ERROR tokens. Transactions (begin, commit, rollback) are SQLite's.
// Start: mono SqlServer.exe --port 14330 --db data.sqlite|folder [--user sa --password pw] [--catalog name]
// --db names one SQLite file, or a folder holding one file per catalog (name.sqlite; USE name switches).
// With --port 0 it picks a free port; the first line it prints names the port it listens on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Program
    {
        internal static string DbFile, User, Password, Catalog;

        static int Main(string[] args)
        {
            int port = 14330;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--db": DbFile = args[++i]; break;
                    case "--user": User = args[++i]; break;
                    case "--password": Password = args[++i]; break;
                    case "--catalog": Catalog = args[++i]; break;
                    default: Console.Error.WriteLine("unknown argument " + args[i]); return 2;
                }
            }
            if (DbFile == null) { Console.Error.WriteLine("usage: SqlServer.exe --port N --db file.sqlite [--user U --password P] [--catalog NAME]"); return 2; }

            SqliteFunction.RegisterFunction(typeof(TsqlPlus));
            SqliteFunction.RegisterFunction(typeof(TsqlLeft));
            SqliteFunction.RegisterFunction(typeof(TsqlRight));
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection: TDS packets in, token streams out.</summary>
    class Session
    {
        readonly TcpClient client;
        readonly Stream net;
        SqliteConnection db;
        string catalog;
        int packetSize = 4096;
        bool tds72 = true;   // TDS 7.2 and later: ALL_HEADERS, 8-byte row counts
        byte packetId;

        public Session(TcpClient client) { this.client = client; net = client.GetStream(); }

        public void Run()
        {
            try
            {
                byte type;
                byte[] msg;
                while ((msg = Receive(out type)) != null)
                {
                    // An attention packet is only acknowledged. Each request has already finished
                    // before the next packet is read, so unlike SQL Server there is nothing left
                    // to cancel.
                    if (type == 0x12) Send(Prelogin());
                    else if (type == 0x10) { if (!Login(msg)) break; }
                    else if (db == null) break;
                    else if (type == 0x01) Send(Batch(msg));
                    else if (type == 0x03) Send(Rpc(msg));
                    else if (type == 0x0E) Send(Transaction(msg));
                    else if (type == 0x06) { var w = new Tokens(tds72); w.Done(0xFD, 0x0020, 0, 0); Send(w.ToArray()); }   // attention: acknowledged
                    else Send(Failure(0xFD, 40000, 16, "The stand-in does not support TDS packet type " + type + "."));
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally { client.Close(); if (db != null) db.Dispose(); }
        }

        byte[] Receive(out byte type)
        {
            var all = new MemoryStream();
            type = 0;
            var head = new byte[8];
            while (true)
            {
                if (!ReadFull(head)) return null;
                type = head[0];
                var body = new byte[((head[2] << 8) | head[3]) - 8];
                if (!ReadFull(body)) return null;
                all.Write(body, 0, body.Length);
                if ((head[1] & 0x01) != 0) return all.ToArray();
            }
        }

        bool ReadFull(byte[] buf)
        {
            for (int got = 0, n; got < buf.Length; got += n)
                if ((n = net.Read(buf, got, buf.Length - got)) <= 0) return false;
            return true;
        }

        void Send(byte[] data)
        {
            int max = packetSize - 8, at = 0;
            do
            {
                int n = Math.Min(max, data.Length - at);
                bool last = at + n >= data.Length;
                var pkt = new byte[n + 8];
                pkt[0] = 0x04; pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                // Every packet of every session carries the same SPID in header bytes 4 and 5,
                // whereas SQL Server gives each session its own.
                pkt[5] = 0x33; pkt[6] = ++packetId;
                Buffer.BlockCopy(data, at, pkt, 8, n);
                net.Write(pkt, 0, pkt.Length);
                at += n;
            } while (at < data.Length);
        }

        // ---- login ----

        static byte[] Prelogin()
        {
            // VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT = 0 (instance matches), THREADID, MARS = off
            var options = new[] { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            // The reply always refuses encryption, so a client that requires it cannot connect,
            // whereas SQL Server can negotiate TLS.
            var w = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(new[] { (byte)i, (byte)(offset >> 8), (byte)offset, (byte)0, (byte)options[i].Length }, 0, 5);
                offset += options[i].Length;
            }
            w.WriteByte(0xFF);
            foreach (var o in options) w.Write(o, 0, o.Length);
            return w.ToArray();
        }

        bool Login(byte[] m)
        {
            uint version = BitConverter.ToUInt32(m, 4);
            tds72 = version >= 0x72000000;
            bool integrated = (m[25] & 0x80) != 0;
            Func<int, string> str = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
            string user = str(40), database = str(68);
            var pw = new byte[BitConverter.ToUInt16(m, 46) * 2];
            for (int i = 0; i < pw.Length; i++)
            {
                int b = m[BitConverter.ToUInt16(m, 44) + i] ^ 0xA5;
                pw[i] = (byte)((b << 4) | (b >> 4));
            }
            string password = Encoding.Unicode.GetString(pw);

            // Integrated (Windows) logins are always rejected, unlike on SQL Server. Without
            // --user, every login fails.
            bool ok = !integrated && Program.User != null && string.Equals(user, Program.User, StringComparison.OrdinalIgnoreCase) && password == Program.Password;
            if (!ok)
            {
                Send(Failure(0xFD, 18456, 14, "Login failed for user '" + (integrated ? "NT AUTHORITY\\ANONYMOUS LOGON" : user) + "'."));
                return false;
            }
            if (database.Length == 0) database = Program.Catalog ?? "master";
            if (!Open(database))
            {
                Send(Failure(0xFD, 4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed."));
                return false;
            }

            int wanted = BitConverter.ToInt32(m, 8);
            var w = new Tokens(tds72);
            w.EnvChange(1, Tokens.BVarchar(database), Tokens.BVarchar("master"));
            w.EnvChange(7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });   // Latin1_General_CI_AS
            if (wanted >= 512 && wanted <= 32767)
            {
                w.EnvChange(4, Tokens.BVarchar(wanted.ToString()), Tokens.BVarchar(packetSize.ToString()));
            }
            var ack = new MemoryStream();
            ack.WriteByte(1);
            ack.Write(new[] { (byte)(version >> 24), (byte)(version >> 16), (byte)(version >> 8), (byte)version }, 0, 4);
            var prog = Tokens.BVarchar("Microsoft SQL Server");
            ack.Write(prog, 0, prog.Length);
            ack.Write(new byte[] { 15, 0, 0x07, 0xD0 }, 0, 4);
            w.Token(0xAD, ack.ToArray());
            w.Done(0xFD, 0, 0, 0);
            Send(w.ToArray());
            if (wanted >= 512 && wanted <= 32767) packetSize = wanted;
            return true;
        }

        /// <summary>
        /// Opens a catalog. When --db names a folder, each catalog is the file name.sqlite in it (made on
        /// first use); when it names a file, that file is the one catalog (any name, unless --catalog).
        /// </summary>
        bool Open(string name)
        {
            string file = Program.DbFile;
            if (Directory.Exists(file)) file = Path.Combine(file, name + ".sqlite");
            else if (Program.Catalog != null && !string.Equals(name, Program.Catalog, StringComparison.OrdinalIgnoreCase)) return false;
            if (db != null) db.Dispose();
            // Opening a missing file creates it, so in folder mode any database name in the login
            // or in USE succeeds; SQL Server answers a database it lacks with 4060 or 911. With a
            // single file and no --catalog, every name opens that same file.
            db = new SqliteConnection("Data Source=" + file);
            db.Open();
            // SQL Server's sysobjects and INFORMATION_SCHEMA.TABLES have many more columns. Here
            // only name and xtype (U or V) and the four TABLE_ columns exist.
            using (var cmd = new SqliteCommand(
                "PRAGMA busy_timeout = 10000;" +
                "CREATE TEMP VIEW sysobjects AS SELECT name COLLATE NOCASE AS name, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype" +
                " FROM main.sqlite_master WHERE type IN ('table', 'view');" +
                "CREATE TEMP VIEW information_schema_tables AS SELECT '" + name.Replace("'", "''") + "' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA," +
                " name COLLATE NOCASE AS TABLE_NAME, CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE" +
                " FROM main.sqlite_master WHERE type IN ('table', 'view');", db))
                cmd.ExecuteNonQuery();
            catalog = name;
            return true;
        }

        // ---- requests ----

        byte[] Batch(byte[] m)
        {
            int p = tds72 ? BitConverter.ToInt32(m, 0) : 0;
            return Execute(Encoding.Unicode.GetString(m, p, m.Length - p), new List<KeyValuePair<string, object>>(), false);
        }

        byte[] Rpc(byte[] m)
        {
            int p = tds72 ? BitConverter.ToInt32(m, 0) : 0;
            int nameLen = BitConverter.ToUInt16(m, p);
            p += 2;
            string proc;
            if (nameLen == 0xFFFF)
            {
                int id = BitConverter.ToUInt16(m, p);
                proc = id == 10 ? "sp_executesql" : "procedure id " + id;
                p += 2;
            }
            else
            {
                proc = Encoding.Unicode.GetString(m, p, nameLen * 2);
                p += nameLen * 2;
            }
            p += 2;   // option flags
            var args = new List<KeyValuePair<string, object>>();
            try
            {
                while (p < m.Length && m[p] < 0x80)
                {
                    string name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
                    p += 1 + m[p] * 2 + 1;   // name, status flags
                    args.Add(new KeyValuePair<string, object>(name, Tds.ReadValue(m, ref p)));
                }
            }
            catch (Exception e)
            {
                return Failure(0xFE, 8016, 16, "The incoming RPC request has a parameter this stand-in cannot read: " + e.Message);
            }
            string bare = proc.Trim('[', ']');
            if (bare.StartsWith("sys.", StringComparison.OrdinalIgnoreCase)) bare = bare.Substring(4);
            // Any other procedure, including SQL Server's system procedures, fails with 2812.
            if (!bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                return Failure(0xFE, 2812, 16, "Could not find stored procedure '" + proc + "'.");
            }
            if (args.Count == 0 || !(args[0].Value is string))
            {
                return Failure(0xFE, 214, 16, "Procedure expects parameter '@statement' of type 'ntext/nchar/nvarchar'.");
            }
            // The declared types in the second argument are never applied. Values bind by name as
            // text or null, where SQL Server converts each one to its declared type.
            return Execute((string)args[0].Value, args.Skip(2).ToList(), true);
        }

        /// <summary>
        /// A transaction manager request (SqlConnection.BeginTransaction, SqlTransaction.Commit and Rollback):
        /// BEGIN, COMMIT or ROLLBACK on the SQLite connection, answered by the ENVCHANGE the client expects.
        /// A statement that fails inside the transaction leaves it open, as on SQL Server.
        /// </summary>
        byte[] Transaction(byte[] m)
        {
            int p = tds72 ? BitConverter.ToInt32(m, 0) : 0;
            int request = BitConverter.ToUInt16(m, p);
            // Other transaction manager requests, which SQL Server supports, get an error. A BEGIN
            // inside an open transaction fails in SQLite, where SQL Server nests it.
            string sql = request == 5 ? "BEGIN" : request == 7 ? "COMMIT" : request == 8 ? "ROLLBACK" : null;
            if (sql == null) return Failure(0xFD, 40000, 16, "The stand-in does not support transaction manager request " + request + ".");
            try
            {
                using (var cmd = new SqliteCommand(sql, db)) cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                int number; string text;
                Tds.MapError(e, out number, out text);
                return Failure(0xFD, number, 16, text);
            }
            var descriptor = new byte[] { 8, 1, 0, 0, 0, 0, 0, 0, 0 };   // the one transaction of this session
            var w = new Tokens(tds72);
            if (request == 5) w.EnvChange(8, descriptor, new byte[] { 0 });
            else w.EnvChange((byte)(request == 7 ? 9 : 10), new byte[] { 0 }, descriptor);
            w.Done(0xFD, 0, 0, 0);
            return w.ToArray();
        }

        /// <summary>Runs each statement of a batch; an error ends the batch, as a statement-level error in a procedure would.</summary>
        byte[] Execute(string sql, List<KeyValuePair<string, object>> args, bool inProc)
        {
            var w = new Tokens(tds72);
            byte doneToken = (byte)(inProc ? 0xFF : 0xFD);
            foreach (string statement in Tsql.Split(sql))
            {
                // USE is recognised only as a statement of its own, with no other words after the
                // name.
                Match use = Regex.Match(statement, @"^\s*USE\s+\[?([^\]\s]+)\]?\s*$", RegexOptions.IgnoreCase);
                if (use.Success)
                {
                    string old = catalog;
                    if (Open(use.Groups[1].Value))
                    {
                        w.EnvChange(1, Tokens.BVarchar(catalog), Tokens.BVarchar(old));
                        w.Done(doneToken, 0x0001, 0, 0);
                        continue;
                    }
                    w.Error(911, 16, "Database '" + use.Groups[1].Value + "' does not exist. Make sure that the name is entered correctly.");
                    w.Done(doneToken, 0x0003, 0, 0);
                    break;
                }
                try
                {
                    // Only the rewrites in Tsql.Translate are made; any other syntax that belongs
                    // only to T-SQL reaches SQLite unchanged.
                    using (var cmd = new SqliteCommand(Tsql.Translate(statement), db))
                    {
                        foreach (var a in args) cmd.Parameters.Add(new SqliteParameter(a.Key, a.Value));
                        using (var r = cmd.ExecuteReader())
                        {
                            if (r.FieldCount > 0)
                            {
                                long rows = w.Result(r);
                                w.Done(doneToken, 0x0011, 0xC1, rows);
                            }
                            else
                            {
                                string verb = statement.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
                                int cmdCode = verb == "INSERT" ? 0xC3 : verb == "DELETE" ? 0xC4 : verb == "UPDATE" ? 0xC5 : 0;
                                // A row count is reported only for INSERT, DELETE and UPDATE.
                                w.Done(doneToken, cmdCode == 0 ? 0x0001 : 0x0011, cmdCode, cmdCode == 0 ? 0 : r.RecordsAffected);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    int number; string text;
                    Tds.MapError(e, out number, out text);
                    w.Error(number, 16, text);
                    w.Done(doneToken, 0x0003, 0, 0);
                    // In a plain batch, SQL Server goes on to later statements after most
                    // statement-level errors; here any error stops the batch.
                    break;
                }
            }
            if (inProc)
            {
                w.Token(0x79, BitConverter.GetBytes(0), false);   // RETURNSTATUS
                w.Done(0xFE, 0, 0xE0, 0);
            }
            else
            {
                w.Done(0xFD, 0, 0, 0);
            }
            return w.ToArray();
        }

        byte[] Failure(byte doneToken, int number, byte severity, string text)
        {
            var w = new Tokens(tds72);
            w.Error(number, severity, text);
            w.Done(doneToken, 0x0002, 0, 0);
            return w.ToArray();
        }
    }

    /// <summary>Writes TDS tokens (little-endian, as the protocol has them).</summary>
    class Tokens
    {
        readonly MemoryStream s = new MemoryStream();
        readonly bool tds72;

        public Tokens(bool tds72) { this.tds72 = tds72; }

        public byte[] ToArray() { return s.ToArray(); }

        void Put(byte[] b) { s.Write(b, 0, b.Length); }
        void U16(int v) { s.WriteByte((byte)v); s.WriteByte((byte)(v >> 8)); }

        public static byte[] BVarchar(string v)
        {
            var b = Encoding.Unicode.GetBytes(v);
            return new[] { (byte)v.Length }.Concat(b).ToArray();
        }

        public void Token(byte type, byte[] body, bool withLength = true)
        {
            s.WriteByte(type);
            if (withLength) U16(body.Length);
            Put(body);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Token(0xE3, new[] { type }.Concat(newValue).Concat(oldValue).ToArray());
        }

        public void Done(byte token, int status, int cmd, long count)
        {
            s.WriteByte(token);
            U16(status);
            U16(cmd);
            Put(tds72 ? BitConverter.GetBytes(count) : BitConverter.GetBytes((int)count));
        }

        public void Error(int number, byte severity, string text)
        {
            var b = new MemoryStream();
            b.Write(BitConverter.GetBytes(number), 0, 4);
            b.WriteByte(1);                   // state
            b.WriteByte(severity);
            b.Write(BitConverter.GetBytes((ushort)text.Length), 0, 2);
            b.Write(Encoding.Unicode.GetBytes(text), 0, text.Length * 2);
            var server = BVarchar("127.0.0.1");
            b.Write(server, 0, server.Length);
            b.WriteByte(0);                   // procedure name
            b.Write(tds72 ? BitConverter.GetBytes(1) : BitConverter.GetBytes((short)1), 0, tds72 ? 4 : 2);
            Token(0xAA, b.ToArray());
        }

        /// <summary>COLMETADATA and ROW tokens for a SQLite result; returns the row count.</summary>
        public long Result(SqliteDataReader r)
        {
            int n = r.FieldCount;
            var declared = Enumerable.Range(0, n).Select(i => r.GetDataTypeName(i) ?? "").ToArray();
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    try { row[i] = r.GetValue(i); }
                    catch (FormatException) { row[i] = r.GetString(i); }
                }
                rows.Add(row);
            }
            var types = Enumerable.Range(0, n).Select(i => Tds.ColumnType(declared[i], rows.Select(x => x[i]))).ToArray();
            s.WriteByte(0x81);
            U16(n);
            for (int i = 0; i < n; i++)
            {
                Put(tds72 ? new byte[4] : new byte[2]);   // user type
                // Every column is reported as nullable, whatever the table declares.
                U16(0x0001);                              // nullable
                Put(Tds.TypeInfo(types[i], rows.Select(x => x[i])));
                Put(BVarchar(r.GetName(i)));
            }
            foreach (var row in rows)
            {
                s.WriteByte(0xD1);
                for (int i = 0; i < n; i++) Put(Tds.Value(types[i], row[i]));
            }
            return rows.Count;
        }
    }

    /// <summary>TDS data types: reading RPC parameter values and writing column values.</summary>
    static class Tds
    {
        public enum Col { Int, BigInt, Float, NVarChar, NVarCharMax, DateTime }

        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public static Col ColumnType(string declared, IEnumerable<object> values)
        {
            string d = declared.ToUpperInvariant();
            var present = values.Where(v => v != null && !(v is DBNull)).ToList();
            bool big = present.OfType<string>().Any(v => v.Length > 4000);
            if (d.Contains("BIGINT")) return Col.BigInt;
            if (d.Contains("INT") && !d.Contains("POINT")) return present.All(v => !(v is long) || ((long)v >= int.MinValue && (long)v <= int.MaxValue)) ? Col.Int : Col.BigInt;
            if (d.Contains("CHAR") || d.Contains("TEXT") || d.Contains("CLOB")) return big ? Col.NVarCharMax : Col.NVarChar;
            if (d.Contains("DATE") || d.Contains("TIME")) return Col.DateTime;
            // DECIMAL, NUMERIC and MONEY come back as float, so clients get a double where SQL
            // Server sends an exact numeric value.
            if (d.Contains("REAL") || d.Contains("FLOA") || d.Contains("DOUB") || d.Contains("DEC") || d.Contains("NUM") || d.Contains("MONEY")) return Col.Float;
            if (present.Count == 0 || present.Any(v => v is string)) return big ? Col.NVarCharMax : Col.NVarChar;
            if (present.Any(v => v is double || v is decimal || v is float)) return Col.Float;
            if (present.Any(v => v is DateTime)) return Col.DateTime;
            return ColumnType("INT", present);
        }

        public static byte[] TypeInfo(Col t, IEnumerable<object> values)
        {
            switch (t)
            {
                case Col.Int: return new byte[] { 0x26, 4 };
                case Col.BigInt: return new byte[] { 0x26, 8 };
                case Col.Float: return new byte[] { 0x6D, 8 };
                case Col.DateTime: return new byte[] { 0x6F, 8 };
                // Every short string column is described as nvarchar(4000), whatever its declared
                // length.
                case Col.NVarChar: return new byte[] { 0xE7, 0x40, 0x1F }.Concat(Collation).ToArray();   // nvarchar(4000)
                default: return new byte[] { 0xE7, 0xFF, 0xFF }.Concat(Collation).ToArray();   // nvarchar(max)
            }
        }

        public static byte[] Value(Col t, object v)
        {
            bool isNull = v == null || v is DBNull;
            var inv = CultureInfo.InvariantCulture;
            switch (t)
            {
                case Col.Int: return isNull ? new byte[] { 0 } : new byte[] { 4 }.Concat(BitConverter.GetBytes(Convert.ToInt32(v, inv))).ToArray();
                case Col.BigInt: return isNull ? new byte[] { 0 } : new byte[] { 8 }.Concat(BitConverter.GetBytes(Convert.ToInt64(v, inv))).ToArray();
                case Col.Float: return isNull ? new byte[] { 0 } : new byte[] { 8 }.Concat(BitConverter.GetBytes(Convert.ToDouble(v, inv))).ToArray();
                case Col.DateTime:
                    if (isNull) return new byte[] { 0 };
                    DateTime d = v is DateTime ? (DateTime)v : DateTime.Parse(Convert.ToString(v, inv), inv);
                    long ticks = (long)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                    int days = (d.Date - Epoch).Days;
                    if (ticks >= 300L * 86400) { ticks = 0; days++; }
                    return new byte[] { 8 }.Concat(BitConverter.GetBytes(days)).Concat(BitConverter.GetBytes((uint)ticks)).ToArray();
            }
            byte[] data = isNull ? null
                : Encoding.Unicode.GetBytes(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", inv) : Convert.ToString(v, inv));
            if (t == Col.NVarChar)
            {
                return data == null ? new byte[] { 0xFF, 0xFF } : BitConverter.GetBytes((ushort)data.Length).Concat(data).ToArray();
            }
            // PLP: total length, one chunk, terminator
            if (data == null) return BitConverter.GetBytes(ulong.MaxValue);
            return BitConverter.GetBytes((ulong)data.Length).Concat(BitConverter.GetBytes(data.Length)).Concat(data).Concat(new byte[4]).ToArray();
        }

        /// <summary>Reads one RPC parameter value (TYPE_INFO then data): the callers send strings only.</summary>
        public static object ReadValue(byte[] m, ref int p)
        {
            byte t = m[p++];
            if (t != 0xE7 && t != 0xEF && t != 0xA7 && t != 0xAF)   // n/var/char
            {
                // Parameters of any non-character type are rejected, though SQL Server accepts
                // them.
                throw new NotSupportedException("type 0x" + t.ToString("X2"));
            }
            int max = BitConverter.ToUInt16(m, p);
            p += 2 + 5;   // max length, collation
            byte[] data;
            if (max == 0xFFFF)
            {
                ulong total = BitConverter.ToUInt64(m, p);
                p += 8;
                if (total == ulong.MaxValue) return DBNull.Value;
                var plp = new MemoryStream();
                for (int chunk; (chunk = BitConverter.ToInt32(m, p)) != 0; p += chunk) { p += 4; plp.Write(m, p, chunk); }
                p += 4;
                data = plp.ToArray();
            }
            else
            {
                int len = BitConverter.ToUInt16(m, p);
                p += 2;
                if (len == 0xFFFF) return DBNull.Value;
                data = new byte[len];
                Buffer.BlockCopy(m, p, data, 0, len);
                p += len;
            }
            return t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.Default.GetString(data);
        }

        public static void MapError(Exception e, out int number, out string text)
        {
            // Only missing tables, missing columns and syntax errors get SQL Server's numbers;
            // every other failure comes back as 50000 with SQLite's text.
            string msg = e.Message.Replace("SQLite error", "").Trim();
            Match m;
            if ((m = Regex.Match(msg, @"no such table: (?:main\.)?(\S+)")).Success) { number = 208; text = "Invalid object name '" + m.Groups[1].Value + "'."; }
            else if ((m = Regex.Match(msg, @"no such column: (\S+)")).Success) { number = 207; text = "Invalid column name '" + m.Groups[1].Value + "'."; }
            else if ((m = Regex.Match(msg, "near \"([^\"]*)\": syntax error")).Success) { number = 102; text = "Incorrect syntax near '" + m.Groups[1].Value + "'."; }
            else { number = 50000; text = msg; }
        }
    }

    /// <summary>T-SQL text made into SQLite text with the same meaning, for what the callers send.</summary>
    static class Tsql
    {
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "WHERE", "AND", "OR", "NOT", "ON", "AS", "IN", "BY", "THEN", "ELSE", "WHEN", "CASE", "SET", "LIKE", "FROM", "IS", "VALUES", "RETURN" };

        static List<string> Tokenize(string s)
        {
            var t = new List<string>();
            for (int i = 0, j; i < s.Length; i = j)
            {
                char c = s[i];
                j = i + 1;
                if (char.IsWhiteSpace(c)) { while (j < s.Length && char.IsWhiteSpace(s[j])) j++; t.Add(" "); continue; }
                if (c == '-' && j < s.Length && s[j] == '-') { j = s.IndexOf('\n', i); if (j < 0) j = s.Length; t.Add(" "); continue; }
                if (c == '/' && j < s.Length && s[j] == '*') { j = s.IndexOf("*/", j); j = j < 0 ? s.Length : j + 2; t.Add(" "); continue; }
                if ((c == 'N' || c == 'n') && j < s.Length && s[j] == '\'') { i = j; c = '\''; j = i + 1; }   // N'...' is '...'
                if (c == '\'')
                {
                    while (j < s.Length && (s[j] != '\'' || (j + 1 < s.Length && s[j + 1] == '\'' && ++j > 0))) j++;
                    j = Math.Min(j + 1, s.Length);
                }
                else if (c == '[' || c == '"')
                {
                    j = s.IndexOf(c == '[' ? ']' : '"', j);
                    j = j < 0 ? s.Length : j + 1;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#')
                {
                    while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '@' || s[j] == '#' || s[j] == '$')) j++;
                }
                t.Add(s.Substring(i, j - i));
            }
            return t;
        }

        /// <summary>The statements of a batch, split at semicolons outside literals and names.</summary>
        public static IEnumerable<string> Split(string sql)
        {
            var part = new StringBuilder();
            foreach (string tok in Tokenize(sql).Concat(new[] { ";" }))
            {
                if (tok != ";") { part.Append(tok); continue; }
                if (part.ToString().Trim().Length > 0) yield return part.ToString();
                part.Clear();
            }
        }

        static bool IsWord(string t) { return t.Length > 0 && (char.IsLetterOrDigit(t[0]) || t[0] == '_' || t[0] == '@' || t[0] == '[' || t[0] == '"' || t[0] == '\''); }
        static int Next(List<string> t, int i) { do i++; while (i < t.Count && t[i] == " "); return i; }
        static int Prev(List<string> t, int i) { do i--; while (i >= 0 && t[i] == " "); return i; }
        static string At(List<string> t, int i) { return i >= 0 && i < t.Count ? t[i] : ""; }

        static int Match(List<string> t, int i, int step)
        {
            string open = t[i];
            for (int depth = 0; i >= 0 && i < t.Count; i += step)
            {
                if (t[i] == "(" || t[i] == ")") depth += t[i] == open ? 1 : -1;
                if (depth == 0) return i;
            }
            throw new InvalidOperationException("Incorrect syntax: unbalanced parentheses.");
        }

        // A primary expression: literal, [schema.]name, name(...), or (...)
        static int StartOf(List<string> t, int i)
        {
            if (t[i] == ")")
            {
                i = Match(t, i, -1);
                int f = Prev(t, i);
                return f >= 0 && IsWord(t[f]) && !Keywords.Contains(t[f]) ? f : i;
            }
            while (At(t, i - 1) == "." && IsWord(At(t, i - 2))) i -= 2;
            return i;
        }

        static int EndOf(List<string> t, int i)
        {
            if (t[i] == "(") return Match(t, i, 1);
            while (At(t, i + 1) == "." && IsWord(At(t, i + 2))) i += 2;
            int n = Next(t, i);
            return At(t, n) == "(" && !Keywords.Contains(t[i]) ? Match(t, n, 1) : i;
        }

        public static string Translate(string statement)
        {
            var t = Tokenize(statement);
            for (int i = 0; i < t.Count; i++)
            {
                string u = t[i].ToUpperInvariant(), next = At(t, Next(t, i));
                // LEFT and RIGHT are renamed only when a parenthesis follows, so LEFT JOIN keeps
                // its meaning.
                if ((u == "LEFT" || u == "RIGHT") && next == "(") t[i] = "tsql_" + u.ToLowerInvariant();
                else if (u == "SUBSTRING" && next == "(") t[i] = "substr";
                else if ((u == "DBO" || u == "[DBO]") && At(t, i + 1) == ".") t.RemoveRange(i--, 2);
                else if (u == "INFORMATION_SCHEMA" && At(t, i + 1) == "." && IsWord(At(t, i + 2))) { t[i] = "information_schema_" + t[i + 2]; t.RemoveRange(i + 1, 2); }
            }
            // string + string is concatenation in T-SQL: a + b becomes tsql_plus(a, b), left to right
            for (int k = t.IndexOf("+"); k >= 0; k = t.IndexOf("+", k + 1))
            {
                int l = Prev(t, k), r = Next(t, k);
                if (l < 0 || r >= t.Count || !(IsWord(t[l]) || t[l] == ")") || Keywords.Contains(t[l])) continue;
                l = StartOf(t, l);
                for (int o = Prev(t, l); o > 0 && (t[o] == "*" || t[o] == "/" || t[o] == "%"); o = Prev(t, l)) l = StartOf(t, Prev(t, o));
                r = EndOf(t, r);
                for (int o = Next(t, r); o < t.Count && (t[o] == "*" || t[o] == "/" || t[o] == "%"); o = Next(t, r)) r = EndOf(t, Next(t, o));
                var call = new List<string> { "tsql_plus", "(" };
                call.AddRange(t.GetRange(l, k - l));
                call.Add(",");
                call.AddRange(t.GetRange(k + 1, r - k));
                call.Add(")");
                t.RemoveRange(l, r - l + 1);
                t.InsertRange(l, call);
                k = l;
            }
            return string.Concat(t);
        }
    }

    [SqliteFunction(Name = "tsql_plus", Arguments = 2, FuncType = FunctionType.Scalar)]
    class TsqlPlus : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] == null || a[1] == null || a[0] is DBNull || a[1] is DBNull) return DBNull.Value;
            if (a[0] is string && a[1] is string) return (string)a[0] + (string)a[1];
            if (a[0] is long && a[1] is long) return (long)a[0] + (long)a[1];
            // A string and a number are added as doubles, so '1' + 2 gives 3.0, where SQL Server
            // converts by type precedence and gives the int 3.
            return Convert.ToDouble(a[0], CultureInfo.InvariantCulture) + Convert.ToDouble(a[1], CultureInfo.InvariantCulture);
        }
    }

    [SqliteFunction(Name = "tsql_left", Arguments = 2, FuncType = FunctionType.Scalar)]
    class TsqlLeft : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] == null || a[1] == null || a[0] is DBNull || a[1] is DBNull) return DBNull.Value;
            string s = Convert.ToString(a[0], CultureInfo.InvariantCulture);
            int n = Convert.ToInt32(a[1]);
            if (n < 0) throw new ArgumentException("Invalid length parameter passed to the left function.");
            return n >= s.Length ? s : s.Substring(0, n);
        }
    }

    [SqliteFunction(Name = "tsql_right", Arguments = 2, FuncType = FunctionType.Scalar)]
    class TsqlRight : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] == null || a[1] == null || a[0] is DBNull || a[1] is DBNull) return DBNull.Value;
            string s = Convert.ToString(a[0], CultureInfo.InvariantCulture);
            int n = Convert.ToInt32(a[1]);
            if (n < 0) throw new ArgumentException("Invalid length parameter passed to the right function.");
            return n >= s.Length ? s : s.Substring(s.Length - n);
        }
    }
}
