// Stand-in for SQL Server, which can't be had here: a small TDS (SQL Server wire protocol) listener
// on 127.0.0.1 that runs each query on SQLite. Usage: SqlServer [port] [database file] [schema script]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
string dbFile = args.Length > 1 ? args[1] : "cms.db";
if (!File.Exists(dbFile) && args.Length > 2)
{
    using var db = new SqliteConnection("Data Source=" + dbFile);
    db.Open();
    using var cmd = db.CreateCommand();
    cmd.CommandText = File.ReadAllText(args[2]);
    cmd.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, database {dbFile}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new TdsSession(client, dbFile).Run());
}

class TdsSession(TcpClient client, string dbFile)
{
    const int PacketSize = 4096;
    readonly Stream net = client.GetStream();
    readonly SqliteConnection db = new("Data Source=" + dbFile);

    public void Run()
    {
        using (client)
        using (db)
        {
            try
            {
                db.Open();
                while (true)
                {
                    var (type, msg) = ReadMessage();
                    var reply = new Reply();
                    switch (type)
                    {
                        case 0x12: Prelogin(reply); break;
                        case 0x10: Login(reply); break;
                        case 0x01: Execute(reply, Encoding.Unicode.GetString(msg, HeadersLength(msg), msg.Length - HeadersLength(msg)), []); break;
                        case 0x03: Rpc(reply, msg); break;
                        case 0x06: reply.Done(0x20, 0); break;
                        default: return;
                    }
                    Send(reply.ToArray());
                }
            }
            catch (EndOfStreamException) { }
            catch (IOException) { }
        }
    }

    (byte, byte[]) ReadMessage()
    {
        var msg = new MemoryStream();
        byte type, status;
        do
        {
            var header = new byte[8];
            net.ReadExactly(header);
            type = header[0];
            status = header[1];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            net.ReadExactly(body);
            msg.Write(body);
        } while ((status & 0x01) == 0);
        return (type, msg.ToArray());
    }

    void Send(byte[] data)
    {
        int chunk = PacketSize - 8;
        for (int pos = 0, id = 1; ; pos += chunk, id++)
        {
            int len = Math.Min(chunk, data.Length - pos);
            bool last = pos + len >= data.Length;
            net.Write([0x04, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, (byte)id, 0]);
            net.Write(data, pos, len);
            if (last) break;
        }
    }

    static int HeadersLength(byte[] msg) => BitConverter.ToInt32(msg, 0);

    static void Prelogin(Reply r)
    {
        // VERSION at 11 (6 bytes), ENCRYPTION at 17 (1 byte: not supported), terminator
        r.W.Write([0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02]);
    }

    /// <summary>
    /// Unlike SQL Server, login checks no user name or password: every login succeeds and gets the
    /// same fixed environment tokens.
    /// </summary>
    static void Login(Reply r)
    {
        r.Token(0xE3, w => { w.Write((byte)1); Reply.BVarChar(w, "master"); Reply.BVarChar(w, ""); });
        r.Token(0xE3, w => { w.Write((byte)7); w.Write((byte)5); w.Write([0x09, 0x04, 0xD0, 0x00, 0x34]); w.Write((byte)0); });
        r.Token(0xAD, w => { w.Write((byte)1); w.Write([0x74, 0, 0, 0x04]); Reply.BVarChar(w, "SQL Server"); w.Write([15, 0, 0, 0]); });
        r.Token(0xE3, w => { w.Write((byte)4); Reply.BVarChar(w, PacketSize.ToString()); Reply.BVarChar(w, PacketSize.ToString()); });
        r.Done(0, 0);
    }

    void Rpc(Reply reply, byte[] msg)
    {
        int pos = HeadersLength(msg);
        int nameLength = BitConverter.ToUInt16(msg, pos);
        pos += 2;
        int procId = nameLength == 0xFFFF ? BitConverter.ToUInt16(msg, pos) : -1;
        pos += (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2;
        var values = new List<(string, object)>();
        while (pos < msg.Length)
        {
            string name = Encoding.Unicode.GetString(msg, pos + 1, msg[pos] * 2);
            pos += 1 + msg[pos] * 2 + 1;
            values.Add((name, ReadValue(msg, ref pos)));
        }
        // Only sp_executesql is served here, whereas SQL Server runs any stored procedure called
        // by RPC.
        if (procId != 10)
            reply.Error("Only sp_executesql is served");
        else
            Execute(reply, (string)values[0].Item2, values.Skip(2).ToList());
    }

    static object ReadValue(byte[] msg, ref int pos)
    {
        byte type = msg[pos++];
        if (type == 0x26) // INTN
        {
            int len = msg[pos + 1];
            pos += 2 + len;
            return len switch { 0 => DBNull.Value, 1 => msg[pos - 1], 2 => BitConverter.ToInt16(msg, pos - 2), 4 => BitConverter.ToInt32(msg, pos - 4), _ => BitConverter.ToInt64(msg, pos - 8) };
        }
        // Only integer and Unicode string parameters are read, and other types throw here, while
        // SQL Server accepts them.
        if (type != 0xE7 && type != 0xEF) // NVARCHAR, NCHAR
            throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        bool plp = BitConverter.ToUInt16(msg, pos) == 0xFFFF;
        pos += 7;
        if (!plp)
        {
            int len = BitConverter.ToUInt16(msg, pos);
            pos += 2;
            if (len == 0xFFFF) return DBNull.Value;
            pos += len;
            return Encoding.Unicode.GetString(msg, pos - len, len);
        }
        bool isNull = BitConverter.ToUInt64(msg, pos) == ulong.MaxValue;
        pos += 8;
        if (isNull) return DBNull.Value;
        var text = new MemoryStream();
        for (int len; (len = BitConverter.ToInt32(msg, pos)) > 0; pos += len)
            text.Write(msg, pos += 4, len);
        pos += 4;
        return Encoding.Unicode.GetString(text.ToArray());
    }

    void Execute(Reply reply, string sql, List<(string, object)> parameters)
    {
        try
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = Adapt(sql);
            foreach (var (name, value) in parameters)
                cmd.Parameters.AddWithValue(name, value);
            using var r = cmd.ExecuteReader();
            do
            {
                if (r.FieldCount == 0) continue;
                reply.W.Write((byte)0x81);
                reply.W.Write((ushort)r.FieldCount);
                for (int i = 0; i < r.FieldCount; i++)
                {
                    // Every column is described as NVARCHAR(8000) and every value is sent as its
                    // invariant-culture text, whatever its SQLite type; SQL Server describes and
                    // sends each column in its own type.
                    reply.W.Write(0);
                    reply.W.Write((ushort)1);
                    reply.W.Write((byte)0xE7);
                    reply.W.Write((ushort)8000);
                    reply.W.Write([0x09, 0x04, 0xD0, 0x00, 0x34]);
                    Reply.BVarChar(reply.W, r.GetName(i));
                }
                long rows = 0;
                for (; r.Read(); rows++)
                {
                    reply.W.Write((byte)0xD1);
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        if (r.IsDBNull(i)) { reply.W.Write((ushort)0xFFFF); continue; }
                        var bytes = Encoding.Unicode.GetBytes(Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture));
                        reply.W.Write((ushort)bytes.Length);
                        reply.W.Write(bytes);
                    }
                }
                reply.Done(0x11, rows);
            } while (r.NextResult());
            reply.Done(r.RecordsAffected >= 0 ? 0x10 : 0, Math.Max(r.RecordsAffected, 0));
        }
        catch (SqliteException e)
        {
            reply.Reset();
            reply.Error(e.Message);
        }
    }

    // T-SQL forms that SQLite lacks: SELECT TOP n, and + joining strings beside a quoted literal or a CAST.
    static string Adapt(string sql)
    {
        // Only a TOP n at the very start of the statement becomes LIMIT; a TOP inside a subquery
        // reaches SQLite unchanged, while SQL Server accepts it there.
        var top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (top.Success)
            sql = "select " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value;
        var parts = Regex.Split(sql, "('(?:[^']|'')*')");
        for (int i = 0; i < parts.Length; i += 2)
        {
            if (i > 0)
                parts[i] = Regex.Replace(parts[i], @"^(\s*)\+", "$1||");
            if (i < parts.Length - 1)
                parts[i] = Regex.Replace(parts[i], @"\+(\s*)$", "||$1");
            parts[i] = Regex.Replace(parts[i], @"\+(?=\s*CAST\s*\()", "||", RegexOptions.IgnoreCase);
            parts[i] = Regex.Replace(parts[i], @"(CAST\s*\((?:[^()]|\([^()]*\))*\)\s*)\+", "$1||", RegexOptions.IgnoreCase);
        }
        return string.Concat(parts);
    }
}

class Reply
{
    MemoryStream buffer = new();
    public BinaryWriter W;

    public Reply() => W = new BinaryWriter(buffer);

    public byte[] ToArray() { W.Flush(); return buffer.ToArray(); }

    public void Reset() { buffer = new(); W = new BinaryWriter(buffer); }

    public static void BVarChar(BinaryWriter w, string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }

    // A token with its 2-byte length.
    public void Token(byte type, Action<BinaryWriter> body)
    {
        var data = new MemoryStream();
        var w = new BinaryWriter(data);
        body(w);
        w.Flush();
        W.Write(type);
        W.Write((ushort)data.Length);
        W.Write(data.ToArray());
    }

    public void Done(int status, long count)
    {
        W.Write((byte)0xFD);
        W.Write((ushort)status);
        W.Write((ushort)0xC1);
        W.Write(count);
    }

    public void Error(string message)
    {
        Token(0xAA, w =>
        {
            // Every error carries number 50000 and severity 16 with SQLite's message, where SQL
            // Server reports its own error numbers and severities.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(w, "");
            BVarChar(w, "");
            w.Write(0);
        });
        Done(0x02, 0);
    }
}
