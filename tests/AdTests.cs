/*
 * Plays the game through Play and checks the ad features: the Unlock panel that grants a gated
 * level's key, the cover offered when the level timer runs out, the cache state of the CSJ
 * full-screen and reward managers, and ADMgr's show, complete and close reports for each SDK
 * manager. Every test begins with Play.Start, which clears PlayerPrefs, so keys such as K9 start
 * unset. The static reports list is filled by handlers that EverySDKsManagerShowsThroughADMgr
 * registers once, and ShowThroughADMgr clears it before checking each manager.
 */
using System.Collections.Generic;
using CSJ;
using UnityEngine;
using Xunit;

public class AdTests
{
    [Fact]
    public void TheBannerUnlocksAGatedLevel()
    {
        Play.Start();
        Play.Level(9);
        Play.Solve();
        // After level 9 is solved, Next opens the Unlock panel instead of the next level, and No
        // closes it.
        Play.Do("click Next");
        Assert.True(Play.Shown("Unlock"));
        Play.Do("click No");
        Assert.False(Play.Shown("Unlock"));
        // Next and then Sure grant the key: K9 becomes 1 and the panel closes, so the following
        // Next reaches level10.
        Play.Do("click Next", "click Sure");
        Assert.Equal(1, PlayerPrefs.GetInt("K9"));
        Assert.False(Play.Shown("Unlock"));
        Play.Do("click Next");
        Assert.Equal("level10", Play.Scene);
    }

    [Fact]
    public void TheCoverBuysTimeByTheBanner()
    {
        Play.Start();
        Play.Level(2);
        // Level 2 counts down from 200 seconds, so waiting 199 and then 1 brings it to zero, where
        // the cover and mask appear with a 10-second count.
        Assert.Equal("200秒", Advertising.instance.GameCountTimeText.text);
        Play.Do("wait 199", "wait 1");
        Assert.True(Play.Shown("Cover") && Play.Shown("Mask"));
        Assert.Equal("10", Advertising.instance.CoverTimeText.text);
        // While the cover is shown, the piece's collider is off, so the piece cannot be clicked.
        Assert.False(GameObject.Find("Piece0").GetComponent<BoxCollider>().enabled);
        Play.Do("click CoverButton");
        Assert.False(Play.Shown("Cover"));
        Assert.True(Play.Shown("CoverStart"));
        Play.Do("click CoverStart");
        // CoverStart sets the timer to 100 seconds and turns the collider back on.
        Assert.Equal("100秒", Advertising.instance.GameCountTimeText.text);
        Assert.True(GameObject.Find("Piece0").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void WhenTheCoverRunsOutTheMenuOpensWithTheFullScreenAd()
    {
        Play.Start();
        List<EADSDKType> shown = new List<EADSDKType>();
        ADMgr.Instance.OnADShow += (type, msg) => shown.Add(type);
        Play.Level(2);
        // A wait of 211 seconds covers the 200-second timer, the 10-second cover count and one
        // more second. The game returns to level0, and the full-screen ad is reported once.
        Play.Do("wait 211");
        Assert.Equal("level0", Play.Scene);
        Assert.Equal(new[] { EADSDKType.CSJFullscreen }, shown);

        // Showing the ad emptied the manager's cache. A second time-out reports no new show, and
        // afterwards the cache holds an ad again.
        CSJFullscreenADMgr fullScreen = SingletonBehavior<CSJFullscreenADMgr>.Instance;
        Assert.False(fullScreen.HasCached());
        Play.Level(2);
        Play.Do("wait 211");
        Assert.Single(shown);
        Assert.True(fullScreen.HasCached());
    }

    [Fact]
    public void TheRewardVideoRewardsOnceWatched()
    {
        Play.Start();
        Play.Do("click NewGame");
        // With a reward video cached, ShowCsjAD sets VideoComple within 0.1 seconds.
        Advertising.instance.ShowCsjAD();
        Play.Do("wait 0.1");
        Assert.True(GameManager.instance.VideoComple);

        // The cache is now empty, so the second call gives no reward, and afterwards a video is
        // cached again.
        GameManager.instance.VideoComple = false;
        CSJRewardADMgr reward = SingletonBehavior<CSJRewardADMgr>.Instance;
        Assert.False(reward.HasCached());
        Advertising.instance.ShowCsjAD();
        Play.Do("wait 0.1");
        Assert.False(GameManager.instance.VideoComple);
        Assert.True(reward.HasCached());
    }

    [Fact]
    public void OnlyACompleteThenACloseRequestsTheReward()
    {
        Play.Start();
        Play.Do("click NewGame");
        // The video events are sent by name to the CSJRewardADMgr object. A Close alone gives
        // nothing, and neither does a Complete alone. Complete followed by Close sets VideoComple.
        // A later Close with no new Complete gives nothing again.
        GameObject reward = GameObject.Find("CSJRewardADMgr");
        reward.SendMessage("TTRewardADVideoClose");
        Assert.False(GameManager.instance.VideoComple);
        reward.SendMessage("TTRewardADVideoComplete");
        Assert.False(GameManager.instance.VideoComple);
        reward.SendMessage("TTRewardADVideoClose");
        Assert.True(GameManager.instance.VideoComple);
        GameManager.instance.VideoComple = false;
        reward.SendMessage("TTRewardADVideoClose");
        Assert.False(GameManager.instance.VideoComple);
    }

    [Fact]
    public void TheConfigMakesAndConfiguresTheManagersAndLoadADPicksByCode()
    {
        Play.Start();
        Play.Do("click NewGame");
        // Reads the banner manager's private instance field ADUINT through reflection, to check
        // the position id that the config set.
        object posId = typeof(CSJBannerADMgr).GetField("ADUINT", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(SingletonBehavior<CSJBannerADMgr>.Instance);
        Assert.Equal("YOUR_BANNER_POS_ID", posId);
        // Showing both ads leaves both caches empty, so the next checks start from nothing cached.
        SingletonBehavior<CSJFullscreenADMgr>.Instance.ADShow();
        Advertising.instance.ShowCsjAD();
        Play.Do("wait 0.1");
        Assert.False(SingletonBehavior<CSJFullscreenADMgr>.Instance.HasCached());
        // Loading with code 402 refills only the full-screen cache, while the reward cache stays
        // empty.
        ADMgr.Instance.LoadAD(402);
        Assert.True(SingletonBehavior<CSJFullscreenADMgr>.Instance.HasCached());
        Assert.False(SingletonBehavior<CSJRewardADMgr>.Instance.HasCached());
    }

    /// <summary>
    /// Static and shared by the test and its helper. The handlers append to it, and the helper
    /// clears it before each manager.
    /// </summary>
    static List<string> reports = new List<string>();

    static void ShowThroughADMgr<T>(bool video) where T : CADManager<T>
    {
        reports.Clear();
        GameManager.instance.VideoComple = false;
        // Configures only the manager named by T, with key "k" and position "p". For LGRewardADMgr
        // the JSON reads {"LGRewardADMgr":{"SetAPPKEY":"k","SetPOSID":"p"}}.
        ADMgr.Instance.InitSDK("{\"" + typeof(T).Name + "\":{\"SetAPPKEY\":\"k\",\"SetPOSID\":\"p\"}}");
        T manager = SingletonBehavior<T>.Instance;
        // The manager's SDKType, cast to int, is the code that LoadAD takes.
        ADMgr.Instance.LoadAD((int)manager.SDKType);
        Assert.True(manager.HasCached());
        manager.ADShow();
        Play.Do("wait 0.1");
        // Banner types report only show. The video types report show, complete and close in that
        // order, and set VideoComple.
        Assert.Equal(video ? new[] { "show", "complete", "close" } : new[] { "show" }, reports);
        Assert.Equal(video, GameManager.instance.VideoComple);
    }

    [Fact]
    public void EverySDKsManagerShowsThroughADMgr()
    {
        Play.Start();
        Play.Do("click NewGame");
        ADMgr.Instance.OnADShow += (type, msg) => reports.Add("show");
        ADMgr.Instance.OnADComplete += (type, msg) => reports.Add("complete");
        ADMgr.Instance.OnADClose += (type, msg) => reports.Add("close");
        ShowThroughADMgr<ADUnionBannerADMgr>(false);
        ShowThroughADMgr<ADUnionInterstitialADMgr>(true);
        ShowThroughADMgr<ADUnionVideoADMgr>(true);
        ShowThroughADMgr<LGFullscreenADMgr>(true);
        ShowThroughADMgr<LGRewardADMgr>(true);
        ShowThroughADMgr<MetaAdBannerADMgr>(false);
    }
}
