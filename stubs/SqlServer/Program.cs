// Stand-in for SQL Server: a small TDS 7.4 server on 127.0.0.1 that hands each query to SQLite.
// One SQLite file per database, in the data folder; a new file gets every schema script run into it,
// its text columns in SQL Server's default collation (see TSql).
//   SqlServer --port 1433 --data DIR --schema DIR --database NAME... --login USER=PASSWORD...
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

public static class Program
{
    public static async Task Main(string[] args)
    {
        int port = 1433;
        string data = "data", schema = "sql";
        var databases = new List<string>();
        var logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string value = args[i + 1];
            switch (args[i])
            {
                case "--port": port = int.Parse(value); break;
                case "--data": data = value; break;
                case "--schema": schema = value; break;
                case "--database": databases.Add(value); break;
                case "--login":
                    int eq = value.IndexOf('=');
                    logins[value[..eq]] = value[(eq + 1)..];
                    break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }

        Directory.CreateDirectory(data);
        var files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string name in databases)
        {
            string file = Path.Combine(data, name + ".db");
            bool created = !File.Exists(file);
            files[name] = file;
            if (!created)
            {
                continue;
            }
            using var connection = TSql.Open(file);
            foreach (string script in Directory.GetFiles(schema, "*.sql").OrderBy(f => f, StringComparer.Ordinal))
            {
                using var command = connection.CreateCommand();
                command.CommandText = TSql.SchemaToSqlite(File.ReadAllText(script));
                command.ExecuteNonQuery();
            }
        }

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, databases: {string.Join(", ", files.Keys)}");
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => new TdsSession(client, files, logins).Run());
        }
    }
}
