// Plays the engine's part: loads scene 0, runs the frames and passes the player's typed lines on
// as input, one action a line, printing after each what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Shown once at start and again as the reply to a line whose command is not understood.
    /// </summary>
    const string Help = "type: click NAME | key Escape | choose NAME VALUE | wait SECONDS | quit";

    public static void Main()
    {
        // UTF-8 output lets non-ASCII text, such as the Language dropdown's 中文 option, print as it
        // is.
        Console.OutputEncoding = Encoding.UTF8;
        Start();
        Console.WriteLine(Help);
        Console.Write(Screen());
        string line;
        // The loop ends when the game asks to quit, when input runs out (ReadLine gives null), or
        // on the line "quit".
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // The typed line is echoed so that a transcript of piped input shows each command
            // above its result.
            Console.WriteLine("> " + line);
            Console.Write(Do(line));
        }
    }

    public static void Start()
    {
        // The data folder is created before Reset and any scene load, so it exists by the time
        // scene objects run.
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "data"));
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirstScene();
        // Half a second of frames passes so that scene 0 is up before the first screen is printed.
        Engine.Run(0.5f);
    }

    // Carries out one typed line, lets half a second pass (or the seconds asked for), and returns
    // the screen.
    public static string Do(string line)
    {
        // Splits at the first space only, so the argument may itself hold spaces: "choose Quality
        // High" gives "choose" and "Quality High".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        float seconds = 0.5f;
        KeyCode key;
        // A failed parse also sets seconds to 0, but the branch is then false and the line ends
        // with the help text. InvariantCulture makes "1.5" parse the same on any machine.
        if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { }
        else if (words[0] == "click" && GameObject.Find(arg)) Engine.Click(GameObject.Find(arg));
        else if (words[0] == "key" && Enum.TryParse(arg, out key)) Engine.PressKey(key);
        else if (words[0] == "choose" && Choose(arg)) { }
        else return "nothing done: " + (words[0] == "click" || words[0] == "choose" ? "no such object on screen" : Help) + "\n";
        Engine.Run(seconds);
        return Screen();
    }

    // Sets a control that is on screen, as a player's choice would: a dropdown's option (by its
    // text or number), a slider's value, a toggle's on or off.
    static bool Choose(string arg)
    {
        // The object name is the part before the first space: for "Quality High", space is 7, the
        // name is "Quality" and the value is "High". A missing space, or one at the start, finds
        // nothing.
        int space = arg.IndexOf(' ');
        GameObject go = space > 0 ? GameObject.Find(arg.Substring(0, space)) : null;
        Selectable control = go ? go.GetComponent<Selectable>() : null;
        // A locked control refuses the choice, as it would refuse a player.
        if (control == null || !control.interactable) return false;
        string value = arg.Substring(space + 1);
        if (control is Dropdown dropdown)
        {
            // The option's text is tried first, and then its number: "Medium" and "1" both give
            // index 1 in Quality, and "Language 1" picks 中文.
            int index = dropdown.options.FindIndex(o => o.text == value);
            if (index < 0 && (!int.TryParse(value, out index) || index < 0 || index >= dropdown.options.Count)) return false;
            dropdown.value = index;
        }
        else if (control is Slider slider)
        {
            float number;
            if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return false;
            slider.value = number;
        }
        else if (control is Toggle toggle) toggle.isOn = value == "on";
        // Any other kind of Selectable, such as a Button, is left unchanged but still counts as
        // done, so the frames still run.
        return true;
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        float volume;
        // Reads the mixer's exposed "Volume" parameter, which the header prints in dB.
        Scenes.Mixer.GetFloat("Volume", out volume);
        Resolution resolution = UnityEngine.Screen.currentResolution;
        screen.AppendFormat(CultureInfo.InvariantCulture, "== {0} == volume {1} dB, quality {2}, {3}{4}\n", SceneManager.GetActiveScene().name, volume,
            QualitySettings.GetQualityLevel(), resolution, UnityEngine.Screen.fullScreen ? " full screen" : " windowed");
        // The walk starts only at root objects, and Show recurses into children, so each object is
        // printed once under its parent.
        foreach (GameObject go in Engine.Objects)
            if (go.transform.parent == null) Show(go, 1, screen);
        return screen.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder screen)
    {
        // Returning here also hides the object's whole subtree, because its children are never
        // visited.
        if (!go.activeInHierarchy) return;
        // Indents two spaces per level of depth; roots get two spaces.
        screen.Append(new string(' ', 2 * depth)).Append(go.name);
        Text text = go.GetComponent<Text>();
        TMP_Text tmpText = go.GetComponent<TMP_Text>();
        // Legacy Text is shown only when it is non-empty, whereas TMP text is shown even when
        // empty.
        if (text != null && !string.IsNullOrEmpty(text.text)) screen.Append(" \"").Append(text.text).Append('"');
        if (tmpText != null) screen.Append(" \"").Append(tmpText.text).Append('"');
        Selectable control = go.GetComponent<Selectable>();
        if (control != null) screen.Append(control.interactable ? " [can press]" : " [locked]");
        Dropdown dropdown = go.GetComponent<Dropdown>();
        // Guards against a dropdown with no options, such as Resolution, which Scenes creates
        // empty; indexing it would throw.
        if (dropdown != null && dropdown.options.Count > 0) screen.Append(" = ").Append(dropdown.options[dropdown.value].text);
        if (go.GetComponent<Slider>() != null) screen.Append(" = ").Append(go.GetComponent<Slider>().value);
        if (go.GetComponent<Toggle>() != null) screen.Append(go.GetComponent<Toggle>().isOn ? " = on" : " = off");
        // Positions are shown only for clickable pieces and for table slots, so a move can be
        // checked on screen.
        if (go.GetComponent<Clicked>() != null || go.name.StartsWith("Slot")) screen.Append(" at ").Append(go.transform.position);
        Camera camera = go.GetComponent<Camera>();
        if (camera != null) screen.Append(" size ").Append(camera.orthographicSize.ToString(CultureInfo.InvariantCulture));
        GameManager gameManager = go.GetComponent<GameManager>();
        // Reports the emission keyword of the first base material only.
        if (gameManager != null) screen.Append(gameManager.baseMaterials[0].IsKeywordEnabled("_EMISSION") ? " emission on" : " emission off");
        foreach (AudioSource source in go.GetComponents<AudioSource>())
            if (source.isPlaying) screen.Append(" playing ").Append(source.clip.name);
        screen.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, screen);
    }
}
