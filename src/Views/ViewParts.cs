using UnityEngine;

// Small builders the views share: named objects, blank sprites, labels, buttons wired by onClick and
// the shell every popup of the game has (a fading shadow and a closing tween that calls Closed).
static class ViewParts
{
    public static GameObject Node(string name, GameObject parent)
    {
        GameObject _go = new GameObject(name);
        if (parent != null)
        {
            _go.transform.SetParent(parent.transform, false);
        }
        return _go;
    }

    public static GameObject Node(string name, GameObject parent, float x, float y)
    {
        GameObject _go = Node(name, parent);
        _go.transform.localPosition = new Vector3(x, y, 0);
        return _go;
    }

    // Objects under an inactive holder stay unstarted, as prefabs do; Instantiate gives started copies.
    public static GameObject Holder(string name)
    {
        GameObject _go = new GameObject(name);
        _go.SetActive(false);
        return _go;
    }

    public static UISprite Sprite(string name, GameObject parent, float x = 0, float y = 0)
    {
        UISprite _sprite = Node(name, parent, x, y).AddComponent<UISprite>();
        _sprite.spriteName = string.Empty;
        return _sprite;
    }

    public static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel _label = Node(name, parent).AddComponent<UILabel>();
        _label.text = text;
        return _label;
    }

    // A label whose Korean text, fixed or set by a script, is shown in the player's language.
    public static UILabel TransLabel(string name, GameObject parent, string text)
    {
        UILabel _label = Label(name, parent, text);
        _label.gameObject.AddComponent<LocalizationLabelExtension>();
        return _label;
    }

    public static GameObject Button(string name, GameObject parent, MonoBehaviour target, params string[] methods)
    {
        GameObject _go = Sprite(name, parent).gameObject;
        _go.AddComponent<UIButton>();
        foreach (string _method in methods)
        {
            OnClick(_go, target, _method);
        }
        return _go;
    }

    // A button with its click sound, switched by the sound option.
    public static GameObject SoundButton(string name, GameObject parent, MonoBehaviour target, params string[] methods)
    {
        GameObject _go = Button(name, parent, target, methods);
        _go.AddComponent<UIPlaySound>();
        _go.AddComponent<UIPlaySoundExtension>();
        return _go;
    }

    public static EventDelegate OnClick(GameObject button, MonoBehaviour target, string method)
    {
        EventDelegate _ed = new EventDelegate(target, method);
        EventDelegate.Add(button.GetComponent<UIButton>().onClick, _ed);
        return _ed;
    }

    // The popup shell: a panel, a shadow that fades in (the popup takes touches once its TweenAlpha
    // ends) and answers taps, and a UIPlayTween that fades the shadow out and then calls Closed.
    public static GameObject Shell(GameObject popup, MonoBehaviour script, int depth)
    {
        popup.AddComponent<UIPanel>().depth = depth;

        GameObject _shadow = Sprite("Shadow", popup).gameObject;
        TweenAlpha _fade = _shadow.AddComponent<TweenAlpha>();
        _fade.from = 0f;
        _fade.to = 1f;
        _fade.duration = 0.3f;
        _shadow.AddComponent<UIEventTrigger>();

        UIPlayTween _close = popup.AddComponent<UIPlayTween>();
        _close.tweenTarget = _shadow;
        _close.reverse = true;
        EventDelegate.Add(_close.onFinished, new EventDelegate(script, "Closed"));
        return _shadow;
    }

    public static void OnShadowTap(GameObject shadow, MonoBehaviour target, string method)
    {
        EventDelegate.Add(shadow.GetComponent<UIEventTrigger>().onClick, new EventDelegate(target, method));
    }

    // A collider in UI units (the UIRoot scales them with the rest of the game).
    public static CapsuleCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        CapsuleCollider2D _box = go.AddComponent<CapsuleCollider2D>();
        _box.size = new Vector2(width, height);
        _box.isTrigger = trigger;
        return _box;
    }

    public static CircleCollider2D Circle(GameObject go, float radius, bool trigger)
    {
        CircleCollider2D _circle = go.AddComponent<CircleCollider2D>();
        _circle.radius = radius;
        _circle.isTrigger = trigger;
        return _circle;
    }

    public static Rigidbody2D Body(GameObject go, RigidbodyType2D type)
    {
        Rigidbody2D _body = go.AddComponent<Rigidbody2D>();
        _body.bodyType = type;
        return _body;
    }

    public static AF_SPRITE_ANI Ani(GameObject go, int aniId)
    {
        AF_SPRITE_ANI _ani = go.AddComponent<AF_SPRITE_ANI>();
        if (aniId != 0)
        {
            _ani.SetAnimation(aniId);
        }
        return _ani;
    }

    // A scene's root: the UIRoot with its panel.
    public static UIRoot Root(string name)
    {
        UIRoot _root = Node(name, null).AddComponent<UIRoot>();
        _root.manualWidth = 720;
        _root.manualHeight = 1280;
        _root.gameObject.AddComponent<UIPanel>();
        return _root;
    }
}
