// Stands in for the ad and promotion SDKs, ad services that run only on the phone: AdMob
// (GoogleMobileAds), Unity Ads (UnityEngine.Advertisements), Tnk (TnkAd) and IgaWorks. Just the
// members that ADInfo, IgaManager and Menu call. Each prints what it is asked to load or show; an ad
// is ready once loaded, and used up when shown.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        string mAdUnitId;
        bool mLoaded;

        public InterstitialAd(string adUnitId) { mAdUnitId = adUnitId; }

        public void LoadAd()
        {
            Debug.Log("[AdMob] load interstitial " + mAdUnitId);
            mLoaded = true;
        }

        public bool IsLoaded() { return mLoaded; }

        public void Show()
        {
            if (mLoaded)
            {
                Debug.Log("[AdMob] show interstitial " + mAdUnitId);
                mLoaded = false;
            }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static HashSet<string> mLoaded = new HashSet<string>();

        public static void Load(string placementId)
        {
            Debug.Log("[Unity Ads] load " + placementId);
            mLoaded.Add(placementId);
        }

        public static bool IsReady(string placementId) { return mLoaded.Contains(placementId); }

        public static void Show(string placementId)
        {
            if (mLoaded.Remove(placementId))
            {
                Debug.Log("[Unity Ads] show " + placementId);
            }
        }
    }
}

namespace TnkAd
{
    public class Plugin
    {
        public static readonly Plugin Instance = new Plugin();

        bool mInterstitial;
        bool mVideo;

        public void prepareInterstitialAd()
        {
            Debug.Log("[Tnk] load interstitial");
            mInterstitial = true;
        }

        public bool hasInterstitialAd() { return mInterstitial; }

        public void showInterstitialAd()
        {
            if (mInterstitial)
            {
                Debug.Log("[Tnk] show interstitial");
                mInterstitial = false;
            }
        }

        // A shown ad closes at once here, so none stays on screen.
        public bool isInterstitialAdVisible() { return false; }

        public void prepareVideoAd()
        {
            Debug.Log("[Tnk] load video");
            mVideo = true;
        }

        public bool hasVideoAd() { return mVideo; }

        public void showVideoAd()
        {
            if (mVideo)
            {
                Debug.Log("[Tnk] show video");
                mVideo = false;
            }
        }
    }
}

public static class IgaWorksUnityPlugin
{
    public static void Init() { Debug.Log("[IgaWorks] init"); }

    public static void ShowPromotion(string spaceKey) { Debug.Log("[IgaWorks] show promotion " + spaceKey); }
}
