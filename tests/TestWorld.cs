using System;
using System.IO;
using UnityEngine;

// The shared start of every test: a fresh world with the game's scenes and views registered, and
// the player's own commands to act in it.
public static class TestWorld
{
    // A reset engine, a fresh persistent data folder, the game's StreamingAssets, the given platform
    // and language, and the views registered (no scene loaded yet).
    public static void Start(SystemLanguage language, RuntimePlatform platform)
    {
        Host.Reset();
        string _data = Path.Combine(Path.GetTempPath(), "testworld-" + Guid.NewGuid().ToString("N"));
        Commands.Setup(language, platform, _data);
    }

    // A tap on the active object at the path, followed by one frame, as the player's click does.
    public static void Click(string path)
    {
        string _error = Commands.Click(path);
        if (_error != null)
        {
            throw new InvalidOperationException(_error);
        }
        Host.Frame();
    }

    public static GameObject Find(string path)
    {
        return Commands.Find(path);
    }

    public static void Run(float seconds)
    {
        Host.Seconds(seconds);
    }
}
