/*
 * Main menu handlers. Start hides the Advertising object in scenes named level0 and level1 and
 * resets the K flags when K9 holds anything other than 0 or 1. Load_Level picks a scene from
 * PlayerPrefs LastScene; the other buttons start a new game, quit or toggle panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public int SetLastScene = 2;

    public GameObject selectLevelPanel;
    public GameObject settingsPanel;

    bool activePanel;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Quantidade de cenas:" + SceneManager.sceneCountInBuildSettings);

        if (SceneManager.GetActiveScene().name == "level0" || SceneManager.GetActiveScene().name == "level1")
        {
            Advertising.instance.gameObject.SetActive(false);
        }

        // An unset K9 reads as 0, so only an unexpected value resets all five flags to 0.
        if (PlayerPrefs.GetInt("K9") != 0 && PlayerPrefs.GetInt("K9") != 1)
        {
            PlayerPrefs.SetInt("K9", 0);
            PlayerPrefs.SetInt("K19", 0);
            PlayerPrefs.SetInt("K29", 0);
            PlayerPrefs.SetInt("K39", 0);
            PlayerPrefs.SetInt("K49", 0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Load_Level()
    {
        Debug.Log("Last Scene: " + PlayerPrefs.GetInt("LastScene"));

        // With LastScene 12 in a 60-scene build, scene 11 loads if any K flag is 0, otherwise
        // scene 12. LastScene equal to the scene count loads the last index, and 0, unset or
        // larger values load scene 1.
        if (PlayerPrefs.GetInt("LastScene") != 0 && PlayerPrefs.GetInt("LastScene") < SceneManager.sceneCountInBuildSettings)
        {
            if (PlayerPrefs.GetInt("K9") == 0 || PlayerPrefs.GetInt("K19") == 0 || PlayerPrefs.GetInt("K29") == 0 || PlayerPrefs.GetInt("K39") == 0 || PlayerPrefs.GetInt("K49") == 0)
            {
                SceneManager.LoadScene(PlayerPrefs.GetInt("LastScene") - 1);
            }
            else
            {
                SceneManager.LoadScene(PlayerPrefs.GetInt("LastScene"));
            }
        }
        else
        if (PlayerPrefs.GetInt("LastScene") == SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(PlayerPrefs.GetInt("LastScene") - 1);
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }

    public void Load_NewGame()
    {
        SceneManager.LoadScene(1);
    }
 

    public void ExitGame()
    {
        Application.Quit();
    }

    public void SelectLevelPanel()
    {
        // Toggles from the panel's own activeSelf, so the result stays right even if the panel was
        // closed some other way.
        activePanel = !selectLevelPanel.activeSelf;
        selectLevelPanel.SetActive(activePanel);
    }

    public void SettingsPanel()
    {
        activePanel = !settingsPanel.activeSelf;
        settingsPanel.SetActive(activePanel);
    }
}
