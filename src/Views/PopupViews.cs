using UnityEngine;

// Views of the popups work: one method per view, each returning the view's root object.
public static partial class Views
{
    // The text input popup: title, guide line, message, input, OK (sends the text) and close.
    public static GameObject PopupText()
    {
        GameObject _popup = ViewParts.Node("PopupText", null);
        ScriptPopupText _script = _popup.AddComponent<ScriptPopupText>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        _script.m_titleLabel = ViewParts.Label("Label_Title", _popup, string.Empty).gameObject;
        _script.m_orderLabel = ViewParts.Label("Label_Order", _popup, string.Empty).gameObject;
        _script.m_textLabel = ViewParts.Label("Label_Text", _popup, string.Empty).gameObject;
        _script.m_input = ViewParts.Sprite("Input", _popup).gameObject;
        _script.m_input.AddComponent<UIInput>();
        ViewParts.Button("Btn_Ok", _popup, _script, "Button_OK");
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The full-screen fade: a black sprite whose TweenAlpha ends in Finished.
    public static GameObject PopupEyeCatch()
    {
        GameObject _popup = ViewParts.Node("PopupEyeCatch", null);
        _popup.AddComponent<UIPanel>().depth = 100;
        ScriptPopupEyeCatch _script = _popup.AddComponent<ScriptPopupEyeCatch>();
        UISprite _sprite = ViewParts.Sprite("Sprite_Fade", _popup);
        _sprite.color = Color.black;
        _sprite.width = 720;
        _sprite.height = 1280;
        TweenAlpha _fade = _sprite.gameObject.AddComponent<TweenAlpha>();
        _fade.from = 1f;
        _fade.to = 0f;
        _fade.duration = 0.5f;
        EventDelegate.Add(_fade.onFinished, new EventDelegate(_script, "Finished"));
        _script.m_sprite_fade = _sprite.gameObject;
        return _popup;
    }

    public static GameObject FlyItem()
    {
        GameObject _fly = ViewParts.Node("FlyItem", null);
        _fly.AddComponent<UIPanel>();
        ScriptFlyItem _script = _fly.AddComponent<ScriptFlyItem>();
        _script.m_sprite_icon = ViewParts.Sprite("Sprite_Icon", _fly).gameObject;
        return _fly;
    }

    public static GameObject PopupAttendance()
    {
        GameObject _popup = ViewParts.Node("PopupAttendance", null);
        ScriptPopupAttendance _script = _popup.AddComponent<ScriptPopupAttendance>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        ViewParts.TransLabel("Label_Title", _popup, "출석 체크");
        ViewParts.Button("Btn_Ok", _popup, _script, "Close");
        return _popup;
    }

    public static GameObject PopupGacha()
    {
        GameObject _popup = ViewParts.Node("PopupGacha", null);
        ScriptPopupGacha _script = _popup.AddComponent<ScriptPopupGacha>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        _script.m_titleLabel = ViewParts.Label("Label_Title", _popup, string.Empty).gameObject;
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The big banner: one blank placeholder image.
    public static GameObject PopupBigBanner()
    {
        GameObject _popup = ViewParts.Node("PopupBigBanner", null);
        ScriptPopupBannerBig _script = _popup.AddComponent<ScriptPopupBannerBig>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        ViewParts.Node("Texture_Banner", _popup).AddComponent<UITexture>();
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    public static GameObject PopupFiveStar()
    {
        GameObject _popup = ViewParts.Node("PopupFiveStar", null);
        ScriptPopupFiveStar _script = _popup.AddComponent<ScriptPopupFiveStar>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        ViewParts.TransLabel("Label_Title", _popup, "별점 평가");
        ViewParts.TransLabel("Label_Text", _popup, "재미있게 즐기셨다면 별점을 남겨주세요!");
        ViewParts.Button("Btn_Rate", _popup, _script, "Click_Rate");
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The shop's package detail: name, price with its currency icon, end date.
    public static GameObject PopupShopDetail()
    {
        GameObject _popup = ViewParts.Node("PopupShopDetail", null);
        ScriptPopupShopDetail _script = _popup.AddComponent<ScriptPopupShopDetail>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 60);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        _script.m_label_name = ViewParts.Label("Label_Name", _popup, string.Empty).gameObject;
        _script.m_sprite_price_icon = ViewParts.Sprite("Sprite_PriceIcon", _popup).gameObject;
        _script.m_label_price = ViewParts.Label("Label_Price", _popup, string.Empty).gameObject;
        _script.m_label_date = ViewParts.Label("Label_Date", _popup, string.Empty).gameObject;
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }
}
