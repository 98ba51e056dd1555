/*
 * Builds the small popups in code, each returning a root object whose script gets its labels,
 * sprites and buttons stored in fields. Most go through Shelled, which adds the script, the
 * shell's panel and fading shadow, and wires a shadow tap to Close. Buttons call script methods by
 * name through onClick, so a renamed method silently stops a button. The eye-catch fade and the
 * flying item skip the shell and have no shadow or closing tween.
 */
using UnityEngine;

// The small popups and the shell they share: one method per view, each returning the view's root object.
public static partial class Views
{
    // The text input popup: title, guide line, message, input, OK (sends the text) and close.
    public static GameObject PopupText()
    {
        // The root is read back from the script, which Shelled has already given a depth-50 panel
        // and a shadow that closes on tap.
        ScriptPopupText _script = Shelled<ScriptPopupText>("PopupText", 50);
        GameObject _popup = _script.gameObject;
        // The labels start empty and are stored as objects for the script to fill; TransLabel
        // shows that text in the player's language.
        _script.m_titleLabel = ViewParts.TransLabel("Label_Title", _popup, string.Empty).gameObject;
        _script.m_orderLabel = ViewParts.TransLabel("Label_Order", _popup, string.Empty).gameObject;
        _script.m_textLabel = ViewParts.TransLabel("Label_Text", _popup, string.Empty).gameObject;
        _script.m_input = ViewParts.Sprite("Input", _popup).gameObject;
        // The input is a blank sprite with a UIInput, and the script keeps its object.
        _script.m_input.AddComponent<UIInput>();
        // OK runs only Button_OK; no Close is attached to it here.
        ViewParts.Button("Btn_Ok", _popup, _script, "Button_OK");
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The full-screen fade: a black sprite whose TweenAlpha ends in Finished.
    public static GameObject PopupEyeCatch()
    {
        GameObject _popup = ViewParts.Node("PopupEyeCatch", null);
        // Depth 100 draws this fade above the shelled popups at depth 50 and 60.
        _popup.AddComponent<UIPanel>().depth = 100;
        ScriptPopupEyeCatch _script = _popup.AddComponent<ScriptPopupEyeCatch>();
        UISprite _sprite = ViewParts.Sprite("Sprite_Fade", _popup);
        _sprite.color = Color.black;
        // 720 by 1280 is the manual size that ViewParts.Root gives the UIRoot, so the sprite
        // covers the whole screen.
        _sprite.width = 720;
        _sprite.height = 1280;
        TweenAlpha _fade = _sprite.gameObject.AddComponent<TweenAlpha>();
        // The black goes from opaque to clear over half a second, and when the tween ends it calls
        // Finished on the script.
        _fade.from = 1f;
        _fade.to = 0f;
        _fade.duration = 0.5f;
        EventDelegate.Add(_fade.onFinished, new EventDelegate(_script, "Finished"));
        _script.m_sprite_fade = _sprite.gameObject;
        return _popup;
    }

    public static GameObject FlyItem()
    {
        // There is no shell here, only a panel of its own and the icon sprite the script holds.
        GameObject _fly = ViewParts.Node("FlyItem", null);
        _fly.AddComponent<UIPanel>();
        ScriptFlyItem _script = _fly.AddComponent<ScriptFlyItem>();
        _script.m_sprite_icon = ViewParts.Sprite("Sprite_Icon", _fly).gameObject;
        return _fly;
    }

    public static GameObject PopupAttendance()
    {
        ScriptPopupAttendance _script = Shelled<ScriptPopupAttendance>("PopupAttendance", 50);
        GameObject _popup = _script.gameObject;
        // The title is fixed Korean text that is localized when shown; only OK closes the popup
        // besides a tap on the shadow.
        ViewParts.TransLabel("Label_Title", _popup, "출석 체크");
        ViewParts.Button("Btn_Ok", _popup, _script, "Close");
        return _popup;
    }

    public static GameObject PopupGacha()
    {
        ScriptPopupGacha _script = Shelled<ScriptPopupGacha>("PopupGacha", 50);
        GameObject _popup = _script.gameObject;
        _script.m_titleLabel = ViewParts.TransLabel("Label_Title", _popup, string.Empty).gameObject;
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The big banner: one blank placeholder image.
    public static GameObject PopupBigBanner()
    {
        ScriptPopupBannerBig _script = Shelled<ScriptPopupBannerBig>("PopupBigBanner", 50);
        GameObject _popup = _script.gameObject;
        ViewParts.Node("Texture_Banner", _popup).AddComponent<UITexture>();
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    public static GameObject PopupFiveStar()
    {
        ScriptPopupFiveStar _script = Shelled<ScriptPopupFiveStar>("PopupFiveStar", 50);
        GameObject _popup = _script.gameObject;
        ViewParts.TransLabel("Label_Title", _popup, "별점 평가");
        ViewParts.TransLabel("Label_Text", _popup, "재미있게 즐기셨다면 별점을 남겨주세요!");
        // Rate calls Click_Rate, and it does not close the popup from here.
        ViewParts.Button("Btn_Rate", _popup, _script, "Click_Rate");
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The shop's package detail: name, price with its currency icon, end date.
    public static GameObject PopupShopDetail()
    {
        // Depth 60 draws this detail above popups at depth 50.
        ScriptPopupShopDetail _script = Shelled<ScriptPopupShopDetail>("PopupShopDetail", 60);
        GameObject _popup = _script.gameObject;
        _script.m_label_name = ViewParts.Label("Label_Name", _popup, string.Empty).gameObject;
        _script.m_sprite_price_icon = ViewParts.Sprite("Sprite_PriceIcon", _popup).gameObject;
        _script.m_label_price = ViewParts.Label("Label_Price", _popup, string.Empty).gameObject;
        _script.m_label_date = ViewParts.Label("Label_Date", _popup, string.Empty).gameObject;
        ViewParts.Button("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // A popup root with its script and its fading shadow; a tap on the shadow closes it.
    static T Shelled<T>(string name, int depth) where T : ScriptPopupBase
    {
        GameObject _popup = ViewParts.Node(name, null);
        T _script = _popup.AddComponent<T>();
        // OnShadowTap looks up the UIEventTrigger that Shell put on the shadow, so it must run
        // after Shell.
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, depth);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        return _script;
    }
}
