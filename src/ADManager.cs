/*
 * Sets up the advertising SDK once per game. The first ADManager survives scene loads, and any
 * later copy destroys itself. Shortly after start, a coroutine passes a JSON config to the ADMgr
 * singleton and asks it to load ads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CSJ;

public class ADManager : MonoBehaviour
{
    public static ADManager instance;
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
    // Start is called before the first frame update
    void Start()
    {
        
        StartCoroutine("Init");  
    }
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.2f);
        // Each top-level key names an ad manager class and holds the SetAPPKEY and SetPOSID values
        // for that ad type.
        string configJson = @"
            {
             ""CSJBannerADMgr"":{""SetAPPKEY"":""YOUR_APP_KEY"",""SetPOSID"":""YOUR_BANNER_POS_ID""},
             ""CSJFullscreenADMgr"":{""SetAPPKEY"":""YOUR_APP_KEY"",""SetPOSID"":""YOUR_FULLSCREEN_POS_ID""},
             ""CSJRewardADMgr"":{""SetAPPKEY"":""YOUR_APP_KEY"",""SetPOSID"":""YOUR_REWARD_POS_ID""}
            }";
        SingletonComponent<ADMgr>.Instance.InitSDK(configJson);
        if (SingletonComponent<ADMgr>.Instance)
        {

            SingletonComponent<ADMgr>.Instance.ADLoad(-1);
        }
    }
}
