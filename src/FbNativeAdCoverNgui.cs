/*
 * On each enable, hides the content, waits frame by frame until the native ad reports initialized,
 * then loads an ad into AdTarget. The callback raises an OnShowAd event for Place whether or not
 * an ad came. It then either fills title, body and cover texture and shows the content, or keeps
 * the content hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FbNativeAdCoverNgui : MonoBehaviour
{
    public FbNativeAdTarget AdTarget;
    public GameObject Content;
    public UILabel TitleLabel;
    public UILabel BodyLabel;
    public UITexture CoverTexture;
    public string Place = "main";

    void OnEnable()
    {
        // Hidden first, so the previous ad's content isn't shown while the next one loads.
        Content.SetActive(false);
        StartCoroutine(ProcessLoad());
    }

    private IEnumerator ProcessLoad()
    {
        // G.Init starts the native ad in the menu's Start
        while (!G.Ads.FbNativeAd.IsInitialized)
        {
            yield return null;
        }
        yield return StartCoroutine(G.Ads.FbNativeAd.Load(AdTarget, OnLoaded, false, Place));
    }

    private void OnLoaded(bool isLoaded, CustomFbNativeAd.Info info)
    {
        G.EventSystem.Trigger(new OnShowAd
        {
            Type = AdsType.Native,
            Place = Place,
            IsFilled = isLoaded,
        });
        if (!isLoaded || info == null)
        {
            Content.SetActive(false);
            return;
        }
        TitleLabel.text = info.Title;
        BodyLabel.text = info.Subtitle;
        CoverTexture.mainTexture = info.CoverTexture;
        Content.SetActive(true);
    }
}
