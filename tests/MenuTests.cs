using System;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The main menu's windows (issue 8): the rocket shop, the older rocket grid, options and policy.
public class MenuTests
{
    const string MENU = "UI Root/WidgedParent";
    const string POPUPS = "UI Root/PopupParent";

    // From the start to the main menu, ready for taps, with no server.
    static void OpenMenu(SystemLanguage language)
    {
        TestWorld.Start(language, RuntimePlatform.Android);
        Host.LoadFirstScene();
        TestWorld.Run(10f);
        // until the eye-catch popup lands its placeholder view stays in the popup parent: drop it
        Transform _parent = TestWorld.Find(POPUPS).transform;
        for (int i = 0; i < _parent.childCount; i++)
        {
            if (_parent.GetChild(i).GetComponent<ScriptPopupEyeCatch>() == null)
            {
                UnityEngine.Object.Destroy(_parent.GetChild(i).gameObject);
            }
        }
        TestWorld.Run(0.1f);
    }

    // The window the menu button opened: its path under the popup parent.
    static string Open(string button)
    {
        TestWorld.Click(MENU + "/" + button);
        TestWorld.Run(1f);
        Transform _parent = TestWorld.Find(POPUPS).transform;
        Assert.Equal(1, _parent.childCount);
        return POPUPS + "/" + _parent.GetChild(0).name;
    }

    static CharacterSlot Slot(string window, int index)
    {
        return TestWorld.Find(window + "/Scroll/Grid").transform.GetChild(index).GetComponent<CharacterSlot>();
    }

    static void Tap(UIButton button)
    {
        button.SendMessage("OnClick");
        TestWorld.Run(0.5f);
    }

    [Fact]
    public void RocketShop_FirstRunBuySelectAndClose()
    {
        OpenMenu(SystemLanguage.English);
        string _window = Open("Btn_Character");

        Assert.Equal(21, TestWorld.Find(_window + "/Scroll/Grid").transform.childCount);
        int[] _prices = { 0, 50, 100, 100, 200, 200, 300, 300, 400, 400, 500, 500, 1000, 1000, 1500, 1500, 2000, 2000, 5000, 5000, 10000 };
        for (int i = 0; i < 21; i++)
        {
            CharacterSlot _slot = Slot(_window, i);
            Assert.Equal(i, _slot.m_nIndex);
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
        Transform _notice = TestWorld.Find("UI Root/panel_팝업영역").transform;
        Assert.Equal(1, _notice.childCount);
        Assert.Equal("별이 부족합니다.", _notice.GetChild(0).GetComponent<ScriptPopupOk>().m_titleLabel.GetComponent<UILabel>().text);

        // enough stars: spent, unlocked, both saved
        Tap(Slot(_window, 1).btnBuy);
        Assert.Equal(10, Net_ST.I.INVEN_GEM);
        Assert.False(Slot(_window, 1).lockObject.activeSelf);
        Assert.Equal("10", Net_ST.I.LOADTEXT("gem", string.Empty));
        Assert.Equal(1, JsonUtility.FromJson<CharacterCheck>(Net_ST.I.LOADTEXT("char_unlock", string.Empty)).m_nbuycheck[1]);

        // selecting: saved, sprites swapped, the menu rocket and the next game's rocket change
        Tap(Slot(_window, 1).btnSelect);
        int[] _select = JsonUtility.FromJson<CharacterSelectCheck>(Net_ST.I.LOADTEXT("char_select", string.Empty)).m_nSelectCheck;
        Assert.Equal(new[] { 0, 1 }, new[] { _select[0], _select[1] });
        Assert.Equal("cha_selected", Slot(_window, 1).btnSelect.GetComponent<UISprite>().spriteName);
        Assert.Equal("cha_nonselect", Slot(_window, 0).btnSelect.GetComponent<UISprite>().spriteName);
        Assert.Equal(40076, TestWorld.Find(MENU + "/Drill").GetComponent<AF_SPRITE_ANI>().GetAnimationID());
        Assert.Equal(40076, Amazing_STM.Instance.m_nAni);

        TestWorld.Click(_window + "/Btn_Close");
        Assert.NotNull(TestWorld.Find(_window));
        TestWorld.Run(1f);
        Assert.Null(TestWorld.Find(_window));
    }
}
