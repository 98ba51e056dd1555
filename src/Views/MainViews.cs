/*
 * Builds the main menu scene in code, together with the popups its buttons open. MainScene creates
 * each popup under a "Prefabs" holder and stores it in a SceneMain field. It then builds the menu,
 * whose buttons name SceneMain methods by string, and the fade that leads into the game. Popup
 * builders share one pattern: a node with its script, a shadow from ViewParts.Shell that some wire
 * to close on tap, and buttons naming the script's methods. PopupShop and PopupCharacter also
 * build the templates their scripts use, and CharShop builds a hidden ship shop under the root.
 */
using UnityEngine;

// The main menu and the popups its scripts open.
public static partial class Views
{
    #region MainScene
    // "UI Root" holds SceneMain; the popup prefabs its fields name wait under "Prefabs". The menu sits in
    // "WidgedParent", whose TweenAlpha fades it when the game starts and then lets SceneLoader
    // open GameScene.
    public static void MainScene()
    {
        // Popups are built here, apart from UI Root, and SceneMain reaches them through its
        // fields.
        GameObject _prefabs = ViewParts.Holder("Prefabs");

        GameObject _root = ViewParts.Root("UI Root").gameObject;
        SceneMain _main = _root.AddComponent<SceneMain>();

        GameObject _popupParent = ViewParts.Node("PopupParent", _root);
        // PopupParent draws at depth 10; the extra panel below draws at 30, and no field refers to
        // it.
        _popupParent.AddComponent<UIPanel>().depth = 10;
        _main.m_PopupParent = _popupParent;
        ViewParts.Node("panel_팝업영역", _root).AddComponent<UIPanel>().depth = 30;

        _main.m_PopupShop = PopupShop(_prefabs);
        _main.m_PopupAttendance = Place(PopupAttendance(), _prefabs);
        _main.m_PopupGacha = Place(PopupGacha(), _prefabs);
        _main.m_PopupRanking = Place(PopupRanking(), _prefabs);
        _main.m_PopupBigBanner = Place(PopupBigBanner(), _prefabs);
        _main.m_PopupFiveStar = Place(PopupFiveStar(), _prefabs);
        _main.m_PopupOption = PopupOption(_prefabs);
        _main.m_PopupPolicy = PopupPolicy(_prefabs);
        _main.m_PopupSocial = PopupSocial(_prefabs);
        // The shop built above is passed in, so the character popup and the menu share one shop
        // instance; it must therefore be built first.
        _main.m_PopupCharater = PopupCharacter(_prefabs, _main.m_PopupShop);
        _main.m_PopupInven = Blank("PopupInven", _prefabs);
        _main.m_PopupCoupon = Blank("PopupCoupon", _prefabs);
        _main.m_PopupMail = PopupMail(_prefabs);
        _main.m_PopupLeaveAccount = Blank("PopupLeaveAccount", _prefabs);
        _main.m_PopupTutorial = Blank("PopupTutorial", _prefabs);

        // FbNativeAdCover returns its root, which carries FbNativeAdCoverNgui, so GetComponent
        // finds the script; unlike the popups, the cover goes under UI Root.
        GameObject _cover = Place(FbNativeAdCover(), _root);
        _main.FbNativeAdCover = _cover.GetComponent<FbNativeAdCoverNgui>();

        // the menu
        GameObject _menu = ViewParts.Node("WidgedParent", _root);
        UIWidget _menuWidget = _menu.AddComponent<UIWidget>();
        TweenAlpha _fade = _menu.AddComponent<TweenAlpha>();
        _fade.from = 1f;
        _fade.to = 0f;
        _fade.duration = 1f;
        // Disabled so the fade does not start at load; once enabled, it takes alpha from 1 to 0 in
        // one second and then fires the onFinished hookup made further down.
        _fade.enabled = false;

        // The menu's Drill node carries MenuSceneDrill and sits inside the menu that fades.
        ViewParts.Ani(ViewParts.Node("Drill", _menu, 0, -100), 0).gameObject.AddComponent<MenuSceneDrill>();

        _main.m_nickname = ViewParts.Label("Label_Nickname", _menu, string.Empty);
        _main.m_stage_now = ViewParts.Label("Label_Stage", _menu, string.Empty);
        _main.m_rank_now = ViewParts.Label("Label_Rank", _menu, string.Empty);
        _main.m_MailCount = ViewParts.Label("Label_MailCount", _menu, string.Empty);

        GameObject _money = ViewParts.Node("MoneyPanel", _menu);
        _main.m_MoneyPanel = _money;
        UILabel _gem = ViewParts.Label("Label_Gem", _money, string.Empty);
        // StarLabelRefresher is added to the gem label here and in the character popup.
        _gem.gameObject.AddComponent<StarLabelRefresher>();
        _main.m_Gem = _gem.gameObject;

        GameObject _top = ViewParts.Node("TopMessage", _root, 0, 700);
        TweenPosition _slide = _top.AddComponent<TweenPosition>();
        _slide.from = new Vector3(0, 700, 0);
        _slide.to = new Vector3(0, 560, 0);
        _slide.duration = 0.5f;
        // Also disabled at load; when enabled, it slides the message from y 700 down to 560, 140
        // units, in half a second.
        _slide.enabled = false;
        ViewParts.Label("Label", _top, string.Empty);
        _main.m_top_message = _top;

        // Method names are matched by string and must exist on SceneMain as written; Btn_Start is
        // wired to Show_Tutorial and Btn_SendMail to Show_SandMail.
        ViewParts.SoundButton("Btn_Start", _menu, _main, "Show_Tutorial");
        ViewParts.SoundButton("Btn_Shop", _menu, _main, "Show_Shop");
        ViewParts.SoundButton("Btn_Option", _menu, _main, "Show_Option");
        ViewParts.SoundButton("Btn_Ranking", _menu, _main, "Show_Ranking");
        ViewParts.SoundButton("Btn_Character", _menu, _main, "Show_CharacterWin");
        ViewParts.SoundButton("Btn_Social", _menu, _main, "Show_Social");
        ViewParts.SoundButton("Btn_Mail", _menu, _main, "Show_Mail");
        ViewParts.SoundButton("Btn_Inven", _menu, _main, "Show_Inven");
        ViewParts.SoundButton("Btn_Coupon", _menu, _main, "Show_Coupon");
        ViewParts.SoundButton("Btn_Back", _menu, _main, "Show_Back");
        ViewParts.SoundButton("Btn_LeaveAccount", _menu, _main, "Show_LeaveAccount");
        ViewParts.SoundButton("Btn_SendMail", _menu, _main, "Show_SandMail");
        ViewParts.SoundButton("Btn_Test", _menu, _main, "Show_Test");
        ViewParts.SoundButton("Btn_BannerReset", _menu, _main, "Show_BigBanner_reset");
        ViewParts.SoundButton("Btn_ResetAchievement", _menu, _main, "resetachivement");

        // the share button has no text for this publisher
        PublisherActiveState _share = ViewParts.SoundButton("Btn_Share", _menu, _main, "Show_Message").AddComponent<PublisherActiveState>();
        _share.Types = new PublisherType[] { PublisherType.Lanlarel };
        _share.IsActive = false;

        // Both media buttons call Click_Media; the two fields keep the button objects apart.
        _main.m_Media_FB = ViewParts.SoundButton("Btn_Facebook", _menu, _main, "Click_Media");
        _main.m_Media_YT = ViewParts.SoundButton("Btn_Youtube", _menu, _main, "Click_Media");

        // the free boxes open once their animation is the "ready" one
        _main.m_RewardBox_Per = ViewParts.Ani(ViewParts.SoundButton("RewardBox_Per", _menu, _main, "Show_Gacha_Per"), 40009);
        _main.m_RewardBox_Time = ViewParts.Ani(ViewParts.SoundButton("RewardBox_Time", _menu, _main, "Show_Gacha_Time"), 40009);

        // Created with no target; its click goes to restartGame on a RestartScrpt added to the
        // button itself.
        GameObject _restart = ViewParts.Button("Btn_Restart", _menu, null);
        ViewParts.OnClick(_restart, _restart.AddComponent<RestartScrpt>(), "restartGame");

        // CharShop is built first because its script is this button's target.
        CharacterShopActive _charShop = CharShop(_root, _prefabs);
        ViewParts.SoundButton("Btn_CharShop", _menu, _charShop, "ActiveCharShop");

        // the start: the menu fades out, then SceneLoader opens the game
        GameObject _loader = ViewParts.Node("SceneLoader", _root);
        SceneLoader _sceneLoader = _loader.AddComponent<SceneLoader>();
        _sceneLoader.sprite = ViewParts.Sprite("Sprite_Fade", _loader);
        _sceneLoader.widgetSuperParent = _menuWidget;
        // The fade's onFinished calls SceneLoader.ActivateScene, so opening the game waits for the
        // one-second fade of the menu widget that the loader also holds.
        EventDelegate.Add(_fade.onFinished, new EventDelegate(_sceneLoader, "ActivateScene"));

        BGM(_root);
    }

    // The menu that SceneGame returns to by this name.
    public static void MainScene_guide()
    {
        // Builds exactly the same scene as MainScene.
        MainScene();
    }

    static void BGM(GameObject parent)
    {
        GameObject _bgm = ViewParts.Node("BGM", parent);
        AudioSource _source = _bgm.AddComponent<AudioSource>();
        _source.loop = true;
        // BGMPlayer is given this looping source as its target.
        _bgm.AddComponent<BGMPlayer>().m_target = _source;
    }
    #endregion

    #region Popups of the menu
    static GameObject PopupOption(GameObject parent)
    {
        GameObject _popup = ViewParts.Node("PopupOption", parent);
        ScriptPopupOption _script = _popup.AddComponent<ScriptPopupOption>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        // The title goes through TransLabel with fixed text, while the version label starts empty.
        _script.m_Label_title = ViewParts.TransLabel("Label_Title", _popup, "환경설정");
        _script.m_Label_version = ViewParts.Label("Label_Version", _popup, string.Empty);
        _script.m_group_BGM = OnOff("Btn_BGM", _popup, _script, "Button_BGM");
        _script.m_group_SFX = OnOff("Btn_SFX", _popup, _script, "Button_FX");
        _script.m_group_NOTI = OnOff("Btn_NOTI", _popup, _script, "Button_NOTI");
        _script.m_Flag = ViewParts.Sprite("Sprite_Flag", _popup);
        // The tutorial, language and flag popups are siblings under parent, not children of the
        // option popup, so deactivating the option popup leaves them as they are.
        _script.m_PopupTutorial = Blank("PopupTutorial", parent);
        _script.m_PopupLanguage = Blank("PopupLanguage", parent);
        _script.m_PopupFlag = Blank("PopupFlag", parent);
        ViewParts.SoundButton("Btn_Language", _popup, _script, "Button_Language");
        ViewParts.SoundButton("Btn_Flag", _popup, _script, "Button_Flag");
        ViewParts.SoundButton("Btn_Support", _popup, _script, "Button_Support");
        ViewParts.SoundButton("Btn_Tutorial", _popup, _script, "Button_Tutorial");
        ViewParts.SoundButton("Btn_Social", _popup, _script, "Button_Social");
        ViewParts.SoundButton("Btn_GoHome", _popup, _script, "Button_GoHome");
        ViewParts.SoundButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // A switch: a button with the "On" and "Off" marks the option popup shows.
    static GameObject OnOff(string name, GameObject parent, MonoBehaviour target, string method)
    {
        // Built on SoundButton, with the On and Off sprites as its children.
        GameObject _group = ViewParts.SoundButton(name, parent, target, method);
        ViewParts.Sprite("On", _group);
        ViewParts.Sprite("Off", _group);
        return _group;
    }

    static GameObject PopupSocial(GameObject parent)
    {
        GameObject _popup = ViewParts.Node("PopupSocial", parent);
        ScriptPopupSocial _script = _popup.AddComponent<ScriptPopupSocial>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        ViewParts.SoundButton("Btn_Achievement", _popup, _script, "Show_Achievement");
        ViewParts.SoundButton("Btn_Leaderboard", _popup, _script, "Show_Leaderboard");
        ViewParts.SoundButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The shop: the item table the script fills from the server's price list and package list.
    static GameObject PopupShop(GameObject parent)
    {
        GameObject _popup = ViewParts.Node("PopupShop", parent);
        ScriptPopupShopLite _script = _popup.AddComponent<ScriptPopupShopLite>();
        // The shop wires no shadow tap; only Btn_Close calls Close.
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);

        GameObject _panel = ViewParts.Node("Panel_Items", _popup);
        _panel.AddComponent<UIScrollView>();
        _script.m_shop_0_item_panel = _panel;
        GameObject _table = ViewParts.Node("Table", _panel);
        _table.AddComponent<UITable>();
        _script.m_shop_0_item_table = _table;

        GameObject _item = ViewParts.Node("Item_Base", _popup);
        GameObject _owned = ViewParts.Sprite("Sprite_보유백판", _item).gameObject;
        ViewParts.Label("Label_개수", _owned, string.Empty);
        ViewParts.Sprite("Sprite_아이콘", _item);
        GameObject _info = ViewParts.Sprite("Sprite_정보백판", _item).gameObject;
        ViewParts.TransLabel("Label_아이템이름", _info, string.Empty);
        GameObject _cost = ViewParts.Sprite("Sprite_금액백판", _item).gameObject;
        ViewParts.Sprite("Sprite_아이콘", _cost);
        ViewParts.Label("Label_금액", _cost, string.Empty);
        // The ShopDetail handler's first parameter is bound to Item_Base, so the handler receives
        // the row node it was pressed on.
        ViewParts.OnClick(ViewParts.SoundButton("Btn_Buy", _item, _script), _script, "ShopDetail").parameters[0].obj = _item;
        _script.m_RowBase_item = _item;

        GameObject _event = ViewParts.Node("Event_Base", _popup);
        _event.AddComponent<UITexture>();
        GameObject _eventInfo = ViewParts.Sprite("Sprite_정보백판", _event).gameObject;
        ViewParts.Label("Label_상품이름", _eventInfo, string.Empty);
        ViewParts.Label("Label_마감날짜", _eventInfo, string.Empty);
        GameObject _sale = ViewParts.Sprite("Sprite_할인률", _event).gameObject;
        ViewParts.Label("Label_퍼센트", _sale, string.Empty);
        GameObject _eventCost = ViewParts.Sprite("Sprite_금액백판", _event).gameObject;
        ViewParts.Sprite("Sprite_아이콘", _eventCost);
        ViewParts.Label("Label_금액", _eventCost, string.Empty);
        // The package row uses the same binding, for ShopDetail_Pakage.
        ViewParts.OnClick(ViewParts.SoundButton("Btn_Buy", _event, _script), _script, "ShopDetail_Pakage").parameters[0].obj = _event;
        _script.m_RowBase_event = _event;

        GameObject _details = ViewParts.Holder("Details");
        // SetParent with false keeps the holder's local values; both detail popups come from the
        // same PopupShopDetail builder.
        _details.transform.SetParent(_popup.transform, false);
        _script.m_ShopDetail = Place(PopupShopDetail(), _details);
        _script.m_ShopDetail_Pakage = Place(PopupShopDetail(), _details);

        _script.m_Label_Gem = ViewParts.Label("Label_Gem", _popup, string.Empty);
        _script.m_Ani_icon = ViewParts.Ani(ViewParts.Node("Ani_Gem", _popup), 0).gameObject;

        // Three label slots match the three purchase handlers; adding a name to _buy needs a
        // bigger array, or the loop fails.
        _script.m_label_purchase = new UILabel[3];
        string[] _buy = { "ShopDetail_Cash_Buy_Gem_0", "ShopDetail_Cash_Buy_Gem_1", "ShopDetail_Cash_Buy_Gem_2" };
        for (int i = 0; i < _buy.Length; i++)
        {
            // Buttons are named Btn_Star1 to Btn_Star3 from i + 1, each with its own price label.
            GameObject _button = ViewParts.SoundButton("Btn_Star" + (i + 1), _popup, _script, _buy[i]);
            _script.m_label_purchase[i] = ViewParts.Label("Label_Price", _button, string.Empty);
        }
        ViewParts.SoundButton("Btn_RemoveAD", _popup, _script, "ShopDetail_Cash_Remove_AD");
        _script.m_Restore_button = ViewParts.SoundButton("Btn_Restore", _popup, _script, "Show_Restore");
        _script.m_btn_tapjoy = ViewParts.SoundButton("Btn_Tapjoy", _popup, _script, "Show_Tapjoy");
        _script.m_btn_AD = ViewParts.SoundButton("Btn_VideoAd", _popup, _script, "Show_VideoAd");
        _script.m_btn_Mol = ViewParts.SoundButton("Btn_MolPay", _popup, _script, "Shop_Mol_PinPay");

        for (int i = 1; i <= 2; i++)
        {
            GameObject _tab = ViewParts.Sprite("Tab " + i, _popup).gameObject;
            UIToggle _toggle = _tab.AddComponent<UIToggle>();
            // Tab 1 starts on and Tab 2 off; each toggle's ToggleChange handler receives its own
            // tab object as the first parameter.
            _toggle.value = i == 1;
            EventDelegate _change = new EventDelegate(_script, "ToggleChange");
            _change.parameters[0].obj = _tab;
            EventDelegate.Add(_toggle.onChange, _change);
        }

        ViewParts.SoundButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The ship window: one CharacterSlot per ship is cloned into the grid from the slot template; the buy
    // button lies on the lock cover, so it goes with it once the ship is owned.
    static GameObject PopupCharacter(GameObject parent, GameObject shop)
    {
        GameObject _popup = ViewParts.Node("PopupCharacter", parent);
        CharacterSelectUI _script = _popup.AddComponent<CharacterSelectUI>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);

        GameObject _slot = ViewParts.Node("Slot", _popup);
        CharacterSlot _slotScript = _slot.AddComponent<CharacterSlot>();
        _slotScript.lockObject = ViewParts.Sprite("Sprite_Lock", _slot).gameObject;
        _slotScript.priceLabel = ViewParts.Label("Label_Price", _slot, string.Empty);
        _slotScript.characterSprite = ViewParts.Sprite("Sprite_Rocket", _slot);
        _slotScript.btnBuy = ViewParts.SoundButton("Btn_Buy", _slotScript.lockObject, null).GetComponent<UIButton>();
        _slotScript.btnSelect = ViewParts.SoundButton("Btn_Select", _slot, null).GetComponent<UIButton>();
        _script.CharacterSlotPrefab = _slot;

        GameObject _scroll = ViewParts.Node("Scroll", _popup);
        _script.scroll = _scroll.AddComponent<UIScrollView>();
        GameObject _grid = ViewParts.Node("Grid", _scroll);
        // The grid node is stored both as a UIGrid and as a GameObject.
        _script.slotParent = _grid.AddComponent<UIGrid>();
        _script.Grid = _grid;

        _script.m_PopupShop = shop;
        // The same shop object goes to both shop fields.
        _script.shopPopup = shop;
        UILabel _gem = ViewParts.Label("Label_Gem", _popup, string.Empty);
        _gem.gameObject.AddComponent<StarLabelRefresher>();
        _script.m_Gem = _gem.gameObject;
        // The gem label is stored both as a GameObject and as a UILabel.
        _script.m_Gem_label = _gem;
        _script.m_Ani_icon = ViewParts.Ani(ViewParts.Node("Ani_Gem", _popup), 0).gameObject;

        ViewParts.SoundButton("Btn_Restore", _popup, _script, "Cash_RESTORE");
        ViewParts.SoundButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The older ship shop, shown by its own menu button: one SlotScript per ship under "CharGrid".
    static CharacterShopActive CharShop(GameObject parent, GameObject prefabs)
    {
        GameObject _shop = ViewParts.Node("CharShop", parent);
        // Deactivated before its scripts are added, so their Awake waits until the shop is first
        // shown; its panel at depth 40 draws above the menu's panels at 10 and 30.
        _shop.SetActive(false);
        _shop.AddComponent<UIPanel>().depth = 40;
        CharacterShopActive _script = _shop.AddComponent<CharacterShopActive>();
        _script.UserStarLabel = ViewParts.Label("Label_Star", _shop, string.Empty);

        // The slot template goes under Prefabs, while the shop itself sits under UI Root.
        GameObject _slot = ViewParts.Node("CharSlot", prefabs);
        SlotScript _slotScript = _slot.AddComponent<SlotScript>();
        GameObject _rocket = ViewParts.Node("Rocket1", _slot);
        _slotScript.RocketSprite = _rocket.AddComponent<UISprite>();
        _slotScript.Rocket = _rocket;
        _slotScript.Selected = ViewParts.Sprite("Selected", _rocket).gameObject;
        _slotScript.Star = ViewParts.Sprite("Star", _slot).gameObject;
        _slotScript.Cost = ViewParts.Label("Label_Cost", _slot, string.Empty);
        ViewParts.SoundButton("Btn_Select", _slot, _slotScript, "SelectCharacter");
        ViewParts.SoundButton("Btn_Buy", _slot, _slotScript, "BuyCharacter");

        // CharacterSelect on CharGrid receives the slot template.
        ViewParts.Node("CharGrid", _shop).AddComponent<CharacterSelect>().CharSlot = _slot;
        ViewParts.SoundButton("Btn_Exit", _shop, _script, "ExitCharShop");
        // The script is returned rather than the node, so the caller can use it directly as a
        // button target.
        return _script;
    }
    #endregion
}
