/*
 * Keeps the app's ad and notice settings in a lazily made singleton. They are read once from the
 * ADSetting JSON resource into an interstitial network, a video network and a notice text. Show
 * and ShowVideo use the configured network: each network path shows an ad that is already loaded,
 * or else starts loading so a later call can show it. ShowNotice hands the text to UModule's
 * message box, and ShowExit runs Show and then quits.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public enum AD { admob, tnk }
public enum ADV { unity, tnk }

/// <summary>
/// Ad and notice settings, loaded from Resources/ADSetting on first use. A network's ad is shown when
/// one is loaded; otherwise loading starts, so that the next call shows it.
/// </summary>
public class ADInfo
{
    private const string ADMOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
    private const string UNITY_VIDEO_ID = "video";

    [System.Serializable]
    private class ADSetting
    {
        public string ad;
        public string adv;
        public string notice;
    }

    private static ADInfo mInstance = null;
    public static ADInfo Instance
    {
        get
        {
            if (null == mInstance)
            {
                mInstance = new ADInfo();
                // Load runs only on the first read of Instance.
                mInstance.Load();
            }
            return mInstance;
        }
    }

    private bool mbReady = false;
    private AD mAD = AD.admob;
    private ADV mADV = ADV.unity;
    private string mNotice = string.Empty;
    private InterstitialAd mAdMob = new InterstitialAd(ADMOB_INTERSTITIAL_ID);

    private void Load()
    {
        TextAsset asset = Resources.Load<TextAsset>("ADSetting");
        if (null == asset)
        {
            Debug.Log("ADInfo : ADSetting not found");
            // Without the asset the defaults stay: AdMob interstitials, Unity video, no notice,
            // and both ready checks false.
            return;
        }

        ADSetting setting = JsonUtility.FromJson<ADSetting>(asset.text);
        // Enum.Parse is case-sensitive and throws on any other text, so the values must be admob
        // or tnk, and unity or tnk.
        mAD = (AD)System.Enum.Parse(typeof(AD), setting.ad);
        mADV = (ADV)System.Enum.Parse(typeof(ADV), setting.adv);
        mNotice = setting.notice;
        // This is set last, so it is true only when every value was read.
        mbReady = true;
    }

    public bool GetReadyAdSetting()
    {
        return mbReady;
    }

    public bool GetReadyNotice()
    {
        return mbReady;
    }

    public void Show()
    {
        ShowOrLoadByName(mAD);
    }

    public void ShowOrLoadByName(AD _ad)
    {
        switch (_ad)
        {
            case AD.admob:
                if (mAdMob.IsLoaded()) mAdMob.Show();
                else mAdMob.LoadAd();
                break;
            case AD.tnk:
                if (TnkAd.Plugin.Instance.hasInterstitialAd()) TnkAd.Plugin.Instance.showInterstitialAd();
                else TnkAd.Plugin.Instance.prepareInterstitialAd();
                break;
        }
    }

    public void ShowVideo()
    {
        ShowVideoByName(mADV);
    }

    public void ShowVideoByName(ADV _adv)
    {
        switch (_adv)
        {
            case ADV.unity:
                if (Advertisement.IsReady(UNITY_VIDEO_ID)) Advertisement.Show(UNITY_VIDEO_ID);
                else Advertisement.Load(UNITY_VIDEO_ID);
                break;
            case ADV.tnk:
                if (TnkAd.Plugin.Instance.hasVideoAd()) TnkAd.Plugin.Instance.showVideoAd();
                else TnkAd.Plugin.Instance.prepareVideoAd();
                break;
        }
    }

    /// <summary>
    /// 공지가 없으면 false.
    /// </summary>
    public bool ShowNotice()
    {
        // A null or empty notice shows nothing and reports false.
        if (string.IsNullOrEmpty(mNotice))
        {
            return false;
        }

        UModule.instance.ShowMessage("공지", mNotice, "확인", "UModule", string.Empty);
        return true;
    }

    /// <summary>
    /// 종료 광고 후 앱 종료
    /// </summary>
    public void ShowExit()
    {
        Show();
        // Quit follows Show at once, so the exit ad appears only if one was already loaded.
        Application.Quit();
    }
}
