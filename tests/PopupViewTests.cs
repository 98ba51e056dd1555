using UnityEngine;
using Xunit;

// The popup views against the scripts that fill them (issue 12 jobs 1 and 2), online in English.
public class PopupViewTests
{
    const string POPUPS = "UI Root/PopupParent/";

    public PopupViewTests()
    {
        TestWorld.Start();
        TestWorld.StartServer();
        TestWorld.ToMenu();
    }

    [Fact]
    public void Shop_ItemNamesFromTheItemTableInEnglish()
    {
        TestWorld.Click("UI Root/WidgedParent/Btn_Shop");
        string _table = POPUPS + "PopupShop(Clone)/Panel_Items/Table/";
        TestWorld.Until(() => TestWorld.Find(_table + "Item_자석") != null);
        TestWorld.Run(0.1f);
        Assert.Equal("Shield", TestWorld.Text(_table + "Item_방어막/Sprite_정보백판/Label_아이템이름"));
        Assert.Equal("Magnet", TestWorld.Text(_table + "Item_자석/Sprite_정보백판/Label_아이템이름"));
    }

    [Fact]
    public void OtherGames_TheOneServerEntryIsTheFirstRow_ItsPosterOpensTheStore()
    {
        Host.PressKey(KeyCode.Escape);
        string _table = POPUPS + "PopupExit2(Clone)/Panel_List/Table";
        TestWorld.Until(() => TestWorld.Find(_table + "/Item_0/Btn_Poster") != null);
        TestWorld.Run(0.5f);
        Assert.Equal(1, TestWorld.Find(_table).transform.childCount);

        TestWorld.Click(_table + "/Item_0/Btn_Poster");
        Assert.Equal("market://details?id=com.example.spacerun&referrer=ow_rocket", Host.OpenedUrls[Host.OpenedUrls.Count - 1]);
        Assert.Empty(Host.Exceptions);
    }
}
