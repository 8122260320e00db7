/*
 * Controls a banner through a second native bridge class. InitSDK binds it to the current activity
 * with APPID, ADLoad preloads the banner for ADUINT, ADShow and ADClose show and hide it, and
 * HasCached polls the bridge for a finished load. Every bridge call is guarded by a null check on
 * _ttADJC and a try/catch, so failures are logged instead of thrown. Native callbacks forward
 * show, close, complete, load-ok and load-fail events to ADMgr; load failures pass the native
 * message through rather than a fixed tag.
 */
using UnityEngine;

class CSJBannerADMgr : CADManager<CSJBannerADMgr>
{
    /// <summary>
    /// Null until InitSDK creates the bridge; it is never created when the current activity is
    /// null.
    /// </summary>
    private AndroidJavaClass _ttADJC;

    private string APPID = string.Empty;

    private string ADUINT = string.Empty;


    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }
    public override void SetPOSID(string posID)
    {
        ADUINT = posID;
    }
    public override EADSDKType SDKType { get { return EADSDKType.CSJBanner; } }
    public override EADStyle ADStyle { get { return EADStyle.Banner; } }
    protected override void Awake()
    {
        base.Awake();
        gameObject.name = "CSJBannerADMgr";
    }

    public override void InitSDK()
    {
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
                        // In release builds enableDebug is skipped entirely, rather than called
                        // with false as the AdUnion adapters do.
                        if (m_IsDebug)
                        {
                            _ttADJC.CallStatic("enableDebug", m_IsDebug, m_IsDebug);
                        }
                        // APPID is read here, so SetAPPKEY must be called before InitSDK or the
                        // bridge is bound with an empty id.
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


    //预加载banner
    public override void ADLoad(string userId)
    {
        if (_ttADJC != null)
        {
            try
            {
                _ttADJC.CallStatic("loadBanner", ADUINT);
            }
            catch (System.Exception ex)
            {
                Debug.Log(gameObject.name + "ADLoad Error: " + ex.Message);
            }
        }
    }

    //播放banner
    public override bool ADShow()
    {
        base.ADShow();
        if (_ttADJC != null)
        {
            try
            {
                _ttADJC.CallStatic("showBanner");
                // True means only that the call did not throw; HasCached is not checked first.
                return true;
            }
            catch (System.Exception ex)
            {
                Debug.LogError(gameObject.name + " ADShow Error:" + ex.Message);
                return false;
            }
        }
        return false;
    }

    //关闭banner
    public override void ADClose()
    {
        if (_ttADJC != null)
        {
            try
            {
                _ttADJC.CallStatic("closeBanner");
            }
            catch (System.Exception ex)
            {
                Debug.LogError(gameObject.name + " ADClose Error:" + ex.Message);
            }
        }
    }

    //是否已缓存完banner
    public override bool HasCached()
    {
        return HasCachedAll();
    }



    //是否已缓存banner
    public override bool HasCachedAll()
    {
        if (_ttADJC != null)
        {
            try
            {
                return _ttADJC.CallStatic<bool>("hasBannerCachedFinished");
            }
            catch (System.Exception ex)
            {
                Debug.LogError(gameObject.name + "[HasCachedAll] error: " + ex.Message);
                return false;
            }
        }
        return false;

    }


    public void OnADShow()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADShow");
        }
        if (ADMgr.Instance != null)
        {
            // Show and complete events carry an empty message for this banner, while close uses
            // the same tag as the video adapters.
            ADMgr.Instance.TriggerADShow(SDKType, string.Empty);
        }
    }

    public void OnADClose()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADClose");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADClose(SDKType, "ADVIDEO_CLOSE");
        }
    }

    public void OnADComplete()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADComplete");
        }
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADComplete(SDKType, string.Empty);
        }
        m_IsCompleted = true;
    }

    public void OnADLoadFail(string code_message)
    {
        if (ADMgr.Instance != null && m_WhenLoadFailIsReload == true)
        {
            // The native code_message is forwarded unchanged, so ADMgr sees the bridge's own
            // failure text.
            ADMgr.Instance.TriggerADLoadFail(SDKType, code_message);
        }
        if (m_IsDebug)
        {
            Debug.Log(code_message);
        }
    }
    public void OnADLoadOk()
    {
        ADMgr.Instance.TriggerADLoadOk(SDKType, "ADVIDEO_LOAD_SUCCESS");
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADLoadOk");
        }
    }

    public void OnADClicked()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADClicked");
        }
    }
}
