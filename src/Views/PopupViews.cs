using UnityEngine;

// Views of the popups work: one method per view, each returning the view's root object.
public static partial class Views
{
    // The text input popup (Prefabs/Ui_Popup/PopupText): title, guide line, message, input, OK and close.
    public static GameObject PopupText()
    {
        GameObject _popup = new GameObject("PopupText");
        ScriptPopupText _script = _popup.AddComponent<ScriptPopupText>();
        _script.m_sprite_shadow = PopupShell(_popup, _script, 50);
        _script.m_titleLabel = PopupLabel("Label_Title", _popup, false);
        _script.m_orderLabel = PopupLabel("Label_Order", _popup, false);
        _script.m_textLabel = PopupLabel("Label_Text", _popup, false);
        _script.m_input = PopupChild("Input", _popup);
        _script.m_input.AddComponent<UISprite>().spriteName = string.Empty;
        _script.m_input.AddComponent<UIInput>();
        _script.m_BtnOk = PopupButton("Btn_Ok", _popup, _script, "Button_OK");
        PopupButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The full-screen fade (Prefabs/Ui_Popup/PopupEyeCatch): a black sprite whose TweenAlpha ends in Finished.
    public static GameObject PopupEyeCatch()
    {
        GameObject _popup = new GameObject("PopupEyeCatch");
        _popup.AddComponent<UIPanel>().depth = 100;
        ScriptPopupEyeCatch _script = _popup.AddComponent<ScriptPopupEyeCatch>();
        _script.m_sprite_fade = PopupChild("Sprite_Fade", _popup);
        UISprite _sprite = _script.m_sprite_fade.AddComponent<UISprite>();
        _sprite.spriteName = string.Empty;
        _sprite.color = Color.black;
        _sprite.width = 720;
        _sprite.height = 1280;
        TweenAlpha _fade = _script.m_sprite_fade.AddComponent<TweenAlpha>();
        _fade.from = 1f;
        _fade.to = 0f;
        _fade.duration = 0.5f;
        EventDelegate.Add(_fade.onFinished, new EventDelegate(_script, "Finished"));
        return _popup;
    }

    // The flying item icon (Prefabs/Ui_Popup/FlyItem).
    public static GameObject FlyItem()
    {
        GameObject _fly = new GameObject("FlyItem");
        _fly.AddComponent<UIPanel>();
        ScriptFlyItem _script = _fly.AddComponent<ScriptFlyItem>();
        _script.m_sprite_icon = PopupChild("Sprite_Icon", _fly);
        _script.m_sprite_icon.AddComponent<UISprite>().spriteName = string.Empty;
        return _fly;
    }

    public static GameObject PopupAttendance()
    {
        GameObject _popup = new GameObject("PopupAttendance");
        ScriptPopupAttendance _script = _popup.AddComponent<ScriptPopupAttendance>();
        _script.m_sprite_shadow = PopupShell(_popup, _script, 50);
        PopupLabel("Label_Title", _popup, true).GetComponent<UILabel>().text = "출석 체크";
        PopupButton("Btn_Ok", _popup, _script, "Close");
        return _popup;
    }

    public static GameObject PopupGacha()
    {
        GameObject _popup = new GameObject("PopupGacha");
        ScriptPopupGacha _script = _popup.AddComponent<ScriptPopupGacha>();
        _script.m_sprite_shadow = PopupShell(_popup, _script, 50);
        _script.m_titleLabel = PopupLabel("Label_Title", _popup, false);
        PopupButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The big banner: one blank placeholder image.
    public static GameObject PopupBigBanner()
    {
        GameObject _popup = new GameObject("PopupBigBanner");
        ScriptPopupBannerBig _script = _popup.AddComponent<ScriptPopupBannerBig>();
        _script.m_sprite_shadow = PopupShell(_popup, _script, 50);
        PopupChild("Texture_Banner", _popup).AddComponent<UITexture>();
        PopupButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    public static GameObject PopupFiveStar()
    {
        GameObject _popup = new GameObject("PopupFiveStar");
        ScriptPopupFiveStar _script = _popup.AddComponent<ScriptPopupFiveStar>();
        _script.m_sprite_shadow = PopupShell(_popup, _script, 50);
        PopupLabel("Label_Title", _popup, true).GetComponent<UILabel>().text = "별점 평가";
        PopupLabel("Label_Text", _popup, true).GetComponent<UILabel>().text = "재미있게 즐기셨다면 별점을 남겨주세요!";
        PopupButton("Btn_Rate", _popup, _script, "Click_Rate");
        PopupButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The package detail of the shop: name, price with its currency icon, end date.
    public static GameObject PopupShopDetail()
    {
        GameObject _popup = new GameObject("PopupShopDetail");
        ScriptPopupShopDetail _script = _popup.AddComponent<ScriptPopupShopDetail>();
        _script.m_sprite_shadow = PopupShell(_popup, _script, 60);
        _script.m_label_name = PopupLabel("Label_Name", _popup, false);
        _script.m_sprite_price_icon = PopupChild("Sprite_PriceIcon", _popup);
        _script.m_sprite_price_icon.AddComponent<UISprite>().spriteName = string.Empty;
        _script.m_label_price = PopupLabel("Label_Price", _popup, false);
        _script.m_label_date = PopupLabel("Label_Date", _popup, false);
        PopupButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    static GameObject PopupChild(string name, GameObject parent)
    {
        GameObject _go = new GameObject(name);
        _go.transform.SetParent(parent.transform, false);
        return _go;
    }

    // The shell of a popup: its panel, a shadow that fades in and closes the popup when tapped, and a
    // UIPlayTween that fades the shadow out, then calls Closed. Returns the shadow.
    static GameObject PopupShell(GameObject popup, MonoBehaviour script, int depth)
    {
        popup.AddComponent<UIPanel>().depth = depth;

        GameObject _shadow = PopupChild("Shadow", popup);
        _shadow.AddComponent<UISprite>().spriteName = string.Empty;
        TweenAlpha _fade = _shadow.AddComponent<TweenAlpha>();
        _fade.from = 0f;
        _fade.to = 1f;
        _fade.duration = 0.3f;
        EventDelegate.Add(_shadow.AddComponent<UIEventTrigger>().onClick, new EventDelegate(script, "Close"));

        UIPlayTween _close = popup.AddComponent<UIPlayTween>();
        _close.tweenTarget = _shadow;
        _close.reverse = true;
        EventDelegate.Add(_close.onFinished, new EventDelegate(script, "Closed"));
        return _shadow;
    }

    // A label; a translated one shows its fixed Korean text in the player's language.
    static GameObject PopupLabel(string name, GameObject parent, bool isTrans)
    {
        GameObject _go = PopupChild(name, parent);
        _go.AddComponent<UILabel>();
        if (isTrans)
        {
            _go.AddComponent<LocalizationLabelExtension>();
        }
        return _go;
    }

    static GameObject PopupButton(string name, GameObject parent, MonoBehaviour script, string method)
    {
        GameObject _go = PopupChild(name, parent);
        _go.AddComponent<UISprite>().spriteName = string.Empty;
        EventDelegate.Add(_go.AddComponent<UIButton>().onClick, new EventDelegate(script, method));
        return _go;
    }
}
