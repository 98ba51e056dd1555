/*
 * Hands text sharing to the native plugin's NPBinding.Sharing.ShareText, passing subject and text
 * through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using VoxelBusters.NativePlugins;

public static class Device
{
    public static void ShareText(string subject, string text)
    {
        NPBinding.Sharing.ShareText(subject, text);
    }
}
