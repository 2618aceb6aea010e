using System;
using System.Collections.Generic;
using System.IO;
using Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the server stand-in once, on free loopback ports, and points the game's start URLs at it.
/// </summary>
public sealed class ServerFixture : IDisposable
{
    public readonly StandInServer Server = StandInServer.Start(new ServerSettings { HttpPort = 0, HttpsPort = 0 });

    public ServerFixture()
    {
        GameVersion.VersionInfoURL = Server.HttpBase + "version.json";
        GameVersion.ServerListJsonURL = Server.HttpBase + "serverlist.json";
    }

    public void Dispose() => Server.Dispose();
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }

/// <summary>
/// A test of the game: the PlayerPrefs files it made are removed when it ends.
/// </summary>
public abstract class PlayTest : IDisposable
{
    public void Dispose()
    {
        foreach (var file in Play.PrefsFiles) File.Delete(file);
        Play.PrefsFiles.Clear();
    }
}

public static class Play
{
    internal static readonly List<string> PrefsFiles = new();

    /// <summary>
    /// A fresh engine with nothing printed, an empty PlayerPrefs file and no game state.
    /// </summary>
    public static void Reset()
    {
        EngineHost.Reset();
        MainGame.Instance.Dispose();
        EngineHost.Output = EngineHost.Log = null;
        AndroidDevice.DeviceId = "device-" + Guid.NewGuid().ToString("N")[..12];
        EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        PrefsFiles.Add(EngineHost.PlayerPrefsFile);
    }

    /// <summary>
    /// Steps frames until the condition holds, failing the test after maxFrames frames.
    /// </summary>
    public static void Until(Func<bool> condition, int maxFrames = 900)
    {
        Assert.True(EngineHost.RunUntil(condition, maxFrames));
    }

    public static bool Shown(string path)
    {
        var go = EngineHost.Find(path);
        return go && go.activeInHierarchy;
    }

    public static string Text(string path) => EngineHost.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>
    /// Taps the object once it shows and its behaviours have started, as a player would.
    /// </summary>
    public static void Tap(string path)
    {
        Until(() => Shown(path));
        EngineHost.Step(2);
        EngineHost.Tap(path);
    }

    /// <summary>
    /// The start as example/ joins it: both scenes registered and Start loaded, until the login buttons show.
    /// </summary>
    public static void Boot()
    {
        Scenes.Register();
        SceneManager.LoadScene("Start");
        Until(() => Shown("Canvas/Login/btnVisitor"));
    }

    /// <summary>
    /// Drags the slider to value once it shows, as a finger would.
    /// </summary>
    public static void Slide(string path, float value)
    {
        Until(() => Shown(path));
        EngineHost.Step(2);
        EngineHost.Find(path).GetComponent<UnityEngine.UI.Slider>().value = value;
    }

    static int players;

    /// <summary>
    /// This device's player logged in by the given button and in the museum with its main bar shown; with setup, the
    /// server holds that player's state before the login.
    /// </summary>
    public static Account EnterMuseum(ServerFixture fixture, Action<Account> setup = null, string button = "Canvas/Login/btnVisitor")
    {
        if (setup != null) Seed(fixture, AndroidDevice.DeviceId, setup);
        Boot();
        Tap(button);
        Until(() => SceneManager.GetActiveScene().name == "Museum");
        EngineHost.Step();
        Until(() => Shown("Canvas/Main/btnTixian"));
        return fixture.Server.Accounts[MainGame.Instance.UUID];
    }

    /// <summary>
    /// The server holds the state of the player who logs in as user.
    /// </summary>
    static void Seed(ServerFixture fixture, string user, Action<Account> setup)
    {
        var id = "p" + ++players;
        var a = new Account { Id = id, User = user, Name = "游客" + id, Token = Guid.NewGuid().ToString("N"), GroundTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        setup(a);
        lock (fixture.Server.Accounts) fixture.Server.Accounts[id] = a;
    }

    /// <summary>
    /// A logged-in player as GameStart leaves one (web login and ReqLogin through LanmerixWebLogin, MainGame.Init,
    /// the ad pools), in the "Museum" scene that the test registered; with setup, the server holds that player's state.
    /// </summary>
    public static void Login(ServerFixture fixture, Action<Account> setup = null)
    {
        var user = Guid.NewGuid().ToString("N");
        if (setup != null) Seed(fixture, user, setup);
        new GameObject("TimeManager").AddComponent<TimeManager>();
        new GameObject("SDKManager").AddComponent<SDKManager>();
        var login = new LanmerixWebLogin(fixture.Server.HttpBase);
        new GameObject("login").AddComponent<Host>().StartCoroutine(login.Login(user, "", new LoginExtraInfo()));
        Until(() => login.humanInfo != null);
        MainGame.Instance.Init(login.humanInfo, null);
        MainGame.Instance.AdCodeIds = new List<AdInfoVO> { new AdInfoVO { _platform = "androidCodeIds" } };
        AdManager.Instance.Init();
        Until(() => SceneManager.GetActiveScene().name == "Museum");
    }

    sealed class Host : MonoBehaviour { }
}
