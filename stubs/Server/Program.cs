// Stand-in for the game's server (http://server.example/): entry point, `dotnet run -- [port]` (default 8080).
using System;
using System.Threading;

namespace KingOfMaine.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            GameServer server = new GameServer(port);
            port = server.Start();
            Console.WriteLine("Server stand-in listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
