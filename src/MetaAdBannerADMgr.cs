/*
 * Shows a banner ad through a static Android Java bridge class and reports its show, close and
 * failure events to ADMgr. InitSDK binds the current activity with APPID, and it must have found
 * the bridge class before ADLoad, ADShow or HasCached can reach it. ADShow checks for a cached
 * banner: if one is ready it shows it and returns true; if not it starts a load with the stored
 * user id, still issues the show call and returns false. The public MetaAd* handlers log native
 * events, and only show, close and failure are passed on to ADMgr.
 */
using System;
using UnityEngine;

/// <summary>
/// Banner广告
/// </summary>
internal class MetaAdBannerADMgr : CADManager<MetaAdBannerADMgr>
{
    private AndroidJavaClass _plugin;
    private string APPID = "YOUR_APP_ID";
    private string VIDEO_POSID = "YOUR_BANNER_POS_ID";
    /// <summary>
    /// Used by ADShow when it has to start a load itself, but ADLoad ignores its argument, so the
    /// value never reaches the bridge.
    /// </summary>
    private string _userId = "user123";

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }

    public override void SetPOSID(string posID)
    {
        VIDEO_POSID = posID;
    }

    public override EADStyle ADStyle
    {
        get
        {
            return EADStyle.Banner;
        }
    }

    public override EADSDKType SDKType
    {
        get
        {
            return EADSDKType.MetaAdBanner;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        gameObject.name = "MetaAdBannerADMgr";
    }

    public override void InitSDK()
    {
        try
        {
            m_IsDebug = Debug.isDebugBuild;
            // All setup shares one try; an exception thrown after the bridge class is found leaves
            // _plugin set, so later calls still reach it.
            AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            _plugin = new AndroidJavaClass("com.dordabex.metaad.MetaAdBridge");
            if (_plugin != null)
            {
                // Unlike the LG managers, enableDebug is called in every build, passing the debug
                // flag twice.
                _plugin.CallStatic("enableDebug", m_IsDebug, m_IsDebug);
                _plugin.CallStatic("bind", activity, APPID);
            }
            else
            {
                Debug.LogError("Can't find MetaAdBridge");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("MetaAdBannerADMgr init error: " + e.Message);
        }
    }

    public override void ADLoad(string userId)
    {
        Debug.Log("MetaAdBannerADMgr loadAd");
        // Logs True when the bridge is missing.
        Debug.Log("_plugin:" + (_plugin == null));
        if (_plugin != null)
        {
            try
            {
                Debug.Log("adLoadVideoAd: " + VIDEO_POSID);
                _plugin.CallStatic("adLoadBannerAd", VIDEO_POSID);
            }
            catch (Exception e)
            {
                Debug.Log("MetaAdBannerADMgr ADLoad Error: " + e.Message);
            }
        }
    }

    public override bool ADShow()
    {
        Debug.Log(gameObject.name + " loadAd");
        // The base result is discarded; the return value comes only from the cache check below.
        base.ADShow();
        if (_plugin != null)
        {
            try
            {
                Debug.Log(HasCached() + " HasCached()");
                if (HasCached())
                {
                    _plugin.CallStatic("adShowBannerAd");
                    return true;
                }
                Debug.Log(" ADLoad(_userId)");
                // With no cached banner, a load is started and the show request is still sent, but
                // false is returned.
                ADLoad(_userId);
                _plugin.CallStatic("adShowBannerAd");
                return false;
            }
            catch (Exception e)
            {
                Debug.LogError("MetaAdBannerADMgr ADShow Error:" + e.Message);
                return false;
            }
        }
        return false;
    }

    public override bool HasCached()
    {
        if (_plugin != null)
        {
            try
            {
                return _plugin.CallStatic<bool>("hasBannerCachedFinished");
            }
            catch (Exception e)
            {
                Debug.LogError("MetaAdBannerADMgr HasCached Error:" + e.Message);
                return false;
            }
        }
        return false;
    }

    public void MetaBannerAdInitResult(string error)
    {
        // Logs each result as a failure, and in debug builds repeats it as an error.
        Debug.Log("BannerAd初始化失败：" + error);
        if (m_IsDebug)
        {
            Debug.LogError(error);
        }
    }

    /// <summary>
    /// A successful load is only logged, and ADMgr is not notified.
    /// </summary>
    public void MetaAdBannerAdLoaded(string msg)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, MetaAd Reward LoadOk Msg:" + msg);
        }
    }

    public void MetaAdBannerAdShow(string msg)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, MetaAd Reward VideoShow");
        }
        if (SingletonComponent<ADMgr>.Instance != null)
        {
            SingletonComponent<ADMgr>.Instance.TriggerADShow(SDKType, "ADVIDEO_SHOW");
        }
    }

    public void MetaAdBannerAdClick(string posId)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, MetaAd Reward VideoClicked");
        }
    }

    public void MetaAdBnnaerAdClosed()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, MetaAd ADVideoClose");
        }
        if (SingletonComponent<ADMgr>.Instance != null)
        {
            SingletonComponent<ADMgr>.Instance.TriggerADClose(SDKType, "ADVIDEO_CLOSE");
        }
        // m_IsCompleted is read and cleared here, but no method of this class sets it.
        if (m_IsCompleted)
        {
            SingletonComponent<ADMgrListener>.Instance.RequestReward(SDKType);
            m_IsCompleted = false;
        }
    }

    public void MetaAdBannerAdFailed(string code_message)
    {
        Debug.Log("Banner播放失败");
        // Banner failures are reported to ADMgr as load failures, and only when
        // m_WhenLoadFailIsReload is set.
        if (SingletonComponent<ADMgr>.Instance != null && m_WhenLoadFailIsReload)
        {
            SingletonComponent<ADMgr>.Instance.TriggerADLoadFail(SDKType, "ADVideoLoadFail");
        }
    }
}
