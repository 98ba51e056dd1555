using UnityEngine;

// The scenes and prefabs of the game, built in code: one method per scene and per Resources path,
// holding only the objects, components, names, tags and field values that the scripts look up or bind.
// Art is missing, so every sprite is blank.
public static partial class Views
{
    public const string PATH_POPUP = "Prefabs/Ui_Popup/";

    // Scenes in build order (CiScene 0, MainScene 1, GameScene 2), then the Resources views.
    public static void RegisterAll()
    {
        Host.RegisterScene("CiScene", CiScene);
        Host.RegisterScene("MainScene", MainScene);
        Host.RegisterScene("GameScene", GameScene);
        Host.RegisterScene("MainTestScene", MainTestScene);
        Host.RegisterScene("MainScene_guide", MainScene_guide);

        Host.RegisterView(PATH_POPUP + "PopupOk1", PopupOk1);
        Host.RegisterView(PATH_POPUP + "PopupExit2", PopupExit2);
        Host.RegisterView(PATH_POPUP + "PopupText", PopupText);
        Host.RegisterView(PATH_POPUP + "PopupLoading", PopupLoading);
        Host.RegisterView(PATH_POPUP + "PopupEyeCatch", PopupEyeCatch);
        Host.RegisterView(PATH_POPUP + "FlyItem", FlyItem);
    }

    #region CiScene
    // The logo: SceneCi waits for the logo animation to pause, checks the version, then shows the
    // policy popup under its popup parent. GUI_Mgr holds the socket pump, Amazing_STM lives on.
    public static void CiScene()
    {
        GameObject _prefabs = ViewParts.Holder("Prefabs");

        GameObject _root = ViewParts.Root("UI Root").gameObject;

        SceneCi _ci = ViewParts.Node("SceneCi", _root).AddComponent<SceneCi>();

        _ci.VideoBackground = ViewParts.Sprite("VideoBackground", _root).gameObject;

        AF_SPRITE_ANI _logo = ViewParts.Ani(ViewParts.Node("Logo", _root), 0);
        _logo.m_isLoop = false;
        _logo.m_isAutoUpdate = true;
        _ci.m_ani_ci = _logo;

        _ci.m_VerText = ViewParts.Label("Label_Version", _root, string.Empty);

        GameObject _popupParent = ViewParts.Node("PopupParent", _root);
        _popupParent.AddComponent<UIPanel>().depth = 10;
        _ci.m_PopupParent = _popupParent;
        _ci.m_PopupPolicy = PopupPolicy(_prefabs);

        // the socket pump goes along with Amazing_STM, which keeps itself across scenes
        GameObject _stm = ViewParts.Node("Amazing_STM", null);
        ViewParts.Node("GUI_Mgr", _stm).AddComponent<NetSocket>();
        _stm.AddComponent<Amazing_STM>();
    }
    #endregion

    #region Resources
    public static GameObject PopupOk1()
    {
        GameObject _popup = ViewParts.Node("PopupOk1", null);
        ScriptPopupOk _script = _popup.AddComponent<ScriptPopupOk>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        _script.m_titleLabel = ViewParts.TransLabel("Label_Title", _popup, string.Empty).gameObject;
        _script.m_textLabel = ViewParts.TransLabel("Label_Text", _popup, string.Empty).gameObject;
        _script.m_BtnOk = ViewParts.SoundButton("Btn_Ok", _popup, _script, "Button_OK", "Close");
        _script.m_BtnCancel = ViewParts.SoundButton("Btn_Cancel", _popup, _script, "Button_CANCEL", "Close");
        return _popup;
    }

    public static GameObject PopupExit2()
    {
        ScriptPopupPause _script = Pause("PopupExit2", null);
        // Close runs after the callbacks that init_yes_no adds (a later component answers the tap later):
        // in the menu it stops at the game's rocket, which is not there.
        foreach (GameObject _button in new GameObject[] { _script.m_BtnOk, _script.m_BtnCancel, _script.m_BtnClose })
        {
            EventDelegate.Add(_button.AddComponent<UIEventTrigger>().onClick, new EventDelegate(_script, "Close"));
        }
        EventDelegate.Add(_script.m_sprite_shadow.AddComponent<UIButton>().onClick, new EventDelegate(_script, "Close"));
        return _script.gameObject;
    }

    public static GameObject PopupLoading()
    {
        GameObject _popup = ViewParts.Node("PopupLoading", null);
        _popup.AddComponent<UIPanel>().depth = 100;
        ViewParts.Sprite("Sprite_Loading", _popup);
        return _popup;
    }
    #endregion

    #region Popups shared by the scenes
    // The policy popup: OK shows only while both boxes are ticked.
    static GameObject PopupPolicy(GameObject parent)
    {
        GameObject _popup = ViewParts.Node("PopupPolicy", parent);
        ScriptPopupPolicy _script = _popup.AddComponent<ScriptPopupPolicy>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.TransLabel("Label_Title", _popup, "이용약관");
        _script.m_toggle_apply1 = Toggle("Toggle_Terms", _popup, "이용약관에 동의합니다.");
        ViewParts.Button("Btn_Terms", _popup, _script, "CALL_TERMS_OF_USE");
        _script.m_toggle_apply2 = Toggle("Toggle_Privacy", _popup, "개인정보 수집 및 이용에 동의합니다.");
        ViewParts.Button("Btn_Privacy", _popup, _script, "CALL_PRIVACY");
        _script.m_buttonOk = ViewParts.SoundButton("Btn_Ok", _popup, _script, "Click_Apply");
        ViewParts.SoundButton("Btn_Close", _popup, _script, "Close_Back");
        return _popup;
    }

    static GameObject Toggle(string name, GameObject parent, string text)
    {
        GameObject _toggle = ViewParts.Sprite(name, parent).gameObject;
        _toggle.AddComponent<UIToggle>().value = false;
        ViewParts.TransLabel("Label", _toggle, text);
        return _toggle;
    }

    // The exit / stop popup of ScriptPopupPause, with the offer-wall list it fills (a row with a poster).
    static ScriptPopupPause Pause(string name, GameObject parent)
    {
        GameObject _popup = ViewParts.Node(name, parent);
        ScriptPopupPause _script = _popup.AddComponent<ScriptPopupPause>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        _script.m_frame = ViewParts.Sprite("Sprite_Frame", _popup);
        _script.m_titleLabel = ViewParts.TransLabel("Label_Title", _popup, string.Empty).gameObject;
        _script.m_textLabel = ViewParts.TransLabel("Label_Text", _popup, string.Empty).gameObject;

        GameObject _panel = ViewParts.Node("Panel_List", _popup);
        _panel.AddComponent<UIScrollView>();
        _script.m_item_panel = _panel;
        GameObject _table = ViewParts.Node("Table", _panel);
        _table.AddComponent<UITable>();
        _script.m_item_table = _table;
        // the template is the first row: Check_List keeps it under its name and fills it as "Item_0"
        GameObject _row = ViewParts.Node("Item_0", _table);
        _row.AddComponent<UICenterOnChild>();
        ViewParts.Node("poster", _row).AddComponent<UITexture>();
        EventDelegate _click = ViewParts.OnClick(ViewParts.Button("Btn_Poster", _row, _script, "Press_URL"), _script, "Click_URL");
        _click.parameters[0].obj = _row;
        _script.m_item_rowObj = _row;

        _script.m_BtnOk = ViewParts.SoundButton("Btn_Ok", _popup, _script);
        _script.m_BtnCancel = ViewParts.SoundButton("Btn_Cancel", _popup, _script);
        _script.m_BtnClose = ViewParts.SoundButton("Btn_Close", _popup, _script);
        ViewParts.OnClick(ViewParts.Button("Btn_OurCompany", _popup, _script), _script, "Click_OUR_COMPANY").parameters[0].obj = _popup;
        return _script;
    }

    // A view no script reads: the plainest popup, closed by its button, a tap on its shadow or the back key.
    static GameObject Blank(string name, GameObject parent)
    {
        ScriptPopupBase _script = Shelled<ScriptPopupBase>(name, 50);
        ViewParts.SoundButton("Btn_Close", _script.gameObject, _script, "Close");
        return Place(_script.gameObject, parent);
    }

    static GameObject Place(GameObject view, GameObject parent)
    {
        view.transform.SetParent(parent.transform, false);
        return view;
    }
    #endregion
}
