using UnityEngine;

// Views of the net work: one method per view, each returning the view's root object.
public static partial class Views
{
    public static GameObject PopupRanking()
    {
        return new GameObject("PopupRanking");
    }
}
