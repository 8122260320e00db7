/*
 * Keeps one ADSystem alive across scene loads; any later copy destroys its own game object once an
 * instance is set.
 */
using CSJ;
using UnityEngine;
using UnityEngine.UI;

public class ADSystem : MonoBehaviour
{
    public static ADSystem instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);   

        }
        else
        {
            if (instance != this)
                Destroy(gameObject);
        }
    }
}
