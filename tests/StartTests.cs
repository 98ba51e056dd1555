using UnityEngine;
using Xunit;

// The start (issue 4): from the logo to the main menu with no server, and from the menu into a game.
public class StartTests
{
    const string MENU = "UI Root/WidgedParent";

    static GameObject OnlyPopup(string popupParent)
    {
        Transform _parent = TestWorld.Find(popupParent).transform;
        Assert.Equal(1, _parent.childCount);
        return _parent.GetChild(0).gameObject;
    }

    static SceneMain.UI_STATE MenuState()
    {
        return TestWorld.Find("UI Root").GetComponent<SceneMain>().m_UI_SATATE;
    }

    [Fact]
    public void Korean_PolicyNeedsBothBoxesThenMenuOpens()
    {
        TestWorld.Start(SystemLanguage.Korean, RuntimePlatform.Android);
        Host.LoadFirstScene();
        TestWorld.Run(5f);

        Assert.Equal("CiScene", Host.ActiveSceneName);
        GameObject _policy = OnlyPopup("UI Root/PopupParent");
        Assert.NotNull(_policy.GetComponent<ScriptPopupPolicy>());
        string _path = "UI Root/PopupParent/" + _policy.name + "/";

        Assert.False(TestWorld.Find(_path + "Btn_Ok").activeSelf);
        TestWorld.Click(_path + "Toggle_Terms");
        Assert.False(TestWorld.Find(_path + "Btn_Ok").activeSelf);
        TestWorld.Click(_path + "Toggle_Privacy");
        Assert.True(TestWorld.Find(_path + "Btn_Ok").activeSelf);

        TestWorld.Click(_path + "Btn_Ok");
        TestWorld.Run(10f);

        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Equal(SceneMain.UI_STATE.READY_TOUCH, MenuState());
        Assert.True(STD.I.MAINMENU_POLICY);
    }

    [Fact]
    public void EnglishAndroid_NoPolicyPopup()
    {
        TestWorld.Start(SystemLanguage.English, RuntimePlatform.Android);
        Host.LoadFirstScene();
        TestWorld.Run(10f);

        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Equal(SceneMain.UI_STATE.READY_TOUCH, MenuState());
        Assert.False(STD.I.MAINMENU_POLICY);
    }

    [Fact]
    public void StartButton_FadesMenuAndTheRocketLaunches()
    {
        TestWorld.Start(SystemLanguage.English, RuntimePlatform.Android);
        Host.LoadFirstScene();
        TestWorld.Run(10f);
        Assert.Equal(SceneMain.UI_STATE.READY_TOUCH, MenuState());

        TestWorld.Click(MENU + "/Btn_Start");
        TestWorld.Run(0.5f);
        float _alpha = TestWorld.Find(MENU).GetComponent<UIWidget>().alpha;
        Assert.True(_alpha < 1f && _alpha > 0f);

        TestWorld.Run(2f);
        Assert.Equal("GameScene", Host.ActiveSceneName);
        BrickMove _rocket = TestWorld.Find("UI_Root/Drill").GetComponent<BrickMove>();
        Assert.Equal(BrickMove.PlayerState.eStart, _rocket.GetPlayerState());

        // the engine roars for four seconds, then the rocket rises to its start height and waits
        TestWorld.Run(4.5f);
        Assert.Equal(BrickMove.PlayerState.eIdle, _rocket.GetPlayerState());
        float _launched = _rocket.transform.localPosition.y;
        Assert.True(_launched > 900f);

        Host.PressKey(KeyCode.LeftArrow);
        TestWorld.Run(0.3f);
        Assert.Equal(BrickMove.PlayerState.eActive, _rocket.GetPlayerState());
        Assert.True(_rocket.transform.localPosition.y > _launched + 50f);
    }
}
