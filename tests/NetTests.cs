using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the online jobs, each against the server stand-in started in-process on a free loopback port
public class NetTests : IDisposable
{
    GameServer m_server;

    public NetTests()
    {
        TestWorld.Start(SystemLanguage.English, RuntimePlatform.Android);
        m_server = GameServer.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", m_server.Port.ToString());
        Net_ST.I.Exit();
        STD.I.m_myNick = string.Empty;
        STD.I.m_skeleton_json = string.Empty;
    }

    public void Dispose()
    {
        Net_ST.I.Exit();
        m_server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
    }

    static GameObject Popup(string parent)
    {
        Transform _parent = TestWorld.Find(parent).transform;
        return _parent.GetChild(_parent.childCount - 1).gameObject;
    }

    [Fact]
    public void Logo_NewerVersionOpensStore_ThenDeviceJoinsAndMenuOpens()
    {
        m_server.PublicValues["ver_and"] = "2";
        Host.LoadFirstScene();
        TestWorld.Run(5f);
        Assert.Contains("\"view_moregame\":true", STD.I.m_skeleton_json);
        GameObject _update = Popup("UI Root/PopupParent");
        Assert.Equal("ok_업데이트", _update.GetComponent<ScriptPopupOk>().m_Ok_return);

        m_server.PublicValues["ver_and"] = "1";
        TestWorld.Click("UI Root/PopupParent/" + _update.name + "/Btn_Ok");
        Assert.Equal(G.BuildSettings.PatchUrl_GOOGLE, Host.OpenedUrls.Last());
        TestWorld.Run(5f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Equal("U1001", Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty));
    }

    // a second client on the raw wire
    static Func<string, string> Wire(int port)
    {
        StreamReader _in = null;
        StreamWriter _out = null;
        TcpClient _tcp = new TcpClient(G.BuildSettings.ServerHost, port);
        _in = new StreamReader(_tcp.GetStream());
        _out = new StreamWriter(_tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
        return line => { _out.WriteLine(line); return _in.ReadLine(); };
    }

    static void Until(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Frame();
        Assert.True(done());
    }

    static string Printed(Action run)
    {
        TextWriter _out = Console.Out;
        StringWriter _writer = new StringWriter();
        Console.SetOut(_writer);
        try { run(); }
        finally { Console.SetOut(_out); }
        return _writer.ToString();
    }
}
