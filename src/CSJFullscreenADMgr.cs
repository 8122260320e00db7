/*
 * Plays full-screen video ads through the same bridge class as the other CSJ adapter. InitSDK
 * binds it to the current activity with APPID, ADLoad preloads ADUINTFULL with an orientation
 * argument, ADShow returns the bridge's own success flag, and HasCached polls for a finished load.
 * Native callbacks report show, complete and close to ADMgr. A reward is requested on close only
 * if a complete or skip callback arrived first, tracked by m_IsCompleted.
 */
using UnityEngine;

class CSJFullscreenADMgr : CADManager<CSJFullscreenADMgr>
{
    private AndroidJavaClass _ttADJC;

    private string APPID = string.Empty;//在csj申请到的appcode

    private string ADUINTFULL = string.Empty; //在csj申请到的横屏全屏ID

    string _userID = "user123";

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }
    public override void SetPOSID(string posID)
    {
        ADUINTFULL = posID;
    }

    public override EADStyle ADStyle { get { return EADStyle.FullScreenVideo; } }
    public override EADSDKType SDKType { get { return EADSDKType.CSJFullscreen; } }
    protected override void Awake()
    {
        base.Awake();
        gameObject.name = "CSJFullscreenADMgr";
    }

    public override void InitSDK()
    {
        // Debug.isDebugBuild is captured before the activity lookup, so callback logging follows
        // the build type even when no activity is found and the bridge is never created.
        m_IsDebug = Debug.isDebugBuild;
        //Android平台获取当前Activity的上下文对象 
        //这里必须要用当前的Activity作为Context，不能用appactivity，不然拿不到topActivity
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前Activity
            if (jo != null)
            {
                try
                {
                    _ttADJC = new AndroidJavaClass("com.dordabex.csjsdk.CSJAdBridge");
                    if (_ttADJC != null)
                    {
                        if (m_IsDebug)
                        {
                            _ttADJC.CallStatic("enableDebug", m_IsDebug, m_IsDebug);
                        }
                        // APPID and ADUINTFULL are read at bind and load time, so SetAPPKEY must
                        // come before InitSDK and SetPOSID before ADLoad.
                        _ttADJC.CallStatic("bind", jo, APPID, "战地模拟器");
                    }
                    else
                    {
                        Debug.LogError("[TTADMgr] init sdk fail.");
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogWarning("[TTADMgr] init sdk fail: " + ex.Message);
                }
            }
        }

    }


    //预加载全屏广告
    public override void ADLoad(string userID)
    {
        if (_ttADJC != null)
        {
            try
            {
                // The 2 selects screen orientation for the bridge.
                _ttADJC.CallStatic("loadFullScreenAd", ADUINTFULL, 2/*横竖屏*/);
            }
            catch (System.Exception ex)
            {
                Debug.Log(gameObject.name + "ADLoad Error: " + ex.Message);
            }
        }
    }

    //播放全屏广告
    public override bool ADShow()
    {
        bool isPlayed = false;
        // Unlike the AdUnion adapters, base.ADShow is never called and there is no cache check or
        // reload; the bridge's own bool is returned, or false with no bridge or on an error.
        if (_ttADJC != null)
        {
            try
            {
                isPlayed = _ttADJC.CallStatic<bool>("showFullScreenAd");
            }
            catch (System.Exception ex)
            {
                Debug.LogError(gameObject.name + " ADShow Error:" + ex.Message);
            }
        }
        // Logs the outcome on every call, in release builds too.
        Debug.Log(isPlayed);
        return isPlayed;
    }

    //是否已缓存完视频
    public override bool HasCached()
    {
        return HasCachedAll();
    }

    //是否已缓存完视频
    public override bool HasCachedAll()
    {
        if (_ttADJC != null)
        {
            try
            {
                return _ttADJC.CallStatic<bool>("hasFullScreenCachedFinished");
            }
            catch (System.Exception ex)
            {
                Debug.LogError("[CSJ FullScreen HasCachedAll] error: " + ex.Message);
                return false;
            }
        }
        return false;
    }

    //播放
    public void TTFullADVideoShow()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, TTFullADVideoShow");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADShow(SDKType, "ADVIDEO_SHOW");
        }
    }

    //关闭
    public void TTFullADVideoClose()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, TTFullADVideoClose");
        }

        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADClose(SDKType, "ADVIDEO_CLOSE");
        }

        // Example: show, complete, close yields one RequestReward and resets the flag. Show then
        // close yields no reward, and a second close after a reward also yields none.
        if (m_IsCompleted)
        {
            ADMgrListener.Instance.RequestReward(SDKType);
            m_IsCompleted = false;
        }
    }

    //完成
    public void TTFullADVideoComplete()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, TTFullADVideoComplete");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADComplete(SDKType, "ADVideoComplete");
        }
        m_IsCompleted = true;
    }

    public void TTFullADLoadFail(string code_message)
    {
        // Failures are forwarded with a fixed tag, not the native message, and only when
        // m_WhenLoadFailIsReload is true; otherwise they are dropped without a log.
        if (ADMgr.Instance != null && m_WhenLoadFailIsReload == true)
        {
            ADMgr.Instance.TriggerADLoadFail(SDKType, "ADVideoLoadFail");
        }
    }

    public void TTFullADLoadOk()
    {
        // Only logs; ADMgr is not told about a finished load here, so readiness comes from
        // HasCached.
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, TTFullADLoadOk");
        }

    }

    public void TTFullADVideoClicked()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, TTFullADVideoClicked");
        }
    }

    //跳过视频
    public void TTFullADVideoSkip()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, TTFullADVideoSkip");
        }
        // A skip is treated exactly like a full watch. It notifies ADMgr of completion and arms
        // m_IsCompleted, so the close that follows still requests a reward.
        TTFullADVideoComplete();
    }
}
