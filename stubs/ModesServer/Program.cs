// Stand-in for the Modes server's synchronisation service: a console program that hosts it until
// it is stopped.
using System;
using System.IO;
using System.Threading;

namespace ModesServer
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the host name to listen on (default 127.0.0.1) and the data file (default
        /// SyncData.xml beside the program).
        /// </summary>
        public static void Main(string[] args)
        {
            string host = args.Length > 0 ? args[0] : "127.0.0.1";
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyncData.xml");
            using (SyncService.Start(host, dataFile))
            {
                Console.WriteLine("Synchronisation service at http://{0}:8082/ServiceMODES/ with {1}", host, dataFile);
                new ManualResetEvent(false).WaitOne();
            }
        }
    }
}
