// The game server stand-in as a program: listens on 127.0.0.1 at the port given first on the command line and runs
// until it is killed.
using System;
using System.Threading;

namespace GalaxyAttack.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 18080);
            server.Start();
            Console.WriteLine("GameServer listening on " + server.UrlHead);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
