// Stand-in for SQL Server (for the IS-FOX Encrypt Database Manager's tests and local runs):
// speaks enough TDS 7.4 for System.Data.SqlClient (PRELOGIN, LOGIN7 with SQL authentication, SQL batches,
// attention) and keeps each database in a SQLite file <dataFolder>/<db>.sqlite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer : IDisposable
    {
        readonly string dataFolder, login, password;
        readonly List<TdsSession> sessions = new List<TdsSession>();
        TcpListener listener;
        volatile bool running;
        int port, lastSpid = 50;

        public TdsServer(int port, string dataFolder, string login, string password)
        {
            this.port = port;
            this.dataFolder = dataFolder;
            this.login = login;
            this.password = password;
        }

        /// <summary>The actual port after Start().</summary>
        public int Port { get { return port; } }

        public void Start()
        {
            Directory.CreateDirectory(dataFolder);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            new Thread(AcceptLoop) { IsBackground = true, Name = "TDS accept" }.Start();
        }

        public void Stop()
        {
            running = false;
            try { if (listener != null) listener.Stop(); } catch (Exception) { }
            TdsSession[] open;
            lock (sessions) { open = sessions.ToArray(); sessions.Clear(); }
            foreach (var s in open) s.Close();
        }

        public void Dispose() { Stop(); }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { if (running) continue; return; }
                var session = new TdsSession(this, client, Interlocked.Increment(ref lastSpid));
                lock (sessions) sessions.Add(session);
                new Thread(session.Run) { IsBackground = true, Name = "TDS session" }.Start();
            }
        }

        internal bool CheckLogin(string user, string pw) { return user == login && pw == password; }
        internal string DatabaseFile(string db) { return Path.Combine(dataFolder, db + ".sqlite"); }
        internal void Remove(TdsSession s) { lock (sessions) sessions.Remove(s); }
    }

    /// <summary>One client connection: its own socket, thread and SQLite connection.</summary>
    class TdsSession
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly byte[] Version = { 15, 0, 0x07, 0xD0 }; // 15.0.2000
        const string ServerName = "STANDIN";
        const byte Reply = 0x04;

        readonly TdsServer server;
        readonly TcpClient client;
        readonly Stream stream;
        readonly int spid;
        SqliteConnection db;
        string database = "master";
        int packetSize = 4096;

        public TdsSession(TdsServer server, TcpClient client, int spid)
        {
            this.server = server;
            this.client = client;
            this.spid = spid;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] msg;
                while ((msg = ReadMessage(out type)) != null)
                {
                    // Only PRELOGIN (0x12), LOGIN7 (0x10), SQL batches (0x01) and attention (0x06)
                    // are served. Any other request type, such as an RPC call, gets error 50000
                    // here, while SQL Server executes it.
                    if (type == 0x12) SendPreLoginReply();
                    else if (type == 0x10) { if (!Login(msg)) break; }
                    else if (type == 0x01) Batch(msg);
                    else if (type == 0x06) Send(Token(w => Done(w, 0x20, 0)));
                    else Send(Token(w => { Error(w, 50000, 16, "The SQL Server stand-in does not support TDS request type 0x" + type.ToString("X2") + "."); Done(w, 0x02, 0); }));
                }
            }
            catch (Exception) { }
            finally { Close(); server.Remove(this); }
        }

        public void Close()
        {
            try { client.Close(); } catch (Exception) { }
            lock (this)
            {
                if (db != null) { try { db.Dispose(); } catch (Exception) { } db = null; }
            }
        }

        // ---- packets ----

        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header, 8)) return null;
                if (body.Length == 0) type = header[0];
                int length = (header[2] << 8) | header[3];
                var payload = new byte[length - 8];
                if (!ReadExactly(payload, payload.Length)) return null;
                body.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            for (int done = 0; done < count;)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        void Send(byte[] data)
        {
            int chunk = packetSize - 8, offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(chunk, data.Length - offset);
                bool last = offset + n >= data.Length;
                var packet = new byte[n + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[4] = (byte)(spid >> 8);
                packet[5] = (byte)spid;
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            stream.Flush();
        }

        static byte[] Token(Action<BinaryWriter> write)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms)) write(w);
            return ms.ToArray();
        }

        // ---- PRELOGIN and LOGIN7 ----

        void SendPreLoginReply()
        {
            // options: VERSION(6), ENCRYPTION(1) = NOT_SUP, INSTOPT(1), THREADID(4), MARS(1), then the terminator
            byte[] ids = { 0x00, 0x01, 0x02, 0x03, 0x04 };
            // The reply always declares encryption not supported. A client that requires
            // encryption therefore cannot connect, where SQL Server can negotiate TLS.
            byte[][] values =
            {
                new byte[] { Version[0], Version[1], Version[2], Version[3], 0, 0 },
                new byte[] { 0x02 }, new byte[] { 0x00 }, BitConverter.GetBytes(spid), new byte[] { 0x00 },
            };
            Send(Token(w =>
            {
                int offset = ids.Length * 5 + 1;
                for (int i = 0; i < ids.Length; i++)
                {
                    w.Write(ids[i]);
                    WriteUInt16BE(w, offset);
                    WriteUInt16BE(w, values[i].Length);
                    offset += values[i].Length;
                }
                w.Write((byte)0xFF);
                foreach (var v in values) w.Write(v);
            }));
        }

        static void WriteUInt16BE(BinaryWriter w, int v) { w.Write((byte)(v >> 8)); w.Write((byte)v); }

        bool Login(byte[] msg)
        {
            Func<int, int> u16 = off => msg[off] | (msg[off + 1] << 8);
            Func<int, string> text = pos => Encoding.Unicode.GetString(msg, u16(pos), u16(pos + 2) * 2);
            int requested = BitConverter.ToInt32(msg, 8);
            bool integrated = (msg[25] & 0x80) != 0;
            string user = text(40);
            var pw = new byte[u16(46) * 2];
            Buffer.BlockCopy(msg, u16(44), pw, 0, pw.Length);
            for (int i = 0; i < pw.Length; i++)
            {
                int b = pw[i] ^ 0xA5;
                pw[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            string dbName = text(68);
            // SqlClient asks for SESSIONRECOVERY and GLOBALTRANSACTIONS in a FeatureExt; it needs no FEATUREEXTACK, so none is sent.
            if (integrated || !server.CheckLogin(user, Encoding.Unicode.GetString(pw)))
            {
                // Windows (integrated) authentication always ends in error 18456 here, whereas SQL
                // Server can accept it.
                Send(Token(w => { Error(w, 18456, 14, "Login failed for user '" + user + "'.", 0); Done(w, 0x02, 0); }));
                return false;
            }
            database = dbName.Length == 0 ? "master" : dbName;
            lock (this)
            {
                // A database name that has no file gets a new empty SQLite file, where SQL Server
                // refuses a login to a database it does not have.
                db = new SqliteConnection("Data Source=" + server.DatabaseFile(database) + ";Version=3;Default Timeout=30");
                db.Open();
            }
            int oldSize = packetSize;
            // Any requested packet size is granted as it stands. SQL Server keeps the size between
            // 512 and 32767 bytes.
            int newSize = requested == 0 ? 4096 : requested;
            Send(Token(w =>
            {
                EnvChange(w, 1, database, "master");
                EnvChange(w, 7, Collation, new byte[0]);
                EnvChange(w, 4, newSize.ToString(), oldSize.ToString());
                var ack = Token(a =>
                {
                    a.Write((byte)1);                                 // interface: SQL_TSQL
                    a.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });   // TDS 7.4
                    BVarChar(a, "SQL Server stand-in");
                    a.Write(Version);
                });
                w.Write((byte)0xAD);
                w.Write((ushort)ack.Length);
                w.Write(ack);
                Done(w, 0, 0);
            }));
            packetSize = newSize;
            return true;
        }

        // ---- SQL batches ----

        void Batch(byte[] msg)
        {
            int headers = BitConverter.ToInt32(msg, 0);
            string sql = Encoding.Unicode.GetString(msg, headers, msg.Length - headers);
            Send(Token(w =>
            {
                var statements = SqlRewriter.Split(sql);
                if (statements.Count == 0) Done(w, 0, 0);
                for (int i = 0; i < statements.Count; i++)
                {
                    int more = i < statements.Count - 1 ? 0x01 : 0x00;
                    try { Execute(w, SqlRewriter.Rewrite(statements[i], ColumnLength, database), more); }
                    catch (Exception ex)
                    {
                        var e = MapError(ex);
                        Error(w, e.Key, 16, e.Value);
                        Done(w, 0x02, 0);
                        break;
                    }
                }
            }));
        }

        void Execute(BinaryWriter w, string sql, int more)
        {
            string verb = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
            using (var cmd = new SqliteCommand(sql, db))
            using (var reader = cmd.ExecuteReader())
            {
                int n = reader.FieldCount;
                if (n == 0)
                {
                    reader.Close();
                    bool counts = verb == "INSERT" || verb == "UPDATE" || verb == "DELETE" || verb == "REPLACE";
                    if (counts) Done(w, 0x10 | more, Math.Max(0, reader.RecordsAffected));
                    else Done(w, more, 0);
                    return;
                }
                var rows = new List<object[]>();
                while (reader.Read())
                {
                    var row = new object[n];
                    for (int i = 0; i < n; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
                var types = new char[n];
                w.Write((byte)0x81);
                w.Write((ushort)n);
                for (int i = 0; i < n; i++)
                {
                    // Column types come from the SQLite declared type and the values actually
                    // read. Dates and other non-numeric values go out as NVARCHAR text and
                    // decimals as FLOAT. SQL Server instead sends each column's own type, such as
                    // DATETIME or DECIMAL.
                    types[i] = ColumnType(reader.GetDataTypeName(i) ?? "", rows, i);
                    w.Write(0u);            // user type
                    w.Write((ushort)0x0001); // flags: nullable
                    switch (types[i])
                    {
                        case 'b': w.Write((byte)0x68); w.Write((byte)1); break;
                        case 'i': w.Write((byte)0x26); w.Write((byte)4); break;
                        case 'l': w.Write((byte)0x26); w.Write((byte)8); break;
                        case 'f': w.Write((byte)0x6D); w.Write((byte)8); break;
                        case 'x': w.Write((byte)0xA5); w.Write((ushort)8000); break;
                        default: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break;
                    }
                    string name = reader.GetName(i) ?? "";
                    BVarChar(w, name.Length > 128 ? name.Substring(0, 128) : name);
                }
                foreach (var row in rows)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < n; i++) WriteValue(w, types[i], row[i]);
                }
                Done(w, 0x10 | more, rows.Count);
            }
        }

        // b = BIT, i = INT, l = BIGINT, f = FLOAT, x = VARBINARY, s = NVARCHAR
        static char ColumnType(string declared, List<object[]> rows, int col)
        {
            declared = declared.ToLowerInvariant();
            if (declared.Contains("bit")) return 'b';
            bool any = false, allBool = true, allInt = true, allNumber = true, allBytes = true, fitsInt = true;
            foreach (var row in rows)
            {
                object v = row[col];
                if (v == null) continue;
                any = true;
                bool integral = v is long || v is int || v is short || v is byte || v is sbyte || v is ushort || v is uint;
                allBool &= v is bool;
                allInt &= integral;
                allNumber &= integral || v is double || v is float || v is decimal;
                allBytes &= v is byte[];
                if (integral) { long l = Convert.ToInt64(v); fitsInt &= l >= int.MinValue && l <= int.MaxValue; }
            }
            if (!any) return declared.Contains("bigint") ? 'l' : declared.Contains("int") ? 'i' : 's';
            if (allBool) return 'b';
            if (allInt) return fitsInt ? 'i' : 'l';
            if (allNumber) return 'f';
            return allBytes ? 'x' : 's';
        }

        static void WriteValue(BinaryWriter w, char type, object v)
        {
            if (v == null)
            {
                if (type == 'x' || type == 's') w.Write((ushort)0xFFFF);
                else w.Write((byte)0);
                return;
            }
            switch (type)
            {
                case 'b': w.Write((byte)1); w.Write((byte)(ToBool(v) ? 1 : 0)); break;
                case 'i': w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
                case 'l': w.Write((byte)8); w.Write(Convert.ToInt64(v)); break;
                case 'f': w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
                case 'x': var bytes = (byte[])v; w.Write((ushort)bytes.Length); w.Write(bytes); break;
                default:
                    string s = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                    var data = Encoding.Unicode.GetBytes(s);
                    w.Write((ushort)data.Length);
                    w.Write(data);
                    break;
            }
        }

        static bool ToBool(object v)
        {
            if (v is bool) return (bool)v;
            if (v is string) { var s = ((string)v).Trim(); return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase); }
            return Convert.ToDouble(v) != 0;
        }

        // COL_LENGTH(table, column) on the session's own connection: the declared length, or NULL.
        string ColumnLength(string table, string column)
        {
            using (var cmd = new SqliteCommand("PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")", db))
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    if (!string.Equals(Convert.ToString(r.GetValue(1)), column, StringComparison.OrdinalIgnoreCase)) continue;
                    string type = (Convert.ToString(r.GetValue(2)) ?? "").ToLowerInvariant();
                    var size = Regex.Match(type, @"\(\s*(\d+)");
                    // The number in the declared type is returned as it stands, so NVARCHAR(50)
                    // gives 50 where SQL Server's COL_LENGTH gives 100 bytes. A type without a
                    // size, such as DATETIME, gives -1 unless it names an integer or bit, where
                    // SQL Server gives its byte size.
                    if (size.Success) return size.Groups[1].Value;
                    return type.Contains("bigint") ? "8" : type.Contains("int") ? "4" : type.Contains("bit") ? "1" : "-1";
                }
            }
            return "NULL";
        }

        static KeyValuePair<int, string> MapError(Exception ex)
        {
            string message = ex.Message.Trim();
            var m = Regex.Match(message, @"no such table: (\S+)");
            if (m.Success) return new KeyValuePair<int, string>(208, "Invalid object name '" + m.Groups[1].Value + "'.");
            m = Regex.Match(message, @"(?:no such column|has no column named):? (\S+)");
            if (m.Success) return new KeyValuePair<int, string>(207, "Invalid column name '" + m.Groups[1].Value + "'.");
            string[] lines = message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return new KeyValuePair<int, string>(50000, lines.Length > 0 ? lines[lines.Length - 1] : ex.GetType().Name);
        }

        // ---- tokens ----

        static void Done(BinaryWriter w, int status, long rows)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)0);
            w.Write(rows);
        }

        static void Error(BinaryWriter w, int number, byte severity, string message, int line = 1)
        {
            var bytes = Token(b =>
            {
                b.Write(number);
                b.Write((byte)1);   // state
                b.Write(severity);  // class
                b.Write((ushort)message.Length);
                b.Write(Encoding.Unicode.GetBytes(message));
                BVarChar(b, ServerName);
                BVarChar(b, "");
                b.Write(line);      // line number (0 at login: the client reads it before it knows the TDS version)
            });
            w.Write((byte)0xAA);
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
        }

        static void EnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
        {
            EnvChange(w, type, Encoding.Unicode.GetBytes(newValue), Encoding.Unicode.GetBytes(oldValue), true);
        }

        static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue, bool chars = false)
        {
            int div = chars ? 2 : 1;
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write((byte)(newValue.Length / div)); w.Write(newValue);
            w.Write((byte)(oldValue.Length / div)); w.Write(oldValue);
        }

        static void BVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }
    }
}
