/*
 * Drives the menu's shop and options popups from button clicks, with a server started. Open starts
 * the world and the server, goes to the menu, clicks a button and waits two seconds. Buy clicks a
 * shop button and compares the newest ScriptPopupOk's "title: text" and the gem count. The class
 * is IDisposable, so xUnit calls Dispose after each test to set the static AnswerPaid and
 * FailLoads flags back to false.
 */
using System;
using UnityEngine;
using Xunit;

// what the app framework does in the menu's shop and options popups, against the server stand-in
public class GOnlineTests : IDisposable
{
    const string SHOP = "UI Root/PopupParent/PopupShop(Clone)";
    const string OPTION = "UI Root/PopupParent/PopupOption(Clone)";

    // the menu's button opens the popup (on iOS, terms agreed earlier and the build's own reward ad unit only)
    void Open(string button = "Btn_Shop", RuntimePlatform platform = RuntimePlatform.Android)
    {
        TestWorld.Start(platform: platform);
        if (platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS the terms are marked as agreed, and the Android reward ad id is cleared.
            STD.I.MAINMENU_POLICY = true;
            G.AdsSettings.AndroidAdmobRewardAdId = string.Empty;
        }
        TestWorld.StartServer();
        TestWorld.ToMenu();
        TestWorld.Click("UI Root/WidgedParent/" + button);
        TestWorld.Run(2f);
    }

    public void Dispose()
    {
        Billing.AppStore.AnswerPaid = false;
        GoogleMobileAds.Api.AdRequest.FailLoads = false;
    }

    // the newest popup in the shop (or the given popup): its title and text
    static string Popup(string parent = SHOP)
    {
        Transform _shop = TestWorld.Find(parent).transform;
        // Children are scanned from last to first, so the newest ok popup wins. Null comes back
        // when there is none.
        for (int i = _shop.childCount - 1; i >= 0; i--)
        {
            ScriptPopupOk _ok = _shop.GetChild(i).GetComponent<ScriptPopupOk>();
            if (_ok != null) return _ok.m_titleLabel.GetComponent<UILabel>().text + ": " + _ok.m_textLabel.GetComponent<UILabel>().text;
        }
        return null;
    }

    void Buy(string button, int gems, string popup)
    {
        TestWorld.Click(SHOP + "/" + button);
        TestWorld.Run(2f);
        Assert.Equal(popup, Popup());
        Assert.Equal(gems, Net_ST.I.INVEN_GEM);
    }

    [Fact]
    public void StoreUnpaidGivesNothingAndRestoreReports()
    {
        Open();
        // Unpaid purchases report Failed and leave the gems at 0 and the banner enabled, while
        // Restore still reports Success.
        Buy("Btn_Star1", 0, "Buy stars: Failed");
        Buy("Btn_RemoveAD", 0, "Buy stars: Failed");
        Assert.True(G.Ads.BannerAdEnabled);
        Buy("Btn_Restore", 0, "Restore purchases: Success");
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void StorePaidByTheTestGivesTheStars()
    {
        Open();
        Billing.AppStore.AnswerPaid = true;
        // The gems add up: 100, then plus 550 makes 650, then plus 1200 makes 1850.
        Buy("Btn_Star1", 100, "Buy stars: Success");
        Buy("Btn_Star2", 650, "Buy stars: Success");
        Buy("Btn_Star3", 1850, "Buy stars: Success");
        TestWorld.Click(SHOP + "/Btn_RemoveAD");
        TestWorld.Run(1f);
        Assert.False(G.Ads.BannerAdEnabled);
    }

    // (the menu's free box goes through AdColony in GAdsTests)
    [Theory]
    [InlineData(RuntimePlatform.Android)]
    [InlineData(RuntimePlatform.IPhonePlayer)]
    public void ShopRewardVideoGives15StarsOnlyWhenWatched_ShownAndSaved(RuntimePlatform platform)
    {
        // Loads are made to fail before Open, so the shop's first reward video finds no ad.
        GoogleMobileAds.Api.AdRequest.FailLoads = true;
        Open("Btn_Shop", platform);
        Buy("Btn_VideoAd", 0, "Ad reward: There is no ad to watch right now.");
        GoogleMobileAds.Api.AdRequest.FailLoads = false;
        Buy("Btn_VideoAd", 15, "Ad reward: 15Stars");
        Assert.Equal("15", TestWorld.Text(SHOP + "/Label_Gem"));
        Assert.Equal("15", Net_ST.I.LOADTEXT("gem", string.Empty));
    }

    [Fact]
    public void TapjoyOfferWallWithLoadingThenSpentCurrencyArrivesAsStars()
    {
        Open();
        // A balance of 5 becomes 15 stars and is spent down to 0. The loading popup is there right
        // after the click and gone two seconds later.
        Tapjoy.TJCurrency.Balance = 5;
        TestWorld.Click(SHOP + "/Btn_Tapjoy");
        Assert.NotNull(TestWorld.Find(SHOP + "/PopupLoading(Clone)"));
        TestWorld.Run(2f);
        Assert.Null(TestWorld.Find(SHOP + "/PopupLoading(Clone)"));
        Assert.Equal("Ad reward: 15Stars", Popup());
        Assert.Equal(15, Net_ST.I.INVEN_GEM);
        Assert.Equal(0, Tapjoy.TJCurrency.Balance);
    }

    [Fact]
    public void OptionsFacebookSignsInAndLinksTheIdThroughTheServer()
    {
        Open("Btn_Option");
        TestWorld.Click(OPTION + "/Btn_Social");
        TestWorld.Run(2f);
        Assert.True(G.Platform.IsAuth(ServiceType.Facebook));
        Assert.Equal("Linked: Your social account is registered.", Popup(OPTION));
        // The signed-in id is saved through Net_ST under SOCIAL_ID.
        Assert.Equal("local-test-user", Net_ST.I.LOADTEXT("SOCIAL_ID", string.Empty));
    }
}
