// Stand-in for SQL Server: starts the TDS server on 127.0.0.1 with SQLite behind it.
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>
        /// Usage: SqlServerStandIn.exe port schema-file. Runs until the process is stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn.exe <port> <schema file>");
                return 2;
            }
            TdsServer server = new TdsServer(int.Parse(args[0]), new SqlEngine(args[1]));
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
