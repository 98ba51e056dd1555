/*
 * Drives the game's online paths against the in-process server that the constructor starts before
 * every test. Each test prepares the server either by setting its public values or by sending raw
 * commands through `Wire`, a second client that can join accounts, log in and set their values.
 * The test then takes the game from its first scene to the menu, clicks UI paths and asserts on
 * labels, saved text, opened URLs and scene names. `TestWorld` keeps the server that `StartServer`
 * made and stops it at the next `Start`, so each test begins with a fresh server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the game's online parts, each against the server stand-in started in-process on a free loopback port
public class NetTests
{
    /// <summary>
    /// The running server, used for its port and its public values; some tests stop it to take the
    /// game offline.
    /// </summary>
    GameServer m_server;

    public NetTests()
    {
        // Must come before `StartServer`, because `Start` stops the server `TestWorld` kept, and
        // in the other order it would stop this fresh one.
        TestWorld.Start();
        m_server = TestWorld.StartServer();
    }

    /// <summary>
    /// `Popup` takes the last child under this parent as the newest popup, and `Nick` and the
    /// duplicate-login test count its children.
    /// </summary>
    const string POPUPS = "UI Root/PopupParent";
    const string MENU = "UI Root/WidgedParent";

    [Fact]
    public void Logo_NewerVersionOpensStore_ThenDeviceJoinsAndMenuOpens()
    {
        // With "2" the logo stops at a popup whose Ok returns "ok_업데이트". Changing the value to "1"
        // before the click lets the next check pass, so the device can join and reach MainScene.
        m_server.PublicValues["ver_and"] = "2";
        Host.LoadFirstScene();
        TestWorld.Run(5f);
        // The skeleton text from the server is kept as it came; the constructor's value has every
        // start popup off but still names view_bigbanner.
        Assert.Contains("view_bigbanner", STD.I.m_skeleton_json);
        string _update = TestWorld.Popup();
        Assert.Equal("ok_업데이트", TestWorld.Find(_update).GetComponent<ScriptPopupOk>().m_Ok_return);

        m_server.PublicValues["ver_and"] = "1";
        TestWorld.Click(_update + "/Btn_Ok");
        Assert.Equal("https://store.example/android/rocket", Host.OpenedUrls.Last());
        TestWorld.Run(5f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
        // The first account made on this fresh server.
        Assert.Equal("U1001", Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty));
    }

    [Fact]
    public void Menu_UnknownSocialDropped_DeviceLogin_SocialUsedElsewhereLogsInWithIt()
    {
        // The other device joins first and so takes U1001, then links the google id. The local
        // "ghost" id is unknown to the server.
        Func<string, string> _other = Wire(m_server.Port);
        _other("QUICK_JOIN|other-device");
        _other("QUICK_LOGIN|U1001");
        _other("PRIVATE_VAL_SET|nick|Bob");
        _other("SOCIAL_LINK|google|local-test-user|false");
        Net_ST.I.SAVETEXT("SOCIAL_TYPE", "google");
        Net_ST.I.SAVETEXT("SOCIAL_ID", "ghost");

        TestWorld.ToMenu();
        // Asking again for this device's join returns the account it got during `ToMenu`, U1002.
        // The menu still shows Bob's nick and social id, so it logged in through the linked social
        // id.
        Assert.Equal("QUICK_JOIN|ok|U1002", Wire(m_server.Port)("QUICK_JOIN|" + SystemInfo.deviceUniqueIdentifier));
        Assert.Equal("local-test-user", Net_ST.I.LOADTEXT("SOCIAL_ID", string.Empty));
        Assert.Equal("Bob", STD.I.m_myNick);
        Assert.Equal("2", STD.I.m_myNewMail);
    }

    [Fact]
    public void ServerMessages_AlertAndDuplicateLogin()
    {
        TestWorld.ToMenu();
        m_server.Alert("Hello pilots");
        // The alert arrives on another thread, so `Until` steps frames until the label shows it.
        TestWorld.Until(() => TestWorld.Text("UI Root/TopMessage/Label") == "Hello pilots");

        // A second login with the same uid makes the server tell the game its account is used
        // elsewhere.
        Wire(m_server.Port)("QUICK_LOGIN|" + Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty));
        TestWorld.Until(() => TestWorld.Find(POPUPS).transform.childCount == 1);
        // Half a second more lets the popup finish opening before its path is read.
        TestWorld.Run(0.5f);
        string _dup = TestWorld.Popup();
        Assert.StartsWith("This account signed in on another device.", TestWorld.Text(_dup + "/Label_Text"));
        TestWorld.Click(_dup + "/Btn_Ok");
        Assert.Equal("CiScene", Host.ActiveSceneName);
    }

    [Fact]
    public void OfferWall_FetchedWhenNew_ShownFromTheKeptCopyOffline()
    {
        // With view_moregame on, the menu opens the offer wall and saves its version as "1".
        m_server.PublicValues["skeleton_json"] = "{\"view_bigbanner\":false,\"view_moregame\":true,\"view_attendance\":false}";
        TestWorld.ToMenu();
        Assert.Equal("1", Net_ST.I.LOADTEXT("OFFERWALL_VER", string.Empty));
        TestWorld.Click(TestWorld.Popup() + "/Btn_Ok");
        TestWorld.Run(1f);

        m_server.Stop();
        // Waits for the client to see the disconnect, so the offer wall opened next comes from the
        // saved copy.
        TestWorld.Until(() => Net_ST.I.Get_State() == SOCKET_STATE.DISCONNECT);
        TestWorld.Click(MENU + "/Btn_Back");
        TestWorld.Run(1f);
        // the one kept entry is the first row (the row template is no second one)
        string _table = TestWorld.Popup() + "/Panel_List/Table";
        Assert.Equal(1, TestWorld.Find(_table).transform.childCount);
        TestWorld.Click(_table + "/Item_0/Btn_Poster");
        Assert.Equal("market://details?id=com.example.spacerun&referrer=ow_rocket", Host.OpenedUrls.Last());
    }

    // The nickname typed into the text popup and sent: the text of the popup asking again, if one does.
    static string Nick(string nick)
    {
        string _text = TestWorld.Popup();
        TestWorld.Find(_text + "/Input").GetComponent<UIInput>().value = nick;
        TestWorld.Click(_text + "/Btn_Ok");
        TestWorld.Run(0.5f);
        // Null means the popup closed with no new one, that is, the nick was accepted.
        return TestWorld.Find(POPUPS).transform.childCount == 0 ? null : TestWorld.Text(TestWorld.Popup() + "/Label_Text");
    }

    [Fact]
    public void Nickname_AskedForRanking_RulesInRed_OneLineNickSetOnServerAndFoundNextStart()
    {
        TestWorld.ToMenu();
        TestWorld.Click(MENU + "/Btn_Ranking");
        TestWorld.Run(0.5f);
        Assert.Equal("Set the nickname shown in the ranking", TestWorld.Text(TestWorld.Popup() + "/Label_Order"));
        Assert.Equal("Invalid nickname. (2 to 10 characters)", Nick("N"));
        Assert.Equal("This nickname uses a forbidden word.", Nick("admin77"));
        Assert.Equal(new Color(1f, 0f, 0f), TestWorld.Find(TestWorld.Popup() + "/Label_Text").GetComponent<UILabel>().color);
        // The line break is dropped, and "Roc\nky" is set as "Rocky".
        Assert.Null(Nick("Roc\nky"));
        Assert.Equal("Rocky", STD.I.m_myNick);

        // `Restart` keeps the data folder and the server's port, so the menu shows the nick from
        // the last run.
        TestWorld.Restart();
        TestWorld.ToMenu();
        Assert.Equal("Rocky", TestWorld.Text(MENU + "/Label_Nickname"));
    }

    [Fact]
    public void StarShop_ItemsPackagesAndBuying()
    {
        // 45 stars on the server for this device's account
        Func<string, string> _wire = Wire(m_server.Port);
        // The join reply reads "QUICK_JOIN|ok|<uid>", so `Split('|')[2]` is the uid to log in
        // with.
        _wire("QUICK_LOGIN|" + _wire("QUICK_JOIN|" + SystemInfo.deviceUniqueIdentifier).Split('|')[2]);
        _wire("PRIVATE_VAL_SET|gem|45");
        TestWorld.ToMenu();
        TestWorld.Click(MENU + "/Btn_Shop");
        TestWorld.Run(0.5f);
        string _shop = TestWorld.Popup();
        string _table = _shop + "/Panel_Items/Table/";
        Assert.Equal("30%", TestWorld.Text(_table + "Item_pack_1/Sprite_할인률/Label_퍼센트"));
        Assert.StartsWith("12월 31일", TestWorld.Text(_table + "Item_pack_1/Sprite_정보백판/Label_마감날짜"));
        Assert.False(TestWorld.Find(_table + "Item_방어막/Sprite_보유백판").activeSelf);
        Assert.Equal("45", TestWorld.Text(_shop + "/Label_Gem"));
        Assert.Equal("Shield", TestWorld.Text(_table + "Item_방어막/Sprite_정보백판/Label_아이템이름"));
        Assert.Equal("Magnet", TestWorld.Text(_table + "Item_자석/Sprite_정보백판/Label_아이템이름"));

        // The magnet costs more than 45 stars, so its purchase ends in the "not enough stars"
        // popup.
        TestWorld.Click(_table + "Item_자석/Btn_Buy");
        TestWorld.Run(0.5f);
        TestWorld.Click(TestWorld.Popup(_shop) + "/Btn_Ok");
        TestWorld.Run(0.5f);
        Assert.StartsWith("not enough stars", TestWorld.Text(TestWorld.Popup(_shop) + "/Label_Text"));
        TestWorld.Click(TestWorld.Popup(_shop) + "/Btn_Ok");

        TestWorld.Click(_table + "Item_방어막/Btn_Buy");
        TestWorld.Run(0.5f);
        TestWorld.Click(TestWorld.Popup(_shop) + "/Btn_Ok");
        TestWorld.Run(0.1f);
        Assert.Equal("1", TestWorld.Text(_table + "Item_방어막/Sprite_보유백판/Label_개수"));
        // Buying the shield took 30 stars: 45 - 30 = 15.
        Assert.Equal("15", TestWorld.Text(_shop + "/Label_Gem"));
        Assert.NotNull(TestWorld.Find(_shop + "/FlyItem(Clone)"));
    }

    // Offline, then online at the next visit: the stars stay, and no second reward before the next time.
    [Fact]
    public void WeeklyReward_100StarsOnceTheSavedRewardTimeHasPassed_KeptOnline()
    {
        // The reward is granted with the server stopped.
        m_server.Stop();
        // the reward time saved at the last visit: the Wednesday or Saturday 12:30 just gone
        DateTime _due = DateTime.Now.Date.AddHours(12.5);
        while (_due > DateTime.Now || (_due.DayOfWeek != DayOfWeek.Wednesday && _due.DayOfWeek != DayOfWeek.Saturday)) _due = _due.AddDays(-1);
        Net_ST.I.SAVETEXT("last_week", _due.Ticks.ToString());
        TestWorld.ToMenu();
        string _reward = TestWorld.Popup();
        Assert.Equal("Reward", TestWorld.Text(_reward + "/Label_Title"));
        Assert.Equal("100", Net_ST.I.LOADTEXT("gem", string.Empty));
        Assert.Equal("100", TestWorld.Text(MENU + "/MoneyPanel/Label_Gem"));
        DateTime _next = new DateTime(long.Parse(Net_ST.I.LOADTEXT("last_week", "0")));
        // Wednesday to Saturday is 3 days and Saturday to Wednesday is 4.
        Assert.InRange((_next - _due).TotalDays, 3, 4);
        TestWorld.Click(_reward + "/Btn_Ok");

        // A new server on a new port, with `BuildSettings` pointed at it; `m_server` still holds
        // the stopped one.
        TestWorld.StartServer();
        SceneManager.LoadScene("CiScene");
        TestWorld.Run(10f);
        Assert.Equal(SceneMain.UI_STATE.READY_TOUCH, TestWorld.Find("UI Root").GetComponent<SceneMain>().m_UI_SATATE);
        Assert.Equal(100, Net_ST.I.INVEN_GEM);
        Assert.Equal("100", TestWorld.Text(MENU + "/MoneyPanel/Label_Gem"));
    }

    [Fact]
    public void Ranking_WeeklyBestWithOwnRow()
    {
        // Each entry serves as the device id for joining, and its parts give the nick ([0]) and
        // the weekly score ([1]).
        foreach (string _player in new string[] { "Ann|500", "Bob|300" })
        {
            Func<string, string> _other = Wire(m_server.Port);
            string _uid = _other("QUICK_JOIN|" + _player).Split('|')[2];
            _other("QUICK_LOGIN|" + _uid);
            _other("PRIVATE_VAL_SET|nick|" + _player.Split('|')[0]);
            _other("OFF_SAVE|score_week|" + _player.Split('|')[1]);
        }
        SceneMain _main = TestWorld.ToMenu();
        _main.CallBack("ok_닉네임변경_요청|Neo");
        // Neo's 400 puts the list at Ann 500, Neo 400, Bob 300, so the own row and the menu show
        // rank 2.
        _main.StartCoroutine(Net_ST.I.OFF_Save(new Dictionary<string, string> { { "score_week", "400" } }, null));
        TestWorld.Run(0.5f);

        TestWorld.Click(MENU + "/Btn_Ranking");
        TestWorld.Run(0.5f);
        string _rank = TestWorld.Popup();
        Assert.Equal("Ann", TestWorld.Text(_rank + "/Grid/Row_0/Label_Nick"));
        Assert.Equal("Neo", TestWorld.Text(_rank + "/Grid/Row_1/Label_Nick"));
        Assert.Equal("300", TestWorld.Text(_rank + "/Grid/Row_2/Label_Score"));
        Assert.Equal("2", TestWorld.Text(_rank + "/MyRow/Label_Rank"));
        Assert.Equal(2, STD.I.PLAYING_RANK);
        Assert.Equal("2nd", TestWorld.Text(MENU + "/Label_Rank"));
    }

    // a second client on the raw wire
    static Func<string, string> Wire(int port)
    {
        // Each call opens its own connection, so each `Wire` is a separate client.
        TcpClient _tcp = new TcpClient(G.BuildSettings.ServerHost, port);
        StreamReader _in = new StreamReader(_tcp.GetStream());
        // With `AutoFlush` each line is sent at once; otherwise `ReadLine` would wait on a request
        // still held in the buffer.
        StreamWriter _out = new StreamWriter(_tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
        // Sends one line and blocks until a single reply line arrives.
        return line => { _out.WriteLine(line); return _in.ReadLine(); };
    }
}
