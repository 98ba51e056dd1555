/*
 * Tests the main menu's start popups and button popups. Each test starts a fresh world, points it
 * at a server whose skeleton JSON picks which start popups appear, and loads the first scene.
 * Popup<T> waits until exactly one popup of type T sits under the popup parent. Answer<T> checks
 * that popup's title, taps a button and waits for Ready, which holds once the scene's UI state
 * takes touches and no popup is open. Values a popup stores are read back through LOADTEXT.
 */
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// The main menu's popups, against the server stand-in on a free loopback port.
public class MenuPopupTests
{
    const string POPUPS = "UI Root/PopupParent";

    // A fresh world in English from the first scene on; the server's skeleton_json says which start popups show.
    static void Start(string skeleton = TestWorld.NO_START_POPUPS)
    {
        TestWorld.Start();
        TestWorld.StartServer(skeleton);
        Host.LoadFirstScene();
    }

    /// <summary>
    /// Every lookup is null-checked and the &amp;&amp; chain short-circuits, so during a scene load
    /// this returns false instead of throwing.
    /// </summary>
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
        // The null checks let this wait run across scene loads. Requiring exactly one child makes
        // GetChild(0) below the popup being asked for.
        TestWorld.Until(() => GameObject.Find("UI Root") != null && GameObject.Find(POPUPS) != null
            && TestWorld.Find(POPUPS).transform.childCount == 1
            && TestWorld.Find(POPUPS).transform.GetChild(0).GetComponent<T>() != null);
        TestWorld.Run(0.5f);
        return TestWorld.Find(POPUPS).transform.GetChild(0).GetComponent<T>();
    }

    static string Text(MonoBehaviour popup, string label)
    {
        // transform.Find is relative to the popup, so label is a child path such as Label_Title. A
        // missing child gives null, and GetComponent on it then throws.
        return popup.transform.Find(label).GetComponent<UILabel>().text;
    }

    static void Tap(MonoBehaviour popup, string button)
    {
        // The full path is built from the popup's clone name, so this only reaches popups placed
        // directly under the popup parent.
        TestWorld.Click(POPUPS + "/" + popup.name + "/" + button);
    }

    // The one popup of that kind, with that title, answered by the button: then the menu takes touches.
    static void Answer<T>(string title, string button) where T : MonoBehaviour
    {
        T _popup = Popup<T>();
        Assert.Equal(title, Text(_popup, "Label_Title"));
        Tap(_popup, button);
        // After Ready the popup has closed and the menu is idle, so the next step starts from an
        // empty popup parent.
        TestWorld.Until(Ready);
    }

    [Fact]
    public void SuggestionMail_TextPopupSendsTheTypedText()
    {
        Start();
        // With the default skeleton no start popup opens, so the menu becomes ready with nothing
        // to answer.
        TestWorld.Until(Ready);

        TestWorld.Click("UI Root/WidgedParent/Btn_SendMail");
        ScriptPopupText _text = Popup<ScriptPopupText>();
        Assert.Equal("Report and suggestion", Text(_text, "Label_Title"));
        Assert.Equal("Write your report or suggestion", Text(_text, "Label_Order"));
        _text.transform.Find("Input").GetComponent<UIInput>().value = "More rockets,\nplease";
        Tap(_text, "Btn_Ok");

        // the server took the mail: its answer opens the sent notice
        ScriptPopupOk _sent = Popup<ScriptPopupOk>();
        Assert.Equal("Inquiry mail sent", Text(_sent, "Label_Title"));
    }

    [Fact]
    public void Attendance_OncePerDay_DateSavedOnClose()
    {
        // Only attendance is on in this skeleton, so the first popup is the attendance popup.
        Start("{\"view_bigbanner\":false,\"view_moregame\":false,\"view_attendance\":true}");

        Answer<ScriptPopupAttendance>("Attendance", "Btn_Ok");
        // The saved value is today's date in DateTime.Date.ToString() form, the same form built
        // here for the comparison.
        Assert.Equal(DateTime.Now.Date.ToString(), Net_ST.I.LOADTEXT("ATTENDANCE_DATE", string.Empty));

        // the app opens the menu again the same day: no attendance popup
        STD.I.m_isView_MainAttendance = VIEW_STATE.NONE;
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        TestWorld.Run(1f);
        TestWorld.Until(Ready);
        Assert.Equal(VIEW_STATE.OPENED, STD.I.m_isView_MainAttendance);
    }

    [Fact]
    public void BigBanner_ShownWhenSkeletonAsks_ThenLoginGoesOn()
    {
        Start("{\"view_bigbanner\":true,\"view_moregame\":false,\"view_attendance\":false}");

        ScriptPopupBannerBig _banner = Popup<ScriptPopupBannerBig>();
        Assert.Null(_banner.transform.Find("Texture_Banner").GetComponent<UITexture>().mainTexture);
        Tap(_banner, "Btn_Close");

        TestWorld.Until(Ready);
        // The notice view state reads OPENED once the banner has been closed and the menu is
        // ready.
        Assert.Equal(VIEW_STATE.OPENED, STD.I.m_isView_MainNotice);
    }

    [Fact]
    public void FiveStar_OnTheFifthVisit_RateOpensTheStore()
    {
        Start();
        // With 4 saved, this visit counts as the fifth: the rating popup opens and the stored
        // count becomes 5.
        Net_ST.I.SAVETEXT("FIVE_STAR_VIEW", "4");

        Answer<ScriptPopupFiveStar>("Rate the game", "Btn_Rate");
        // The last entry of OpenedUrls is the most recent URL the app asked the host to open.
        Assert.Equal("https://store.example/android/rocket", Host.OpenedUrls[Host.OpenedUrls.Count - 1]);
        Assert.Equal("5", Net_ST.I.LOADTEXT("FIVE_STAR_VIEW", "0"));
    }

    [Fact]
    public void RecommendedGames_OkLetsTheMenuGoOn_ThenBackAsksToQuit()
    {
        Start("{\"view_bigbanner\":false,\"view_moregame\":true,\"view_attendance\":false}");

        Answer<ScriptPopupPause>("Recommended games", "Btn_Ok");
        Assert.Equal(VIEW_STATE.OPENED, STD.I.m_isView_MainOthergame);

        // the back key: cancel closes the exit popup; the menu's back button, then OK, quits
        Host.PressKey(KeyCode.Escape);
        Answer<ScriptPopupPause>("Exit game", "Btn_Cancel");
        Assert.False(Host.QuitRequested);
        // The back button opens the exit popup again. Tapping its OK sets QuitRequested, so there
        // is no wait for Ready afterwards.
        TestWorld.Click("UI Root/WidgedParent/Btn_Back");
        Tap(Popup<ScriptPopupPause>(), "Btn_Ok");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LeaveAccount_NoCloses_YesOpensTheLeavePopup()
    {
        Start();
        TestWorld.Until(Ready);

        // Leaving the account first asks in a Notice popup. Cancel returns to the ready menu; OK
        // is followed a second later by the leave popup as the popup parent's first child.
        TestWorld.Click("UI Root/WidgedParent/Btn_LeaveAccount");
        Answer<ScriptPopupOk>("Notice", "Btn_Cancel");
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
        Start();
        // The publisher type is set before the menu is ready, and the page URLs checked below
        // belong to it.
        G.BuildSettings.PublisherType = PublisherType.Beltenex;
        TestWorld.Until(Ready);

        // Two passes, because exactly one of the two media buttons shows at a time. Tapping it
        // opens its page and swaps which button shows, so each page is opened once.
        for (int i = 0; i < 2; i++)
        {
            bool _facebook = TestWorld.Find("UI Root/WidgedParent/Btn_Facebook").activeSelf;
            Assert.NotEqual(_facebook, TestWorld.Find("UI Root/WidgedParent/Btn_Youtube").activeSelf);
            TestWorld.Click("UI Root/WidgedParent/" + (_facebook ? "Btn_Facebook" : "Btn_Youtube"));
            Assert.Equal(_facebook ? "https://www.facebook.com/example-publisher-b/" : "https://www.youtube.com/channel/EXAMPLE_CHANNEL_B", Host.OpenedUrls[Host.OpenedUrls.Count - 1]);
            Assert.Equal(!_facebook, TestWorld.Find("UI Root/WidgedParent/Btn_Facebook").activeSelf);
        }

        // Clearing the shared list first lets Assert.Single prove that one share message was sent.
        // That message carries the localized intro text and ends with the download link.
        NPBinding.Sharing.Shared.Clear();
        TestWorld.Click("UI Root/WidgedParent/Btn_Share");
        Assert.Contains("Left, right! Tap, tap!\r\nSteer the rocket and fly into space!", Assert.Single(NPBinding.Sharing.Shared));
        Assert.EndsWith("http://share.example/download/rocket.html", NPBinding.Sharing.Shared[0]);
    }
}
