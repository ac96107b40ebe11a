// Stands in for Microsoft SQL Server for this solution: it answers, over TDS on 127.0.0.1:1433,
// only what Mono's SqlClient sends for LogDataBaseAccess.InsertLog (PRELOGIN, LOGIN7 and an
// sp_executesql RPC), and runs each statement on a SQLite database file.
// Usage: dotnet SqlServer.dll <schema.sql> <database file>
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

string connectionString = new SqliteConnectionStringBuilder { DataSource = args[1] }.ToString();
if (!File.Exists(args[1]))
{
    using var db = new SqliteConnection(connectionString);
    db.Open();
    var schema = db.CreateCommand();
    schema.CommandText = File.ReadAllText(args[0]);
    schema.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433, database {0}", args[1]);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
    using var stream = client.GetStream();
    using var db = new SqliteConnection(connectionString);
    db.Open();
    try
    {
        for (var message = Read(stream); message != null; message = Read(stream))
        {
            var reply = new BinaryWriter(new MemoryStream());
            switch (message[0])
            {
                case 0x12: // PRELOGIN: VERSION and ENCRYPTION options, encryption NOT_SUP
                    reply.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 });
                    break;
                case 0x10: // LOGIN7: any login is taken
                    byte[] name = Encoding.Unicode.GetBytes("SqlServer");
                    reply.Write((byte)0xAD); // LOGINACK, TDS 7.4
                    reply.Write((ushort)(10 + name.Length));
                    reply.Write(new byte[] { 1, 0x74, 0, 0, 4, (byte)(name.Length / 2) });
                    reply.Write(name);
                    reply.Write(new byte[] { 15, 0, 0, 0 });
                    // ENVCHANGE 7: the SQL collation, which the client needs for its RPCs
                    reply.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
                    Done(reply, 0xFD, 0, 0, 0);
                    break;
                case 0x03: // RPC sp_executesql: @stmt, @params, then the named parameters
                    var command = db.CreateCommand();
                    int position = 1 + BitConverter.ToInt32(message, 1) + 6;
                    for (int index = 0; position < message.Length; index++)
                    {
                        string parameter = Encoding.Unicode.GetString(message, position + 1, message[position] * 2);
                        position += 1 + message[position] * 2 + 1;
                        object value = ReadNVarChar(message, ref position);
                        if (index == 0)
                            command.CommandText = (string)value;
                        else if (index > 1)
                            command.Parameters.AddWithValue(parameter, value);
                    }
                    int rows = command.ExecuteNonQuery();
                    Done(reply, 0xFF, 0x11, 0xC3, rows); // DONEINPROC, DONE_MORE | DONE_COUNT, INSERT
                    Done(reply, 0xFE, 0, 0xC3, 0); // DONEPROC
                    break;
                default:
                    return;
            }
            Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
        }
    }
    catch (Exception ex)
    {
        Console.WriteLine(ex.Message);
    }
}

// One client message, its packets joined: the type, then the payloads.
static byte[] Read(Stream stream)
{
    var message = new MemoryStream();
    var header = new byte[8];
    do
    {
        if (stream.ReadAtLeast(header, 8, false) < 8)
            return null;
        if (message.Length == 0)
            message.WriteByte(header[0]);
        var payload = new byte[(header[2] << 8 | header[3]) - 8];
        stream.ReadExactly(payload);
        message.Write(payload);
    } while ((header[1] & 1) == 0);
    return message.ToArray();
}

static void Send(Stream stream, byte[] tokens)
{
    int length = tokens.Length + 8;
    stream.Write(new byte[] { 4, 1, (byte)(length >> 8), (byte)length, 0, 0, 1, 0 });
    stream.Write(tokens);
}

static void Done(BinaryWriter reply, byte token, ushort status, ushort command, long rows)
{
    reply.Write(token);
    reply.Write(status);
    reply.Write(command);
    reply.Write(rows);
}

// An NVARCHAR value (type 0xE7, max length, collation): 2-byte length, or PLP chunks for max 0xFFFF.
static object ReadNVarChar(byte[] message, ref int position)
{
    int maxLength = BitConverter.ToUInt16(message, position + 1);
    position += 8;
    var bytes = new MemoryStream();
    if (maxLength == 0xFFFF)
    {
        long total = BitConverter.ToInt64(message, position);
        position += 8;
        if (total == -1)
            return DBNull.Value;
        for (int chunk; (chunk = BitConverter.ToInt32(message, position)) > 0; position += 4 + chunk)
            bytes.Write(message, position + 4, chunk);
        position += 4;
    }
    else
    {
        int length = BitConverter.ToUInt16(message, position);
        position += 2;
        if (length == 0xFFFF)
            return DBNull.Value;
        bytes.Write(message, position, length);
        position += length;
    }
    return Encoding.Unicode.GetString(bytes.ToArray());
}
