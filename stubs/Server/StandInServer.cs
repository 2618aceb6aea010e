// Stand-in for the game's servers: start on 127.0.0.1, version file, server list, web login and maintenance notice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Server
{
    public sealed class ServerSettings
    {
        public int HttpPort = 7770;
        public int HttpsPort = 7773;
        public bool Maintenance;
        public string MinClientVersion = "0.4";
    }

    public sealed class StandInServer : IDisposable
    {
        public ServerSettings Settings;
        public int HttpPort;
        public int HttpsPort;
        public string HttpBase;
        internal GameServer Game;
        internal WebApplication App;

        public Dictionary<string, Account> Accounts => Game.Accounts;

        public static StandInServer Start(ServerSettings settings)
        {
            var s = new StandInServer { Settings = settings };
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var cert = MakeCertificate();
            builder.WebHost.ConfigureKestrel(k =>
            {
                k.Listen(IPAddress.Loopback, settings.HttpPort);
                k.Listen(IPAddress.Loopback, settings.HttpsPort, l => l.UseHttps(cert));
            });
            var app = s.App = builder.Build();
            s.Game = new GameServer(settings);
            app.MapGet("/version.json", () => Json(s.VersionFile()));
            app.MapGet("/serverlist.json", () => Json(s.ServerList()));
            app.MapGet("/notice/maintain.json", () => Json(new { languages = new { CN = Des("服务器维护中", "服务器正在维护，请稍后再试。"), EN = Des("Maintenance", "The server is under maintenance. Please try again later.") } }));
            app.MapGet("/avatar.png", () => Results.Bytes(Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"), "image/png"));
            app.MapGet("/share/invite/{id}", (string id) => s.Game.Invite(id) ? Results.Text("好友邀请你一起来挖宝：下载游戏并登录即可。") : Results.NotFound());
            app.MapPost("/auth/login", async (HttpRequest r) => Json(s.WebLogin((await r.ReadFormAsync())["username"])));
            app.MapPost("/", s.GameMessage);
            app.StartAsync().GetAwaiter().GetResult();
            s.HttpPort = new Uri(app.Urls.First(u => u.StartsWith("http:"))).Port;
            s.HttpsPort = new Uri(app.Urls.First(u => u.StartsWith("https:"))).Port;
            s.HttpBase = "http://127.0.0.1:" + s.HttpPort + "/";
            s.Game.Avatar = s.HttpBase + "avatar.png";
            return s;
        }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
            App.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        static X509Certificate2 MakeCertificate()
        {
            using var rsa = RSA.Create(2048);
            var req = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var san = new SubjectAlternativeNameBuilder();
            san.AddIpAddress(IPAddress.Loopback);
            san.AddDnsName("localhost");
            req.CertificateExtensions.Add(san.Build());
            using var cert = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pkcs12), null);
        }

        static IResult Json(object o) => Results.Text(JsonSerializer.Serialize(o), "application/json");

        static object Des(string title, string content) => new { title, content };

        object VersionFile()
        {
            var v = Settings.MinClientVersion;
            var p = new { download = HttpBase + "download", current = v, supported = new string[0], force = new string[0] };
            return new
            {
                platforms = new { Android = p, iOS = p },
                versions = new[] { new { version = v, languages = new { version = v, CN = Des("发现新版本", "请更新到最新版本后再进入游戏。"), EN = Des("New version", "Please update to the latest version.") } } }
            };
        }

        object ServerList() => new
        {
            _serverState = "2",
            _lanmerixApiBase = HttpBase,
            _adCodeIds = new[] { new { _platform = "androidCodeIds", _ADDSTRENGTH = "945000001", _IDENTIFYBET = "945000002", _MAPTREASURE = "945000003" } },
            _lanmerixShareUrl = HttpBase + "share/invite/{0}",
            _lanmerixShare = new[] { new { _event = "invite", _title = "一起来挖宝", _desc = "挖出宝藏，填满你的博物馆！", _imgUrl = HttpBase + "avatar.png" } }
        };

        object WebLogin(string username)
        {
            var a = Game.WebLogin(username);
            return new
            {
                code = 0,
                message = "",
                id = a.Id,
                uniqueId = a.Id,
                token = a.Token,
                tokenExpired = (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 7 * 86400000L).ToString(),
                serverId = "1",
                platform = "an",
                lang = "CN",
                servers = new[]
                {
                    new { serverId = "1", serverSn = "1", ip = "127.0.0.1", port = HttpsPort, name = "1服", status = Settings.Maintenance ? "MAINTAINING" : "NORMAL", recommended = true, maintainNoticeUrl = "notice/maintain.json" }
                }
            };
        }

        async Task GameMessage(HttpContext c)
        {
            var body = new MemoryStream();
            await c.Request.Body.CopyToAsync(body);
            var h = c.Request.Headers;
            var cmd = int.Parse(h["cmd"]);
            var (status, reply) = Game.Handle(cmd, h["uuid"], h["token"], body.ToArray());
            c.Response.Headers["status"] = status.ToString();
            c.Response.Headers["cmd"] = (cmd + 1).ToString();
            c.Response.Headers["serverTime"] = GameServer.Now.ToString();
            if (status == 0 && reply != null)
            {
                await c.Response.Body.WriteAsync(reply);
            }
        }
    }
}
