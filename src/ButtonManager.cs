/*
 * Unlocks a level-select button by comparing its scene index with the saved LastScene, rechecked
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    [SerializeField]
    private int sceneToLoad;
    public Button button;

    private void Start()
    {
        button = gameObject.GetComponent<Button>();

        CheckScene();
    }
    public void CheckScene()
    {

        // If any of these five keys is still 0 (PlayerPrefs returns 0 for a missing key), the
        // limit drops by one. With LastScene 5, scenes up to 4 are enabled; once all five keys are
        // non-zero, scene 5 is enabled too.
        if (PlayerPrefs.GetInt("K9") == 0 || PlayerPrefs.GetInt("K19") == 0 || PlayerPrefs.GetInt("K29") == 0 || PlayerPrefs.GetInt("K39") == 0 || PlayerPrefs.GetInt("K49") == 0)
        {
            if (sceneToLoad <= PlayerPrefs.GetInt("LastScene") - 1)
            {
                button.interactable = true;
            }
            else
            {
                button.interactable = false;
            }
        }
        else
        {
            if (sceneToLoad <= PlayerPrefs.GetInt("LastScene"))
            {
                button.interactable = true;
            }
            else
            {
                button.interactable = false;
            }
        }
    }

    public void LoadScene()
    {
        SceneManager.LoadScene(sceneToLoad);
    }

    // Update is called once per frame
    void Update()
    {
        CheckScene();
    }
}
