/*
 * Records level progress. AddSceneIndex only ever raises the saved LastScene, so replaying an
 * earlier level keeps the higher value.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{

    public static DataManager instance;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }
    public void AddSceneIndex(int currentIndex)
    {
        if (PlayerPrefs.GetInt("LastScene") < currentIndex)
        {
            PlayerPrefs.SetInt("LastScene", currentIndex);
        }
    }

}
