/*
 * Runs each ManagerSynchronize step once against one server for two sample users and prints each
 * outcome. The first user takes the login from the command line, or the default, and controls
 * station 12; the second user is fixed. PrepareLocalCASH runs before the downloads and the upload
 * and again after them, with the same users. Then the local database is checked, the server is
 * looked up in it, the cached users are listed and the manager is disconnected.
 */
using System;
using System.Collections.Generic;
using Modes.Common;
using Modes.DataAccess;

namespace Example
{
    /// <summary>
    /// Prepares the local cache for a user from the server's synchronisation service.
    /// Arguments: the server name (default 127.0.0.1), the server database's UID (default the
    /// stand-in's dbID) and the user's login (default ivanov).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string server = args.Length > 0 ? args[0] : "127.0.0.1";
            // new Guid throws FormatException when the second argument is not a Guid string, so a
            // bad argument stops the program before any step runs.
            Guid sqlDataBaseUID = new Guid(args.Length > 1 ? args[1] : "3f2b8c1e-5d47-4a9e-b6c2-8e1f0a7d9c34");
            string login = args.Length > 2 ? args[2] : "ivanov";

            CardUser user = new CardUser(login, 1, login + "-uid", login, "Диспетчер", "", "", new[] { "Guest" }, false);
            user.AddControlledStation(12);
            // Passing null roles is allowed: CardUser turns a null collection into an empty Roles
            // list.
            CardUser other = new CardUser("petrov", 2, "petrov-uid", "petrov", "Технолог", "", "", null, false);
            List<CardUser> users = new List<CardUser> { user, other };

            ManagerSynchronize manager = new ManagerSynchronize(server, sqlDataBaseUID);
            Print("PrepareLocalCASH", manager.PrepareLocalCASH(users, login));
            Print("GetNSI53500FromServer", manager.GetNSI53500FromServer(true));
            Print("GetNSIzvkFromServer", manager.GetNSIzvkFromServer());
            Print("GetData53500FromServer", manager.GetData53500FromServer(true));
            Print("GetMakets53500FromServer", manager.GetMakets53500FromServer(true));
            Print("GetGatePGDataFromServer", manager.GetGatePGDataFromServer(true));
            Print("UploadNSIzvkToServer", manager.UploadNSIzvkToServer());
            Print("PrepareLocalCASH", manager.PrepareLocalCASH(users, login));

            Console.WriteLine("CheckDBOrReset: {0}", manager.CheckDBOrReset());
            // IsServerInDBCe may answer null, which is printed as the word null.
            Console.WriteLine("IsServerInDBCe({0}): {1}", server, manager.IsServerInDBCe(server) ?? "null");
            foreach (KeyValuePair<string, string> cached in manager.GetUsers())
            {
                Console.WriteLine("User: {0} ({1})", cached.Key, cached.Value);
            }
            manager.Disconnect();
        }

        private static void Print(string operation, ResultOperation result)
        {
            // Each line shows the step name, True or False from Completed, and the message, which
            // prints as nothing when null.
            Console.WriteLine("{0}: {1} {2}", operation, result.Completed, result.CompletedMessage);
        }
    }
}
