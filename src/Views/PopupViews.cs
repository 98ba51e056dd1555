using UnityEngine;

// Views of the popups work: one method per view, each returning the view's root object.
public static partial class Views
{
    public static GameObject PopupText()
    {
        return new GameObject("PopupText");
    }
    public static GameObject PopupEyeCatch()
    {
        return new GameObject("PopupEyeCatch");
    }
    public static GameObject FlyItem()
    {
        return new GameObject("FlyItem");
    }
    public static GameObject PopupAttendance()
    {
        return new GameObject("PopupAttendance");
    }
    public static GameObject PopupGacha()
    {
        return new GameObject("PopupGacha");
    }
    public static GameObject PopupBigBanner()
    {
        return new GameObject("PopupBigBanner");
    }
    public static GameObject PopupFiveStar()
    {
        return new GameObject("PopupFiveStar");
    }
    public static GameObject PopupShopDetail()
    {
        return new GameObject("PopupShopDetail");
    }
}
