/*
 * Keeps a Dropdown in step with the PlayerPrefs "Language" string. Awake selects the stored entry
 * of myLangs, the first one by default. Each change stores the new entry and reloads build index
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LangDropDown : MonoBehaviour
{
    [SerializeField] string[] myLangs;
    Dropdown drp;
    int index;
    void Awake()
    {
        drp = GetComponent<Dropdown>();
        index = System.Array.IndexOf(myLangs, PlayerPrefs.GetString("Language", myLangs[0]));
        drp.value = index;
        drp.onValueChanged.AddListener(ChangeLanguage);
    }

    void ChangeLanguage(int value)
    {
        index = value;
        PlayerPrefs.SetString("Language", myLangs[index]);
        ApplyLanguageChanges();
    }

    void ApplyLanguageChanges()
    {
        SceneManager.LoadScene(0);
    }

    private void OnDestroy()
    {
        drp.onValueChanged.RemoveListener(ChangeLanguage);
    }
}
