using System;
using System.IO;
using Server;
using UnityEngine;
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

public static class Play
{
    /// <summary>
    /// A fresh engine with nothing printed, an empty PlayerPrefs file and no game state.
    /// </summary>
    public static void Reset()
    {
        EngineHost.Reset();
        MainGame.Instance.Dispose();
        EngineHost.Output = null;
        EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
    }

    /// <summary>
    /// Steps frames until the condition holds, failing the test after maxFrames frames.
    /// </summary>
    public static void Until(Func<bool> condition, int maxFrames = 900)
    {
        Assert.True(EngineHost.RunUntil(condition, maxFrames));
    }
}
