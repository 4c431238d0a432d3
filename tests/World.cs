using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with its own save folder and the host's scenes registered.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly string strDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        // No time server unless a test starts one: the game's address points at a closed local port.
        Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", "time-server.example=127.0.0.1:9");
        // A test that plays on a device whose numbers and dates read "1,5" sets its own culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Player.reset(strDataPath);
        UnityEngine.Random.InitState(7);
        Scenes.register();
    }

    /// <summary>Runs host commands, one a line; returns what the last printed.</summary>
    protected static string run(params string[] arrCommand)
    {
        string strOut = "";
        foreach (string strCommand in arrCommand)
        {
            strOut = Commands.run(strCommand);
        }
        return strOut;
    }

    protected static T find<T>(string strName) where T : Component
    {
        return Commands.find(strName).GetComponent<T>();
    }

    protected static ProgramDataMNG data
    {
        get { return ProgramDataMNG.getInstance(); }
    }

    protected static bool active(string strName)
    {
        return GameObject.Find(strName) != null;
    }

    protected static string label(string strName)
    {
        return find<UILabel>(strName).text;
    }

    public void Dispose()
    {
        Assert.Equal(0, Player.nExceptions);
        Player.reset();
        if (Directory.Exists(strDataPath))
        {
            Directory.Delete(strDataPath, true);
        }
    }
}
