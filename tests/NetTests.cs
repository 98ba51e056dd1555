using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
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
        m_server.PublicValues["skeleton_json"] = "{\"view_bigbanner\":false,\"view_moregame\":false,\"view_attendance\":false}";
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

    const string POPUPS = "UI Root/PopupParent";

    static SceneMain Menu()
    {
        Host.LoadFirstScene();
        TestWorld.Run(8f);
        SceneMain _main = TestWorld.Find("UI Root").GetComponent<SceneMain>();
        Assert.True(_main.m_UI_SATATE == SceneMain.UI_STATE.READY_TOUCH, _main.m_UI_SATATE + " " + Host.ActiveSceneName + " " + Net_ST.I.Get_State() + string.Join("\n", Host.Exceptions));
        return _main;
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
        Assert.True(STD.I.m_skeleton_json.Contains("view_bigbanner"), string.Join("\n", Host.Exceptions));
        GameObject _update = Popup("UI Root/PopupParent");
        Assert.Equal("ok_업데이트", _update.GetComponent<ScriptPopupOk>().m_Ok_return);

        m_server.PublicValues["ver_and"] = "1";
        TestWorld.Click("UI Root/PopupParent/" + _update.name + "/Btn_Ok");
        Assert.Equal(G.BuildSettings.PatchUrl_GOOGLE, Host.OpenedUrls.Last());
        TestWorld.Run(5f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Equal("U1001", Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty));
    }

    [Fact]
    public void Menu_UnknownSocialDropped_DeviceLogin_SocialUsedElsewhereLogsInWithIt()
    {
        Func<string, string> _other = Wire(m_server.Port);
        _other("QUICK_JOIN|other-device");
        _other("QUICK_LOGIN|U1001");
        _other("PRIVATE_VAL_SET|nick|Bob");
        _other("SOCIAL_LINK|google|local-test-user|false");
        Net_ST.I.SAVETEXT("SOCIAL_TYPE", "google");
        Net_ST.I.SAVETEXT("SOCIAL_ID", "ghost");

        Menu();
        Assert.Equal("QUICK_JOIN|ok|U1002", Wire(m_server.Port)("QUICK_JOIN|" + SystemInfo.deviceUniqueIdentifier));
        Assert.Equal("local-test-user", Net_ST.I.LOADTEXT("SOCIAL_ID", string.Empty));
        Assert.Equal("Bob", STD.I.m_myNick);
        Assert.Equal("2", STD.I.m_myNewMail);
    }

    [Fact]
    public void ServerMessages_AlertMailAndDuplicateLogin()
    {
        SceneMain _main = Menu();
        m_server.Alert("Hello pilots");
        Thread.Sleep(100);
        TestWorld.Run(0.2f);
        Assert.Equal("Hello pilots", TestWorld.Find("UI Root/TopMessage/Label").GetComponent<UILabel>().text);

        _main.CallBack("ok_건의한다|Too hard");
        TestWorld.Run(0.5f);
        Assert.Equal("문의메일 발송성공", Popup(POPUPS).GetComponent<ScriptPopupOk>().m_titleLabel.GetComponent<UILabel>().text);
        TestWorld.Click(POPUPS + "/" + Popup(POPUPS).name + "/Btn_Ok");
        TestWorld.Run(0.5f);

        Wire(m_server.Port)("QUICK_LOGIN|" + Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty));
        Thread.Sleep(100);
        TestWorld.Run(0.5f);
        GameObject _dup = Popup(POPUPS);
        Assert.StartsWith("다른 기기에서", _dup.GetComponent<ScriptPopupOk>().m_textLabel.GetComponent<UILabel>().text);
        TestWorld.Click(POPUPS + "/" + _dup.name + "/Btn_Ok");
        Assert.Equal("CiScene", Host.ActiveSceneName);
    }

    [Fact]
    public void OfferWall_FetchedWhenNew_ShownFromTheKeptCopyOffline()
    {
        m_server.PublicValues["skeleton_json"] = "{\"view_bigbanner\":false,\"view_moregame\":true,\"view_attendance\":false}";
        Host.LoadFirstScene();
        TestWorld.Run(8f);
        Assert.Equal("1", Net_ST.I.LOADTEXT("OFFERWALL_VER", string.Empty));
        string _wall = POPUPS + "/" + Popup(POPUPS).name;
        TestWorld.Click(_wall + "/Btn_Ok");
        TestWorld.Run(1f);

        m_server.Stop();
        TestWorld.Run(0.5f);
        Assert.Equal(SOCKET_STATE.DISCONNECT, Net_ST.I.Get_State());
        TestWorld.Click("UI Root/WidgedParent/Btn_Back");
        TestWorld.Run(1f);
        _wall = POPUPS + "/" + Popup(POPUPS).name;
        TestWorld.Click(_wall + "/Panel_List/Table/Item_0/Btn_Poster");
        Assert.Equal("market://details?id=com.example.spacerun&referrer=ow_" + G.BuildSettings.ProductName, Host.OpenedUrls.Last());
    }

    [Fact]
    public void Ranking_WeeklyBestWithOwnRow_AndMailCount()
    {
        foreach (string _player in new string[] { "Ann|500", "Bob|300" })
        {
            Func<string, string> _other = Wire(m_server.Port);
            string _uid = _other("QUICK_JOIN|" + _player).Split('|')[2];
            _other("QUICK_LOGIN|" + _uid);
            _other("PRIVATE_VAL_SET|nick|" + _player.Split('|')[0]);
            _other("OFF_SAVE|score_week|" + _player.Split('|')[1]);
        }
        SceneMain _main = Menu();
        Assert.Equal("2", STD.I.m_myNewMail);
        _main.CallBack("ok_닉네임변경_요청|Neo");
        _main.StartCoroutine(Net_ST.I.OFF_Save(new Dictionary<string, string> { { "score_week", "400" } }, null));
        TestWorld.Run(0.5f);

        TestWorld.Click("UI Root/WidgedParent/Btn_Ranking");
        TestWorld.Run(0.5f);
        string _rank = POPUPS + "/" + Popup(POPUPS).name;
        Assert.Equal("Ann", TestWorld.Find(_rank + "/Grid/Row_0/Label_Nick").GetComponent<UILabel>().text);
        Assert.Equal("Neo", TestWorld.Find(_rank + "/Grid/Row_1/Label_Nick").GetComponent<UILabel>().text);
        Assert.Equal("300", TestWorld.Find(_rank + "/Grid/Row_2/Label_Score").GetComponent<UILabel>().text);
        Assert.Equal("2", TestWorld.Find(_rank + "/MyRow/Label_Rank").GetComponent<UILabel>().text);
        Assert.Equal(2, STD.I.PLAYING_RANK);
        Assert.Equal("2nd", TestWorld.Find("UI Root/WidgedParent/Label_Rank").GetComponent<UILabel>().text);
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
