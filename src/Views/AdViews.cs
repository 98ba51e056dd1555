using UnityEngine;

// Views of the sdkg work: one method per view, each returning the view's root object.
public static partial class Views
{
    public static GameObject FbNativeAdCover()
    {
        return new GameObject("FbNativeAdCover");
    }
}
