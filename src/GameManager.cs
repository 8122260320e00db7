/*
 * Runs each level scene. Start records the scene's build index with DataManager, sets nextScene to
 * the following index, switches off the LEDs and the _EMISSION keyword, and for build index 2 and
 * up restarts the Advertising timer unless IsCover is set. EndRound plays the end-of-round
 * effects, and from then on Update zooms the orthographic camera in. NextScene goes through
 * VerifySceneIndex. Scenes 10, 21, 32, 43 and 54 open only when their K flag in PlayerPrefs is 1;
 * otherwise it shows Advertising's Unlock object and sets CheckLock. While CheckLock is set,
 * Update stores the flag once VideoComple is true.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //Variaveis de mudança de fases

    public static GameManager instance;
    /// <summary>
    /// Keyword changes are made on these Material objects themselves, so every renderer that shares
    /// one of them changes too.
    /// </summary>
    public Material[] baseMaterials;

    [Space(15)]
    public Camera camera;
    /// <summary>
    /// Orthographic size captured in Start before any zoom; Update moves the camera toward
    /// cameraSize - zoomCamera.
    /// </summary>
    float cameraSize;
    public float zoomCamera;

    [Space(15)]
    public GameObject[] luzLeds;

    [Header("UI Features")]
    public GameObject panelUI;
    bool panelState;
    public GameObject soundButton, noSoundButton;

    int currentScene;
    /// <summary>
    /// Build index that NextScene tries to load; VerifySceneIndex and Update both compare it
    /// against the gated indices.
    /// </summary>
    public int nextScene;

    /// <summary>
    /// Set by EndRound; while true, Update keeps zooming the camera. Start resets it for each
    /// scene.
    /// </summary>
    public bool roundEnded;
    public bool VideoComple;

    /// <summary>
    /// Set by VerifySceneIndex when the next scene is gated and its flag is not 1; it keeps Update
    /// checking VideoComple every frame.
    /// </summary>
    public bool CheckLock;


    void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        roundEnded = false;
        VideoComple = false;
        CheckLock = false;

        // Reads the camera through instance, which Awake has already set by the time Start runs.
        cameraSize = instance.camera.orthographicSize;
        TurnLightOff();
        // Enabling and then at once disabling leaves _EMISSION off on every base material when the
        // round starts.
        MaterialEffect();
        MaterialEffectOff();
        currentScene = SceneManager.GetActiveScene().buildIndex;
        // For example, build index 9 gives nextScene 10, which VerifySceneIndex treats as a gated
        // scene.
        nextScene = currentScene + 1;

        DataManager.instance.AddSceneIndex(currentScene);

        Time.timeScale = 1; //Serve para continuar a rodar o jogo
       
       
        panelUI.SetActive(true);


        // Only for build index 2 and up: the timer is stopped before TotalTime (200) and
        // CoverTotalTime (10) are assigned, and then it is started again with those values.
        if (Advertising.instance.IsCover == false && currentScene >= 2)
        {           
            Advertising.instance.StopTotalTime();
            Advertising.instance.gameObject.SetActive(true);
            Advertising.instance.TotalTime = 200;
            Advertising.instance.CoverTotalTime = 10;          
            Advertising.instance.StartTotalTime();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            panelState = !panelState;
            panelUI.SetActive(panelState);
        }

        if (roundEnded)
        {
            // Time.deltaTime used as the MoveTowards step changes the size by one unit per second
            // and never passes the target. For example, size 5 with zoomCamera 1 reaches 4 in
            // about one second.
            camera.orthographicSize = Mathf.MoveTowards(camera.orthographicSize, (cameraSize - zoomCamera), Time.deltaTime);
        }

        if(CheckLock)
        {
            // Each gated scene maps to its own key (10 to K9, 21 to K19 and so on), the same pairs
            // VerifySceneIndex reads.
            if (nextScene == 10)
            {
                if(VideoComple)
                {
                    PlayerPrefs.SetInt("K9", 1);
                    Advertising.instance.Unlock.SetActive(false);
                }
            }
            else if (nextScene == 21)
            {
                if (VideoComple)
                {
                    PlayerPrefs.SetInt("K19", 1);
                    Advertising.instance.Unlock.SetActive(false);
                }
            }
            else if (nextScene == 32)
            {
                if (VideoComple)
                {
                    PlayerPrefs.SetInt("K29", 1);
                    Advertising.instance.Unlock.SetActive(false);
                }
            }
            else if (nextScene == 43)
            {
                if (VideoComple)
                {
                    PlayerPrefs.SetInt("K39", 1);
                    Advertising.instance.Unlock.SetActive(false);
                }
            }
            else
            if (nextScene == 54)
            {
                if (VideoComple)
                {
                    PlayerPrefs.SetInt("K49", 1);
                    Advertising.instance.Unlock.SetActive(false);
                }
            }    
        }

    }


    /// <summary>
    /// Writes the five values as 4-byte unsigned integers in K9, K19, K29, K39, K49 order, 20 bytes
    /// in all. LoadAccountData reads them back in the same order, so the two must change together.
    /// </summary>
    public bool SaveAccountData(uint K9, uint K19, uint K29, uint K39, uint K49)
    {
        NormalAccountInfo info = new NormalAccountInfo();
        info.GK9 = K9;
        info.GK19 = K19;
        info.GK29 = K29;
        info.GK39 = K39;
        info.GK49 = K49;
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(info.GK9);
        writer.Write(info.GK19);
        writer.Write(info.GK29);
        writer.Write(info.GK39);
        writer.Write(info.GK49);

        if (false == SaveLocalFile("LocalData.dat", stream.ToArray()))
        {
            writer.Close();
            return false;
        }
        writer.Close();
        return true;
    }

    /// <summary>
    /// Any existing file is deleted and then recreated under Application.dataPath/data. That folder
    /// must already exist, because FileStream throws when the directory is missing.
    /// </summary>
    bool SaveLocalFile(string fileName, byte[] data)
    {
        string path = Application.dataPath + "/data/" + fileName;
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        FileStream fs = new FileStream(path, FileMode.Create);
        if (fs == null)
        {
            return false;
        }
        fs.Write(data, 0, data.Length);
        fs.Close();
        return true;
    }


    /// <summary>
    /// Returns without touching PlayerPrefs when GetLocalFile gives null. A file shorter than 20
    /// bytes makes ReadUInt32 throw EndOfStreamException. Each value is cast to int for
    /// PlayerPrefs.
    /// </summary>
    public void LoadAccountData()
    {
        byte[] data = GetLocalFile("LocalData.dat");

        if (data == null)
            return;
        System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
        BinaryReader reader = new BinaryReader(stream);
        NormalAccountInfo info;
        info.GK9 = reader.ReadUInt32();
        info.GK19 = reader.ReadUInt32();
        info.GK29 = reader.ReadUInt32();
        info.GK39 = reader.ReadUInt32();
        info.GK49 = reader.ReadUInt32();
        PlayerPrefs.SetInt("K9", (int)info.GK9);
        PlayerPrefs.SetInt("K19", (int)info.GK19);
        PlayerPrefs.SetInt("K29", (int)info.GK29);
        PlayerPrefs.SetInt("K39", (int)info.GK39);
        PlayerPrefs.SetInt("K49", (int)info.GK49);
    }

    /// <summary>
    /// Returns null for a missing or zero-length file; otherwise it returns a buffer the size of
    /// the file.
    /// </summary>
    public byte[] GetLocalFile(string FileName)
    {
        string path = Application.dataPath + "/data/" + FileName;
        if (!File.Exists(path))
        {
            return null;
        }
        FileStream fs = new FileStream(path, FileMode.Open);
        if (fs == null || fs.Length == 0)
        {
            return null;
        }
        byte[] bytes = new byte[fs.Length];
        fs.Read(bytes, 0, bytes.Length);
        fs.Close();
        return bytes;
    }


    public void MaterialEffect()
    {
        foreach (Material m in baseMaterials)
        {
            m.EnableKeyword("_EMISSION");
        }
    }

    public void MaterialEffectOff()
    {
        foreach (Material m in baseMaterials)
        {
            m.DisableKeyword("_EMISSION");
        }
    }

    public void TurnLightOn()
    {
        foreach (GameObject leds in luzLeds)
        {
            leds.gameObject.SetActive(true);
        }
    }

    public void TurnLightOff()
    {
        foreach (GameObject leds in luzLeds)
        {
            leds.gameObject.SetActive(false);
        }
    }

    public void MainMenu()
    {
        // Loads the menu by scene name rather than by index, then restores timeScale to 1.
        SceneManager.LoadScene("level0"); //voltar ao menu principal
        Time.timeScale = 1; //Serve para continuar a rodar o jogo
    }

    public void EndRound()
    {
        // The guard runs the effects, the sound and DataManager's record of nextScene only once
        // per round, even if EndRound is called again.
        if (!roundEnded)
        {
            MaterialEffect();
            instance.TurnLightOn();
            AudioManager.instance.PlaySFX(0);
            panelState = true;
            panelUI.SetActive(panelState);
            DataManager.instance.AddSceneIndex(nextScene);
            StartCoroutine(EndRoundTime());

        }
        roundEnded = true;
    }

    System.Collections.IEnumerator EndRoundTime()
    {
        yield return new WaitForSeconds(.5f);
    }

    /// <summary>
    /// Swaps which of the two buttons is visible so that only the opposite action can be clicked
    /// next.
    /// </summary>
    public void SoundButton()
    {
        soundButton.SetActive(false);
        noSoundButton.SetActive(true);
        AudioManager.instance.MuteVolume();
    }

    public void NoSoundButton()
    {
        soundButton.SetActive(true);
        noSoundButton.SetActive(false);
        AudioManager.instance.NormalVolume();
    }

    //Todas as proximas fases
    public void NextScene()
    {            
        VerifySceneIndex();
    }

    //Fases anteriores
    public void PreviousScene()
    {

        // Build indices 2 and below stop and hide the advertising timer, matching Start, which
        // only starts it from index 2 up.
        if (currentScene <= 2)
        {
            Advertising.instance.StopTotalTime();
            Advertising.instance.gameObject.SetActive(false);

        }

        // From build index 1 nothing loads; from 2 the previous scene is loaded.
        if (currentScene != 1)
        {
            SceneManager.LoadScene((currentScene - 1));
        }

    }


    /// <summary>
    /// Nothing happens unless nextScene is at most PlayerPrefs LastScene (0 if never set) and the
    /// current scene is not the last one in the build. For example, current 9, next 10 and
    /// LastScene 12: scene 10 loads if K9 is 1; otherwise Unlock is shown and CheckLock is set. A
    /// next scene of 5 loads directly.
    /// </summary>
    public void VerifySceneIndex()
    {
        if (nextScene <= PlayerPrefs.GetInt("LastScene") && currentScene < SceneManager.sceneCountInBuildSettings - 1)
        {
            if (nextScene == 10 || nextScene == 21 || nextScene == 32 || nextScene == 43 || nextScene == 54)
            {
                if (PlayerPrefs.GetInt("K9") == 1 && nextScene == 10)
                {
                    Advertising.instance.Unlock.SetActive(false);
                    SceneManager.LoadScene(nextScene);
                    CheckLock = false;
                }
                else
                {
                    if (PlayerPrefs.GetInt("K19") == 1 && nextScene == 21)
                    {
                        Advertising.instance.Unlock.SetActive(false);
                        SceneManager.LoadScene(nextScene);
                        CheckLock = false;
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("K29") == 1 && nextScene == 32)
                        {
                            Advertising.instance.Unlock.SetActive(false);
                            SceneManager.LoadScene(nextScene);
                            CheckLock = false;
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("K39") == 1 && nextScene == 43)
                            {
                                Advertising.instance.Unlock.SetActive(false);
                                SceneManager.LoadScene(nextScene);
                                CheckLock = false;
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("K49") == 1 && nextScene == 54)
                                {
                                    Advertising.instance.Unlock.SetActive(false);                                    
                                    SceneManager.LoadScene(nextScene);
                                    CheckLock = false;
                                }
                                else
                                {
                                    // Reached when the next scene is gated and its flag is not 1.
                                    // Update then waits for VideoComple before storing the flag.
                                    Advertising.instance.Unlock.SetActive(true);                                 
                                    CheckLock = true;
                                }
                            }
                        }

                    }
                }
            }
            else
            {
                SceneManager.LoadScene(nextScene);
            }

        }
    }

}
