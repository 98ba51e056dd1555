/*
 * Exercises the ad wrapper G.Ads: the banner's states, the native ad on the menu cover,
 * interstitial routing and rewarded video. Load failures are switched through static FailLoads
 * flags on each network, which keep their values between tests. For that reason FailLoads and the
 * finally blocks set them back. Run drives a coroutine on G.Ads and fails if it has not finished
 * within its frame cap or if any exception was logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GAdsTests
{
    const string MENU = "UI Root/WidgedParent";

    static void Run(IEnumerator routine)
    {
        bool _done = false;
        // Then yields the routine, so the flag flips only after the routine and everything it
        // yields have finished.
        G.Ads.StartCoroutine(Then(routine, () => _done = true));
        // The frame cap of 120 is two seconds at 60 frames a second.
        for (int i = 0; i < 120 && !_done; i++) Host.Frame();
        Assert.True(_done);
        Assert.Empty(Host.Exceptions);
    }

    static IEnumerator Then(IEnumerator routine, Action done) { yield return routine; done(); }

    static void FailLoads(bool fail)
    {
        // All three networks are switched together, so a test sees every ad network fail or every
        // ad network load.
        GoogleMobileAds.Api.AdRequest.FailLoads = fail;
        AdColony.Ads.FailLoads = fail;
        Vungle.FailLoads = fail;
    }

    [Fact]
    public void BannerShownAtStartHiddenInPlayShownOnDeathCountedAroundPolicy()
    {
        Host.Reset();
        G.AdsSettings.BannerAdPositionType = BannerAdPositionType.Top;
        FailLoads(true);
        G.Init();
        CustomBannerAd _banner = G.Ads.BannerAd;
        _banner.Start();
        Host.Frames(5);
        // With loads failing, the banner ends in FailedToLoad after five frames.
        Assert.Equal(CustomBannerAd.AdState.FailedToLoad, _banner.State);
        // a failed load is tried again on the next show
        FailLoads(false);
        _banner.SetEnable(true);
        Host.Frames(5);
        Assert.Equal(CustomBannerAd.AdState.Showing, _banner.State);
        _banner.SetEnable(false);
        Assert.Equal(CustomBannerAd.AdState.Hide, _banner.State);
        _banner.SetEnable(true);
        Host.Frames(5);
        Assert.Equal(CustomBannerAd.AdState.Showing, _banner.State);

        GameObject _policy = new GameObject("PopupPolicy");
        ScriptPopupPolicy _script = _policy.AddComponent<ScriptPopupPolicy>();
        // One object fills all four references, and it carries the TweenAlpha and UIToggle added
        // below. The banner is hidden while the policy popup exists and shows again within five
        // frames of its destruction.
        _script.m_sprite_shadow = _script.m_toggle_apply1 = _script.m_toggle_apply2 = _script.m_buttonOk = new GameObject("Shadow");
        _script.m_sprite_shadow.AddComponent<TweenAlpha>();
        _script.m_sprite_shadow.AddComponent<UIToggle>();
        Host.Frames(2);
        Assert.Equal(CustomBannerAd.AdState.Hide, _banner.State);
        UnityEngine.Object.Destroy(_policy);
        Host.Frames(5);
        Assert.Equal(CustomBannerAd.AdState.Showing, _banner.State);
    }

    [Theory]
    [InlineData(false, "Placeholder ad title", CustomBannerAd.AdState.Hide)]
    [InlineData(true, null, CustomBannerAd.AdState.Showing)]
    public void MenuCoverShowsNativeAdTitleAndBannerStaysHiddenWhileLoaded(bool fail, string title, CustomBannerAd.AdState banner)
    {
        Host.Reset();
        // The native ad's flag is not part of FailLoads, so the finally block sets it back on its
        // own.
        AudienceNetwork.NativeAd.FailLoads = fail;
        try
        {
            FbNativeAdCoverNgui _cover = Views.FbNativeAdCover().GetComponent<FbNativeAdCoverNgui>();
            G.Init();
            G.Ads.BannerAd.Start();
            Host.Frames(30);
            // The cover's content shows only when the native ad loaded. In that case the banner
            // stays hidden even when enabled, and when the native ad fails the banner shows.
            Assert.Equal(title != null, _cover.Content.activeSelf);
            if (title != null) Assert.Equal(title, _cover.TitleLabel.text);
            G.Ads.BannerAd.SetEnable(true);
            Host.Frames(5);
            Assert.Equal(banner, G.Ads.BannerAd.State);
            Assert.Empty(Host.Exceptions);
        }
        finally { AudienceNetwork.NativeAd.FailLoads = false; }
    }

    // ProcessShow itself (the one after a game: GameTests): Admob, AdColony only, or none
    [Theory]
    [InlineData(false, true, "AdmobInterstitial:True")]
    [InlineData(true, true, "AdColonyInterstitial:True")]
    [InlineData(false, false, "")]
    public void InterstitialShowGoesThroughTheChosenNetwork(bool adColonyOnly, bool admob, string shown)
    {
        Host.Reset();
        G.BuildSettings.IsAdColonyOnly = adColonyOnly;
        G.BuildSettings.IsAdmobEnabled = admob;
        G.Init();
        List<string> _shown = new List<string>();
        // Each OnShowAd event is recorded as Type:IsFilled, so the joined string names every
        // network that showed.
        G.EventSystem.RegisterListener<OnShowAd>(e => _shown.Add(e.Type + ":" + e.IsFilled));
        Host.Frames(3);
        // With AdColony only, AdColony shows even though Admob is enabled. With neither network
        // chosen, no event is raised and the joined string is empty.
        Run(G.Ads.InterstitialAd.ProcessShow(string.Empty));
        Assert.Equal(shown, string.Join(",", _shown));
    }

    // the menu's free box through AdColony, or Vungle for its publisher: nothing without an ad, 50 stars
    // on the server when watched (the shop's +15 goes through Admob in GOnlineTests)
    [Theory]
    [InlineData(true, PublisherType.Pelnono)]
    [InlineData(false, PublisherType.Linevungle)]
    public void FreeBoxVideoGives50StarsOnlyWhenWatched(bool adColonyOnly, PublisherType publisher)
    {
        TestWorld.Start();
        G.BuildSettings.IsAdColonyOnly = adColonyOnly;
        G.BuildSettings.PublisherType = publisher;
        TestWorld.StartServer();
        // The first round finds no ad and shows the notice. After Ok, loads succeed and the second
        // round gives 50 stars, which are saved as "gem" through Net_ST.
        FailLoads(true);
        try
        {
            TestWorld.ToMenu();
            TestWorld.Click(MENU + "/RewardBox_Time");
            TestWorld.Run(1f);
            string _popup = TestWorld.Popup();
            Assert.Equal("Ad reward", TestWorld.Text(_popup + "/Label_Title"));
            Assert.Equal("There is no ad to watch right now.", TestWorld.Text(_popup + "/Label_Text"));
            TestWorld.Click(_popup + "/Btn_Ok");
            TestWorld.Run(1f);

            FailLoads(false);
            TestWorld.Click(MENU + "/RewardBox_Time");
            TestWorld.Run(2f);
            Assert.Equal("50Stars", TestWorld.Text(TestWorld.Popup() + "/Label_Text"));
            Assert.Equal("50", TestWorld.Text(MENU + "/MoneyPanel/Label_Gem"));
            Assert.Equal("50", Net_ST.I.LOADTEXT("gem", string.Empty));
            Assert.Empty(Host.Exceptions);
        }
        finally { FailLoads(false); }
    }
}
