/*
 * Builds two scenes entirely in code: it creates nodes with ViewParts helpers, then assigns the
 * created objects to the fields of the scripts that use them. GameScene keeps prefab objects under
 * a separate "Prefabs" holder. It builds the playing field, the spawner with every enemy and item
 * it takes, the HUD and the rocket's popups, using local helpers for pieces that share setup.
 * Wherever one object is handed to another builder, that builder runs first. MainTestScene wires
 * PerpomensTest to a start animation, a ship, one stone and an add-stone button.
 */
using UnityEngine;
using UnityEngine.UI;

// The game: the rocket, the camera that follows it, the spawner and the prefabs it places, the walls,
// the HUD and its popups. Everything the game moves sits right under "UI_Root", so local positions
// are the UI units the scripts compare, and colliders are sized in those units.
public static partial class Views
{
    #region GameScene
    public static void GameScene()
    {
        // Prefab objects go under this holder, apart from UI_Root, so they are not part of the
        // playing field's hierarchy.
        GameObject _prefabs = ViewParts.Holder("Prefabs");

        GameObject _root = ViewParts.Root("UI_Root").gameObject;
        SceneGame _game = _root.AddComponent<SceneGame>();

        // the rocket on the launch pad
        GameObject _drill = ViewParts.Node("Drill", _root, 0, -400);
        // UFO finds the rocket with GameObject.Find("Drill") and checks the Player tag on contact,
        // so the node name and the tag must stay as they are.
        _drill.tag = "Player";
        ViewParts.Ani(_drill, 40073);
        ViewParts.Body(_drill, RigidbodyType2D.Dynamic);
        // A solid, non-trigger box on a dynamic body, so the rocket can collide with the solid
        // walls and pad and also enter the enemies' trigger boxes.
        ViewParts.Box(_drill, 60, 100, false);
        BrickMove _brick = _drill.AddComponent<BrickMove>();
        GameObject _pad = ViewParts.Node("LaunchPad", _root, 0, -470);
        _pad.tag = "LaunchPad";
        ViewParts.Box(_pad, 200, 20, false);

        // The camera starts 85 above the origin; DownWall is its child, so it follows the camera
        // and starts at y 85 - 800 = -715.
        GameObject _camera = ViewParts.Node("Camera", _root, 0, 85);
        Camera _cam = _camera.AddComponent<Camera>();
        CameraMove _cameraMove = _camera.AddComponent<CameraMove>();
        _cameraMove.Player = _drill;
        _brick.MainCam = _cam;

        // what falls below the view is taken back by the spawner's pools
        GameObject _downWall = ViewParts.Node("DownWall", _camera, 0, -800);
        _downWall.tag = "DownWall";
        // 2000 wide, far more than the 920 units between the walls' outer edges, so nothing
        // falling slips past it at the sides.
        ViewParts.Box(_downWall, 2000, 100, true);

        GameObject _walls = ViewParts.Node("Walls", _root);
        GameObject _left = ViewParts.Node("LeftWall", _walls, -410, 0);
        _left.tag = "LeftWall";
        // The wall centers are at ±410 and each wall is 100 wide, so the open lane between them
        // runs from -360 to 360.
        ViewParts.Box(_left, 100, 4000, false);
        GameObject _right = ViewParts.Node("RightWall", _walls, 410, 0);
        _right.tag = "RightWall";
        ViewParts.Box(_right, 100, 4000, false);
        // The rocket gets the parent that holds both walls, not each wall separately.
        _brick.Walls = _walls;

        GameObject _pool = ViewParts.Node("MonsterPool", _root);

        GameObject _popupParent = ViewParts.Node("popupparent", _root);
        // Depth 20 draws popups above the HUD canvas at depth 5.
        _popupParent.AddComponent<UIPanel>().depth = 20;
        _game.m_PopupParent = _popupParent;

        // background, clouds and the two sky sprites the spawner blends
        GameObject _bg = ViewParts.Node("Background", _root);
        BGScale _bgScale = _bg.AddComponent<BGScale>();
        _bgScale.Back1 = ViewParts.Sprite("Back1", _bg).gameObject;
        // Back2 sits 1600 above Back1; the cloud and star pairs below are stacked 1280 apart in
        // the same way.
        _bgScale.Back2 = ViewParts.Sprite("Back2", _bg, 0, 1600).gameObject;
        _bgScale.Star = ViewParts.Sprite("Star", _bg).gameObject;
        _bgScale.MainCam = _cam;
        ViewParts.Sprite("CurSprite", _bg);
        ViewParts.Sprite("NextSprite", _bg);

        GameObject _cloudScroll = ViewParts.Node("CloudScroll", _root);
        CloudScroll _scroll = _cloudScroll.AddComponent<CloudScroll>();
        _scroll.Cloud1 = ViewParts.Sprite("Cloud1", _cloudScroll).gameObject;
        _scroll.Cloud2 = ViewParts.Sprite("Cloud2", _cloudScroll, 0, 1280).gameObject;
        _scroll.bgstar1 = ViewParts.Sprite("bgstar1", _cloudScroll).gameObject;
        _scroll.bgstar2 = ViewParts.Sprite("bgstar2", _cloudScroll, 0, 1280).gameObject;
        _scroll.bgstar1_1 = ViewParts.Sprite("bgstar1_1", _cloudScroll).gameObject;
        _scroll.bgstar2_1 = ViewParts.Sprite("bgstar2_1", _cloudScroll, 0, 1280).gameObject;
        _scroll.MainCam = _camera;
        _scroll.Player = _drill;

        // the spawner: a trigger as wide as the screen that the rocket flies through
        GameObject _spawn = ViewParts.Node("Spawn", _root, 0, 1200);
        // 1000 wide, wider than the 920 between the walls' outer edges, so the rocket cannot pass
        // y 1200 without entering this trigger.
        ViewParts.Box(_spawn, 1000, 100, true);
        SpawnBrick _spawner = _spawn.AddComponent<SpawnBrick>();
        _spawner.MonsterPool = _pool;
        // Each back-cloud set comes from the BackCloud helper below and sits directly under
        // UI_Root.
        _spawner.cloud1 = BackCloud("BackCloud1", _root);
        _spawner.cloud2 = BackCloud("BackCloud2", _root);

        // One AirEffect object is given to Baloon, AirPlane1, AirPlane2 and the placed AirPlane,
        // so all four refer to the same instance.
        GameObject _airEffect = Effect("AirEffect", "aireffect", _prefabs);
        GameObject _obstacle = Enemy("Obstacle", _prefabs);
        _obstacle.AddComponent<NormalBrick>();
        _spawner.Obstacle = _obstacle;
        GameObject _bird = Enemy("Bird", _prefabs);
        ViewParts.Box(_bird, 100, 50, true);
        // Bird alone gets its own effect, tagged birdeffect.
        _bird.AddComponent<Bird>().effect = Effect("BirdEffect", "birdeffect", _prefabs);
        _spawner.Bird = _bird;
        GameObject _baloon = Enemy("Baloon", _prefabs);
        ViewParts.Box(_baloon, 110, 150, true);
        _baloon.AddComponent<Baloon>().effect = _airEffect;
        _spawner.Baloon = _baloon;
        GameObject _plane1 = Enemy("AirPlane1", _prefabs);
        ViewParts.Box(_plane1, 120, 60, true);
        _plane1.AddComponent<AirPlane1>().effect = _airEffect;
        _spawner.Airplane1 = _plane1;
        GameObject _plane2 = Enemy("AirPlane2", _prefabs);
        ViewParts.Box(_plane2, 120, 60, true);
        _plane2.AddComponent<AirPlane2>().effect = _airEffect;
        _spawner.AirPlane2 = _plane2;
        GameObject _bomb = Enemy("Bomb", _prefabs);
        ViewParts.Circle(_bomb, 80, true);
        _bomb.AddComponent<Bomb>();
        _spawner.Bomb = _bomb;
        GameObject _ufo = Enemy("UFO", _prefabs);
        ViewParts.Box(_ufo, 120, 80, true);
        // UFO's contact handlers need this trigger box together with the kinematic body that Enemy
        // adds.
        _ufo.AddComponent<UFO>();
        _spawner.UFO = _ufo;
        GameObject _astronaut = Enemy("Astronaut", _prefabs);
        ViewParts.Box(_astronaut, 80, 100, true);
        _astronaut.AddComponent<astronaut>();
        _spawner.Astronaut = _astronaut;

        // the meteor falls from the warning sign that marks its line
        GameObject _warn = ViewParts.Node("WarnSprite", _prefabs);
        ViewParts.Ani(_warn, 0);
        _warn.AddComponent<WarnSprite>();
        // Meteor is a child of WarnSprite, so it moves with the sign and is inactive whenever the
        // sign is.
        GameObject _meteor = ViewParts.Node("Meteor", _warn);
        _meteor.tag = "Meteor";
        ViewParts.Ani(_meteor, 0);
        _meteor.AddComponent<Meteor>();
        _spawner.WarnSprite = _warn;
        _spawner.Meteor = _meteor;

        GameObject _pack = ViewParts.Node("HpPack", _prefabs);
        _pack.tag = "HpPack";
        ViewParts.Ani(_pack, 0);
        ViewParts.Body(_pack, RigidbodyType2D.Kinematic);
        ViewParts.Box(_pack, 60, 60, true);
        _pack.AddComponent<HpPack>();
        _spawner.HealPack = _pack;

        GameObject _star = ViewParts.Node("StarItem", _prefabs);
        _star.tag = "gem";
        ViewParts.Ani(_star, 0);
        ViewParts.Body(_star, RigidbodyType2D.Kinematic);
        ViewParts.Circle(_star, 40, true);
        // The StarGet sprite is created under Prefabs and handed to the star's script; it is not
        // placed under the star.
        _star.AddComponent<StarEffect>().StarCanv = ViewParts.Sprite("StarGet", _prefabs).gameObject;
        _spawner.Star = _star;

        // one plane and a planet pair placed on the way up
        GameObject _plane = Enemy("AirPlane", _pool);
        // Unlike the prefabs, this plane and the planet pair are live objects in MonsterPool from
        // the start, at fixed heights 2600 and 3600.
        _plane.transform.localPosition = new Vector3(0, 2600, 0);
        ViewParts.Box(_plane, 120, 60, true);
        _plane.AddComponent<AirPlane>().effect = _airEffect;
        GameObject _planets = ViewParts.Node("DoublePlanet", _pool, 0, 3600);
        DoublePlanetSetting _pair = _planets.AddComponent<DoublePlanetSetting>();
        _pair.Planet1 = Planet("Planet1", _planets);
        // Both planets come from the Planet helper, so each carries the ShrtTile tag, a circle
        // trigger and NormalBrick.
        _pair.Planet2 = Planet("Planet2", _planets);

        // the HUD
        GameObject _canvas = ViewParts.Node("Canvas", _root);
        _canvas.AddComponent<UIPanel>().depth = 5;
        _brick.ScoreBoard = ViewParts.Label("Label_Score", _canvas, "0").gameObject;
        _brick.scoreboard_best = ViewParts.Label("Label_Best", _canvas, string.Empty);
        UILabel _gem = ViewParts.Label("Label_Gem", _canvas, string.Empty);
        // The same gem label goes to the rocket as a GameObject and to SceneGame as a UILabel, so
        // both refer to one label.
        _brick.label = _gem.gameObject;
        _game.m_Label_Gem = _gem;
        _brick.Star1 = ViewParts.Ani(ViewParts.Node("Star1", _canvas), 0).gameObject;
        _brick.Star2 = ViewParts.Ani(ViewParts.Node("Star2", _canvas), 0).gameObject;
        // The camera script gets the same two star objects as the rocket.
        _cameraMove.star1 = _brick.Star1;
        _cameraMove.star2 = _brick.Star2;
        _brick.Best = ViewParts.Sprite("Sprite_NewBest", _canvas).gameObject;
        // The new-best sprite and the stop countdown start hidden.
        _brick.Best.SetActive(false);
        _brick.stopT = ViewParts.Node("StopCount", _canvas);
        _brick.stoplabel = ViewParts.Label("Label", _brick.stopT, string.Empty);
        _brick.stopT.SetActive(false);
        // Handlers are named by string, so renaming a BrickMove or SceneGame method means changing
        // the string here too.
        _brick.stopbtn = ViewParts.SoundButton("Btn_Stop", _canvas, _brick, "Popup_Stop_Activate");
        ViewParts.SoundButton("Btn_Ucc", _canvas, _brick, "Popup_UCC_Activate");
        _brick.tapguide = TapGuide(_canvas);

        // GameOver is built first because Continue takes it as its gameOverUI.
        GameObject _gameOver = GameOver(_canvas, _brick);
        _brick.GameOver = _gameOver;
        _brick.Continue = Continue(_canvas, _brick, _gameOver);

        GameObject _debug = ViewParts.Node("DebugPanel", _canvas);
        // These debug-panel buttons call SceneGame's AddGem_10 and AddPoint_50.
        ViewParts.Button("Btn_AddGem", _debug, _game, "AddGem_10");
        ViewParts.Button("Btn_AddPoint", _debug, _game, "AddPoint_50");
        GameObject _input = ViewParts.Node("Input_DeathStage", _debug);
        _input.AddComponent<UIInput>().value = string.Empty;
        // The click handler's first parameter is bound to the input node, so Send_Death_Stage has
        // to take a parameter.
        ViewParts.OnClick(ViewParts.Button("Btn_SendDeathStage", _debug, _game), _game, "Send_Death_Stage").parameters[0].obj = _input;

        // what the rocket places
        _brick.Bong = Effect("Bong", "Untagged", _prefabs);
        _brick.startLife = ViewParts.Sprite("Life", _prefabs).gameObject;
        // Life is both the rocket's startLife and Lifeflying's LifeImage, while the rocket's own
        // LifeImage field holds this LifeImage sprite that carries Lifeflying.
        GameObject _lifeImage = ViewParts.Sprite("LifeImage", _prefabs).gameObject;
        Lifeflying _fly = _lifeImage.AddComponent<Lifeflying>();
        _fly.feedback = ViewParts.Ani(ViewParts.Node("LifeFeedback", _prefabs), 0).gameObject;
        _fly.LifeImage = _brick.startLife;
        _brick.LifeImage = _lifeImage;
        GameObject _smog = ViewParts.Node("Smog", _prefabs);
        ViewParts.Ani(_smog, 0);
        _smog.AddComponent<Smog>();
        _brick.smog = _smog;
        GameObject _line = ViewParts.Node("FeedLine", _prefabs);
        _line.tag = "feedline";
        ViewParts.Body(_line, RigidbodyType2D.Kinematic);
        // A trigger 720 wide, the same width as the open lane between the walls (-360 to 360).
        ViewParts.Box(_line, 720, 10, true);
        _line.AddComponent<Line>();
        _brick.feed_line = _line;

        ScriptPopupPause _stop = Pause("PopupStop", _prefabs);
        // In the stop popup, OK and Close both call Close, Cancel calls GoHome, and tapping the
        // shadow also calls Close.
        ViewParts.OnClick(_stop.m_BtnOk, _stop, "Close");
        ViewParts.OnClick(_stop.m_BtnCancel, _stop, "GoHome");
        ViewParts.OnClick(_stop.m_BtnClose, _stop, "Close");
        ViewParts.OnShadowTap(_stop.m_sprite_shadow, _stop, "Close");
        _brick.popup_stop = _stop.gameObject;
        ScriptPopupPause _ucc = Pause("PopupUcc", _prefabs);
        // In the UCC popup only OK reports a watch success; Cancel and Close both report failure,
        // and no shadow tap is wired.
        ViewParts.OnClick(_ucc.m_BtnOk, _ucc, "Close_Watch_Success");
        ViewParts.OnClick(_ucc.m_BtnCancel, _ucc, "Close_Watch_fail");
        ViewParts.OnClick(_ucc.m_BtnClose, _ucc, "Close_Watch_fail");
        _brick.popup_ucc = _ucc.gameObject;
        _brick.m_PopupShop = PopupShop(_prefabs);
        _brick.rankui = Place(PopupRanking(), _prefabs);

        GameObject _sound = ViewParts.Node("SoundManager", _root);
        _sound.AddComponent<AudioSource>();
        _sound.AddComponent<SoundManager>();
        // BGM is the MainViews helper that adds a looping AudioSource driven by BGMPlayer.
        BGM(_root);

        GameObject _setting = ViewParts.Node("SettingManager", _root);
        SettingManager _settingManager = _setting.AddComponent<SettingManager>();
        // The Slider array must already exist and be sized when AddComponent returns; the loop
        // only fills its slots with new Slider nodes.
        for (int i = 0; i < _settingManager.Slider.Length; i++)
        {
            GameObject _slider = ViewParts.Node("Slider_" + i, _setting);
            _slider.AddComponent<Slider>().maxValue = 3f;
            _settingManager.Slider[i] = _slider;
        }
    }

    // An enemy prefab: its sprite, a kinematic body (so the walls' triggers reach it), tagged so the
    // rocket takes a hit when it touches one.
    static GameObject Enemy(string name, GameObject parent)
    {
        // Every enemy, the UFO included, carries the Obstacle tag.
        GameObject _enemy = ViewParts.Node(name, parent);
        _enemy.tag = "Obstacle";
        ViewParts.Ani(_enemy, 0);
        ViewParts.Body(_enemy, RigidbodyType2D.Kinematic);
        return _enemy;
    }

    // A short effect, switched off by Exhaust; the pools take the inactive ones.
    static GameObject Effect(string name, string tag, GameObject parent)
    {
        GameObject _effect = ViewParts.Node(name, parent);
        _effect.tag = tag;
        ViewParts.Ani(_effect, 0);
        _effect.AddComponent<Exhaust>();
        // Inactive from creation, so no effect plays until something activates it.
        _effect.SetActive(false);
        return _effect;
    }

    // A planet the rocket breaks through with a hit.
    static GameObject Planet(string name, GameObject parent)
    {
        GameObject _planet = ViewParts.Node(name, parent);
        _planet.tag = "ShrtTile";
        ViewParts.Ani(_planet, 0);
        ViewParts.Body(_planet, RigidbodyType2D.Kinematic);
        ViewParts.Circle(_planet, 80, true);
        _planet.AddComponent<NormalBrick>();
        return _planet;
    }

    static GameObject BackCloud(string name, GameObject parent)
    {
        GameObject _cloud = ViewParts.Node(name, parent);
        // Cloud1 and Cloud2 are stored as GameObjects and bgstar and bgstar1 as sprites; all four
        // start at the node's origin.
        BackCloud _script = _cloud.AddComponent<BackCloud>();
        _script.Cloud1 = ViewParts.Sprite("Cloud1", _cloud).gameObject;
        _script.Cloud2 = ViewParts.Sprite("Cloud2", _cloud).gameObject;
        _script.bgstar = ViewParts.Sprite("bgstar", _cloud);
        _script.bgstar1 = ViewParts.Sprite("bgstar1", _cloud);
        return _cloud;
    }

    // The guide that shows where to tap, until the first tap or key.
    static GameObject TapGuide(GameObject parent)
    {
        GameObject _guide = ViewParts.Node("TapGuide", parent);
        GameTouchGuide _script = _guide.AddComponent<GameTouchGuide>();
        _script.CanvasGroup = _guide.AddComponent<CanvasGroup>();
        _script.LeftCanvasGroup = ViewParts.Node("Left", _guide).AddComponent<CanvasGroup>();
        _script.RightCanvasGroup = ViewParts.Node("Right", _guide).AddComponent<CanvasGroup>();
        // Each finger and screen array holds exactly one image.
        _script.Fingers1 = new Image[] { ViewParts.Node("Finger1", _script.LeftCanvasGroup.gameObject).AddComponent<Image>() };
        _script.Fingers2 = new Image[] { ViewParts.Node("Finger2", _script.RightCanvasGroup.gameObject).AddComponent<Image>() };
        _script.Screens = new Image[] { ViewParts.Node("Screen", _guide).AddComponent<Image>() };
        _script.FingerUpdateDelay = 0.5f;
        _script.ScreenMaxAlpha = 0.5f;
        _script.ScreenAlphaDuration = 1f;
        _guide.SetActive(false);
        return _guide;
    }

    // The continue offer after a crash: stars or a video, and a tap counts down faster.
    static GameObject Continue(GameObject parent, BrickMove brick, GameObject gameOver)
    {
        GameObject _popup = ViewParts.Node("ContinuePopup", parent);
        // The popup is deactivated before ContinueUI is added, so the script's Awake does not run
        // until the popup is first activated; GameOver below does the same.
        _popup.SetActive(false);
        ContinueUI _script = _popup.AddComponent<ContinueUI>();
        _script.gameOverUI = gameOver;
        // Btn_Fast calls ContinueUI.CountFast, while the star and video buttons call methods on
        // the rocket.
        ViewParts.Button("Btn_Fast", _popup, _script, "CountFast");
        brick.ContinueLabel = ViewParts.Label("Label_Continue", _popup, string.Empty);
        _script.retryLabel = ViewParts.Label("Label_Retry", _popup, string.Empty);
        _script.ContinueCount = ViewParts.Label("Label_Count", _popup, string.Empty);
        _script.starButton = ViewParts.SoundButton("Btn_Star", _popup, brick, "ContinueGame");
        // The price label is a child of the star button, so it is hidden whenever that button is.
        _script.starPrice = ViewParts.Label("Label_Price", _script.starButton, string.Empty);
        _script.watchButton = ViewParts.SoundButton("Btn_Video", _popup, brick, "Show_VideoAd");
        return _popup;
    }

    static GameObject GameOver(GameObject parent, BrickMove brick)
    {
        GameObject _view = ViewParts.Node("GameOver", parent);
        _view.SetActive(false);
        GameOverUI _script = _view.AddComponent<GameOverUI>();
        _script.finalScore = ViewParts.Label("Label_Score", _view, string.Empty);
        _script.bestScore = ViewParts.Sprite("Sprite_Best", _view).gameObject;
        // Home and Retry each name a BrickMove method and also get a GameOverUI handler through
        // OnClick.
        ViewParts.OnClick(ViewParts.SoundButton("Btn_Home", _view, brick, "GoHome"), _script, "GoToHome");
        ViewParts.OnClick(ViewParts.SoundButton("Btn_Retry", _view, brick, "RestartGame"), _script, "ResetGame");
        return _view;
    }
    #endregion

    #region MainTestScene
    // The performance test: the opening animation carries the ship on its slot, stones fall.
    public static void MainTestScene()
    {
        // This root is named "UI Root" with a space, unlike the game scene's "UI_Root".
        UIRoot _uiRoot = ViewParts.Root("UI Root");
        GameObject _root = _uiRoot.gameObject;
        PerpomensTest _test = _root.AddComponent<PerpomensTest>();
        _test.m_Root = _uiRoot;

        AF_SPRITE_ANI _start = ViewParts.Ani(ViewParts.Node("StartAni", _root), 40083);
        // The opening animation plays once and advances on its own.
        _start.m_isLoop = false;
        _start.m_isAutoUpdate = true;
        _test.m_StartAni = _start;

        GameObject _ship = ViewParts.Node("Ship", _root);
        _test.m_Ship = ViewParts.Ani(_ship, 0);
        _ship.AddComponent<ZOOM_SCROLL>();

        GameObject _stones = ViewParts.Node("Stones", _root);
        GameObject _stone = ViewParts.Node("Stone", _stones);
        // The single stone's animation is the block PerpomensTest holds, and the stone's own
        // script gets the same UIRoot.
        _test.m_Block = ViewParts.Ani(_stone, 40059);
        _stone.AddComponent<PerpomensTest_stone>().m_Root = _uiRoot;

        ViewParts.Button("Btn_AddStone", _root, _test, "AddStone");
    }
    #endregion
}
