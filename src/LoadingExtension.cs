using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class LoadingExtension
{
    public static IEnumerator ProcessShowPlacement(TapjoyManager tapjoy, Transform loadingParent) => null;
}
