/*
 * Drives small scene behaviours through a simulated frame loop: each test starts TestWorld, goes
 * to the menu or into play, sets a component's fields or transforms, advances time with Host.Frame
 * or TestWorld.Run, and asserts on the state that follows. ToGame is the shared way into play,
 * clicking Start on the menu and waiting before it looks up the rocket object Drill. Child builds
 * tagged objects under a parent for behaviours that react to tags. The order of steps matters,
 * because most values are checked only after the next frame has run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The small behaviours in their views.
public class BehaviourTests
{
    /// <summary>
    /// Menu paths begin with "UI Root" (a space) and go to TestWorld.Find directly, while game
    /// paths go through Find, which prefixes "UI_Root/" (an underscore).
    /// </summary>
    const string MENU = "UI Root/WidgedParent";

    static GameObject Find(string path)
    {
        return TestWorld.Find("UI_Root/" + path);
    }

    static BrickMove ToGame()
    {
        TestWorld.Start();
        TestWorld.ToMenu();
        TestWorld.Click(MENU + "/Btn_Start");
        // 2.5 seconds of simulated time pass before Drill is looked up in the game view.
        TestWorld.Run(2.5f);
        return Find("Drill").GetComponent<BrickMove>();
    }

    static GameObject Child(GameObject parent, string name, string tag)
    {
        GameObject _go = new GameObject(name);
        _go.tag = tag;
        // With worldPositionStays false, the child keeps its own local transform under the parent,
        // so later localPosition values are relative to that parent.
        _go.transform.SetParent(parent.transform, false);
        return _go;
    }

    [Fact]
    public void Menu_GemLabelFollowsTheCount_PublisherStateHidesListedOrInvertedUnlisted()
    {
        TestWorld.Start();
        // The publisher is set before ToMenu so the menu's components read it as they start, and
        // the share button is inactive for Lanlarel.
        G.BuildSettings.PublisherType = PublisherType.Lanlarel;
        TestWorld.ToMenu();
        Assert.False(TestWorld.Find(MENU + "/Btn_Share").activeSelf);
        // The gem label is asserted only after Host.Frame, so it picks up the new count on its
        // next frame.
        Net_ST.I.INVEN_GEM = 42;
        Host.Frame();
        Assert.Equal("42", TestWorld.Text(MENU + "/MoneyPanel/Label_Gem"));

        // inverted: the state applies to a publisher not listed
        GameObject _go = new GameObject("Inverted");
        // The object starts inactive so that Types, InvertTypeCheck and IsActive are in place
        // before the component runs on activation. Lanlarel is not in the list, the check is
        // inverted, and so the state applies: IsActive false turns the object off as soon as it is
        // enabled.
        _go.SetActive(false);
        PublisherActiveState _state = _go.AddComponent<PublisherActiveState>();
        _state.Types = new[] { PublisherType.Beltenex };
        _state.InvertTypeCheck = true;
        _state.IsActive = false;
        _go.SetActive(true);
        Assert.False(_go.activeSelf);
    }

    [Fact]
    public void Launch_SmogFades_GuideBlinksAndEnds_BackgroundsScroll_LineKilledAbove()
    {
        BrickMove _rocket = ToGame();
        // a yellow line of a tile map above the pad, which the rocket rises through
        GameObject _map = Child(TestWorld.Find("UI_Root"), "Map", "Untagged");
        _map.AddComponent<TileMapping>();
        GameObject _line = Child(_map, "Line", "YellowLine");
        _line.transform.localPosition = new Vector3(0, -200, 0);
        BoxCollider2D _box = _line.AddComponent<BoxCollider2D>();
        // A 720-wide trigger spans the view, and Line is added only after the collider exists on
        // the object.
        _box.size = new Vector2(720, 10);
        _box.isTrigger = true;
        _line.AddComponent<Line>();

        SettingManager _setting = Find("SettingManager").GetComponent<SettingManager>();
        // GetJumpPwr starts at 1.35. Slider_0 drives the dodge power, which is read back after one
        // frame.
        Assert.Equal(1.35f, _setting.GetJumpPwr());
        Find("SettingManager/Slider_0").GetComponent<Slider>().value = 1.1f;
        Host.Frame();
        Assert.Equal(1.1f, _setting.GetDodgePwr());

        GameObject _planets = Find("MonsterPool/DoublePlanet");
        // The DoublePlanet children sit one on each side: the first between -250 and -120, the
        // second between 120 and 250.
        Assert.InRange(_planets.transform.GetChild(0).localPosition.x, -250f, -120f);
        Assert.InRange(_planets.transform.GetChild(1).localPosition.x, 120f, 250f);

        TestWorld.Run(4f);
        Assert.Equal(BrickMove.PlayerState.eIdle, _rocket.GetPlayerState());
        // Destroyed Unity objects compare equal to null, so this shows that the Line was destroyed
        // once the rocket passed it.
        Assert.True(_line == null);
        // the clouds went down 3 a frame and the stars 2 while the rocket rose
        float _cloud = Find("CloudScroll/Cloud1").transform.localPosition.y;
        Assert.True(_cloud < 0f);
        // The 3:2 ratio is checked by cross-multiplying. For example, a cloud at -300 and stars at
        // -200 give -600 on both sides.
        Assert.Equal(_cloud * 2f, Find("CloudScroll/bgstar1").transform.localPosition.y * 3f);

        Transform _pool = Find("MonsterPool").transform;
        // The smog is taken as MonsterPool's last child. Its alpha drops within one frame, and the
        // object is gone after 1.3 seconds more.
        AF_SPRITE_ANI _smog = _pool.GetChild(_pool.childCount - 1).GetComponent<AF_SPRITE_ANI>();
        float _alpha = _smog.m_Color.a;
        Host.Frame();
        Assert.True(_smog.m_Color.a < _alpha);
        TestWorld.Run(1.3f);
        Assert.True(_smog == null);

        GameTouchGuide _guide = _rocket.tapguide.GetComponent<GameTouchGuide>();
        Assert.Equal(1f, _guide.CanvasGroup.alpha);
        bool _finger1 = _guide.Fingers1[0].gameObject.activeSelf;
        // The two finger sets blink in opposite phase, and after 0.5 seconds the first set has
        // flipped. End then deactivates the guide within 0.4 seconds.
        Assert.NotEqual(_finger1, _guide.Fingers2[0].gameObject.activeSelf);
        TestWorld.Run(0.5f);
        Assert.NotEqual(_finger1, _guide.Fingers1[0].gameObject.activeSelf);
        _guide.End();
        TestWorld.Run(0.4f);
        Assert.False(_guide.gameObject.activeSelf);

        // the two backgrounds leapfrog once the camera nears the upper one
        Find("Background/Back2").transform.localPosition = Vector3.zero;
        Host.Frame();
        Assert.Equal(1600f, Find("Background/Back1").transform.localPosition.y);
        Find("Camera").transform.localPosition = new Vector3(0, 1600f, 0);
        Host.Frame();
        Assert.Equal(3200f, Find("Background/Back2").transform.localPosition.y);

        // Once both planets are inactive, the parent deactivates itself on the next frame.
        _planets.transform.GetChild(0).gameObject.SetActive(false);
        _planets.transform.GetChild(1).gameObject.SetActive(false);
        Host.Frame();
        Assert.False(_planets.activeSelf);
    }

    [Fact]
    public void PlacedPieces_EffectGoes_StarCollected_LifeFliesToItsSlot()
    {
        BrickMove _rocket = ToGame();
        // The Bong effect stays on for about a second: it is still active at 0.9 seconds and off
        // by 1.1 seconds.
        GameObject _effect = Object.Instantiate(_rocket.Bong);
        _effect.SetActive(true);
        TestWorld.Run(0.9f);
        Assert.True(_effect.activeSelf);
        TestWorld.Run(0.2f);
        Assert.False(_effect.activeSelf);

        GameObject _star = Object.Instantiate(Find("Spawn").GetComponent<SpawnBrick>().Star);
        // The star is put under the rocket's parent at the rocket's own local position, so the two
        // overlap. It is collected within 0.1 seconds and leaves a StarGet effect under Canvas.
        _star.transform.SetParent(_rocket.transform.parent, false);
        _star.transform.localPosition = _rocket.transform.localPosition;
        TestWorld.Run(0.1f);
        Assert.True(_star == null);
        Assert.NotNull(Find("Canvas/StarGet(Clone)"));

        // a life lost, then one regained: its image flies to the free slot
        Vector3 _slot = _rocket.HpList[1].transform.localPosition;
        _rocket.nHp--;
        Host.Frame();
        _rocket.nHp++;
        Host.Frames(2);
        GameObject _life = _rocket.HpList[1];
        Assert.NotEqual(_slot, _life.transform.localPosition);
        TestWorld.Run(0.6f);
        Assert.Equal(_slot, _life.transform.localPosition);
        Assert.NotNull(Find("Canvas/LifeFeedback(Clone)"));
    }

    // MapDel: a leftover tile row no view holds; it lays its tiles out by the spawner's score.
    [Fact]
    public void MapDel_LaysOutItsTilesByTheSpawnScore()
    {
        ToGame();
        // The spawner's fCount of 5 is the score the row reads when it lays out its tiles.
        Find("Spawn").GetComponent<SpawnBrick>().fCount = 5;
        GameObject _row = Child(TestWorld.Find("UI_Root"), "MapDel", "Untagged");
        // The row stays inactive while the Tile array is filled, so MapDel sees all four tiles
        // when it is enabled.
        _row.SetActive(false);
        MapDel _map = _row.AddComponent<MapDel>();
        // The tags run in Tile order: a short tile, a long tile, a reversed long tile, and one
        // untagged tile that is never moved.
        string[] _tags = { "ShrtTile", "LongTile", "RLongTile", "Untagged" };
        for (int i = 0; i < 4; i++)
        {
            _map.Tile[i] = Child(_row, "Tile" + i, _tags[i]);
        }
        _row.SetActive(true);
        Host.Frame();
        Assert.InRange(_map.Tile[0].transform.localPosition.x, -200f, 200f);
        Assert.InRange(_map.Tile[0].transform.localPosition.y, -6f, 6f);
        // fLongPosX is one of 0, 70 or -70, and the long tiles sit 5 to either side. With 70,
        // Tile1 is at 75 and Tile2 at 65.
        Assert.Contains(_map.fLongPosX, new[] { 0f, 70f, -70f });
        Assert.Equal(_map.fLongPosX + 5, _map.Tile[1].transform.localPosition.x);
        Assert.Equal(_map.fLongPosX - 5, _map.Tile[2].transform.localPosition.x);
        Assert.Equal(Vector3.zero, _map.Tile[3].transform.localPosition);
    }
}
