// Stand-in for Microsoft SQL Server for this project: a small TDS server that runs the statements
// it receives on SQLite (through Microsoft.Data.Sqlite), translating the T-SQL the site sends.
//   dotnet SqlServer.dll --db FILE --load SCRIPT.sql   new database FILE from a T-SQL script (GO batches)
//   dotnet SqlServer.dll --db FILE --port N            serve TDS on 127.0.0.1:N until killed
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer;

static class Program
{
    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string db = null, load = null; int port = 0;
        for (int i = 0; i + 1 < args.Length; i += 2)
            switch (args[i])
            {
                case "--db": db = args[i + 1]; break;
                case "--load": load = args[i + 1]; break;
                case "--port": port = int.Parse(args[i + 1]); break;
            }
        if (db == null || (load == null) == (port == 0))
        {
            Console.Error.WriteLine("usage: SqlServer --db FILE --load SCRIPT.sql | SqlServer --db FILE --port N");
            return 2;
        }
        if (load != null) return Load(db, load);

        var eng = new Engine(db);
        AppDomain.CurrentDomain.ProcessExit += (_, _) => eng.Close();
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start(512);
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        Console.Out.Flush();
        for (;;)
        {
            var c = listener.AcceptTcpClient();
            new Thread(() => new Tds(c, eng).Run()) { IsBackground = true }.Start();
        }
    }

    static int Load(string db, string script)
    {
        foreach (var f in new[] { db, db + "-wal", db + "-shm", db + "-journal" }) File.Delete(f);
        var eng = new Engine(db); var ses = new Session();
        var batches = Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
        for (int i = 0; i < batches.Length; i++)
        {
            var err = eng.Execute(batches[i], null, null, ses).FirstOrDefault(r => r.Error != null);
            if (err != null) { Console.Error.WriteLine($"{script}: batch {i + 1} failed: {err.Error}"); eng.Close(); return 1; }
        }
        eng.Close();
        return 0;
    }
}
