// Stand-in for the web platform, written for Klex from the client's calls: starts the server from
// the command line.
using System;
using System.Linq;
using System.Threading;

namespace Wellatix.Klex.WebServer
{
    /// <summary>
    /// KlexWebServer.exe [port] [user=…] [given_name=…] [family_name=…] [password=…] [version=…]
    /// [store=folder]; the port is 5080 unless given. Runs until the process is stopped.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var options = args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "");
            var server = new WebPlatformServer(args.Length > 0 ? int.Parse(args[0]) : 5080);
            server.UserName = options.TryGetValue("user", out var user) ? user : server.UserName;
            server.GivenName = options.TryGetValue("given_name", out var givenName) ? givenName : server.GivenName;
            server.FamilyName = options.TryGetValue("family_name", out var familyName) ? familyName : server.FamilyName;
            server.Password = options.TryGetValue("password", out var password) ? password : server.Password;
            server.Version = options.TryGetValue("version", out var version) ? version : server.Version;
            server.StoreFolder = options.TryGetValue("store", out var store) ? store : null;
            server.Start();
            Console.WriteLine("Web platform stand-in on " + server.BaseUrl + ", user " + server.UserName + " / " + server.Password + ", update " + server.Version);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
