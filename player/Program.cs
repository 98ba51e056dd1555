using System;
using System.IO;
using UnityEngine;

// The start: plays the engine host's part. Registers the scenes and views, loads CiScene and runs
// the typed commands of standard input, one a line, printing what each gives.
// Settings: GAME_LANGUAGE (Korean), GAME_PLATFORM (Android), GAME_DATA (a folder under the temp
// folder), GAME_SERVER_PORT (the game's BuildSettings.ServerPort, 7777).
public static class Program
{
    public static int Main(string[] args)
    {
        SystemLanguage _language = Setting("GAME_LANGUAGE", SystemLanguage.Korean);
        RuntimePlatform _platform = Setting("GAME_PLATFORM", RuntimePlatform.Android);
        string _data = Environment.GetEnvironmentVariable("GAME_DATA");
        if (string.IsNullOrEmpty(_data))
        {
            _data = Path.Combine(Path.GetTempPath(), "game-data");
        }

        Commands.Setup(_language, _platform, _data);
        string _port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        if (!string.IsNullOrEmpty(_port))
        {
            G.BuildSettings.ServerPort = int.Parse(_port);
        }
        Host.LoadFirstScene();
        Host.Frame();

        string _line;
        while ((_line = Console.ReadLine()) != null)
        {
            string _out = Commands.Run(_line);
            if (_out == null)
            {
                break;
            }
            Console.WriteLine(_out);
        }
        return 0;
    }

    static T Setting<T>(string name, T fallback) where T : struct
    {
        string _value = Environment.GetEnvironmentVariable(name);
        T _parsed;
        if (!string.IsNullOrEmpty(_value) && Enum.TryParse(_value, true, out _parsed))
        {
            return _parsed;
        }
        return fallback;
    }
}
