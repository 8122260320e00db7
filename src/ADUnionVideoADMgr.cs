/*
 * Rewarded-video counterpart of the AdUnion interstitial adapter, using the same bridge with its
 * video calls. InitSDK binds with APPID, ADLoad preloads VIDEO_POSID, and ADShow plays a cached
 * video or else starts a load and returns false. A reward is requested only when a complete
 * callback comes before a close callback, tracked through the shared m_IsCompleted flag. Show,
 * complete and close events are forwarded to ADMgr, and load-failure events are forwarded too when
 * reloading on failure is enabled.
 */
using UnityEngine;

class ADUnionVideoADMgr : CADManager<ADUnionVideoADMgr>
{
    /// <summary>
    /// Null until InitSDK creates the bridge class; load, show and cache queries do nothing or
    /// return false while it is null.
    /// </summary>
    private AndroidJavaClass _plugin;

    private string APPID = "YOUR_ADUNION_APP_ID";

    private string VIDEO_POSID = "YOUR_VIDEO_POS_ID";

    string _userId = "user123";

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }
    public override void SetPOSID(string posID)
    {
        VIDEO_POSID = posID;
    }
    public override EADStyle ADStyle { get { return EADStyle.RewardVideo; } }
    public override EADSDKType SDKType { get { return EADSDKType.ADUnionVideo; } }
    protected override void Awake()
    {
        base.Awake();
        // The fixed object name is what native-to-script messages must target to reach the
        // callbacks below.
        gameObject.name = "ADUnionVideoADMgr";
    }

    //初始化广告组件,必须调用
    public override void InitSDK()
    {
        // Everything, including reading Debug.isDebugBuild, sits inside the try; an exception from
        // enableDebug or bind still leaves _plugin set.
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
            Debug.LogError("ADUnionVideoADMgr init error: " + ex.Message);
        }
    }

    //预加载激励视频广告
    public override void ADLoad(string userId)
    {
        Debug.Log("ADUnionVideoADMgr loadAd");
        if (_plugin != null)
        {
            try
            {
                _plugin.CallStatic("adLoadVideoAd", VIDEO_POSID);
            }
            catch (System.Exception ex)
            {
                Debug.Log("ADUnionVideoADMgr ADLoad Error: " + ex.Message);
            }
        }
    }

    //播放激励视频广告，如果没有广告缓存，会主动拉广告
    public override bool ADShow()
    {
        Debug.Log(gameObject.name + " loadAd");
        base.ADShow();
        if (_plugin != null)
        {
            try
            {
                // A missing cache is not treated as an error. It triggers adLoadVideoAd with the
                // fixed _userId and reports false, so a caller must call again after the video has
                // loaded.
                if (HasCached())
                {
                    _plugin.CallStatic("adShowVideoAd");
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
                Debug.LogError("ADUnionVideoADMgr ADShow Error:" + ex.Message);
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
                return _plugin.CallStatic<bool>("hasVideoAdCachedFinished");
            }
            catch (System.Exception ex)
            {
                Debug.LogError("ADUnionVideoADMgr HasCached Error:" + ex.Message);
                return false;
            }
        }
        return false;
    }

    //回调方法
    public void AdUnionInitResult(string error)
    {
        // Unlike the interstitial adapter, init errors are logged here only in debug builds.
        if (m_IsDebug)
        {
            Debug.LogError(error);
        }
    }


    //加载完成
    public void AdUnionVideoAdLoaded(string msg)
    {
        // Only logs; readiness is learned by polling HasCached, not from this callback.
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion Reward LoadOk Msg:" + msg);
        }
    }

    //播放
    public void AdUnionVideoAdShow(string msg)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion Reward VideoShow");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADShow(SDKType, "ADVIDEO_SHOW");
        }
    }

    //点击
    public void AdUnionVideoAdClick(string posId)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion Reward VideoClicked");
        }
    }

    //关闭
    public void AdUnionVideoAdClosed()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion ADVideoClose");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADClose(SDKType, "ADVIDEO_CLOSE");
        }

        // The flag is cleared after the request, so a repeated close callback cannot grant a
        // second reward; a close with no prior complete grants nothing.
        if (m_IsCompleted)
        {
            ADMgrListener.Instance.RequestReward(SDKType);
            m_IsCompleted = false;
        }
    }

    //完成
    public void AdUnionVideoAdComplete(string posId)
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, ADUnion Reward VideoComplete");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADComplete(SDKType, "ADVideoComplete");
        }
        // Set after ADMgr has been notified, and read by the next close callback.
        m_IsCompleted = true;
    }

    //播放失败
    public void AdUnionVideoAdShowFail(string posId)
    {

    }

    //加载失败
    public void AdUnionVideoAdFailed(string code_message)
    {
        if (ADMgr.Instance != null && m_WhenLoadFailIsReload == true)
        {
            ADMgr.Instance.TriggerADLoadFail(SDKType, "ADVideoLoadFail");
        }
    }

}
