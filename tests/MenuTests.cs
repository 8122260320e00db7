/*
 * Checks the main menu. After returning to the menu, each object kept across scenes exists exactly
 * once, and the three CSJ managers hold cached ads. Music moves from one track to another, and
 * with a single track it plays again. Continue picks a level from LastScene and the gate keys K9
 * to K49. Key values of 5 and 1 are reset to 0. The level select and settings panels toggle, Exit
 * asks to quit, and only reached level buttons are enabled.
 */
using System.Linq;
using System.Threading.Tasks;
using CSJ;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartWakesThePersistentObjectsOnceAndConfiguresTheAds()
    {
        Play.Start();
        Play.Do("click NewGame", "click MainMenu");
        // Going from the menu to level 1 and back must not create a second copy of any of these
        // objects.
        foreach (string name in new[] { "AudioManager", "Advertising", "ADManager", "ADSystem", "ADMgr", "ADMgrListener", "CSJBannerADMgr" })
            Assert.Single(Engine.Objects, o => o.name == name);
        Assert.True(SingletonBehavior<CSJBannerADMgr>.Instance.HasCached());
        Assert.True(SingletonBehavior<CSJFullscreenADMgr>.Instance.HasCached());
        Assert.True(SingletonBehavior<CSJRewardADMgr>.Instance.HasCached());

        AudioSource[] music = AudioManager.instance.music;
        // Exactly one track plays. After its clip length, it has stopped and exactly one track
        // plays.
        AudioSource playing = music.Single(m => m.isPlaying);
        Play.Do("wait " + playing.clip.length);
        Assert.False(playing.isPlaying);
        AudioSource only = Assert.Single(music, m => m.isPlaying);

        AudioManager.instance.music = new[] { only };
        // Waits two clip lengths plus one second on a task with a 30-second limit, so a hang fails
        // the test instead of blocking it. The single track must still be playing.
        Assert.True(Task.Run(() => Play.Do("wait " + (2 * only.clip.length + 1))).Wait(30000));
        Assert.True(only.isPlaying);
    }

    [Theory]
    [InlineData(0, 0, "level1")]
    [InlineData(5, 0, "level4")]
    [InlineData(5, 1, "level5")]
    [InlineData(12, 1, "level11")]
    public void ContinueFollowsLastSceneAndTheGateKeys(int lastScene, int keys, string expected)
    {
        Play.Start();
        PlayerPrefs.SetInt("LastScene", lastScene);
        foreach (string key in new[] { "K9", "K19", "K29", "K39", "K49" }) PlayerPrefs.SetInt(key, keys);
        Play.Do("click Continue");
        Assert.Equal(expected, Play.Scene);
    }

    [Fact]
    public void MenuStartResetsBrokenGateKeysAndHidesTheTimer()
    {
        Play.Start();
        PlayerPrefs.SetInt("K9", 5);
        PlayerPrefs.SetInt("K19", 1);
        Play.Do("click NewGame", "click MainMenu");
        // K9 set to 5 and K19 set to 1 both read 0 once the menu has started again.
        Assert.Equal(0, PlayerPrefs.GetInt("K9"));
        Assert.Equal(0, PlayerPrefs.GetInt("K19"));
        // The Advertising object, which holds the level timer, is inactive on the menu.
        Assert.False(Advertising.instance.gameObject.activeSelf);
    }

    [Fact]
    public void PanelsToggleAndExitQuits()
    {
        Play.Start();
        Play.Do("click SelectLevel");
        Assert.True(Play.Shown("LevelSelectPanel"));
        Play.Do("click SelectLevel");
        Assert.False(Play.Shown("LevelSelectPanel"));
        Play.Do("click Settings");
        Assert.True(Play.Shown("SettingsPanel"));
        Play.Do("click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelButtonsOpenOnlyReachedLevels()
    {
        Play.Start();
        PlayerPrefs.SetInt("LastScene", 3);
        Play.Do("click SelectLevel");
        // With LastScene 3, Level2 is enabled and Level3 is not. Once every key is 1, Level3 is
        // enabled after 0.1 seconds but Level4 is not. Clicking Level4 stays on level0, while
        // clicking Level3 opens it.
        Assert.True(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level3").GetComponent<Button>().interactable);

        foreach (string key in new[] { "K9", "K19", "K29", "K39", "K49" }) PlayerPrefs.SetInt(key, 1);
        Play.Do("wait 0.1");
        Assert.True(GameObject.Find("Level3").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level4").GetComponent<Button>().interactable);
        Play.Do("click Level4");
        Assert.Equal("level0", Play.Scene);
        Play.Do("click Level3");
        Assert.Equal("level3", Play.Scene);
    }
}
