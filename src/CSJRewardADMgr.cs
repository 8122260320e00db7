/*
 * Drives the CSJ rewarded video through the Java class CSJAdBridge. SetAPPKEY and SetPOSID store
 * the app id and position id, InitSDK binds the bridge with the app id, ADLoad asks for a video at
 * the position id, and ADShow and HasCached query the bridge. The bridge reports back by calling
 * the public TTReward methods on the object named CSJRewardADMgr. Each report is passed on to
 * ADMgr's events, and a complete followed by a close grants the reward through ADMgrListener.
 * Every bridge call first checks that the class was found, and any exception is logged and gives
 * false or nothing.
 */
using UnityEngine;

/// <summary>
/// CSJ rewarded video, on the same bridge as the CSJ banner and full-screen managers.
/// </summary>
class CSJRewardADMgr : CADManager<CSJRewardADMgr>
{
    /// <summary>
    /// Stays null until InitSDK finds the bridge class, so every later call checks it and does
    /// nothing when it is missing.
    /// </summary>
    private AndroidJavaClass _ttADJC;

    /// <summary>
    /// Both ids must be set before InitSDK and ADLoad use them; ADMgr's config sends the setters
    /// before it calls InitSDK.
    /// </summary>
    private string APPID = string.Empty;

    private string ADUINTREWARD = string.Empty;

    public override void SetAPPKEY(string appKey)
    {
        APPID = appKey;
    }
    public override void SetPOSID(string posID)
    {
        ADUINTREWARD = posID;
    }

    public override EADStyle ADStyle { get { return EADStyle.RewardVideo; } }
    public override EADSDKType SDKType { get { return EADSDKType.CSJReward; } }
    protected override void Awake()
    {
        base.Awake();
        // The bridge addresses its reports to this exact object name, so a manager created under
        // any other name would never receive them.
        gameObject.name = "CSJRewardADMgr";
    }

    public override void InitSDK()
    {
        // Bridge debugging is turned on only in debug builds.
        m_IsDebug = Debug.isDebugBuild;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Without a current activity nothing is bound and _ttADJC stays null.
            if (jo != null)
            {
                try
                {
                    _ttADJC = new AndroidJavaClass("com.dordabex.csjsdk.CSJAdBridge");
                    if (m_IsDebug)
                    {
                        _ttADJC.CallStatic("enableDebug", m_IsDebug, m_IsDebug);
                    }
                    _ttADJC.CallStatic("bind", jo, APPID, Application.productName);
                }
                catch (System.Exception ex)
                {
                    Debug.LogWarning("[CSJRewardADMgr] init sdk fail: " + ex.Message);
                }
            }
        }
    }

    public override void ADLoad(string userID)
    {
        if (_ttADJC != null)
        {
            try
            {
                // userID is not passed on to the bridge.
                _ttADJC.CallStatic("loadRewardVideoAd", ADUINTREWARD, 2/*横竖屏*/);
            }
            catch (System.Exception ex)
            {
                Debug.Log(gameObject.name + "ADLoad Error: " + ex.Message);
            }
        }
    }

    public override bool ADShow()
    {
        if (_ttADJC != null)
        {
            try
            {
                // Gives the bridge's answer, which is false when no video is ready to show.
                return _ttADJC.CallStatic<bool>("showRewardVideoAd");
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
        if (_ttADJC != null)
        {
            try
            {
                return _ttADJC.CallStatic<bool>("hasRewardVideoCachedFinished");
            }
            catch (System.Exception ex)
            {
                Debug.LogError("[CSJ Reward HasCached] error: " + ex.Message);
                return false;
            }
        }
        return false;
    }

    public void TTRewardADVideoShow()
    {
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADShow(SDKType, "ADVIDEO_SHOW");
        }
    }

    // The reward needs a complete before the close, and pays once per completion.
    public void TTRewardADVideoClose()
    {
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADClose(SDKType, "ADVIDEO_CLOSE");
        }
        if (m_IsCompleted)
        {
            ADMgrListener.Instance.RequestReward(SDKType);
            // Clearing the flag means a second close with no new complete grants nothing.
            m_IsCompleted = false;
        }
    }

    public void TTRewardADVideoComplete()
    {
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADComplete(SDKType, "ADVideoComplete");
        }
        m_IsCompleted = true;
    }

    public void TTRewardADLoadFail(string code_message)
    {
        // A load failure reaches ADMgr only when m_WhenLoadFailIsReload is true; code_message is
        // not used.
        if (ADMgr.Instance != null && m_WhenLoadFailIsReload == true)
        {
            ADMgr.Instance.TriggerADLoadFail(SDKType, "ADVideoLoadFail");
        }
    }

    public void TTRewardADLoadOk()
    {
        if (ADMgr.Instance != null)
        {
            ADMgr.Instance.TriggerADLoadOk(SDKType, "ADVIDEO_LOAD_SUCCESS");
        }
    }
}
