using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GServicesTests
{
    static string Printed(Action run)
    {
        TextWriter _out = Console.Out;
        StringWriter _writer = new StringWriter();
        Console.SetOut(_writer);
        try { run(); }
        finally { Console.SetOut(_out); }
        return _writer.ToString();
    }

    [Fact]
    public void SocialPopupSignsInFirstThenOpensAchievementsAndLeaderboard()
    {
        Host.Reset();
        PlayGamesPlatform.Instance.SignOut();
        ScriptPopupSocial _social = new GameObject("PopupSocial").AddComponent<ScriptPopupSocial>();
        _social.m_sprite_shadow = new GameObject("Shadow");
        _social.m_sprite_shadow.AddComponent<TweenAlpha>();
        string _printed = Printed(() =>
        {
            _social.Show_Achievement();
            Host.Frames(5);
            _social.Show_Leaderboard();
        });
        Assert.True(G.Platform.IsAuth(ServiceType.Google));
        Assert.Contains("signed in as local-test-user", _printed);
        Assert.Contains("achievements UI shown", _printed);
        Assert.Contains("leaderboard UI shown: Player score", _printed);
    }

    [Fact]
    public void TapjoyOfferWallShowsLoadingAndSpendsEarnedCurrency()
    {
        Host.Reset();
        Host.RegisterView("Prefabs/Ui_Popup/PopupLoading", () => new GameObject("PopupLoading"));
        Tapjoy.TJCurrency.Balance = 5;
        List<int> _spent = new List<int>();
        G.EventSystem.RegisterListener<OnSpendTapjoyCurrency>(e => _spent.Add(e.Balance));
        Transform _shop = new GameObject("Shop").transform;
        G.Ads.StartCoroutine(LoadingExtension.ProcessShowPlacement(G.TapjoyManager, _shop));
        Host.Frame();
        Assert.Equal(1, _shop.childCount);
        Host.Frames(10);
        Assert.Equal(0, _shop.childCount);
        Assert.Equal(new List<int> { 5 + Tapjoy.TJCurrency.OfferWallEarns }, _spent);
        Assert.Equal(0, Tapjoy.TJCurrency.Balance);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StoreAnswersUnpaidUnlessATestSetsPaid(bool paid)
    {
        Host.Reset();
        Host.RegisterView("Prefabs/Ui_Popup/PopupLoading", () => new GameObject("PopupLoading"));
        Billing.AppStore.AnswerPaid = paid;
        try
        {
            PaymentResult _result = null;
            Transform _shop = new GameObject("Shop").transform;
            G.Init();
            G.Store.BuyItem("InAppProductNonConsumableTest", _shop, r => _result = r);
            Assert.Equal(1, _shop.childCount);
            Host.Frames(3);
            Assert.Equal(paid, _result.IsSuccess);
            Assert.Equal(!paid, G.Ads.BannerAdEnabled);
            Assert.Equal(0, _shop.childCount);
        }
        finally { Billing.AppStore.AnswerPaid = false; }
    }
}
