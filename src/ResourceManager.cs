/*
 * Downloads an image with Unity's WWW inside a coroutine and stores the texture on the request. An
 * empty URL or a download error leaves request.Texture2D unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ResourceManager
{
    public IEnumerator ProcessLoadTextureFromUrl(Texture2DRequest request)
    {
        if (string.IsNullOrEmpty(request.Url))
        {
            yield break;
        }
        using (WWW _www = new WWW(request.Url))
        {
            yield return _www;
            if (string.IsNullOrEmpty(_www.error))
            {
                request.Texture2D = _www.texture;
            }
        }
    }
}
