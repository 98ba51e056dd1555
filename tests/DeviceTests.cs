/*
 * Covers the device side: labels translated from Korean, the local push schedule made when the
 * logo gives way to the menu and switched from the options, the test scene's ship and falling
 * stones, and scene loading through restart. Pushes are read from
 * NPBinding.NotificationService.Scheduled. The test keeps that list and checks it again after each
 * action, because the app changes the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// The device side: translated labels, local pushes, the performance test scene, scene loading.
public class DeviceTests
{
    const string MENU = "UI Root/WidgedParent";

    // a push is due in whole seconds, so it fires within the second before its time
    static DateTime Due(LocalNotification push)
    {
        // For example, a FireDate of 17:59:59.5 plus one second formats as 18:00:00.
        return push.FireDate.AddSeconds(1);
    }

    // (in Korean the label stays: MenuTests' policy title)
    [Fact]
    public void TranslatedLabel_TranslatedAtStartAndOnEachChange()
    {
        TestWorld.Start();
        TestWorld.ToMenu();
        TestWorld.Click(MENU + "/Btn_Option");
        UILabel _title = TestWorld.Find(TestWorld.Popup() + "/Label_Title").GetComponent<UILabel>();
        Assert.Equal("Settings", _title.text);
        // Writing the Korean text is enough to trigger the translation, which shows after the next
        // frame.
        _title.text = "이용약관";
        Host.Frame();
        Assert.Equal("Terms of Service", _title.text);
    }

    [Fact]
    public void LeavingTheLogo_SchedulesFourWeeksOfPushes_NoneWhenSwitchedOff()
    {
        TestWorld.Start();
        G.BuildSettings.PublisherType = PublisherType.Beltenex;
        List<LocalNotification> _pushes = NPBinding.NotificationService.Scheduled;
        // The "old" entry is added before the menu schedules. A count of 28 afterwards shows that
        // earlier pushes are cleared first.
        _pushes.Add(new LocalNotification { Id = "old" });
        TestWorld.ToMenu();

        // 28 is four weeks of seven days for this publisher.
        Assert.Equal(28, _pushes.Count);
        foreach (LocalNotification _push in _pushes)
        {
            DateTime _at = Due(_push);
            bool _weekend = _at.DayOfWeek == DayOfWeek.Saturday || _at.DayOfWeek == DayOfWeek.Sunday;
            Assert.Equal(_weekend ? "12:30:00" : "18:00:00", _at.ToString("HH:mm:ss"));
            Assert.Equal(_weekend ? "Leave now and your trip to space is free!!" : "The rocket launches in 5 minutes.", _push.Message);
            Assert.Equal(_pushes[0].Title, _push.Title);
            // Index 8 is the digit right after "weekPush". For example, "weekPush2Monday" gives
            // week 2, whose due time must fall 14 to 21 days from now.
            int _week = _push.Id[8] - '0';
            Assert.Equal("weekPush" + _week + _at.DayOfWeek, _push.Id);
            Assert.InRange((_at - DateTime.Now).TotalDays, 7.0 * _week, 7.0 * _week + 7);
        }
        Assert.NotEmpty(_pushes[0].Title);

        // the option's switch: off cancels them all and schedules none; on again, other publishers get
        // Wednesday and Saturday at 12:30
        TestWorld.Click(MENU + "/Btn_Option");
        TestWorld.Run(0.5f);
        string _option = TestWorld.Popup();
        // The first click switches pushes off. The second, after the publisher changes, switches
        // them on again.
        TestWorld.Click(_option + "/Btn_NOTI");
        Assert.Empty(_pushes);
        G.BuildSettings.PublisherType = PublisherType.Pelnono;
        TestWorld.Click(_option + "/Btn_NOTI");
        // 8 is four weeks of Wednesday and Saturday.
        Assert.Equal(8, _pushes.Count);
        Assert.Equal(new[] { DayOfWeek.Wednesday, DayOfWeek.Saturday }, _pushes.Select(p => Due(p).DayOfWeek).Distinct().OrderBy(d => d));
        Assert.All(_pushes, p => Assert.Equal("12:30:00", Due(p).ToString("HH:mm:ss")));
        Assert.All(_pushes, p => Assert.Equal("100 Stars", p.Title));
    }

    [Fact]
    public void TestScene_ShipRidesTheOpeningSlot_StonesFallAndStartOver()
    {
        TestWorld.Start();
        TestWorld.ToMenu();
        TestWorld.Click(MENU + "/Btn_Test");
        GameObject _ani = TestWorld.Find("UI Root/StartAni");
        _ani.transform.localPosition = new Vector3(10, 20, 0);
        Host.Frame();
        // the opening's slot 30002 is at (0, 120)
        Assert.Equal(new Vector3(10, 140, 0), TestWorld.Find("UI Root/Ship").transform.localPosition);
        TestWorld.Run(3.1f);
        Assert.Null(TestWorld.Find("UI Root/StartAni"));

        Transform _stones = TestWorld.Find("UI Root/Stones").transform;
        TestWorld.Click("UI Root/Btn_AddStone");
        Assert.Equal(11, _stones.childCount);
        float[] _last = new float[11];
        int _again = 0;
        // 3600 frames is one minute at 60 frames a second.
        for (int f = 0; f < 3600; f++)
        {
            for (int i = 1; i < 11; i++)
            {
                float _y = _stones.GetChild(i).localPosition.y;
                // On the first frame the ten stones start between 640 and 896. After that they may
                // fall as low as -745.
                Assert.InRange(_y, f == 0 ? 640f : -745f, 896f);
                // Bit i is set when stone i rises between frames, which means it started over at
                // the top. Child 0 is not a stone and is skipped, so bits 1 to 10 together give
                // 2046 (2^11 - 2).
                _again |= f > 0 && _y > _last[i] ? 1 << i : 0;
                _last[i] = _y;
            }
            Host.Frame();
        }
        Assert.Equal(2046, _again);   // each of the ten went up again once
    }

    [Fact]
    public void SceneLoaderHoldsTheGame_RestartOpensTheMenuFromTheLogo()
    {
        TestWorld.Start();
        Host.LoadFirstScene();
        TestWorld.Run(1f);
        // restartGame is called on a new object. A tenth of a second later, the scene with build
        // index 1 is active.
        new GameObject("Restart").AddComponent<RestartScrpt>().restartGame();
        TestWorld.Run(0.1f);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        // the menu loads the game in the background and holds it until the start (StartTests)
        TestWorld.Run(30f);
        Assert.Equal("MainScene", Host.ActiveSceneName);
        Assert.Null(TestWorld.Find("UI_Root"));
    }
}
