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
    }

    void ApplyLanguageChanges()
    {
        // Reloading scene 0 reruns every translator's Start, which fetches its text again.
        SceneManager.LoadScene(0);
    }

    private void OnDestroy()
    {
    }
}
