using UnityEngine;
using Xunit;

// The start: from the menu into a game (from the logo to the menu: every test's prelude, and
// MenuTests' Korean policy).
public class StartTests
{
    const string MENU = "UI Root/WidgedParent";

    [Fact]
    public void StartButton_FadesMenuAndTheRocketLaunches()
    {
        TestWorld.Start();
        Assert.Equal(SceneMain.UI_STATE.READY_TOUCH, TestWorld.ToMenu().m_UI_SATATE);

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
