// The start: plays Unity's part for the game's scripts. It points PlayerPrefs at a file (the first
// argument, else PLAYERPREFS_FILE, else playerprefs.json in the persistent data folder), starts the
// game, runs frames until the loading screen has activated the next scene, then prints that scene
// and the saved profile.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0)
        {
            EngineHost.PlayerPrefsPath = args[0];
        }
        EngineHost.LogToConsole = Environment.GetEnvironmentVariable("GAME_LOG") == "1";

        GameContext context = GameStart.Boot();
        bool loaded = EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex > 1, 60f);
        EngineHost.SendApplicationQuit();

        UserProfiles user = context.GetUserProfiles();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Stamina: " + user.Stamina + "/" + context.MAX_STAMINA);
        Console.WriteLine("Gold: " + user.Gold);
        Console.WriteLine("Diamonds: " + user.Diamond);
        Console.WriteLine("Current level: " + user.curLevelIndex);
        Console.WriteLine("Logins: " + user.loginTimes);
        Console.WriteLine("Saved in: " + EngineHost.PlayerPrefsPath);
        return loaded ? 0 : 1;
    }
}
