/*
 * Drives a rewarded video ad through a static Android Java bridge class and passes its lifecycle
 * events on to ADMgr. InitSDK binds the current activity with APPID and must come first; while the
 * bridge handle is null, loading, showing and cache checks do nothing or return false. ADLoad
 * sends the placement id and the caller's user id, HasCachedAll reports readiness and ADShow asks
 * the bridge to play. Completion sets m_IsCompleted, and the later close turns that flag into a
 * single ADMgrListener reward request.
 */
using System;
using UnityEngine;

/// <summary>
/// 激励视频广告
/// </summary>
public class LGRewardADMgr : CADManager<LGRewardADMgr>
{
    /// <summary>
    /// Bridge handle; stays null until InitSDK finds the bridge class, and ADLoad and ADShow do
    /// nothing without it.
    /// </summary>
    private AndroidJavaClass _lgADJC;
    /// <summary>
    /// Only InitSDK sends this to the bridge, so SetAPPKEY has to run before it.
    /// </summary>
    private string APPID = "YOUR_APP_ID";
    /// <summary>
    /// Read on each ADLoad; a new SetPOSID value is used from the next load onward.
    /// </summary>
    private string ADUINTREWARD = "YOUR_REWARD_POS_ID";

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }

    public override void SetPOSID(string posID)
    {
        ADUINTREWARD = posID;
    }

    public override EADSDKType SDKType
    {
        get
        {
            return EADSDKType.LGReward;
        }
    }

    public override EADStyle ADStyle
    {
        get
        {
            return EADStyle.RewardVideo;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Sets a fixed GameObject name, which Unity's UnitySendMessage uses to locate a receiver.
        gameObject.name = "LGRewardADMgr";
    }

    public override void InitSDK()
    {
        m_IsDebug = Debug.isDebugBuild;
        // Disposes the UnityPlayer handle after the block; a null activity skips binding entirely,
        // leaving _lgADJC null.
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
                            // Bridge debugging is enabled only in debug builds, with the one flag
                            // given for both parameters.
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
                    // An exception from enableDebug or bind comes after _lgADJC was set, so later
                    // calls still try the bridge.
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
                // Unlike the full-screen manager, the user id is passed along with the placement
                // id and the fixed argument 2.
                _lgADJC.CallStatic("loadVideoAd", ADUINTREWARD, 2, userId);
            }
            catch (Exception e)
            {
                Debug.Log(gameObject.name + " ADLoad Error: " + e.Message);
            }
        }
    }

    public override bool ADShow()
    {
        Debug.Log("LG Reward ADShow:");
        bool isShown = false;
        if (_lgADJC != null)
        {
            try
            {
                // Returns whatever the bridge reports; a missing handle or an exception leaves the
                // result false.
                isShown = _lgADJC.CallStatic<bool>("showVideoAd");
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
        // HasCached and HasCachedAll share one bridge query.
        return HasCachedAll();
    }

    public override bool HasCachedAll()
    {
        if (_lgADJC != null)
        {
            try
            {
                // An exception here reads as not ready rather than propagating to the caller.
                return _lgADJC.CallStatic<bool>("hasVideoCachedFinished");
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
        // The reward depends on an earlier OnADComplete or OnADSkiped; resetting the flag means
        // complete, close, close yields exactly one RequestReward.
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
        // ADMgr hears of the failure only if m_WhenLoadFailIsReload is true; the message itself is
        // logged only in debug builds.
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
        // Skipping counts as completing, so closing afterwards still grants the reward.
        OnADComplete();
    }
}
