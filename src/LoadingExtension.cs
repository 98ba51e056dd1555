/*
 * Shows a loading popup under loadingParent, waits for the Tapjoy manager's "offerwall" placement
 * coroutine to finish, then destroys the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class LoadingExtension
{
    public static IEnumerator ProcessShowPlacement(this TapjoyManager tapjoy, Transform loadingParent)
    {
        GameObject _loading = STM.I.PopupLoading(loadingParent);
        yield return tapjoy.ProcessShowPlacement("offerwall");
        UnityEngine.Object.Destroy(_loading);
    }
}
