/*
 * Tests the main menu's windows by clicking through TestWorld and reading back the saved text
 * values by key. OpenMenu reaches the menu without a server, so purchases there run offline. Open
 * clicks a menu button and expects exactly one window under the popup parent. Slot and Tap act on
 * the rocket shop's CharacterSlot rows, and Press acts on the older grid's SlotScript rows. The
 * checks cover gem and gold totals, unlock and select arrays stored as JSON, achievements reported
 * to the game service, and the scenes reached afterwards.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The main menu's windows: the rocket shop, the older rocket grid, options and policy.
public class MenuTests
{
    const string MENU = "UI Root/WidgedParent";
    const string POPUPS = "UI Root/PopupParent";
    const string SHOP = "UI Root/CharShop";
    const string STAR = SHOP + "/Label_Star";

    // From the start to the main menu, ready for taps, with no server.
    static void OpenMenu()
    {
        TestWorld.Start();
        TestWorld.ToMenu();
    }

    // The window the menu button opened: its path under the popup parent.
    static string Open(string button)
    {
        TestWorld.Click(MENU + "/" + button);
        // One second lets the window open before the popup count is checked.
        TestWorld.Run(1f);
        return OnlyPopup();
    }

    static string OnlyPopup()
    {
        // Asserting a single child makes the returned path the window just opened and not an older
        // one.
        Assert.Equal(1, TestWorld.Find(POPUPS).transform.childCount);
        return TestWorld.Popup();
    }

    static CharacterSlot Slot(string window, int index)
    {
        return TestWorld.Find(window + "/Scroll/Grid").transform.GetChild(index).GetComponent<CharacterSlot>();
    }

    static void Tap(UIButton button)
    {
        // SendMessage calls the button's OnClick handler directly, with no pointer event. The half
        // second that follows lets the result and any popup appear.
        button.SendMessage("OnClick");
        TestWorld.Run(0.5f);
    }

    [Fact]
    public void RocketShop_FirstRunBuySelectAndClose()
    {
        OpenMenu();
        string _window = Open("Btn_Character");

        Assert.Equal(21, TestWorld.Find(_window + "/Scroll/Grid").transform.childCount);
        // The prices are indexed by slot. Slot 0 is free and owned at the start, so it is the only
        // one unlocked and selected.
        int[] _prices = { 0, 50, 100, 100, 200, 200, 300, 300, 400, 400, 500, 500, 1000, 1000, 1500, 1500, 2000, 2000, 5000, 5000, 10000 };
        for (int i = 0; i < 21; i++)
        {
            CharacterSlot _slot = Slot(_window, i);
            Assert.Equal(_prices[i].ToString(), _slot.priceLabel.text);
            Assert.Equal("drill_" + (i + 1), _slot.characterSprite.spriteName);
            Assert.Equal(i != 0, _slot.lockObject.activeSelf);
            Assert.Equal(i == 0 ? "cha_selected" : "cha_nonselect", _slot.btnSelect.GetComponent<UISprite>().spriteName);
        }

        // too few stars, offline: a notice, nothing spent
        Net_ST.I.INVEN_GEM = 60;
        Tap(Slot(_window, 2).btnBuy);
        Assert.Equal(60, Net_ST.I.INVEN_GEM);
        Assert.True(Slot(_window, 2).lockObject.activeSelf);
        Assert.Equal("Not enough stars.", TestWorld.Text(TestWorld.Popup("UI Root/panel_팝업영역") + "/Label_Title"));

        // enough stars: spent, unlocked, both saved
        Tap(Slot(_window, 1).btnBuy);
        Assert.Equal(10, Net_ST.I.INVEN_GEM);
        Assert.False(Slot(_window, 1).btnBuy.gameObject.activeInHierarchy);
        Assert.Equal("10", Net_ST.I.LOADTEXT("gem", string.Empty));
        Assert.Equal(1, JsonUtility.FromJson<CharacterCheck>(Net_ST.I.LOADTEXT("char_unlock", string.Empty)).m_nbuycheck[1]);

        // selecting: saved, sprites swapped, the menu rocket and the next game's rocket change
        Tap(Slot(_window, 1).btnSelect);
        // The select array holds 1 at the chosen index and 0 elsewhere, so after choosing slot 1,
        // indexes 0 and 1 read 0 and 1.
        int[] _select = JsonUtility.FromJson<CharacterSelectCheck>(Net_ST.I.LOADTEXT("char_select", string.Empty)).m_nSelectCheck;
        Assert.Equal(new[] { 0, 1 }, new[] { _select[0], _select[1] });
        Assert.Equal("cha_selected", Slot(_window, 1).btnSelect.GetComponent<UISprite>().spriteName);
        Assert.Equal("cha_nonselect", Slot(_window, 0).btnSelect.GetComponent<UISprite>().spriteName);
        // The menu's drill and Amazing_STM's m_nAni both take the same animation id, which the
        // next game starts from.
        Assert.Equal(40076, TestWorld.Find(MENU + "/Drill").GetComponent<AF_SPRITE_ANI>().GetAnimationID());
        Assert.Equal(40076, Amazing_STM.Instance.m_nAni);

        // The window is still present right after Close and gone a second later, so it closes over
        // time rather than at once.
        TestWorld.Click(_window + "/Btn_Close");
        Assert.NotNull(TestWorld.Find(_window));
        TestWorld.Run(1f);
        Assert.Null(TestWorld.Find(_window));
    }

    [Fact]
    public void RocketShop_OwningFiveTenFifteenReportsAchievements()
    {
        OpenMenu();
        PlayGamesPlatform.Instance.Achievements.Clear();
        CharacterCheck _owned = new CharacterCheck();
        // Owning the first 14 slots passes the 5 and 10 thresholds but not 15.
        _owned.m_nbuycheck = new int[21];
        for (int i = 0; i < 14; i++)
        {
            _owned.m_nbuycheck[i] = 1;
        }
        Net_ST.I.SAVETEXT("char_unlock", JsonUtility.ToJson(_owned));

        // signed in to the game service through the menu's social button
        TestWorld.Click(MENU + "/Btn_Social");
        TestWorld.Run(1f);
        TestWorld.Click(TestWorld.Popup() + "/Btn_Close");
        TestWorld.Run(1f);

        string _window = Open("Btn_Character");
        // Opening the shop reports every threshold already met, here 5 and 10.
        Assert.Equal(new[] { "5_starship", "10_starship" }, PlayGamesPlatform.Instance.Achievements);

        // Slot 14 costs 1500 in the price table, so 1500 gems leaves 0 and brings the owned count
        // to 15. The shop then reports every threshold met again, so 5 and 10 repeat before 15.
        Net_ST.I.INVEN_GEM = 1500;
        Tap(Slot(_window, 14).btnBuy);
        Assert.Equal(0, Net_ST.I.INVEN_GEM);
        Assert.Equal(new[] { "5_starship", "10_starship", "5_starship", "10_starship", "15_starship" }, PlayGamesPlatform.Instance.Achievements);
    }

    [Fact]
    public void RocketShop_TooFewStarsOnlineOffersTheShop()
    {
        TestWorld.Start();
        TestWorld.StartServer();
        TestWorld.ToMenu();
        string _window = Open("Btn_Character");
        Net_ST.I.INVEN_GEM = 0;
        Tap(Slot(_window, 1).btnBuy);
        // With the server up, too few stars brings an offer whose title has no trailing period.
        // Its OK opens the lite shop inside the rocket window instead of only closing.
        string _offer = TestWorld.Popup("UI Root/panel_팝업영역");
        Assert.Equal("Not enough stars", TestWorld.Text(_offer + "/Label_Title"));
        TestWorld.Click(_offer + "/Btn_Ok");
        TestWorld.Run(1f);
        Assert.NotNull(TestWorld.Find(_window + "/PopupShop(Clone)").GetComponent<ScriptPopupShopLite>());
    }

    static void Press(SlotScript slot, string button)
    {
        // Press calls OnClick on the named child and then runs a single host frame, less than
        // Tap's half second.
        slot.transform.Find(button).SendMessage("OnClick");
        Host.Frame();
    }

    // The older grid, paid with Amazing_STM's gold, opened by its own menu button; its choice is the
    // rocket the game starts with.
    [Fact]
    public void OldRocketGrid_BuyWithGoldAndSelect_TheGameFliesIt()
    {
        OpenMenu();
        TestWorld.Click(MENU + "/Btn_CharShop");
        Transform _grid = TestWorld.Find(SHOP + "/CharGrid").transform;
        Assert.Equal(21, _grid.childCount);
        SlotScript _first = _grid.GetChild(0).GetComponent<SlotScript>();
        SlotScript _second = _grid.GetChild(1).GetComponent<SlotScript>();
        // Slot 0 starts owned and selected, showing its rocket. Slot 1 shows the star cover and
        // costs 1000 of the 100000 gold.
        Assert.True(_first.Rocket.activeSelf && _first.Selected.activeSelf && !_first.Star.activeSelf);
        Assert.True(_second.Star.activeSelf && !_second.Rocket.activeSelf);
        Assert.Equal("drill_2", _second.RocketSprite.spriteName);
        Assert.Equal("1000", _second.Cost.text);
        Assert.Equal("100000", TestWorld.Find(STAR).GetComponent<UILabel>().text);

        // 100000 - 1000 = 99000. The older grid saves unlocks under charunlock, a different key
        // from the rocket shop's char_unlock.
        Press(_second, "Btn_Buy");
        Assert.Equal("99000", TestWorld.Find(STAR).GetComponent<UILabel>().text);
        Assert.True(_second.Rocket.activeSelf && !_second.Star.activeSelf);
        Assert.Equal(1, JsonUtility.FromJson<CharacterCheck>(Net_ST.I.LOADTEXT("charunlock", string.Empty)).m_nbuycheck[1]);

        // too little gold: nothing bought
        Amazing_STM.Instance.m_nGold = 999;
        SlotScript _third = _grid.GetChild(2).GetComponent<SlotScript>();
        Press(_third, "Btn_Buy");
        Assert.Equal(999, Amazing_STM.Instance.m_nGold);
        Assert.True(_third.Star.activeSelf);

        // Selection is saved under char_select, the same key the rocket shop writes, and sets the
        // same animation id.
        Press(_second, "Btn_Select");
        Assert.True(_second.Selected.activeSelf);
        Assert.False(_first.Selected.activeSelf);
        Assert.Equal(1, JsonUtility.FromJson<CharacterSelectCheck>(Net_ST.I.LOADTEXT("char_select", string.Empty)).m_nSelectCheck[1]);
        Assert.Equal(40076, Amazing_STM.Instance.m_nAni);

        // Exit removes the shop at once. The game scene's root is UI_Root with an underscore,
        // unlike the menu's UI Root.
        TestWorld.Click(SHOP + "/Btn_Exit");
        Assert.Null(TestWorld.Find(SHOP));
        TestWorld.Click(MENU + "/Btn_Start");
        TestWorld.Run(7f);
        Assert.Equal(40076, TestWorld.Find("UI_Root/Drill").GetComponent<AF_SPRITE_ANI>().GetAnimationID());
    }

    [Fact]
    public void Options_SwitchesSupportViewsGoHome()
    {
        OpenMenu();
        string _window = Open("Btn_Option");
        AudioSource _music = TestWorld.Find("UI Root/BGM").GetComponent<AudioSource>();
        Assert.True(_music.isPlaying);

        TestWorld.Click(_window + "/Btn_BGM");
        // Turning the music off saves the text false under OPTION_BGM, shows the Off child and
        // stops the BGM source. A second click starts it again.
        Assert.Equal("false", Net_ST.I.LOADTEXT("OPTION_BGM", string.Empty));
        Assert.True(TestWorld.Find(_window + "/Btn_BGM/Off").activeSelf);
        Assert.False(_music.isPlaying);
        TestWorld.Click(_window + "/Btn_BGM");
        Assert.True(_music.isPlaying);

        // (the pushes it cancels and schedules again: DeviceTests)
        TestWorld.Click(_window + "/Btn_NOTI");
        Assert.Equal("false", Net_ST.I.LOADTEXT("OPTION_NOTI", string.Empty));
        Assert.True(TestWorld.Find(_window + "/Btn_NOTI/Off").activeSelf);

        TestWorld.Click(_window + "/Btn_Support");
        string _url = Host.OpenedUrls[Host.OpenedUrls.Count - 1];
        // The mailto URL carries no plus signs, so spaces are percent-encoded, and
        // Uri.UnescapeDataString, which leaves a plus sign as it is, gives back the plain subject.
        Assert.StartsWith("mailto:cs@publisher-one.example?subject=", _url);
        Assert.DoesNotContain("+", _url);
        // Splitting on ? and then on & gives the subject first and the body second, and the body
        // includes the device OS line.
        string[] _parts = _url.Split('?')[1].Split('&');
        Assert.Equal("subject=Bug report / Other inquiry", Uri.UnescapeDataString(_parts[0]));
        Assert.Contains("Device OS : ", Uri.UnescapeDataString(_parts[1]));

        // Each of the three buttons opens a child of the options window named Popup, then the view
        // name, then (Clone).
        foreach (string _view in new[] { "Language", "Flag", "Tutorial" })
        {
            TestWorld.Click(_window + "/Btn_" + _view);
            Assert.NotNull(TestWorld.Find(_window + "/Popup" + _view + "(Clone)"));
        }

        // sound off: the buttons are silent, and so is the game's SoundManager
        TestWorld.Click(_window + "/Btn_SFX");
        Assert.Equal("false", Net_ST.I.LOADTEXT("OPTION_FX", string.Empty));
        Assert.True(TestWorld.Find(_window + "/Btn_SFX/Off").activeSelf);
        UIPlaySound _click = TestWorld.Find(_window + "/Btn_GoHome").GetComponent<UIPlaySound>();
        TestWorld.Click(_window + "/Btn_GoHome");
        // With effects off, the click sound's play count stays 0. Ten seconds then let the return
        // to MainScene finish with no popup left open.
        Assert.Equal(0, _click.playCount);
        TestWorld.Run(10f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Equal(0, TestWorld.Find(POPUPS).transform.childCount);

        TestWorld.Click(MENU + "/Btn_Start");
        TestWorld.Run(6.5f);
        Host.PressKey(KeyCode.LeftArrow);
        TestWorld.Run(0.3f);
        // The left arrow makes the drill active in the game, yet no one-shot sound has played
        // there, because effects were switched off in the menu.
        Assert.Equal(BrickMove.PlayerState.eActive, TestWorld.Find("UI_Root/Drill").GetComponent<BrickMove>().GetPlayerState());
        Assert.Equal(0, SoundManager.instance.GetComponent<AudioSource>().oneShotCount);
    }

    // In Korean the terms come first (their title kept in Korean); refusing shows the notice and then the
    // terms again; both boxes open the menu, and agreeing is kept, so the next start skips them.
    [Fact]
    public void Policy_KoreanFirst_RefuseShowsNotice_BothBoxesOpenTheMenu_AgreeingIsKept()
    {
        TestWorld.Start(SystemLanguage.Korean);
        Host.LoadFirstScene();
        TestWorld.Run(5f);

        // Five seconds into a first start in Korean, the app is still in CiScene, and the terms
        // popup is the only popup.
        Assert.Equal("CiScene", Host.ActiveSceneName);
        string _policy = OnlyPopup();
        Assert.NotNull(TestWorld.Find(_policy).GetComponent<ScriptPopupPolicy>());
        Assert.Equal("이용약관", TestWorld.Text(_policy + "/Label_Title"));
        TestWorld.Click(_policy + "/Btn_Close");
        TestWorld.Run(1f);
        string _notice = OnlyPopup();
        Assert.Equal("게임진행 안내", TestWorld.Text(_notice + "/Label_Title"));
        // Closing the terms without agreeing leaves MAINMENU_POLICY false and shows the notice.
        // The notice's OK brings back the terms popup at the same path.
        Assert.False(STD.I.MAINMENU_POLICY);

        TestWorld.Click(_notice + "/Btn_Ok");
        TestWorld.Run(1f);
        Assert.Equal(_policy, OnlyPopup());
        // OK stays hidden until both toggles are on: the terms toggle alone leaves it hidden, and
        // adding privacy shows it.
        Assert.False(TestWorld.Find(_policy + "/Btn_Ok").activeSelf);
        TestWorld.Click(_policy + "/Toggle_Terms");
        Assert.False(TestWorld.Find(_policy + "/Btn_Ok").activeSelf);
        TestWorld.Click(_policy + "/Toggle_Privacy");
        Assert.True(TestWorld.Find(_policy + "/Btn_Ok").activeSelf);
        TestWorld.Click(_policy + "/Btn_Ok");
        TestWorld.Run(10f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Equal(SceneMain.UI_STATE.READY_TOUCH, TestWorld.Find("UI Root").GetComponent<SceneMain>().m_UI_SATATE);
        Assert.True(STD.I.MAINMENU_POLICY);

        // the app starts again on the same device
        TestWorld.Restart();
        Host.LoadFirstScene();
        // After the restart the saved agreement holds. For up to 600 frames, each frame checks
        // that no policy popup exists before MainScene is reached.
        for (int i = 0; i < 600 && Host.ActiveSceneName != "MainScene"; i++)
        {
            Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(ScriptPopupPolicy)));
            Host.Frame();
        }
        TestWorld.Run(5f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(ScriptPopupPolicy)));
    }
}
