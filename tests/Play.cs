using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example's scenes and typed lines, failing on any script exception.
static class Play
{
    public static void Start(int seed = 7)
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(seed);
        Program.Start();
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Assert.DoesNotContain("nothing done", Program.Do(line));
        Assert.Empty(Engine.Exceptions);
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
    public static bool Shown(string name) { return GameObject.Find(name); }

    // Opens a level from the menu's level select, with every level up to it reached.
    public static void Level(int index)
    {
        PlayerPrefs.SetInt("LastScene", index + 1);
        Do("click SelectLevel", "click Level" + index);
        Assert.Equal("level" + index, Scene);
    }

    // Swaps pieces, by clicks, until each stands on its slot.
    public static void Solve()
    {
        for (int i = 0; i < 3; i++)
        {
            Vector3 slot = GameObject.Find("Slot" + i).transform.position;
            for (int j = 0; j < 3; j++)
                if (j != i && GameObject.Find("Piece" + j).transform.position == slot)
                    Do("click Piece" + i, "click Piece" + j, "wait 1");
        }
        Assert.True(GameManager.instance.roundEnded);
    }
}
