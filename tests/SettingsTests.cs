/*
 * Checks that the settings controls set the mixer volume, the quality level, the resolution and
 * full screen. Also checks that a chosen language translates the menu's Text and TMP_Text and
 * survives a restart, and that SaveAccountData writes the five gate keys to data/LocalData.dat,
 * which LoadAccountData reads back into PlayerPrefs.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void TheSettingsControlsChangeMixerQualityAndScreen()
    {
        Play.Start();
        Play.Do("click Settings");
        Assert.Equal("1920 x 1080", GameObject.Find("Resolution").GetComponent<Dropdown>().options[2].text);
        // The resolution list starts at index 2, whose entry is 1920 x 1080.
        Assert.Equal(2, GameObject.Find("Resolution").GetComponent<Dropdown>().value);
        Play.Do("choose Volume -30", "choose Quality High", "choose FullScreen off", "choose Resolution 1280 x 720");
        Scenes.Mixer.GetFloat("Volume", out float volume);
        Assert.Equal(-30, volume);
        // The quality option High is level 2.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(1280, Screen.currentResolution.width);
        Assert.Equal(720, Screen.currentResolution.height);
        Assert.False(Screen.fullScreen);
        Play.Do("choose FullScreen on");
    }

    [Fact]
    public void AChosenLanguageTranslatesTheMenuAndIsKept()
    {
        Play.Start();
        Assert.Equal("New Game", GameObject.Find("NewGame").GetComponent<Text>().text);
        Play.Do("click Settings", "choose Language 中文");
        Assert.Equal("新游戏", GameObject.Find("NewGame").GetComponent<Text>().text);
        Assert.Equal("拼图", GameObject.Find("Title").GetComponent<TMP_Text>().text);
        // Program.Start, unlike Play.Start, does not clear PlayerPrefs. The kept language
        // therefore still translates the menu, and the dropdown shows index 1.
        Program.Start();
        Assert.Equal("新游戏", GameObject.Find("NewGame").GetComponent<Text>().text);
        Play.Do("click Settings");
        Assert.Equal(1, GameObject.Find("Language").GetComponent<Dropdown>().value);
    }

    [Fact]
    public void TheGateKeysAreSavedAndLoadedBack()
    {
        Play.Start();
        Play.Do("click NewGame");
        // Deletes the file so the size check sees only this write.
        File.Delete(Path.Combine(Application.dataPath, "data", "LocalData.dat"));
        Assert.True(GameManager.instance.SaveAccountData(1, 0, 1, 0, 1));
        // 20 bytes, four for each of the five keys.
        Assert.Equal(20, new FileInfo(Path.Combine(Application.dataPath, "data", "LocalData.dat")).Length);
        GameManager.instance.LoadAccountData();
        // The loaded values go to K9, K19, K29, K39 and K49 in the order they were passed to
        // SaveAccountData.
        Assert.Equal(new[] { 1, 0, 1, 0, 1 }, System.Array.ConvertAll(new[] { "K9", "K19", "K29", "K39", "K49" }, k => PlayerPrefs.GetInt(k)));
    }
}
