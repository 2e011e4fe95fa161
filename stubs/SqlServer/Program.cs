// A stand-in for SQL Server, for this project's runs and tests on a machine without one. It speaks
// only the part of TDS 7.4 that System.Data.SqlClient uses for the project's calls (PRELOGIN with no
// encryption, LOGIN7 with no login check, SQL batches, RPC calls of sp_executesql) and hands every
// statement to PostgreSQL: `exec [name] args` becomes `select * from name(args)`, and a function
// that returns one refcursor has that cursor's rows sent instead.
// Start: dotnet SqlServer.dll "<PostgreSQL connection string>" [port, 1433 unless given]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

var listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 1433);
listener.Start();
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client, args[0]).Run());
}

class Session(TcpClient client, string postgres)
{
    static readonly Regex Exec = new(@"^\s*exec\s+\[?(\w+)\]?(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    readonly Stream stream = client.GetStream();
    int packetSize = 4096;

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = Receive();
                if (type == 0x12) Send(PreLogin());
                else if (type == 0x10) { packetSize = BitConverter.ToInt32(data, 8); Send(Login()); }
                else if (type == 0x01) Send(Execute(Encoding.Unicode.GetString(data.AsSpan(BitConverter.ToInt32(data, 0))), [], false));
                else if (type == 0x03) Send(Rpc(data));
            }
        }
        catch (IOException) { }
        finally { client.Dispose(); }
    }

    // One message: the bodies of its packets up to the one marked end of message.
    (byte, byte[]) Receive()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 1) == 0);
        return (header[0], message.ToArray());
    }

    void Send(byte[] reply)
    {
        int size = packetSize - 8, at = 0;
        for (byte id = 1; ; id++)
        {
            int n = Math.Min(size, reply.Length - at);
            bool last = at + n == reply.Length;
            stream.Write([0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id, 0]);
            stream.Write(reply, at, n);
            at += n;
            if (last) return;
        }
    }

    // VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off), then their values.
    static byte[] PreLogin() =>
        [0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0];

    static byte[] Login()
    {
        var w = new BinaryWriter(new MemoryStream());
        w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
        const string name = "SqlServer stand-in";
        w.Write((byte)0xAD); w.Write((ushort)(10 + name.Length * 2)); w.Write((byte)1);
        w.Write([0x74, 0, 0, 4]); ByteText(w, name); w.Write([15, 0, 0x07, 0xD0]);
        Done(w, 0xFD, 0, 0);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    // An RPC call of sp_executesql: the statement, the declarations, then the named values.
    byte[] Rpc(byte[] d)
    {
        // The procedure is taken to be named by id and is skipped unread, so every RPC runs as
        // sp_executesql, where SQL Server runs the procedure it names.
        int p = BitConverter.ToInt32(d, 0) + 4 + 2;
        var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        var statement = "";
        for (int i = 0; p < d.Length; i++)
        {
            var name = Encoding.Unicode.GetString(d, p + 1, d[p] * 2);
            p += 1 + d[p] * 2 + 1;
            var value = Value(d, ref p);
            if (i == 0) statement = (string)value;
            else if (i > 1) values[name] = value;
        }
        return Execute(statement, values, true);
    }

    static object Value(byte[] d, ref int p)
    {
        byte type = d[p++];
        if (type == 0xE7)
        {
            int length = BitConverter.ToUInt16(d, p + 7);
            p += 9;
            if (length == 0xFFFF) return DBNull.Value;
            p += length;
            return Encoding.Unicode.GetString(d, p - length, length);
        }
        if (type == 0x6F)
        {
            int length = d[p + 1];
            p += 2 + length;
            if (length == 0) return DBNull.Value;
            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, p - 8)).AddTicks(BitConverter.ToUInt32(d, p - 4) * TimeSpan.TicksPerSecond / 300);
        }
        // Parameters other than nvarchar and datetime throw here; Run does not catch this, so the
        // connection is closed, where SQL Server accepts every parameter type.
        throw new NotSupportedException($"parameter type 0x{type:X2}");
    }

    byte[] Execute(string sql, Dictionary<string, object> values, bool rpc)
    {
        var w = new BinaryWriter(new MemoryStream());
        try
        {
            using var pg = new NpgsqlConnection(postgres);
            pg.Open();
            using var transaction = pg.BeginTransaction();
            var command = new NpgsqlCommand(sql, pg, transaction);
            var exec = Exec.Match(sql);
            if (exec.Success)
            {
                // The values go untyped, so the function's signature gives them their type.
                var arguments = Regex.Replace(exec.Groups[2].Value, @"@\w+", a =>
                {
                    command.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = Text(values[a.Value]) });
                    return "$" + command.Parameters.Count;
                });
                command.CommandText = $"select * from {exec.Groups[1].Value}({arguments})";
            }
            var (columns, rows, count) = Read(command);
            if (exec.Success && columns.Length == 1 && columns[0].Type == "refcursor" && rows.Count == 1)
                (columns, rows, count) = Read(new NpgsqlCommand($"fetch all from \"{rows[0][0]}\"", pg, transaction));
            transaction.Commit();
            if (columns.Length > 0) Rows(w, columns, rows);
            if (!rpc) Done(w, 0xFD, 0x10, count);
            else
            {
                Done(w, 0xFF, 0x10, count);
                w.Write((byte)0x79); w.Write(0);
                Done(w, 0xFE, 0, 0);
            }
        }
        catch (Exception e)
        {
            w = new BinaryWriter(new MemoryStream());
            const string server = "stand-in";
            w.Write((byte)0xAA); w.Write((ushort)(14 + 2 * (e.Message.Length + server.Length)));
            // Every failure goes back as error 50000, state 1, severity 16 with the exception's
            // message; SQL Server sends each error's own number.
            w.Write(50000); w.Write((byte)1); w.Write((byte)16);
            w.Write((ushort)e.Message.Length); w.Write(Encoding.Unicode.GetBytes(e.Message));
            ByteText(w, server); ByteText(w, ""); w.Write(1);
            Done(w, rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0);
        }
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static string Text(object value) =>
        value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);

    static ((string Name, string Type, Type Clr)[], List<object[]>, long) Read(NpgsqlCommand command)
    {
        using var reader = command.ExecuteReader();
        var columns = Enumerable.Range(0, reader.FieldCount).Select(i => (reader.GetName(i), reader.GetDataTypeName(i), reader.GetFieldType(i))).ToArray();
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[columns.Length];
            reader.GetValues(row);
            rows.Add(row);
        }
        return (columns, rows, columns.Length > 0 ? rows.Count : reader.RecordsAffected);
    }

    // How a column goes back: 'i' int, 'l' bigint, 'd' decimal, 't' datetime, 's' nvarchar.
    static char Kind(Type clr) =>
        clr == typeof(int) || clr == typeof(short) ? 'i' : clr == typeof(long) ? 'l' : clr == typeof(decimal) ? 'd'
        : clr == typeof(DateTime) || clr == typeof(DateOnly) ? 't' : 's';

    // COLMETADATA, then a ROW token a row; a decimal column takes the largest scale among its rows.
    static void Rows(BinaryWriter w, (string Name, string Type, Type Clr)[] columns, List<object[]> rows)
    {
        var kinds = columns.Select(c => Kind(c.Clr)).ToArray();
        var scales = new byte[columns.Length];
        w.Write((byte)0x81); w.Write((ushort)columns.Length);
        for (int i = 0; i < columns.Length; i++)
        {
            w.Write(0u); w.Write((ushort)1);
            switch (kinds[i])
            {
                case 'i': w.Write([0x26, 4]); break;
                case 'l': w.Write([0x26, 8]); break;
                case 'd':
                    scales[i] = rows.Select(r => r[i] is decimal v ? v.Scale : (byte)0).DefaultIfEmpty().Max();
                    // Precision is always 38 and scale the largest in the rows, where SQL Server
                    // reports the column's declared precision and scale.
                    w.Write([0x6A, 17, 38, scales[i]]);
                    break;
                case 't': w.Write([0x6F, 8]); break;
                // Any other type, a boolean for one, goes back as nvarchar(4000) text such as
                // True, where SQL Server sends the column's own type.
                default: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break;
            }
            ByteText(w, columns[i].Name);
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                var value = row[i];
                if (value is DBNull) { if (kinds[i] == 's') w.Write((ushort)0xFFFF); else w.Write((byte)0); continue; }
                switch (kinds[i])
                {
                    case 'i': w.Write((byte)4); w.Write(Convert.ToInt32(value)); break;
                    case 'l': w.Write((byte)8); w.Write((long)value); break;
                    case 'd':
                        var number = (decimal)value;
                        var digits = BigInteger.Parse(Math.Abs(number).ToString(CultureInfo.InvariantCulture).Replace(".", ""))
                            * BigInteger.Pow(10, scales[i] - number.Scale);
                        var bytes = new byte[16];
                        digits.TryWriteBytes(bytes, out _, isUnsigned: true);
                        w.Write((byte)17); w.Write((byte)(number < 0 ? 0 : 1)); w.Write(bytes);
                        break;
                    case 't':
                        var date = value is DateOnly day ? day.ToDateTime(TimeOnly.MinValue) : (DateTime)value;
                        w.Write((byte)8); w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
                        w.Write((uint)(date.TimeOfDay.Ticks * 300 / TimeSpan.TicksPerSecond));
                        break;
                    default:
                        var text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                        w.Write((ushort)text.Length); w.Write(text);
                        break;
                }
            }
        }
    }

    static void ByteText(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
    }

    static void Done(BinaryWriter w, byte token, ushort status, long count)
    {
        w.Write(token); w.Write(status); w.Write((ushort)0xC1); w.Write(count);
    }
}
