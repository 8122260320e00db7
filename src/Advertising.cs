/*
 * Runs the timed play session and the ad-gated panels around it. StartGame or StartTotalTime
 * starts CountDown, a real-time clock that ticks once per second; at zero it opens the Cover panel
 * and starts CoverCountDown. Pressing the cover button sets IsCover and requests a banner ad. When
 * the banner is reported shown, VideoComple is set, and Update swaps the cover for the CoverStart
 * button. If the cover timer expires without that press, scene 0 reloads and a fullscreen ad is
 * requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CSJ;

public class Advertising : MonoBehaviour
{
    public static Advertising instance;
    public float TotalTime;
    public Text GameCountTimeText;
    public GameObject Unlock;
    public Button Sure;
    public Button No;
    public GameObject Cover;
    public float CoverTotalTime;
    public Text CoverTimeText;
    public Button CoverBtn;
    /// <summary>
    /// Set when the player chose an ad from the cover; it makes the cover timeout skip its reload
    /// and lets Update react to VideoComple.
    /// </summary>
    public bool IsCover;
    public Button CoverStart;

    public GameObject Mask;
    public bool ShowMask;

    private bool IsStartGame;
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
        ShowMask = false;
        Sure.onClick.AddListener(ShowAdvertising);
        No.onClick.AddListener(ClsoeUnlock);
        Unlock.SetActive(false);
        Cover.SetActive(false);
        CoverBtn.onClick.AddListener(CoverBtnOnclick);
        CoverStart.onClick.AddListener(StartGame);
        CoverStart.gameObject.SetActive(false);
        Mask.SetActive(false);
    }

    public void StartTotalTime()
    {
        StartCoroutine("CountDown");
    }
    public void StopTotalTime()
    {
        StopCoroutine("CountDown");
    }
    // Update is called once per frame
    void Update()
    {
        // VideoComple is only acted on after the cover button was pressed. StopAllCoroutines also
        // halts CoverCountDown so it cannot reload the scene later. Clearing both flags makes this
        // branch run once per ad.
        if(GameManager.instance.VideoComple&&IsCover)
        {
            StopAllCoroutines();
            Cover.gameObject.SetActive(false);
            CoverStart.gameObject.SetActive(true);
            GameManager.instance.VideoComple = false;
            IsCover = false;
        }
        
        // The mask follows the three panels every frame; Clicked.VerifyEndRound reads ShowMask to
        // disable piece colliders while any panel is up.
        if(Unlock.activeSelf||Cover.activeSelf||CoverStart.gameObject.activeSelf)
        {
            Mask.SetActive(true);
            ShowMask = true;
        }
        else
        {
            Mask.SetActive(false);
            ShowMask = false;
        }
    }
    bool IsPointerOverUIObject()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResults);
        return raycastResults.Count > 0;
    }
    void StartGame()
    {
        // Both timers are reset before CountDown restarts, because the previous run left TotalTime
        // at zero or below.
        TotalTime = 100f;
        CoverTotalTime = 10f;
        CoverStart.gameObject.SetActive(false);
        StartCoroutine("CountDown");
    }
    void CoverBtnOnclick()
    {
        // Setting IsCover before the ad request means the still-running CoverCountDown skips its
        // reload when it reaches zero.
        IsCover = true;
        Cover.SetActive(false);
        ShowAdvertising();
    }
    private IEnumerator test()
    {
        yield return new WaitForSeconds(2f);
        GameManager.instance.VideoComple = true;
    }
    void ClsoeUnlock()
    {
        Unlock.SetActive(false);

    }
    void ShowAdvertising()
    {
        Debug.Log("开始加载广告 ");
        ShowBannerAD();
        // A handler is added for each request and removes itself on the next OnADShow event.
        SingletonComponent<ADMgr>.Instance.OnADShow += CloseAdBanner;

    }
    public void ShowAdvsting()
    {
        // Shows a cached fullscreen ad at once; otherwise asks ADMgr to load one, passing the enum
        // as an int. The banner and reward methods below follow the same pattern.
        if (SingletonBehavior<CSJFullscreenADMgr>.Instance != null && SingletonBehavior<CSJFullscreenADMgr>.Instance.HasCached())
        {

            SingletonBehavior<CSJFullscreenADMgr>.Instance.ADShow();

        }
        else
        {
            if (SingletonComponent<ADMgr>.Instance != null)
            {
                SingletonComponent<ADMgr>.Instance.LoadAD((int)EADSDKType.CSJFullscreen);
            }
        }
    }
    private void CloseAdAdvsting(EADSDKType adSDKType, string msg)
    {
        SingletonComponent<ADMgr>.Instance.OnADClose -= CloseAdAdvsting;
        if (adSDKType == EADSDKType.CSJFullscreen)
        {
            GameManager.instance.VideoComple = true;
        }
    }
    public void ShowBannerAD()
    {
        if (SingletonBehavior<CSJBannerADMgr>.Instance != null && SingletonBehavior<CSJBannerADMgr>.Instance.HasCached())
        {

            SingletonBehavior<CSJBannerADMgr>.Instance.ADShow();

        }
        else
        {
            if (SingletonComponent<ADMgr>.Instance != null)
            {
                SingletonComponent<ADMgr>.Instance.LoadAD((int)EADSDKType.CSJBanner);
            }
        }
    }
    /// <summary>
    /// Any OnADShow event unsubscribes this handler, but only a banner event marks the video as
    /// complete for Update.
    /// </summary>
    private void CloseAdBanner(EADSDKType adSDKType, string msg)
    {
        Debug.Log("ShowBanner");
        SingletonComponent<ADMgr>.Instance.OnADShow -= CloseAdBanner;
        if (adSDKType == EADSDKType.CSJBanner)
        {
            GameManager.instance.VideoComple = true;
        }


    }

    public void ShowCsjAD()
    {
        if (SingletonBehavior<CSJRewardADMgr>.Instance != null && SingletonBehavior<CSJRewardADMgr>.Instance.HasCached())
        {
            Debug.Log("直接播放");
            SingletonBehavior<CSJRewardADMgr>.Instance.ADShow();

        }
        else
        {
            if (SingletonComponent<ADMgr>.Instance != null)
            {
                Debug.Log("总管理开始加载");
                SingletonComponent<ADMgr>.Instance.LoadAD((int)EADSDKType.CSJReward);
            }
        }
    }
    IEnumerator CoverCountDown()
    {
        // With CoverTotalTime 10, the text shows 10 down to 1. After the tenth real-time second
        // the value reaches 0, and unless IsCover is set, the cover closes, scene 0 loads and a
        // fullscreen ad is requested.
        while (CoverTotalTime >= 0)
        {
            CoverTimeText.text = CoverTotalTime.ToString();

            // WaitForSecondsRealtime keeps both timers ticking regardless of Time.timeScale.
            yield return new WaitForSecondsRealtime(1f);

            CoverTotalTime--;
            if (CoverTotalTime <= 0 && IsCover == false)
            {
                StopCoroutine("CoverCountDown");
                Cover.SetActive(false);
                SceneManager.LoadScene(0);
                ShowAdvsting();
            }

        }


    }

    public IEnumerator CountDown()
    {
        while (TotalTime >= 0f)
        {
            // A finished round leaves the loop before the next tick, so this coroutine never opens
            // the cover after a solve.
            if (GameManager.instance.roundEnded)
            {
                StopCoroutine("CountDown");

                break;
            }
            GameCountTimeText.text = TotalTime.ToString()+"秒";

            yield return new WaitForSecondsRealtime(1f);

            TotalTime--;
            // When the clock hits zero, the cover panel opens and its own countdown takes over.
            if (TotalTime <= 0)
            {
                StopCoroutine("CountDown");
                Cover.SetActive(true);
                StartCoroutine("CoverCountDown");
            }

            
        }
        
    }
}
