using System;
using UnityEngine;
using Xunit;

// the shop's jobs of the app framework (store, reward video, Tapjoy), from the menu, against the server stand-in
public class GShopTests : IDisposable
{
    const string SHOP = "UI Root/PopupParent/PopupShop(Clone)";
    GameServer m_server;

    void Open()
    {
        TestWorld.Start(SystemLanguage.English, RuntimePlatform.Android);
        m_server = GameServer.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", m_server.Port.ToString());
        Net_ST.I.Exit();
        Net_ST.I.INVEN_GEM = 0;
        Host.LoadFirstScene();
        TestWorld.Run(8f);
        // the shop opened as the menu's Make_Popup does
        SceneMain _main = TestWorld.Find("UI Root").GetComponent<SceneMain>();
        GameObject _shop = UnityEngine.Object.Instantiate(_main.m_PopupShop);
        _shop.SetActive(true);
        _shop.transform.parent = _main.m_PopupParent.transform;
        TestWorld.Run(2f);
    }

    public void Dispose()
    {
        Billing.AppStore.AnswerPaid = false;
        GoogleMobileAds.Api.AdRequest.FailLoads = false;
        Net_ST.I.Exit();
        m_server.Stop();
    }

    // the shop's newest popup: its title and text
    static string Popup()
    {
        Transform _shop = TestWorld.Find(SHOP).transform;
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
        Buy("Btn_Star1", 0, "별 구매: 실패");
        Buy("Btn_RemoveAD", 0, "별 구매: 실패");
        Assert.True(G.Ads.BannerAdEnabled);
        Buy("Btn_Restore", 0, "결제 복구: 성공");
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void StorePaidByTheTestGivesTheStars()
    {
        Open();
        Billing.AppStore.AnswerPaid = true;
        Buy("Btn_Star1", 100, "별 구매: 성공");
        Buy("Btn_Star2", 650, "별 구매: 성공");
        Buy("Btn_Star3", 1850, "별 구매: 성공");
    }

    [Theory]
    [InlineData(false, 15)]
    [InlineData(true, 0)]
    public void ShopRewardVideoGives15StarsOnlyWhenWatched(bool fail, int gems)
    {
        GoogleMobileAds.Api.AdRequest.FailLoads = fail;
        Open();
        Buy("Btn_VideoAd", gems, "광고 보상: " + new RewardAdResult(!fail, false).GetAdResultMessage(15));
    }

    [Fact]
    public void TapjoyOfferWallWithLoadingThenSpentCurrencyArrivesAsStars()
    {
        Open();
        Tapjoy.TJCurrency.Balance = 5;
        TestWorld.Click(SHOP + "/Btn_Tapjoy");
        Assert.NotNull(TestWorld.Find(SHOP + "/PopupLoading(Clone)"));
        TestWorld.Run(2f);
        Assert.Null(TestWorld.Find(SHOP + "/PopupLoading(Clone)"));
        Assert.Equal("광고 보상: 15" + STM.I.Trans("별"), Popup());
        Assert.Equal(15, Net_ST.I.INVEN_GEM);
        Assert.Equal(0, Tapjoy.TJCurrency.Balance);
    }
}
