using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of the chosen language (PlayerPrefs "Language", English when none is stored), read
/// from Resources/Languages/&lt;language&gt;.txt, one KEY=value a line.
/// </summary>
public static class GameMultiLang
{
    private static string language;
    private static Dictionary<string, string> texts = new Dictionary<string, string>();

    public static string GetTraduction(string key)
    {
        if (language != PlayerPrefs.GetString("Language", "English"))
        {
            language = PlayerPrefs.GetString("Language", "English");
            texts.Clear();
            foreach (string line in Resources.Load<TextAsset>("Languages/" + language).text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
