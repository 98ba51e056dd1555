using UnityEngine;

// The ad views (the main menu's native-ad cover): one method per view, each returning the view's root object.
public static partial class Views
{
    // the main menu's native-ad cover (placed under SceneMain.FbNativeAdCover)
    public static GameObject FbNativeAdCover()
    {
        GameObject _root = new GameObject("FbNativeAdCover");
        _root.SetActive(false);
        GameObject _content = new GameObject("Content");
        _content.transform.SetParent(_root.transform, false);
        FbNativeAdCoverNgui _cover = _root.AddComponent<FbNativeAdCoverNgui>();
        _cover.AdTarget = _root.AddComponent<FbNativeAdTarget>();
        _cover.Content = _content;
        _cover.TitleLabel = AdViewChild(_content, "Label_Title").AddComponent<UILabel>();
        _cover.BodyLabel = AdViewChild(_content, "Label_Body").AddComponent<UILabel>();
        _cover.CoverTexture = AdViewChild(_content, "Texture_Cover").AddComponent<UITexture>();
        _root.SetActive(true);
        return _root;
    }

    private static GameObject AdViewChild(GameObject parent, string name)
    {
        GameObject _child = new GameObject(name);
        _child.transform.SetParent(parent.transform, false);
        return _child;
    }
}
