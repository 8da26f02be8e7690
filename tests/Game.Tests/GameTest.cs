// The base of every test: a fresh engine, a fresh PlayerPrefs file and the game's static state as
// it was before the first test, so each test starts the game as a new install would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class GameTest : IDisposable
{
    static readonly List<KeyValuePair<FieldInfo, object>> pristine = typeof(GameContext).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)))
        .ToList();

    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        // The machine's language is not the game's: the game starts in English (Application.systemLanguage).
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        EngineHost.LogToConsole = false;
        EngineHost.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in pristine)
        {
            field.Key.SetValue(null, field.Value);
        }
        EngineHost.PlayerPrefsPath = prefsFile;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        File.Delete(prefsFile);
    }

    /// <summary>Starts the game as the example does and runs one frame: the context is awake.</summary>
    protected GameContext Boot()
    {
        GameContext context = GameStart.Boot();
        EngineHost.Step();
        return context;
    }

    /// <summary>Starts the game again on the same saved progress, as a second run would.</summary>
    protected GameContext Restart()
    {
        EngineHost.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in pristine)
        {
            field.Key.SetValue(null, field.Value);
        }
        EngineHost.PlayerPrefsPath = prefsFile;
        return Boot();
    }

    protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>Runs frames until the scene with that build index is active.</summary>
    protected static bool RunUntilScene(int buildIndex, float maxSeconds = 20f)
    {
        return EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == buildIndex, maxSeconds);
    }

    /// <summary>The exceptions the scripts have thrown so far (the engine logs them and goes on).</summary>
    protected static string[] Exceptions { get { return EngineHost.Logs.Where(l => l.StartsWith("Exception")).ToArray(); } }
}
