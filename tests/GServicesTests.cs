/*
 * Checks Play Games sign-in and its windows from the menu's social popup by capturing console
 * output. Printed sends Console.Out to a StringWriter while the action runs and restores it in
 * finally, even when the action throws. The assertions then search what was printed.
 */
using System;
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

    // the menu's social button asks for sign-in first when missing, then the popup's buttons open the windows
    [Fact]
    public void SocialPopupSignsInFirstThenOpensAchievementsAndLeaderboard()
    {
        TestWorld.Start();
        TestWorld.ToMenu();
        // Signing out first means the social button must sign in before the popup opens.
        PlayGamesPlatform.Instance.SignOut();
        string _printed = Printed(() =>
        {
            TestWorld.Click("UI Root/WidgedParent/Btn_Social");
            TestWorld.Run(2f);
            TestWorld.Click("UI Root/PopupParent/PopupSocial(Clone)/Btn_Achievement");
            TestWorld.Click("UI Root/PopupParent/PopupSocial(Clone)/Btn_Leaderboard");
        });
        Assert.True(G.Platform.IsAuth(ServiceType.Google));
        Assert.Contains("signed in as local-test-user", _printed);
        Assert.Contains("achievements UI shown", _printed);
        Assert.Contains("leaderboard UI shown: Player score", _printed);
        Assert.Empty(Host.Exceptions);
    }
}
