/*
 * Drives the main menu by clicking object paths under its UI root and checks the popups that open
 * under the popup parent. The constructor runs before each test, so every test starts from a fresh
 * world with the server started and the menu shown. The tests wait on the popup parent's child
 * count to know that a popup has closed.
 */
using UnityEngine;
using Xunit;

// The menu's placeholder popups and its mail box, against the server stand-in.
public class MailTests
{
    const string MENU = "UI Root/WidgedParent";
    const string POPUPS = "UI Root/PopupParent";

    public MailTests()
    {
        TestWorld.Start();
        TestWorld.StartServer();
        TestWorld.ToMenu();
    }

    [Fact]
    public void InvenAndGacha_CloseWithTheirButton_ThenTheMenuOpensTheShop()
    {
        TestWorld.Click(MENU + "/Btn_Inven");
        TestWorld.Run(0.5f);
        TestWorld.Click(POPUPS + "/PopupInven(Clone)/Btn_Close");
        // Waiting until the popup parent is empty keeps the next click from landing while the
        // inventory popup is still closing.
        TestWorld.Until(() => TestWorld.Find(POPUPS).transform.childCount == 0);

        TestWorld.Click(MENU + "/RewardBox_Per");
        TestWorld.Run(0.5f);
        Assert.Equal("Video draw", TestWorld.Text(POPUPS + "/PopupGacha(Clone)/Label_Title"));
        TestWorld.Click(POPUPS + "/PopupGacha(Clone)/Btn_Close");
        TestWorld.Until(() => TestWorld.Find(POPUPS).transform.childCount == 0);

        TestWorld.Click(MENU + "/Btn_Shop");
        Assert.NotNull(TestWorld.Find(POPUPS + "/PopupShop(Clone)"));
    }

    [Fact]
    public void Mail_CountOnTheMenu_AndARowAMailWithSenderAndTitle()
    {
        Assert.Equal("2", TestWorld.Text(MENU + "/Label_MailCount"));

        TestWorld.Click(MENU + "/Btn_Mail");
        string _grid = POPUPS + "/PopupMail(Clone)/Grid";
        // The grid holds one row per mail, so its child count matches the menu's count label of 2.
        Assert.Equal(2, TestWorld.Find(_grid).transform.childCount);
        Assert.Equal("GM", TestWorld.Text(_grid + "/Mail_0/Label_From"));
        Assert.Equal("Welcome", TestWorld.Text(_grid + "/Mail_0/Label_Title"));
        Assert.Equal("GM", TestWorld.Text(_grid + "/Mail_1/Label_From"));
        Assert.Equal("Weekly ranking opens", TestWorld.Text(_grid + "/Mail_1/Label_Title"));
    }
}
