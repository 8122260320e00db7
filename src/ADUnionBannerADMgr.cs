/*
 * Wraps a native Android banner bridge for the shared ad manager. InitSDK binds the bridge class
 * to the current activity with APPID, ADLoad requests a banner for VIDEO_POSID, ADShow displays
 * it, and HasCached asks the bridge whether loading has finished. SetAPPKEY must run before
 * InitSDK and SetPOSID before ADLoad, because each value is read only at that call. Native events
 * come back through the public On* methods, which log in debug builds and forward show, complete,
 * load-ok and load-fail events to ADMgr.
 */
using UnityEngine;

class ADUnionBannerADMgr : CADManager<ADUnionBannerADMgr>
{
    private string APPID = "YOUR_ADUNION_APP_ID";

    private string VIDEO_POSID = "YOUR_BANNER_POS_ID";

    /// <summary>
    /// Stays null until InitSDK gets past creating the bridge class; every bridge call checks it
    /// and does nothing or returns false while it is null.
    /// </summary>
    private AndroidJavaClass _plugin;

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }

    public override void SetPOSID(string posID)
    {
        VIDEO_POSID = posID;
    }
    public override EADSDKType SDKType { get { return EADSDKType.ADUnionBanner; } }
    public override EADStyle ADStyle { get { return EADStyle.Banner; } }
    protected override void Awake()
    {
        base.Awake();
        // Fixes the GameObject name, since Unity's native-to-script messages find their receiver
        // by object name; the callback methods below are reached only under this exact name.
        gameObject.name = "ADUnionBannerADMgr";
    }

    public override void InitSDK()
    {
        m_IsDebug = Debug.isDebugBuild;
        // If enableDebug or bind throws, _plugin has already been assigned, so later load and show
        // calls still go to the bridge even though binding failed.
        try
        {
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
            Debug.LogError(gameObject.name + " init error: " + ex.Message);
        }
    }

    public override void ADLoad(string userId)
    {
        Debug.Log(gameObject.name + " loadAd");
        if (_plugin != null)
        {
            try
            {
                _plugin.CallStatic("adLoadBanner", VIDEO_POSID);
            }
            catch (System.Exception ex)
            {
                Debug.Log(gameObject.name + "ADLoad Error: " + ex.Message);
            }
        }
    }

    public override bool ADShow()
    {
        Debug.Log("Adunion adShowBanner");
        // Returns true as soon as the bridge call does not throw; there is no cache check, so
        // showing before a banner has loaded still reports true.
        base.ADShow();
        if (_plugin != null)
        {
            try
            {
                _plugin.CallStatic("adShowBanner");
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

    public override bool HasCached()
    {
        // Banner readiness has a single source, so both cache queries always give the same answer.
        return HasCachedAll();
    }

    public override bool HasCachedAll()
    {
        if (_plugin != null)
        {
            try
            {
                return _plugin.CallStatic<bool>("hasBannerCachedFinished");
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
            ADMgr.Instance.TriggerADShow(SDKType, "ADVIDEO_SHOW");
        }
    }

    public void OnADClose()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADClose");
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
            ADMgr.Instance.TriggerADComplete(SDKType, "ADVideoComplete");
        }
        m_IsCompleted = true;
    }

    public void OnADLoadFail(string code_message)
    {
        // Load failures reach ADMgr only when the base class's m_WhenLoadFailIsReload is true;
        // otherwise they are just logged, and only in debug builds.
        if (ADMgr.Instance != null && m_WhenLoadFailIsReload == true)
        {
            ADMgr.Instance.TriggerADLoadFail(SDKType, "ADVideoLoadFail");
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
