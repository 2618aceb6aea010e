// Stand-in for the game's servers: `dotnet run --project stubs/Server [--http-port N] [--https-port N] [--maintenance] [--min-version X]`.
using System;
using Microsoft.Extensions.Hosting;

namespace Server
{
    static class Program
    {
        static void Main(string[] args)
        {
            var settings = new ServerSettings();
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--http-port": settings.HttpPort = int.Parse(args[++i]); break;
                    case "--https-port": settings.HttpsPort = int.Parse(args[++i]); break;
                    case "--maintenance": settings.Maintenance = true; break;
                    case "--min-version": settings.MinClientVersion = args[++i]; break;
                }
            }
            var server = StandInServer.Start(settings);
            Console.WriteLine("Server stand-in: " + server.HttpBase + " and https://127.0.0.1:" + server.HttpsPort + "/ (Ctrl-C to stop)");
            server.App.WaitForShutdown();
        }
    }
}
