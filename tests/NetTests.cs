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
        m_server = TestWorld.StartServer();
        Net_ST.I.Exit();
        STD.I.m_myNick = string.Empty;
        STD.I.m_skeleton_json = string.Empty;
    }

    public void Dispose()
    {
        Net_ST.I.Exit();
        m_server.Stop();
    }

    const string POPUPS = "UI Root/PopupParent";

    static SceneMain Menu()
    {
        if (TestWorld.Find("UI Root") == null) Host.LoadFirstScene();
        TestWorld.Run(8f);
        SceneMain _main = TestWorld.Find("UI Root").GetComponent<SceneMain>();
        Assert.Equal(SceneMain.UI_STATE.READY_TOUCH, _main.m_UI_SATATE);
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
        Assert.Contains("view_bigbanner", STD.I.m_skeleton_json);
        GameObject _update = Popup(POPUPS);
        Assert.Equal("ok_업데이트", _update.GetComponent<ScriptPopupOk>().m_Ok_return);

        m_server.PublicValues["ver_and"] = "1";
        TestWorld.Click(POPUPS + "/" + _update.name + "/Btn_Ok");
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
        Assert.Equal("Hello pilots", Text("UI Root/TopMessage/Label"));

        _main.CallBack("ok_건의한다|Too hard");
        TestWorld.Run(0.5f);
        Assert.Equal("Inquiry mail sent", Popup(POPUPS).GetComponent<ScriptPopupOk>().m_titleLabel.GetComponent<UILabel>().text);
        TestWorld.Click(POPUPS + "/" + Popup(POPUPS).name + "/Btn_Ok");
        TestWorld.Run(0.5f);

        Wire(m_server.Port)("QUICK_LOGIN|" + Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty));
        Thread.Sleep(100);
        TestWorld.Run(0.5f);
        GameObject _dup = Popup(POPUPS);
        Assert.StartsWith("This account signed in on another device.", _dup.GetComponent<ScriptPopupOk>().m_textLabel.GetComponent<UILabel>().text);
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
        Thread.Sleep(100);
        TestWorld.Run(0.5f);
        Assert.Equal(SOCKET_STATE.DISCONNECT, Net_ST.I.Get_State());
        TestWorld.Click("UI Root/WidgedParent/Btn_Back");
        TestWorld.Run(1f);
        _wall = POPUPS + "/" + Popup(POPUPS).name;
        TestWorld.Click(_wall + "/Panel_List/Table/Item_0/Btn_Poster");
        Assert.Equal("market://details?id=com.example.spacerun&referrer=ow_" + G.BuildSettings.ProductName, Host.OpenedUrls.Last());
    }

    static string Text(string path)
    {
        return TestWorld.Find(path).GetComponent<UILabel>().text;
    }

    static string Nick(string nick)
    {
        string _text = POPUPS + "/" + Popup(POPUPS).name;
        Commands.Run("input " + _text + "/Input " + nick);
        TestWorld.Click(_text + "/Btn_Ok");
        TestWorld.Run(0.5f);
        return TestWorld.Find(POPUPS).transform.childCount == 0 ? null : Text(POPUPS + "/" + Popup(POPUPS).name + "/Label_Text");
    }

    [Fact]
    public void Nickname_AskedForRanking_RulesShown_SetOnServerAndFoundNextStart()
    {
        Menu();
        TestWorld.Click("UI Root/WidgedParent/Btn_Ranking");
        TestWorld.Run(0.5f);
        Assert.Equal(STM.I.Trans("잘못된 닉네임입니다. (2~10 글자)"), Nick("N"));
        Assert.Equal(STM.I.Trans("금지된 단어를 사용한 닉네임입니다."), Nick("gm_neo"));
        Assert.Null(Nick("Neo"));
        Assert.Equal("Neo", STD.I.m_myNick);

        TestWorld.Start(SystemLanguage.English, RuntimePlatform.Android);
        G.BuildSettings.ServerPort = m_server.Port;
        Net_ST.I.Exit();
        STD.I.m_myNick = string.Empty;
        Menu();
        TestWorld.Run(0.5f);
        Assert.Equal("Neo", Text("UI Root/WidgedParent/Label_Nickname"));
    }

    [Fact]
    public void StarShop_ItemsPackagesRewardsAndBuying()
    {
        Menu();
        TestWorld.Click("UI Root/WidgedParent/Btn_Shop");
        TestWorld.Run(0.5f);
        string _shop = POPUPS + "/" + Popup(POPUPS).name;
        string _table = _shop + "/Panel_Items/Table/";
        Assert.Equal("30%", Text(_table + "Item_pack_1/Sprite_할인률/Label_퍼센트"));
        Assert.StartsWith("12월 31일", Text(_table + "Item_pack_1/Sprite_정보백판/Label_마감날짜"));
        Assert.False(TestWorld.Find(_table + "Item_방어막/Sprite_보유백판").activeSelf);

        TestWorld.Click(_shop + "/Btn_VideoAd");
        TestWorld.Run(2f);
        Assert.Equal("15", Text(_shop + "/Label_Gem"));
        TestWorld.Click(_shop + "/" + Popup(_shop).name + "/Btn_Ok");
        TestWorld.Run(0.5f);
        TestWorld.Click(_table + "Item_자석/Btn_Buy");
        TestWorld.Run(0.5f);
        TestWorld.Click(_shop + "/" + Popup(_shop).name + "/Btn_Ok");
        TestWorld.Run(0.5f);
        Assert.StartsWith("not enough stars", Text(_shop + "/" + Popup(_shop).name + "/Label_Text"));
        TestWorld.Click(_shop + "/" + Popup(_shop).name + "/Btn_Ok");

        TestWorld.Click("UI Root/WidgedParent/RewardBox_Time");
        TestWorld.Run(2f);
        Assert.Equal("65", Text(_shop + "/Label_Gem"));
        TestWorld.Click(_table + "Item_방어막/Btn_Buy");
        TestWorld.Run(0.5f);
        TestWorld.Click(_shop + "/" + Popup(_shop).name + "/Btn_Ok");
        TestWorld.Run(0.1f);
        Assert.Equal("1", Text(_table + "Item_방어막/Sprite_보유백판/Label_개수"));
        Assert.Equal("35", Text(_shop + "/Label_Gem"));
        Assert.NotNull(TestWorld.Find(_shop + "/FlyItem(Clone)"));
    }

    [Fact]
    public void StarsEarnedOffline_StayOnline_AndAServerRewardAddsToThem()
    {
        int _port = m_server.Port;
        m_server.Stop();
        Net_ST.I.SAVETEXT("last_week", "1");
        Menu();
        Assert.Equal("100", Net_ST.I.LOADTEXT("gem", string.Empty));
        TestWorld.Click(POPUPS + "/" + Popup(POPUPS).name + "/Btn_Ok");

        m_server = GameServer.Start(_port);
        m_server.PublicValues["skeleton_json"] = TestWorld.NO_START_POPUPS;
        SceneManager.LoadScene("CiScene");
        Menu();
        Assert.Equal(100, Net_ST.I.INVEN_GEM);
        TestWorld.Click("UI Root/WidgedParent/Btn_Shop");
        TestWorld.Run(0.5f);
        string _shop = POPUPS + "/" + Popup(POPUPS).name;
        TestWorld.Click(_shop + "/Btn_VideoAd");
        TestWorld.Run(2f);
        Assert.Equal("115", Text(_shop + "/Label_Gem"));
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
        Assert.Equal("Ann", Text(_rank + "/Grid/Row_0/Label_Nick"));
        Assert.Equal("Neo", Text(_rank + "/Grid/Row_1/Label_Nick"));
        Assert.Equal("300", Text(_rank + "/Grid/Row_2/Label_Score"));
        Assert.Equal("2", Text(_rank + "/MyRow/Label_Rank"));
        Assert.Equal(2, STD.I.PLAYING_RANK);
        Assert.Equal("2nd", Text("UI Root/WidgedParent/Label_Rank"));
    }

    // a second client on the raw wire
    static Func<string, string> Wire(int port)
    {
        TcpClient _tcp = new TcpClient(G.BuildSettings.ServerHost, port);
        StreamReader _in = new StreamReader(_tcp.GetStream());
        StreamWriter _out = new StreamWriter(_tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
        return line => { _out.WriteLine(line); return _in.ReadLine(); };
    }
}
