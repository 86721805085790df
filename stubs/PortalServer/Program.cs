// Portal replacement server, written from the project's callers of the portal client: a small
// HttpListener on 127.0.0.1 that answers the routes stubs/PortalClient calls and
// GET /browse/authentication/ (OBPortalManager.TestOpenBeeDMSConnexion).
// Usage: PortalServer [port] [dataFolder] [user:password ...]
//   port        default 8080
//   dataFolder  default ./portal-data (portal.json + documents/)
//   user:password  creates the user or sets its password (kept hashed in portal.json)
// The version it reports is PORTAL_VERSION from the environment, default 6.10.5 (below 6.10.4 the
// callers take their V2 list paths, below 6.6.1 the V2 upload).
using System;
using System.Net;
using System.Threading;

namespace PortalServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: PortalServer [port] [dataFolder] [user:password ...]");
                return 2;
            }
            string dataFolder = args.Length > 1 ? args[1] : "portal-data";
            string version = Environment.GetEnvironmentVariable("PORTAL_VERSION");
            if (string.IsNullOrWhiteSpace(version))
                version = "6.10.5";

            PortalStore store = PortalStore.Open(dataFolder);
            for (int i = 2; i < args.Length; i++)
            {
                int colon = args[i].IndexOf(':');
                if (colon <= 0)
                {
                    Console.Error.WriteLine("Ignored (not user:password): " + args[i]);
                    continue;
                }
                store.SetUser(args[i].Substring(0, colon), args[i].Substring(colon + 1));
            }
            if (store.State.Users.Count == 0)
                Console.Error.WriteLine("No user yet: start again with user:password to create one.");

            var routes = new PortalRoutes(store, version);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("PortalServer " + version + " listening on http://127.0.0.1:" + port + "/ data in " + store.Folder);

            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; listener.Stop(); };
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    break;
                }
                catch (HttpListenerException)
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(_ => routes.Handle(context));
            }
            return 0;
        }
    }
}
