using System;
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// The main menu's popups (issue 8 job 5), against the server stand-in on a free loopback port.
public class MenuPopupTests : IDisposable
{
    const string POPUPS = "UI Root/PopupParent";
    GameServer m_server;

    // A fresh world in English; the server's skeleton_json says which start popups show.
    void Start(string skeleton)
    {
        TestWorld.Start(SystemLanguage.English, RuntimePlatform.Android);
        m_server = TestWorld.StartServer(skeleton);
        Host.LoadFirstScene();
    }

    public void Dispose()
    {
        Net_ST.I.Exit();
        if (m_server != null) m_server.Stop();
    }

    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++) Host.Frame();
        Assert.True(done());
    }

    static bool Ready()
    {
        GameObject _root = GameObject.Find("UI Root");
        return _root != null && _root.GetComponent<SceneMain>() != null
            && _root.GetComponent<SceneMain>().m_UI_SATATE == SceneMain.UI_STATE.READY_TOUCH
            && TestWorld.Find(POPUPS).transform.childCount == 0;
    }

    // The one popup open in the menu, once it takes touches.
    static T Popup<T>() where T : MonoBehaviour
    {
        Until(() => GameObject.Find("UI Root") != null && GameObject.Find(POPUPS) != null
            && TestWorld.Find(POPUPS).transform.childCount == 1
            && TestWorld.Find(POPUPS).transform.GetChild(0).GetComponent<T>() != null);
        TestWorld.Run(0.5f);
        return TestWorld.Find(POPUPS).transform.GetChild(0).GetComponent<T>();
    }

    static string Text(MonoBehaviour popup, string label)
    {
        return popup.transform.Find(label).GetComponent<UILabel>().text;
    }

    static void Tap(MonoBehaviour popup, string button)
    {
        TestWorld.Click(POPUPS + "/" + popup.name + "/" + button);
    }

    static void Type(MonoBehaviour popup, string text)
    {
        popup.transform.Find("Input").GetComponent<UIInput>().value = text;
    }

    const string NO_POPUP = "{\"view_bigbanner\":false,\"view_moregame\":false,\"view_attendance\":false}";

    [Fact]
    public void SuggestionMail_TextPopupSendsTheTypedText()
    {
        Start(NO_POPUP);
        Until(Ready);

        TestWorld.Click("UI Root/WidgedParent/Btn_SendMail");
        ScriptPopupText _text = Popup<ScriptPopupText>();
        Assert.Equal("Report and suggestion", Text(_text, "Label_Title"));
        Assert.Equal("Write your report or suggestion", Text(_text, "Label_Order"));
        Type(_text, "More rockets,\nplease");
        Tap(_text, "Btn_Ok");

        // the server took the mail: its answer opens the sent notice
        ScriptPopupOk _sent = Popup<ScriptPopupOk>();
        Assert.Equal("Inquiry mail sent", Text(_sent, "Label_Title"));
    }

    [Fact]
    public void Nickname_ForbiddenWordAsksAgainInRed_ThenOneLineNickIsSaved()
    {
        Start(NO_POPUP);
        Until(Ready);

        TestWorld.Click("UI Root/WidgedParent/Btn_Ranking");
        ScriptPopupText _text = Popup<ScriptPopupText>();
        Assert.Equal("Set the nickname shown in the ranking", Text(_text, "Label_Order"));
        Type(_text, "admin77");
        Tap(_text, "Btn_Ok");

        ScriptPopupText _again = Popup<ScriptPopupText>();
        Assert.Equal("This nickname uses a forbidden word.", Text(_again, "Label_Text"));
        Assert.Equal(new Color(1f, 0f, 0f), _again.m_textLabel.GetComponent<UILabel>().color);
        Type(_again, "Roc\nky");
        Tap(_again, "Btn_Ok");

        Until(() => STD.I.m_myNick == "Rocky");
    }

    [Fact]
    public void Attendance_OncePerDay_DateSavedOnClose()
    {
        Start("{\"view_bigbanner\":false,\"view_moregame\":false,\"view_attendance\":true}");

        ScriptPopupAttendance _attendance = Popup<ScriptPopupAttendance>();
        Assert.Equal("Attendance", Text(_attendance, "Label_Title"));
        Tap(_attendance, "Btn_Ok");
        Until(Ready);
        Assert.Equal(DateTime.Now.Date.ToString(), Net_ST.I.LOADTEXT("ATTENDANCE_DATE", string.Empty));

        // the app opens the menu again the same day: no attendance popup
        STD.I.m_isView_MainAttendance = VIEW_STATE.NONE;
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        TestWorld.Run(1f);
        Until(Ready);
        Assert.Equal(VIEW_STATE.OPENED, STD.I.m_isView_MainAttendance);
    }

    [Fact]
    public void BigBanner_ShownWhenSkeletonAsks_ThenLoginGoesOn()
    {
        Start("{\"view_bigbanner\":true,\"view_moregame\":false,\"view_attendance\":false}");

        ScriptPopupBannerBig _banner = Popup<ScriptPopupBannerBig>();
        Assert.Null(_banner.transform.Find("Texture_Banner").GetComponent<UITexture>().mainTexture);
        Tap(_banner, "Btn_Close");

        Until(Ready);
        Assert.Equal(VIEW_STATE.OPENED, STD.I.m_isView_MainNotice);
    }

    [Fact]
    public void FiveStar_OnTheFifthVisit_RateOpensTheStore()
    {
        Start(NO_POPUP);
        GameObject _save = new GameObject("save");
        _save.SetActive(false);
        _save.AddComponent<Amazing_STM>().SAVETEXT("FIVE_STAR_VIEW", "4");
        UnityEngine.Object.DestroyImmediate(_save);

        ScriptPopupFiveStar _stars = Popup<ScriptPopupFiveStar>();
        Assert.Equal("Rate the game", Text(_stars, "Label_Title"));
        TextWriter _out = Console.Out;
        StringWriter _printed = new StringWriter();
        Console.SetOut(_printed);
        try { Tap(_stars, "Btn_Rate"); }
        finally { Console.SetOut(_out); }

        Assert.Contains("[OpenURL] " + G.BuildSettings.PatchUrl_GOOGLE, _printed.ToString());
        Until(Ready);
        Assert.Equal("5", Net_ST.I.LOADTEXT("FIVE_STAR_VIEW", "0"));
    }

    [Fact]
    public void RecommendedGames_OkLetsTheMenuGoOn_ThenBackAsksToQuit()
    {
        Start("{\"view_bigbanner\":false,\"view_moregame\":true,\"view_attendance\":false}");

        ScriptPopupPause _games = Popup<ScriptPopupPause>();
        Assert.Equal("Recommended games", Text(_games, "Label_Title"));
        Tap(_games, "Btn_Ok");
        Until(Ready);
        Assert.Equal(VIEW_STATE.OPENED, STD.I.m_isView_MainOthergame);

        // the back key: cancel closes the exit popup; the menu's back button, then OK, quits
        Host.PressKey(KeyCode.Escape);
        ScriptPopupPause _exit = Popup<ScriptPopupPause>();
        Assert.Equal("Exit game", Text(_exit, "Label_Title"));
        Tap(_exit, "Btn_Cancel");
        Until(Ready);
        Assert.False(Host.QuitRequested);
        TestWorld.Click("UI Root/WidgedParent/Btn_Back");
        Tap(Popup<ScriptPopupPause>(), "Btn_Ok");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LeaveAccount_NoCloses_YesOpensTheLeavePopup()
    {
        Start(NO_POPUP);
        Until(Ready);

        TestWorld.Click("UI Root/WidgedParent/Btn_LeaveAccount");
        Tap(Popup<ScriptPopupOk>(), "Btn_Cancel");
        Until(Ready);
        TestWorld.Click("UI Root/WidgedParent/Btn_LeaveAccount");
        ScriptPopupOk _ask = Popup<ScriptPopupOk>();
        Assert.Equal("Notice", Text(_ask, "Label_Title"));
        Tap(_ask, "Btn_Ok");
        TestWorld.Run(1f);
        Assert.Equal("PopupLeaveAccount(Clone)", TestWorld.Find(POPUPS).transform.GetChild(0).name);
    }

    [Fact]
    public void Media_AlternatesThePublishersPages_ShareSendsTheMessage()
    {
        Start(NO_POPUP);
        G.BuildSettings.PublisherType = PublisherType.Beltenex;
        Until(Ready);

        for (int i = 0; i < 2; i++)
        {
            bool _facebook = TestWorld.Find("UI Root/WidgedParent/Btn_Facebook").activeSelf;
            Assert.NotEqual(_facebook, TestWorld.Find("UI Root/WidgedParent/Btn_Youtube").activeSelf);
            TestWorld.Click("UI Root/WidgedParent/" + (_facebook ? "Btn_Facebook" : "Btn_Youtube"));
            Assert.Equal(_facebook ? "https://www.facebook.com/example-publisher-b/" : "https://www.youtube.com/channel/EXAMPLE_CHANNEL_B", Host.OpenedUrls[Host.OpenedUrls.Count - 1]);
            Assert.Equal(!_facebook, TestWorld.Find("UI Root/WidgedParent/Btn_Facebook").activeSelf);
        }

        NPBinding.Sharing.Shared.Clear();
        TestWorld.Click("UI Root/WidgedParent/Btn_Share");
        Assert.StartsWith("Rocket Escape\n", Assert.Single(NPBinding.Sharing.Shared));
        Assert.EndsWith(G.BuildSettings.ShareLink, NPBinding.Sharing.Shared[0]);
    }

    [Fact]
    public void WeeklyReward_100StarsOnceTheSavedRewardTimeHasPassed()
    {
        Start(NO_POPUP);
        // the reward time saved at the last visit: the Wednesday or Saturday 12:30 just gone
        DateTime _due = DateTime.Now.Date.AddHours(12.5);
        while (_due > DateTime.Now || (_due.DayOfWeek != DayOfWeek.Wednesday && _due.DayOfWeek != DayOfWeek.Saturday)) _due = _due.AddDays(-1);
        Net_ST.I.SAVETEXT("last_week", _due.Ticks.ToString());

        ScriptPopupOk _reward = Popup<ScriptPopupOk>();
        Assert.Equal(STM.I.Trans("보상 받기"), Text(_reward, "Label_Title"));
        Assert.Equal("100", Net_ST.I.LOADTEXT("gem", "0"));
        Host.Frame();
        Assert.Equal("100", TestWorld.Find("UI Root/WidgedParent/MoneyPanel/Label_Gem").GetComponent<UILabel>().text);
        DateTime _next = new DateTime(long.Parse(Net_ST.I.LOADTEXT("last_week", "0")));
        Assert.InRange((_next - _due).TotalDays, 3, 4);
        Tap(_reward, "Btn_Ok");
        Until(Ready);

        // the next visit before that time: nothing more
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        TestWorld.Run(1f);
        Until(Ready);
        Assert.Equal(100, Net_ST.I.INVEN_GEM);
    }
}
