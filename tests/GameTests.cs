/*
 * Plays the game scene under simulated input and time. EnterGame is the shared setup: it reaches
 * the menu, with the server if asked, writes key/value pairs through Net_ST, loads GameScene and
 * waits until the rocket is idle. The helpers find pooled clones under MonsterPool by name, move
 * the spawn point onto the rocket to trigger a row, and put the rocket on a target so the two
 * collide. Tests assert on rocket state, lives, saved values, labels and popups after each step.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game: GameScene entered as the menu leaves it (Amazing_STM, G and the client set up),
// the rocket steered by keys and touches.
public class GameTests
{
    const string CANVAS = "UI_Root/Canvas/";
    const string CONTINUE = CANVAS + "ContinuePopup/";

    // From the logo to the menu (online with the server stand-in, if asked), local values saved as earlier
    // games left them, then the game: the engine roars, the rocket rises by itself and waits for the first tap.
    static BrickMove EnterGame(bool online, params string[] saved)
    {
        TestWorld.Start();
        if (online)
        {
            TestWorld.StartServer();
        }
        TestWorld.ToMenu();
        // saved holds keys and values in turn. For example, "gem", "1" saves gem as 1, so its
        // length must be even.
        for (int i = 0; i < saved.Length; i += 2)
        {
            Net_ST.I.SAVETEXT(saved[i], saved[i + 1]);
        }
        SceneManager.LoadScene("GameScene");
        // Two frames let GameScene load before Drill is looked up.
        Host.Frames(2);
        BrickMove _rocket = TestWorld.Find("UI_Root/Drill").GetComponent<BrickMove>();
        // Until returns once the rocket is idle, which means its automatic rise has ended.
        TestWorld.Until(() => _rocket.GetPlayerState() == BrickMove.PlayerState.eIdle);
        return _rocket;
    }

    static float Y(string path)
    {
        return TestWorld.Find(path).transform.localPosition.y;
    }

    /// <summary>
    /// Only direct children are matched, and only by exact name.
    /// </summary>
    static List<GameObject> Children(string parent, string name)
    {
        List<GameObject> _found = new List<GameObject>();
        Transform _parent = TestWorld.Find(parent).transform;
        for (int i = 0; i < _parent.childCount; i++)
        {
            if (_parent.GetChild(i).name == name)
            {
                _found.Add(_parent.GetChild(i).gameObject);
            }
        }
        return _found;
    }

    static List<GameObject> Pool(string prefab)
    {
        return Children("UI_Root/MonsterPool", prefab + "(Clone)");
    }

    static GameObject Active(string prefab)
    {
        // List.Find returns null when no clone is active, which the tests use to see that a pickup
        // was taken.
        return Pool(prefab).Find(go => go.activeSelf);
    }

    // The rocket flies through the spawn point and on (physics steps at 50 Hz, frames at 60 Hz).
    static void PassSpawnPoint(BrickMove rocket)
    {
        // Four frames at 60 Hz last about 67 ms, which covers three 20 ms physics steps, so the
        // trigger registers.
        TestWorld.Find("UI_Root/Spawn").transform.localPosition = rocket.transform.localPosition;
        Host.Frames(4);
    }

    // A jump (the velocity starts over) that ends on the object.
    static void Reach(BrickMove rocket, GameObject target)
    {
        // The key press restarts the velocity first. Then the rocket is moved onto the target, and
        // two frames let the collision happen.
        Host.PressKey(KeyCode.RightArrow);
        Host.Frame();
        rocket.transform.localPosition = target.transform.localPosition;
        Host.Frames(2);
    }

    // A tap, then nothing until the rocket sinks 700 below the camera.
    static void TapThenFall(BrickMove rocket)
    {
        // A touch at x 100 is on the left side. Four seconds without input let the rocket fall.
        Host.Touch(100, 640);
        TestWorld.Run(4f);
        Assert.Equal(BrickMove.PlayerState.eDead, rocket.GetPlayerState());
    }

    [Fact]
    public void Launch_TouchesAndKeysJump_ScoreFromHeight_CameraFollows_BestLine()
    {
        BrickMove _rocket = EnterGame(false, "score_week", "300");
        Transform _rt = _rocket.transform;
        Assert.True(_rt.localPosition.y > 1000f);
        // The score is about y / 10 minus 100, so a best of 300 puts its line at (300 + 100) * 10
        // = 4000.
        Assert.Equal(4000f, Y("UI_Root/MonsterPool/FeedLine(Clone)"));
        Assert.Equal("Best: 300", TestWorld.Text(CANVAS + "Label_Best"));

        // waiting, it sinks below the start height: the score stays 0
        TestWorld.Run(0.6f);
        Assert.True(_rt.localPosition.y < 990f);
        Assert.Equal("0", TestWorld.Text(CANVAS + "Label_Score"));

        Vector3 _at = _rt.localPosition;
        // A touch at x 600 jumps right and one at x 100 jumps left, and each jump also rises.
        Host.Touch(600, 640);
        TestWorld.Run(0.1f);
        Assert.Equal(BrickMove.PlayerState.eActive, _rocket.GetPlayerState());
        Assert.True(_rt.localPosition.x > _at.x && _rt.localPosition.y > _at.y);
        _at = _rt.localPosition;
        Host.Touch(100, 640);
        TestWorld.Run(0.1f);
        Assert.True(_rt.localPosition.x < _at.x && _rt.localPosition.y > _at.y);
        _at = _rt.localPosition;
        Host.PressKey(KeyCode.RightArrow);
        TestWorld.Run(0.1f);
        Assert.True(_rt.localPosition.x > _at.x && _rt.localPosition.y > _at.y);

        for (int i = 0; i < 8; i++)
        {
            Host.PressKey(i % 2 == 0 ? KeyCode.LeftArrow : KeyCode.RightArrow);
            TestWorld.Run(0.25f);
        }
        float _y = _rt.localPosition.y;
        Assert.True(_y > 1500f);
        // For example, y at 2000 gives a score of about 100, so the label must lie between 98 and
        // 102.
        Assert.InRange(int.Parse(TestWorld.Text(CANVAS + "Label_Score")), (int)(_y / 10) - 102, (int)(_y / 10) - 98);
        // The camera stays between 50 and 250 above the rocket.
        Assert.InRange(Y("UI_Root/Camera"), _y + 50f, _y + 250f);
    }

    [Fact]
    public void PassingTheSpawnPoint_PlacesTheRowOfTheScoreBand_AndReusesFullPools()
    {
        BrickMove _rocket = EnterGame(false);
        string[][] _bands = { new[] { "Bird" }, new[] { "Baloon" }, new[] { "AirPlane1" }, new[] { "Bomb" },
            new[] { "AirPlane2", "Astronaut" }, new[] { "UFO", "AirPlane2" } };
        int _obstacles = 0;
        for (int band = 0; band < _bands.Length; band++)
        {
            // This height gives a score of band * 1500 + 50: 50 in band 0, 1550 in band 1, and so
            // on, which puts one row of each 1500-point band within reach.
            _rocket.transform.localPosition = new Vector3(0, (band * 1500 + 150) * 10);
            Host.Frame();
            int _before = 0;
            // Counts are summed over the band's prefabs, because bands 4 and 5 may place either
            // type.
            foreach (string _name in _bands[band]) _before += Pool(_name).Count;
            PassSpawnPoint(_rocket);
            int _after = 0;
            foreach (string _name in _bands[band]) _after += Pool(_name).Count;
            Assert.Equal(_before + 1, _after);

            // the row between the enemy rows holds an obstacle
            PassSpawnPoint(_rocket);
            // Enemy rows and obstacle rows alternate, so each second pass adds one obstacle.
            Assert.Equal(++_obstacles, Pool("Obstacle").Count);

            if (band == 3)
            {
                // five bombs fill the pool; one that fell behind (the down wall) comes back
                for (int i = 0; i < 5; i++)
                {
                    PassSpawnPoint(_rocket);
                    PassSpawnPoint(_rocket);
                    _obstacles++;
                }
                Assert.Equal(5, Pool("Bomb").Count);
                GameObject _bomb = Pool("Bomb")[0];
                _bomb.transform.position = TestWorld.Find("UI_Root/Camera/DownWall").transform.position;
                Host.Frame();
                Assert.False(_bomb.activeSelf);
                PassSpawnPoint(_rocket);
                Assert.True(_bomb.activeSelf);
                Assert.Equal(5, Pool("Bomb").Count);
                // This pass is the obstacle row after the reused bomb, and it is counted here.
                PassSpawnPoint(_rocket);
                _obstacles++;
            }
        }
        // every tenth row or so a meteor warning at the rocket's line
        Assert.NotEmpty(Pool("WarnSprite"));
    }

    [Fact]
    public void Hits_CostALife_HealPackGivesOneBack_StarAddsAGem_LaunchPadCostsTwo()
    {
        BrickMove _rocket = EnterGame(false);
        SpawnBrick _spawn = TestWorld.Find("UI_Root/Spawn").GetComponent<SpawnBrick>();
        // The game starts with two lives, shown as two Life clones.
        Assert.Equal(2, Children("UI_Root/Canvas", "Life(Clone)").Count);
        PassSpawnPoint(_rocket);
        PassSpawnPoint(_rocket);

        // A hit drops nHp from 2 to 1 and sets eAttacked. The camera's x is no longer 0, and 0.3
        // seconds later the sprite's color is clear.
        Reach(_rocket, Active("Obstacle"));
        Assert.Equal(1, _rocket.nHp);
        Assert.Equal(BrickMove.PlayerState.eAttacked, _rocket.GetPlayerState());
        Assert.NotEqual(0f, TestWorld.Find("UI_Root/Camera").transform.localPosition.x);
        Assert.Single(Children("UI_Root/Canvas", "Life(Clone)"));
        TestWorld.Run(0.3f);
        Assert.Equal(Color.clear, _rocket.GetComponent<AF_SPRITE_ANI>().m_Color);

        // a heal pack comes with the next row between enemies once its time is due; at full life a second gives nothing
        for (int i = 0; i < 2; i++)
        {
            // nHealTime 0 makes a heal pack due, and two passes reach the row between enemies. The
            // first pack takes nHp from 1 to 2, and the second, at full life, leaves it at 2.
            _spawn.nHealTime = 0;
            PassSpawnPoint(_rocket);
            PassSpawnPoint(_rocket);
            Reach(_rocket, Active("HpPack"));
            Assert.Null(Active("HpPack"));
            Assert.Equal(2, _rocket.nHp);
            Assert.Single(Children("UI_Root/Canvas", "LifeImage(Clone)"));
        }

        // Rows are passed up to 30 times until a StarItem clone exists.
        for (int i = 0; i < 30 && Pool("StarItem").Count == 0; i++)
        {
            PassSpawnPoint(_rocket);
        }
        Reach(_rocket, Active("StarItem"));
        Assert.Equal(1, Net_ST.I.INVEN_GEM);
        Host.Frame();
        Assert.Equal("1", TestWorld.Text(CANVAS + "Label_Gem"));

        // Touching itself repeats until the attacked state ends. The launch pad then takes both
        // lives, from 2 to 0.
        while (_rocket.GetPlayerState() == BrickMove.PlayerState.eAttacked)
        {
            Reach(_rocket, _rocket.gameObject);
        }
        Reach(_rocket, _rocket.gameObject);
        TestWorld.Find("UI_Root/LaunchPad").transform.localPosition = _rocket.transform.localPosition;
        Host.Frame();
        Assert.Equal(0, _rocket.nHp);
    }

    [Fact]
    public void Death_ContinueByStarThenVideo_AtMostTwice_ThenRetryStartsOver()
    {
        // With one saved gem and no tap, the rocket is dead after three seconds. The retry
        // countdown shows 10, and Btn_Fast takes it to 9.
        BrickMove _rocket = EnterGame(false, "gem", "1");
        TestWorld.Run(3f);
        Assert.Equal(BrickMove.PlayerState.eDead, _rocket.GetPlayerState());
        Assert.Equal("10", TestWorld.Text(CONTINUE + "Label_Retry"));
        Assert.Equal("1", TestWorld.Text(CONTINUE + "Btn_Star/Label_Price"));
        TestWorld.Click(CONTINUE + "Btn_Fast");
        Assert.Equal("9", TestWorld.Text(CONTINUE + "Label_Retry"));

        // The star continue spends the single gem and restores two lives. It puts the rocket 200
        // below the camera and starts a 3-second count.
        TestWorld.Click(CONTINUE + "Btn_Star");
        Assert.Equal(0, Net_ST.I.INVEN_GEM);
        Assert.Equal("0", Net_ST.I.LOADTEXT("gem", string.Empty));
        Assert.Equal(2, _rocket.nHp);
        Assert.Equal(1, Amazing_STM.Instance.m_nContinueCount);
        Assert.False(TestWorld.Find(CANVAS + "ContinuePopup").activeSelf);
        Assert.Equal(Y("UI_Root/Camera") - 200f, _rocket.transform.localPosition.y);
        Assert.Equal("3", TestWorld.Text(CANVAS + "StopCount/Label"));
        TestWorld.Run(2.1f);
        Assert.False(TestWorld.Find(CANVAS + "StopCount").activeSelf);
        Assert.Equal(BrickMove.PlayerState.eIdle, _rocket.GetPlayerState());

        // offline and short of stars: only the video is offered
        TapThenFall(_rocket);
        Assert.False(TestWorld.Find(CONTINUE + "Btn_Star").activeSelf);
        Assert.Equal(0f, TestWorld.Find(CONTINUE + "Btn_Video").transform.localPosition.x);
        TestWorld.Click(CONTINUE + "Btn_Video");
        TestWorld.Run(1f);
        Assert.Equal(2, _rocket.nHp);
        Assert.Equal(0, Amazing_STM.Instance.m_nContinueCount);
        Assert.False(TestWorld.Find(CANVAS + "ContinuePopup").activeSelf);

        TestWorld.Run(1.5f);
        // After the two continues, the next death goes straight to GameOver with no continue
        // popup. Retry makes a new rocket in eStart, and the continue count reads 2.
        TapThenFall(_rocket);
        Assert.False(TestWorld.Find(CANVAS + "ContinuePopup").activeSelf);
        Assert.True(TestWorld.Find(CANVAS + "GameOver").activeSelf);

        TestWorld.Click(CANVAS + "GameOver/Btn_Retry");
        TestWorld.Run(0.5f);
        Assert.Equal(2, Amazing_STM.Instance.m_nContinueCount);
        Assert.Equal(BrickMove.PlayerState.eStart, TestWorld.Find("UI_Root/Drill").GetComponent<BrickMove>().GetPlayerState());
    }

    [Fact]
    public void ShortOfStarsOnline_OffersTheShop()
    {
        // Online with 0 gems, the star continue gives a notice whose Ok opens the shop. After
        // Net_ST.I.Exit, the notice's Ok leaves timeScale at 1.
        BrickMove _rocket = EnterGame(true);
        Assert.True(Net_ST.I.IsConnect());
        TestWorld.Run(3f);
        TestWorld.Click(CONTINUE + "Btn_Star");
        TestWorld.Run(0.5f);
        Assert.Equal(0, _rocket.nHp);
        TestWorld.Click("UI_Root/popupparent/PopupOk1(Clone)/Btn_Ok");
        TestWorld.Run(0.5f);
        Assert.Single(Children("UI_Root/popupparent", "PopupShop(Clone)"));

        // the connection lost since: the notice's Ok lets the game run on
        TestWorld.Click("UI_Root/popupparent/PopupShop(Clone)/Btn_Close");
        TestWorld.Run(1f);
        Net_ST.I.Exit();
        TestWorld.Click(CONTINUE + "Btn_Star");
        TestWorld.Run(0.5f);
        TestWorld.Click("UI_Root/popupparent/PopupOk1(Clone)/Btn_Ok");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GameOver_ShowsScore_CountsPlay_ShowsInterstitial_SavesBestAndReports_HomeGoesToMenu()
    {
        // The Play Games records are cleared, so the assertions see only this game's entries.
        PlayGamesPlatform.Instance.Achievements.Clear();
        PlayGamesPlatform.Instance.Scores.Clear();
        BrickMove _rocket = EnterGame(false, "score_week", "100", "score_best", "2000");
        // play_time 4 becomes 5 after this game, which unlocks play_5.
        PlayerPrefs.SetInt("play_time", 4);
        PlayGamesPlatform.Instance.Authenticate(_ => { });
        List<string> _shown = new List<string>();
        G.EventSystem.RegisterListener<OnShowAd>(e => _shown.Add(e.Type + ":" + e.IsFilled));

        // high up (score 2500), then the rocket sinks 700 below the camera
        _rocket.transform.localPosition = new Vector3(0, 26000f);
        TestWorld.Run(4f);
        Assert.Equal(BrickMove.PlayerState.eDead, _rocket.GetPlayerState());
        int _score = _rocket.GetScore();
        Assert.InRange(_score, 2000, 2500);
        Assert.Equal(_score.ToString(), Net_ST.I.LOADTEXT("score_week", string.Empty));
        Assert.Equal(_score.ToString(), Net_ST.I.LOADTEXT("score_best", string.Empty));
        Assert.Contains("Player score:" + _score, PlayGamesPlatform.Instance.Scores);
        Assert.Contains("Newbie", PlayGamesPlatform.Instance.Achievements);

        // the continue offer runs out
        TestWorld.Run(11f);
        Assert.True(TestWorld.Find(CANVAS + "GameOver").activeSelf);
        Assert.Equal(_score.ToString(), TestWorld.Text(CANVAS + "GameOver/Label_Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayGameCount"));
        Assert.Equal(5, PlayerPrefs.GetInt("play_time"));
        Assert.Contains("play_5", PlayGamesPlatform.Instance.Achievements);
        // Exactly one interstitial is shown, through Admob.
        Assert.Equal("AdmobInterstitial:True", Assert.Single(_shown));

        TestWorld.Click(CANVAS + "GameOver/Btn_Home");
        TestWorld.Run(0.5f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
    }

    [Fact]
    public void Pause_ByEscapeOrBackground_FreezesThenCountsThreeTwoOne()
    {
        BrickMove _rocket = EnterGame(false);
        Host.PressKey(KeyCode.RightArrow);
        TestWorld.Run(0.2f);
        // Escape opens PopupStop and pauses the game, and the rocket stays still for a whole
        // second.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Single(Children("UI_Root/popupparent", "PopupStop(Clone)"));
        Assert.True(Amazing_STM.Instance.isPause);
        Vector3 _at = _rocket.transform.localPosition;
        TestWorld.Run(1f);
        Assert.Equal(_at, _rocket.transform.localPosition);

        // Ok starts the count: 3 at once, 2 after 0.5 seconds, 1 after 1.5 seconds. At 2.1 seconds
        // the game is unpaused and the rocket is active and moving.
        TestWorld.Click("UI_Root/popupparent/PopupStop(Clone)/Btn_Ok");
        Assert.Equal("3", TestWorld.Text(CANVAS + "StopCount/Label"));
        TestWorld.Run(0.5f);
        Assert.Equal("2", TestWorld.Text(CANVAS + "StopCount/Label"));
        TestWorld.Run(1f);
        Assert.Equal("1", TestWorld.Text(CANVAS + "StopCount/Label"));
        Assert.Equal(_at, _rocket.transform.localPosition);
        TestWorld.Run(0.6f);
        Assert.False(Amazing_STM.Instance.isPause);
        Assert.Equal(BrickMove.PlayerState.eActive, _rocket.GetPlayerState());
        Assert.Empty(Children("UI_Root/popupparent", "PopupStop(Clone)"));
        Assert.NotEqual(_at, _rocket.transform.localPosition);

        // Going to the background and back pauses the game in the same way.
        Host.Pause(true);
        Host.Pause(false);
        Host.Frame();
        Assert.Single(Children("UI_Root/popupparent", "PopupStop(Clone)"));
        Assert.True(Amazing_STM.Instance.isPause);
    }

    // The debug button saves ten more stars than the game holds, and the game then shows what it saved.
    [Fact]
    public void AddGem_SavesTenMore_AndShowsThem()
    {
        // One debug tap takes the saved gems from 5 to 15, and the label shows them after a frame.
        EnterGame(false, "gem", "5");
        TestWorld.Click(CANVAS + "DebugPanel/Btn_AddGem");
        Host.Frame();
        Assert.Equal("15", Net_ST.I.LOADTEXT("gem", string.Empty));
        Assert.Equal("15", TestWorld.Text(CANVAS + "Label_Gem"));

        // two taps before the label's next frame count twice
        Commands.Click(CANVAS + "DebugPanel/Btn_AddGem");
        TestWorld.Click(CANVAS + "DebugPanel/Btn_AddGem");
        Assert.Equal("35", Net_ST.I.LOADTEXT("gem", string.Empty));
    }
}
