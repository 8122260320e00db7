// Stand-in for the Android ad SDK bridges that the ad managers call through AndroidJavaClass
// (CSJ, AdUnion, LG and MetaAd): not the SDKs and no network. bind starts afresh with no ad
// ready; a load makes its ad ready at once; a shown video is used up, a banner stays. Every
// report goes back through UnityPlayer.UnitySendMessage to the manager's object name.
using UnityEngine;
using static com.unity3d.player.UnityPlayer;

static class AdBridge
{
    // Shows a ready video: reports each of its steps and uses it up.
    internal static bool Show(ref bool ready, string manager, params string[] reports)
    {
        if (!ready) return false;
        ready = false;
        foreach (string report in reports) UnitySendMessage(manager, report, "");
        return true;
    }
}

namespace com.dordabex.csjsdk
{
    static class CSJAdBridge
    {
        static bool banner, fullScreen, rewardVideo;

        static void enableDebug(bool log, bool debug) { }
        static void bind(AndroidJavaObject activity, string appId, string appName) { banner = fullScreen = rewardVideo = false; }

        static void loadBanner(string posId)
        {
            banner = true;
            UnitySendMessage("CSJBannerADMgr", "OnADLoadOk", "");
        }

        static void showBanner() { if (banner) UnitySendMessage("CSJBannerADMgr", "OnADShow", ""); }
        static void closeBanner() { UnitySendMessage("CSJBannerADMgr", "OnADClose", ""); }
        static bool hasBannerCachedFinished() { return banner; }

        static void loadFullScreenAd(string posId, int orientation)
        {
            fullScreen = true;
            UnitySendMessage("CSJFullscreenADMgr", "TTFullADLoadOk", "");
        }

        static bool showFullScreenAd()
        {
            return AdBridge.Show(ref fullScreen, "CSJFullscreenADMgr", "TTFullADVideoShow", "TTFullADVideoComplete", "TTFullADVideoClose");
        }

        static bool hasFullScreenCachedFinished() { return fullScreen; }

        static void loadRewardVideoAd(string posId, int orientation)
        {
            rewardVideo = true;
            UnitySendMessage("CSJRewardADMgr", "TTRewardADLoadOk", "");
        }

        static bool showRewardVideoAd()
        {
            return AdBridge.Show(ref rewardVideo, "CSJRewardADMgr", "TTRewardADVideoShow", "TTRewardADVideoComplete", "TTRewardADVideoClose");
        }

        static bool hasRewardVideoCachedFinished() { return rewardVideo; }
    }
}

namespace com.dordabex.adunion
{
    static class AdUnionBridge
    {
        static bool banner, interstitial, video;

        static void enableDebug(bool log, bool debug) { }
        static void bind(AndroidJavaObject activity, string appId) { banner = interstitial = video = false; }

        static void adLoadBanner(string posId)
        {
            banner = true;
            UnitySendMessage("ADUnionBannerADMgr", "OnADLoadOk", "");
        }

        static void adShowBanner() { if (banner) UnitySendMessage("ADUnionBannerADMgr", "OnADShow", ""); }
        static bool hasBannerCachedFinished() { return banner; }

        static void adLoadInterstitialAd(string posId)
        {
            interstitial = true;
            UnitySendMessage("ADUnionInterstitialADMgr", "AdInterstitialLoaded", posId);
        }

        static void adShowInterstitialAd()
        {
            AdBridge.Show(ref interstitial, "ADUnionInterstitialADMgr", "AdInterstitialShow", "AdInterstitialComplete", "AdInterstitialClosed");
        }

        static bool hasInterstitialCachedFinished() { return interstitial; }

        static void adLoadVideoAd(string posId)
        {
            video = true;
            UnitySendMessage("ADUnionVideoADMgr", "AdUnionVideoAdLoaded", posId);
        }

        static void adShowVideoAd()
        {
            AdBridge.Show(ref video, "ADUnionVideoADMgr", "AdUnionVideoAdShow", "AdUnionVideoAdComplete", "AdUnionVideoAdClosed");
        }

        static bool hasVideoAdCachedFinished() { return video; }
    }
}

namespace com.duckfight.lgsdkbridge
{
    static class LGSdkBridge
    {
        static bool fullScreen, video;

        static void enableDebug(bool log, bool debug) { }
        static void bind(AndroidJavaObject activity, string appId, string appName) { fullScreen = video = false; }

        static void loadFullScreenAd(string posId, int orientation)
        {
            fullScreen = true;
            UnitySendMessage("LGFullscreenADMgr", "OnADLoadOk", "");
        }

        static bool showFullScreenAd()
        {
            return AdBridge.Show(ref fullScreen, "LGFullscreenADMgr", "OnADShow", "OnADComplete", "OnADClose");
        }

        static bool hasFullScreenCachedFinished() { return fullScreen; }

        static void loadVideoAd(string posId, int orientation, string userId)
        {
            video = true;
            UnitySendMessage("LGRewardADMgr", "OnADLoadOk", "");
        }

        static bool showVideoAd() { return AdBridge.Show(ref video, "LGRewardADMgr", "OnADShow", "OnADComplete", "OnADClose"); }
        static bool hasVideoCachedFinished() { return video; }
    }
}

namespace com.dordabex.metaad
{
    static class MetaAdBridge
    {
        static bool banner;

        static void enableDebug(bool log, bool debug) { }
        static void bind(AndroidJavaObject activity, string appId) { banner = false; }

        static void adLoadBannerAd(string posId)
        {
            banner = true;
            UnitySendMessage("MetaAdBannerADMgr", "MetaAdBannerAdLoaded", posId);
        }

        static void adShowBannerAd() { if (banner) UnitySendMessage("MetaAdBannerADMgr", "MetaAdBannerAdShow", ""); }
        static bool hasBannerCachedFinished() { return banner; }
    }
}
