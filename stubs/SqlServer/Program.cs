// Stand-in for SQL Server (for the IS-FOX Encrypt Database Manager's tests and local runs):
// the console entry point that starts the TDS server on 127.0.0.1 and keeps it running until killed.
using System;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    internal static class Program
    {
        public static void Main(string[] args)
        {
            int port = 1433;
            string data = "data", login = "sa", password = "StandIn#2026";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--login": login = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); Environment.Exit(2); break;
                }
            }
            data = Path.GetFullPath(data);
            var server = new TdsServer(port, data, login, password);
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1,{0} (data: {1}, login: {2})", server.Port, data, login);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
