/*
 * Drives a full-screen interstitial through the same native bridge as the other AdUnion adapters.
 * InitSDK binds it to the current activity with APPID, ADLoad preloads for VIDEO_POSID, and ADShow
 * plays only when HasCached reports a finished load; otherwise it starts a reload and returns
 * false. Native callbacks report show, complete and close to ADMgr. Completion and close are
 * linked through m_IsCompleted: a complete event arms it, and the next close turns it into one
 * reward request and clears it.
 */
using UnityEngine;

class ADUnionInterstitialADMgr : CADManager<ADUnionInterstitialADMgr>
{
    /// <summary>
    /// Null until InitSDK creates the bridge class; if enableDebug or bind then throws, it stays
    /// assigned.
    /// </summary>
    private AndroidJavaClass _plugin;//全屏包

    private string APPID = "YOUR_ADUNION_APP_ID";

    private string VIDEO_POSID = "YOUR_INTERSTITIAL_POS_ID";

    /// <summary>
    /// Fixed user id handed to ADLoad when ADShow finds nothing cached.
    /// </summary>
    private string _userId = "user123";

    public override EADStyle ADStyle { get { return EADStyle.FullScreenVideo; } }
    public override EADSDKType SDKType { get { return EADSDKType.ADUnionInter; } }

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }
    public override void SetPOSID(string posID)
    {
        VIDEO_POSID = posID;
    }
    protected override void Awake()
    {
        base.Awake();
        gameObject.name = "ADUnionInterstitialADMgr";
    }

    //初始化广告组件,必须调用
    public override void InitSDK()
    {
        try
        {
            m_IsDebug = Debug.isDebugBuild;
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
            _plugin = new AndroidJavaClass("com.dordabex.adunion.AdUnionBridge");
            if (_plugin != null)
            {
                _plugin.CallStatic("enableDebug", m_IsDebug, m_IsDebug);
                _plugin.CallStatic("bind", currentActivity, APPID);
            }
            else
            {
                Debug.LogError("Can't find AdUnionBridge");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("ADUnionInterstitialADMgr init error: " + ex.Message);
        }
    }


    //预加载全屏广告
    public override void ADLoad(string userId)
    {
        Debug.Log(gameObject.name + " loadAd");
        if (_plugin != null)
        {
            try
            {
                _plugin.CallStatic("adLoadInterstitialAd", VIDEO_POSID);
            }
            catch (System.Exception ex)
            {
                Debug.Log("ADUnionInterstitialADMgr ADLoad Error: " + ex.Message);
            }
        }
    }

    //播放全屏广告，如果没有广告缓存，会主动拉广告
    public override bool ADShow()
    {
        Debug.Log("Adunion adShowInterstitialAd");
        base.ADShow();
        if (_plugin != null)
        {
            try
            {
                // Example: a first call with nothing cached triggers adLoadInterstitialAd and
                // returns false. Once the bridge reports the load finished, a later call plays the
                // ad and returns true. Callers must retry, because nothing here plays the ad after
                // the reload.
                if (HasCached())
                {
                    _plugin.CallStatic("adShowInterstitialAd");
                    return true;
                }
                else
                {
                    ADLoad(_userId);
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("ADUnionInterstitialADMgr ADShow Error:" + ex.Message);
                return false;
            }
        }
        return false;
    }

    //是否已缓存完视频
    public override bool HasCached()
    {
        if (_plugin != null)
        {
            try
            {
                return _plugin.CallStatic<bool>("hasInterstitialCachedFinished");
            }
            catch (System.Exception ex)
            {
                Debug.LogError("ADUnionInterstitialADMgr HasCached Error:" + ex.Message);
                return false;
            }
        }
        return false;
    }

    //回调方法
    public void AdUnionInitResult(string error)
    {
        // Logs whatever the bridge sends as an error, even in release builds, and changes no
        // state.
        Debug.LogError(error);
    }

    //加载完成
    public void AdInterstitialLoaded(string msg)
    {
        // Only logs; a finished load is not forwarded to ADMgr, so readiness is learned by polling
        // HasCached.
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion FullADLoadOk:" + msg);
        }
    }

    //播放
    public void AdInterstitialShow(string msg)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion FullADVideoShow");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADShow(SDKType, "ADVIDEO_SHOW");
        }
    }

    //点击
    public void AdInterstitialClick(string msg)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion FullADVideoClicked");
        }
    }

    //关闭
    public void AdInterstitialClosed()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion FullADVideoClose");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADClose(SDKType, "ADVIDEO_CLOSE");
        }
        // Example: complete then close gives one RequestReward. A close with no complete before
        // it, or a second close, gives none because the flag is false.
        if (m_IsCompleted)
        {
            ADMgrListener.Instance.RequestReward(SDKType);
            m_IsCompleted = false;
        }
    }

    //完成
    public void AdInterstitialComplete(string posId)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion FullADVideoComplete");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADComplete(SDKType, "ADVideoComplete");
        }
        m_IsCompleted = true;
    }
    //失败
    public void AdInterstitialShowFail(string posId)
    {

    }

    //加载失败
    public void AdInterstitialLoadFailed(string code_message)
    {
        // When m_WhenLoadFailIsReload is false the failure is dropped silently, since nothing is
        // logged here.
        if (ADMgr.Instance != null && m_WhenLoadFailIsReload == true)
        {
            ADMgr.Instance.TriggerADLoadFail(SDKType, "ADVideoLoadFail");
        }
    }

}
