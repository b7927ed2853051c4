// One client connection of the SQL Server stand-in: TDS 7.4 PRELOGIN (no encryption), LOGIN7
// checked against the logins, SQL batches, RPC sp_executesql with named parameters, and attention.
// Results go out as COLMETADATA / ROW / DONE tokens, SQLite errors as ERROR tokens.
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public sealed class TdsSession
{
    private const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06;
    private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

    private readonly TcpClient client;
    private readonly Dictionary<string, string> databases;
    private readonly Dictionary<string, string> logins;
    private NetworkStream stream;
    private SqliteConnection db;
    private int packetSize = 4096;

    public TdsSession(TcpClient client, Dictionary<string, string> databases, Dictionary<string, string> logins)
    {
        this.client = client;
        this.databases = databases;
        this.logins = logins;
    }

    public void Run()
    {
        using (client)
        {
            stream = client.GetStream();
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        case PreLogin:
                            SendPreLoginReply();
                            break;
                        case Login7:
                            if (!Login(message))
                            {
                                return;
                            }
                            break;
                        case SqlBatch:
                            int start = SkipAllHeaders(message);
                            Execute(Encoding.Unicode.GetString(message, start, message.Length - start), new Dictionary<string, object>(), false);
                            break;
                        case Rpc:
                            ExecuteRpc(message);
                            break;
                        case Attention:
                            var reply = new TdsWriter();
                            reply.Done(Done, DoneAttn, 0);
                            Send(reply);
                            break;
                        default:
                            var error = new TdsWriter();
                            // Message types other than these get an error reply, where SQL Server
                            // also handles transaction manager requests and bulk load.
                            error.Error(50000, 16, "The SQL Server stand-in does not take TDS messages of type " + type + ".");
                            error.Done(Done, DoneError, 0);
                            Send(error);
                            break;
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                db?.Dispose();
            }
        }
    }

    private byte[] ReadMessage(out byte type)
    {
        var message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadFully(header))
            {
                return null;
            }
            type = header[0];
            byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadFully(payload))
            {
                return null;
            }
            message.Write(payload);
            if ((header[1] & 0x01) != 0)
            {
                return message.ToArray();
            }
        }
    }

    private bool ReadFully(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    private void Send(TdsWriter writer)
    {
        byte[] payload = writer.ToArray();
        int chunk = packetSize - 8;
        byte packetId = 1;
        for (int offset = 0; offset == 0 || offset < payload.Length; offset += chunk)
        {
            int length = Math.Min(chunk, payload.Length - offset);
            bool last = offset + length >= payload.Length;
            byte[] header = { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 };
            stream.Write(header);
            stream.Write(payload, offset, length);
        }
        stream.Flush();
    }

    /// <summary>
    /// The reply declares encryption not supported, so no TLS is negotiated, unlike SQL Server,
    /// which can encrypt the login or the whole connection.
    /// </summary>
    private void SendPreLoginReply()
    {
        // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS, terminator; then their data.
        byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        var writer = new TdsWriter();
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            writer.Byte((byte)i);
            writer.Byte((byte)(offset >> 8));
            writer.Byte((byte)offset);
            writer.Byte(0);
            writer.Byte((byte)options[i].Length);
            offset += options[i].Length;
        }
        writer.Byte(0xFF);
        foreach (byte[] option in options)
        {
            writer.Bytes(option);
        }
        Send(writer);
    }

    private bool Login(byte[] m)
    {
        string Field(int at) => Encoding.Unicode.GetString(m, U16(m, at), U16(m, at + 2) * 2);
        string user = Field(40);
        byte[] scrambled = new byte[U16(m, 46) * 2];
        Array.Copy(m, U16(m, 44), scrambled, 0, scrambled.Length);
        for (int i = 0; i < scrambled.Length; i++)
        {
            int b = scrambled[i] ^ 0xA5;
            scrambled[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
        }
        string password = Encoding.Unicode.GetString(scrambled);
        string database = Field(68);
        bool integrated = (m[25] & 0x80) != 0 || U16(m, 80) > 0;
        packetSize = Math.Clamp(BitConverter.ToInt32(m, 8), 512, 32767);

        var reply = new TdsWriter();
        string file;
        // Integrated (Windows) authentication is always refused, and only user and password pairs
        // held in logins get in, whereas SQL Server can accept Windows logins.
        if (integrated)
        {
            reply.Error(18452, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
        }
        else if (!logins.TryGetValue(user, out string expected) || expected != password)
        {
            reply.Error(18456, 14, "Login failed for user '" + user + "'.");
        }
        else if (!databases.TryGetValue(database, out file))
        {
            reply.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
        }
        else
        {
            db = TSql.Open(file);
            reply.EnvChange(1, database, "master");
            reply.Token(0xE3, t =>
            {
                t.Byte(7);
                t.Byte((byte)TdsWriter.Collation.Length);
                t.Bytes(TdsWriter.Collation);
                t.Byte(0);
            });
            reply.Token(0xAD, t =>
            {
                t.Byte(1);
                t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                t.BVarChar("Microsoft SQL Server");
                t.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            reply.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            reply.Done(Done, 0, 0);
            Send(reply);
            return true;
        }
        reply.Done(Done, DoneError, 0);
        Send(reply);
        return false;
    }

    private static int U16(byte[] m, int at) => m[at] | (m[at + 1] << 8);

    private static int SkipAllHeaders(byte[] m) => BitConverter.ToInt32(m, 0);

    private void ExecuteRpc(byte[] m)
    {
        var reader = new TdsReader(m, SkipAllHeaders(m));
        int nameLength = reader.UShort();
        string procedure = nameLength == 0xFFFF ? (reader.UShort() == 10 ? "sp_executesql" : "") : reader.Unicode(nameLength);
        reader.UShort();
        var values = new List<KeyValuePair<string, object>>();
        try
        {
            while (!reader.AtEnd)
            {
                string name = reader.Unicode(reader.Byte());
                reader.Byte();
                values.Add(new KeyValuePair<string, object>(name, reader.TypedValue()));
            }
        }
        catch (NotSupportedException e)
        {
            var error = new TdsWriter();
            error.Error(50000, 16, e.Message);
            error.Done(DoneProc, DoneError, 0);
            Send(error);
            return;
        }
        // Only sp_executesql is run, and a call to any other procedure, which SQL Server would
        // execute, gets error 2812 as if the procedure did not exist.
        if (!string.Equals(procedure, "sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
        {
            var error = new TdsWriter();
            error.Error(2812, 16, "Could not find stored procedure '" + procedure + "'.");
            error.Done(DoneProc, DoneError, 0);
            Send(error);
            return;
        }
        var parameters = new Dictionary<string, object>();
        foreach (var value in values.Skip(2))
        {
            parameters[value.Key] = value.Value;
        }
        Execute((string)values[0].Value, parameters, true);
    }

    private void Execute(string sql, Dictionary<string, object> parameters, bool rpc)
    {
        var writer = new TdsWriter();
        try
        {
            using var command = db.CreateCommand();
            command.CommandText = TSql.ToSqlite(sql);
            foreach (var parameter in parameters)
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
            }
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount > 0)
                {
                    int rows = ResultSet.Write(writer, reader);
                    writer.Done(rpc ? DoneInProc : Done, DoneMore | DoneCount, rows);
                }
            }
            while (reader.NextResult());
            int affected = reader.RecordsAffected;
            if (rpc)
            {
                if (affected >= 0)
                {
                    writer.Done(DoneInProc, DoneMore | DoneCount, affected);
                }
                writer.ReturnStatus(0);
                writer.Done(DoneProc, 0, 0);
            }
            else
            {
                writer.Done(Done, (ushort)(affected >= 0 ? DoneCount : 0), Math.Max(affected, 0));
            }
        }
        catch (SqliteException e)
        {
            // Every SQLite failure is reported as error 50000, severity 16, with SQLite's own
            // message, rather than the SQL Server error number and text the same fault would give.
            writer = new TdsWriter();
            writer.Error(50000, 16, e.Message);
            writer.Done(rpc ? DoneProc : Done, DoneError, 0);
        }
        Send(writer);
    }
}
