// Stand-in for the CRM server: it can't be had here. Starts the server on 127.0.0.1 and runs
// until it is ended.
namespace CrmServer
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5555;
            Server server = new Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "entities.txt"));
            server.Start(port);
            Console.WriteLine("CRM server stand-in on http://127.0.0.1:{0}/", port);
            new ManualResetEvent(false).WaitOne();
        }
    }
}
