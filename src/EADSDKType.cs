/// <summary>
/// One ad of one SDK; the value is the code that ADMgr.LoadAD takes (401 to 403 are CSJ's).
/// </summary>
public enum EADSDKType
{
    CSJReward = 401,
    CSJFullscreen = 402,
    CSJBanner = 403,
    ADUnionVideo = 501,
    ADUnionInter = 502,
    ADUnionBanner = 503,
    LGReward = 601,
    LGFullscreen = 602,
    MetaAdBanner = 703,
}

public enum EADStyle
{
    Banner,
    FullScreenVideo,
    RewardVideo,
}
