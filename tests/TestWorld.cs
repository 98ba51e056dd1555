using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// The shared start of every test: a fresh world with the game's scenes and views registered, and
// the player's own commands to act in it.
public static class TestWorld
{
    // A reset engine, a fresh persistent data folder, the game's StreamingAssets, the given platform
    // and language, and the views registered (no scene loaded yet); the last test's server stopped.
    public static void Start(SystemLanguage language = SystemLanguage.English, RuntimePlatform platform = RuntimePlatform.Android)
    {
        if (s_server != null)
        {
            s_server.Stop();
            s_server = null;
        }
        Begin(language, platform, Path.Combine(Path.GetTempPath(), "testworld-" + Guid.NewGuid().ToString("N")));
    }

    // The app starts again on the same device: its data folder and server kept, the rest anew.
    public static void Restart()
    {
        int _port = G.BuildSettings.ServerPort;
        Begin(Application.systemLanguage, Application.platform, Application.persistentDataPath);
        G.BuildSettings.ServerPort = _port;
    }

    // The app starts anew, as in a new process: the studio's singletons (client, data, utilities)
    // are made again on the data folder, the client's connection closed first.
    static void Begin(SystemLanguage language, RuntimePlatform platform, string data)
    {
        Net_ST.I.Exit();
        Host.Reset();
        Commands.Setup(language, platform, data);
        foreach (Type _type in new Type[] { typeof(Net_ST), typeof(STD), typeof(STM) })
        {
            FieldInfo _field = _type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            _field.SetValue(null, Activator.CreateInstance(_type, true));
        }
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

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    // The path of the newest popup under the parent (the menu's popup parent unless given).
    public static string Popup(string parent = "UI Root/PopupParent")
    {
        Transform _parent = Find(parent).transform;
        return parent + "/" + _parent.GetChild(_parent.childCount - 1).name;
    }

    public static void Run(float seconds)
    {
        Host.Seconds(seconds);
    }

    // Frames until the condition holds (at most a minute of frames), then asserts it; the server's
    // answers come on other threads, so each frame leaves them a moment.
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            System.Threading.Thread.Sleep(1);
            Host.Frame();
        }
        Xunit.Assert.True(done());
    }

    // The server's start popups all off.
    public const string NO_START_POPUPS = "{\"view_bigbanner\":false,\"view_moregame\":false,\"view_attendance\":false}";

    // The server stand-in on a free loopback port (with the given start popups), and the game's
    // BuildSettings pointed at it, as the player does with GAME_SERVER_PORT.
    public static GameServer StartServer(string skeleton = NO_START_POPUPS)
    {
        s_server = GameServer.Start(0);
        s_server.PublicValues["skeleton_json"] = skeleton;
        G.BuildSettings.ServerPort = s_server.Port;
        return s_server;
    }

    static GameServer s_server;

    // The app from its first scene to the menu, offline unless a server was started: the menu's script.
    public static SceneMain ToMenu()
    {
        Host.LoadFirstScene();
        Run(10f);
        return Find("UI Root").GetComponent<SceneMain>();
    }
}
