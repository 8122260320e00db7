/*
 * Drives a full-screen video ad through a static Android Java bridge class and relays the bridge's
 * events to the shared ADMgr. InitSDK must run first: it binds the current Unity activity with
 * APPID, and until the bridge class is found the load, show and cache calls do nothing or return
 * false. ADLoad requests an ad for ADUINTFULL, HasCachedAll asks the bridge whether one is ready,
 * and ADShow asks it to play. The public On* handlers forward show, close, completion and load
 * results to ADMgr, and m_IsCompleted carries a completion over to the close so one reward is
 * requested per finished or skipped view.
 */
using System;
using UnityEngine;

/// <summary>
/// 全屏视频广告
/// </summary>
public class LGFullscreenADMgr : CADManager<LGFullscreenADMgr>
{
    /// <summary>
    /// Bridge handle; stays null until InitSDK finds the bridge class, and ADLoad and ADShow do
    /// nothing without it.
    /// </summary>
    private AndroidJavaClass _lgADJC;
    /// <summary>
    /// Sent to the bridge only inside InitSDK, so SetAPPKEY must be called before InitSDK to have
    /// any effect.
    /// </summary>
    private string APPID = "YOUR_APP_ID";
    /// <summary>
    /// Read on every ADLoad, so a SetPOSID call takes effect from the next load.
    /// </summary>
    private string ADUINTFULL = "YOUR_FULLSCREEN_POS_ID";

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }

    public override void SetPOSID(string posID)
    {
        ADUINTFULL = posID;
    }

    public override EADSDKType SDKType
    {
        get
        {
            return EADSDKType.LGFullscreen;
        }
    }

    public override EADStyle ADStyle
    {
        get
        {
            return EADStyle.FullScreenVideo;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Gives the object a fixed name, which is the key Unity's UnitySendMessage uses to find a
        // receiving GameObject.
        gameObject.name = "LGFullscreenADMgr";
    }

    public override void InitSDK()
    {
        m_IsDebug = Debug.isDebugBuild;
        // The UnityPlayer class handle is disposed when the block ends; with no current activity
        // nothing is bound and _lgADJC stays null.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            if (activity != null)
            {
                try
                {
                    _lgADJC = new AndroidJavaClass("com.duckfight.lgsdkbridge.LGSdkBridge");
                    if (_lgADJC != null)
                    {
                        if (m_IsDebug)
                        {
                            // Only debug builds turn on bridge debugging, and the same flag fills
                            // both arguments.
                            _lgADJC.CallStatic("enableDebug", m_IsDebug, m_IsDebug);
                        }
                        _lgADJC.CallStatic("bind", activity, APPID, "怪鸭乱斗");
                    }
                    else
                    {
                        Debug.LogError(gameObject.name + " init sdk fail.");
                    }
                }
                catch (Exception e)
                {
                    // If enableDebug or bind throws, _lgADJC is already assigned, so later calls
                    // still reach the bridge inside their own try blocks.
                    Debug.LogWarning(gameObject.name + " init sdk fail: " + e.Message);
                }
            }
        }
    }

    public override void ADLoad(string userId)
    {
        Debug.Log(gameObject.name + " ADLoad:");
        if (_lgADJC != null)
        {
            try
            {
                // userId is not forwarded for this ad type; only the placement id and the fixed
                // argument 2 are sent.
                _lgADJC.CallStatic("loadFullScreenAd", ADUINTFULL, 2);
            }
            catch (Exception e)
            {
                Debug.Log(gameObject.name + " ADLoad Error: " + e.Message);
            }
        }
    }

    public override bool ADShow()
    {
        Debug.Log("LG Full ADShow");
        bool isShown = false;
        if (_lgADJC != null)
        {
            try
            {
                // The bridge's answer is returned as is; a missing bridge or a thrown call yields
                // false.
                isShown = _lgADJC.CallStatic<bool>("showFullScreenAd");
            }
            catch (Exception e)
            {
                Debug.LogError(gameObject.name + " ADShow Error:" + e.Message);
            }
        }
        return isShown;
    }

    public override bool HasCached()
    {
        // Both readiness queries come down to the same single bridge check.
        return HasCachedAll();
    }

    public override bool HasCachedAll()
    {
        if (_lgADJC != null)
        {
            try
            {
                // Any bridge error is reported as not cached, so callers treat it like an ad that
                // is not ready.
                return _lgADJC.CallStatic<bool>("hasFullScreenCachedFinished");
            }
            catch (Exception e)
            {
                Debug.LogError(gameObject.name + "[HasCachedAll] error: " + e.Message);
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
        if (SingletonComponent<ADMgr>.Instance != null)
        {
            SingletonComponent<ADMgr>.Instance.TriggerADShow(SDKType, "ADVIDEO_SHOW");
        }
    }

    public void OnADClose()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADClose");
        }
        if (SingletonComponent<ADMgr>.Instance != null)
        {
            SingletonComponent<ADMgr>.Instance.TriggerADClose(SDKType, "ADVIDEO_CLOSE");
        }
        // A reward is requested only after OnADComplete or OnADSkiped set the flag, and clearing
        // it stops a repeated close from rewarding again: complete then close gives one reward,
        // and a second close gives none.
        if (m_IsCompleted)
        {
            SingletonComponent<ADMgrListener>.Instance.RequestReward(SDKType);
            m_IsCompleted = false;
        }
    }

    public void OnADComplete()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADComplete");
        }
        if (SingletonComponent<ADMgr>.Instance != null)
        {
            SingletonComponent<ADMgr>.Instance.TriggerADComplete(SDKType, "ADVideoComplete");
        }
        m_IsCompleted = true;
    }

    public void OnADLoadFail(string code_message)
    {
        // Failures reach ADMgr only when m_WhenLoadFailIsReload is set; otherwise they are merely
        // logged in debug builds.
        if (SingletonComponent<ADMgr>.Instance != null && m_WhenLoadFailIsReload)
        {
            SingletonComponent<ADMgr>.Instance.TriggerADLoadFail(SDKType, "ADVideoLoadFail");
        }
        if (m_IsDebug)
        {
            Debug.Log(code_message);
        }
    }

    public void OnADLoadOk()
    {
        SingletonComponent<ADMgr>.Instance.TriggerADLoadOk(SDKType, "ADVIDEO_LOAD_SUCCESS");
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

    public void OnADSkiped()
    {
        if (m_IsDebug)
        {
            Debug.Log("from android/ios, OnADSkiped");
        }
        // A skip is treated as a completion, so the OnADClose that follows still requests the
        // reward.
        OnADComplete();
    }
}
