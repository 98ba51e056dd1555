// Stand-in for the Facebook Audience Network SDK (namespace AudienceNetwork): native ads.
// A native ad loads on a later frame (unless a test sets NativeAd.FailLoads); its texts are plain placeholder
// text and its image URLs point at a blank placeholder PNG that this stand-in writes to a temp file (file://).
using System;
using System.IO;
using UnityEngine;

namespace AudienceNetwork
{
    public static class AdSettings { public static void AddTestDevice(string deviceID) { } }

    public delegate void FBNativeAdDelegate();
    public delegate void FBNativeAdDidFailWithErrorDelegate(string error);

    public class NativeAd : IDisposable
    {
        // tests may set this to make every native ad fail to load
        public static bool FailLoads;

        private static string m_BlankUrl;

        private static string BlankImageUrl()
        {
            if (m_BlankUrl == null)
            {
                string _path = Path.Combine(Path.GetTempPath(), "standin-native-ad-blank.png");
                File.WriteAllBytes(_path, Texture2D.BLANK_PNG);
                m_BlankUrl = "file://" + _path;
            }
            return m_BlankUrl;
        }

        private bool m_IsLoaded;

        public NativeAd(string placementId) { }
        public string Title => m_IsLoaded ? "Placeholder ad title" : null;
        public string Subtitle => m_IsLoaded ? "Placeholder ad text" : null;
        public string SocialContext => m_IsLoaded ? "Placeholder social text" : null;
        public string CallToAction => m_IsLoaded ? "Open" : null;
        public string IconImageURL => m_IsLoaded ? BlankImageUrl() : null;
        public string CoverImageURL => m_IsLoaded ? BlankImageUrl() : null;
        public string AdChoicesImageURL => m_IsLoaded ? BlankImageUrl() : null;
        public string AdChoicesLinkURL => m_IsLoaded ? "about:blank" : null;
        public FBNativeAdDelegate NativeAdDidLoad { get; set; }
        public FBNativeAdDidFailWithErrorDelegate NativeAdDidFailWithError { get; set; }
        public FBNativeAdDelegate NativeAdWillLogImpression { get; set; }
        public FBNativeAdDelegate NativeAdDidClick { get; set; }

        public void LoadAd()
        {
            Host.Later(() =>
            {
                if (FailLoads)
                {
                    NativeAdDidFailWithError?.Invoke("No fill");
                    return;
                }
                m_IsLoaded = true;
                Console.WriteLine("[AudienceNetwork] native ad loaded");
                NativeAdDidLoad?.Invoke();
            });
        }

        public bool RegisterGameObjectForImpression(MonoBehaviour gameObject, Camera camera) { return true; }
        public void Dispose() { m_IsLoaded = false; }
    }
}
