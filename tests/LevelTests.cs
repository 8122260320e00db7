/*
 * Checks the puzzle through Play. Clicking a piece raises it by 0.1 in y, and a second click
 * lowers it. Two chosen pieces swap places within a second, and a third click is refused. A solved
 * layout ends the round with lights, emission, sound, a saved LastScene and a camera change. The
 * tests also cover the alternative position set, the scene flow with Next, Previous, MainMenu and
 * Escape, the K9 gate before level 10, and the sound buttons that set the mixer's Volume.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looks the object up by name on each call, so the position read is always the current one.
    /// </summary>
    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    [Fact]
    public void ClicksRaiseLowerAndSwapPieces()
    {
        Play.Start();
        Play.Do("click NewGame");
        // New Game opens level 1 and saves 1 as LastScene.
        Assert.Equal(1, PlayerPrefs.GetInt("LastScene"));
        Vector3 first = At("Piece0"), second = At("Piece1");
        Play.Do("click Piece0");
        // The first click raises the piece by 0.1 and plays soundFx[1]. The second click lowers it
        // back and plays soundFx[2].
        Assert.Equal(first + new Vector3(0, 0.1f, 0), At("Piece0"));
        Assert.True(AudioManager.instance.soundFx[1].isPlaying);
        Play.Do("click Piece0");
        Assert.Equal(first, At("Piece0"));
        Assert.True(AudioManager.instance.soundFx[2].isPlaying);

        // After one second the two clicked pieces have traded positions.
        Play.Do("click Piece0", "click Piece1", "wait 1");
        Assert.Equal(second, At("Piece0"));
        Assert.Equal(first, At("Piece1"));
    }

    [Fact]
    public void AThirdPieceIsRefused()
    {
        Play.Start();
        Play.Do("click NewGame");
        Vector3 third = At("Piece2");
        Play.Do("click Piece0");
        // Clicks Piece1 and Piece2 and then advances a single step, so Piece2 is clicked while
        // Piece0 and Piece1 are already chosen. Piece2 must stay where it was.
        Engine.Click(GameObject.Find("Piece1"));
        Engine.Click(GameObject.Find("Piece2"));
        Engine.Step();
        Assert.Equal(third, At("Piece2"));
    }

    [Fact]
    public void SolvingEndsTheRound()
    {
        Play.Start();
        Play.Do("click NewGame");
        Play.Solve();
        Assert.True(Play.Shown("Panel") && Play.Shown("Light0") && Play.Shown("Light1"));
        Assert.True(GameManager.instance.baseMaterials[0].IsKeywordEnabled("_EMISSION"));
        Assert.True(AudioManager.instance.soundFx[0].isPlaying);
        // Solving level 1 saves 2 as LastScene.
        Assert.Equal(2, PlayerPrefs.GetInt("LastScene"));
        Play.Do("wait 2");
        // Two seconds after the round ends, the camera's orthographic size is 3.5. A click then no
        // longer moves a piece.
        Assert.Equal(3.5f, GameManager.instance.camera.orthographicSize);
        Vector3 piece = At("Piece0");
        Play.Do("click Piece0");
        Assert.Equal(piece, At("Piece0"));
    }

    [Fact]
    public void AnEnabledAlternativeSetEndsTheRound()
    {
        Play.Start();
        Play.Do("click NewGame");
        GameController controller = GameController.instance;
        // With the first set switched off, a swap that solves nothing leaves the round running.
        controller.checkPositions_0 = false;
        Play.Do("click Piece0", "click Piece1", "wait 1");
        Assert.False(GameManager.instance.roundEnded);
        foreach (GameObject piece in controller.pieces)
            controller.correctPositions_1.Add(new Correct_Positions_1 { piece = piece, correctPosition = new[] { new Vector3(9, 9, 9), piece.transform.position } });
        controller.checkPositions_1 = true;
        Play.Do("wait 0.1");
        Assert.True(GameManager.instance.roundEnded);
    }

    [Fact]
    public void TheFlowThroughTheScenesNextPreviousMainMenuAndEscape()
    {
        Play.Start();
        Play.Do("click NewGame", "click Previous", "click Next");
        Assert.Equal("level1", Play.Scene);
        Play.Solve();
        Play.Do("click Next");
        Assert.Equal("level2", Play.Scene);
        Assert.Equal("200秒", Advertising.instance.GameCountTimeText.text);
        // Each Escape toggles the panel: shown, hidden, then shown again.
        Play.Do("key Escape");
        Assert.True(Play.Shown("Panel"));
        Play.Do("key Escape");
        Assert.False(Play.Shown("Panel"));
        Play.Do("key Escape");
        Assert.True(Play.Shown("Panel"));
        Play.Do("click Previous");
        Assert.Equal("level1", Play.Scene);
        // Level 1 has no Timer, unlike level 2.
        Assert.False(Play.Shown("Timer"));
        Play.Do("click MainMenu");
        Assert.Equal("level0", Play.Scene);
    }

    [Fact]
    public void AGatedLevelNeedsItsKey()
    {
        Play.Start();
        Play.Level(9);
        Play.Solve();
        Play.Do("click Next");
        Assert.Equal("level9", Play.Scene);
        Assert.True(Play.Shown("Unlock"));
        // CheckLock stays true while the gate holds the player on level 9. Setting K9 directly
        // lets Next go through.
        Assert.True(GameManager.instance.CheckLock);
        PlayerPrefs.SetInt("K9", 1);
        Play.Do("click Next");
        Assert.Equal("level10", Play.Scene);
    }

    [Fact]
    public void SoundButtonsSwapAndSetTheMixer()
    {
        Play.Start();
        Play.Do("click NewGame", "click Sound");
        Scenes.Mixer.GetFloat("Volume", out float volume);
        // Sound sets the mixer to -80 and is replaced by NoSound. NoSound sets it to -15 and
        // brings Sound back.
        Assert.Equal(-80, volume);
        Assert.False(Play.Shown("Sound"));
        Play.Do("click NoSound");
        Scenes.Mixer.GetFloat("Volume", out volume);
        Assert.Equal(-15, volume);
        Assert.True(Play.Shown("Sound"));
        Assert.False(Play.Shown("NoSound"));
    }
}
