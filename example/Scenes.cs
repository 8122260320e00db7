// The build's scenes, as the Unity editor would hold them: each is built from the game's own
// classes and wired as a scene wires them (inspector fields set, each button's onClick calling the
// script's public method that its name says). Missing art is left out: objects have no looks.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One scene is registered per level after the menu, and the menu gets one level button per
    /// level.
    /// </summary>
    public const int LevelCount = 11;
    // An asset, shared by every scene that names it.
    public static readonly AudioMixer Mixer = new AudioMixer();

    public static void Register()
    {
        // The menu is added first; the loop adds level1 to level11, all from the same builder, so
        // every level is built alike.
        Engine.AddScene("level0", BuildMenu);
        for (int i = 1; i <= LevelCount; i++) Engine.AddScene("level" + i, BuildLevel);
    }

    // Sets a private [SerializeField] field, as the inspector does.
    static void Set(object target, string field, object value)
    {
        // GetField finds only instance fields declared on the runtime type; a misspelled name
        // gives null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Unity's bool test treats both a null parent and a destroyed one as false, leaving the
        // object at the root.
        if (parent) go.transform.SetParent(parent.transform);
        // Objects created inactive, such as the two panels, stay out of the printed screen until
        // something activates them.
        go.SetActive(active);
        return go;
    }

    static Text MakeText(string name, GameObject parent, string key = null)
    {
        Text text = Make(name, parent).AddComponent<Text>();
        // The translator's key is private, so it is set the way the inspector would set it.
        if (key != null) Set(text.gameObject.AddComponent<TextTranslator>(), "key", key);
        return text;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick = null, string key = null)
    {
        // The Button sits on the same object as its Text, so the label and the button share one
        // name, the name that "click NAME" finds.
        Button button = MakeText(name, parent, key).gameObject.AddComponent<Button>();
        // Level buttons pass no listener here because theirs is added only after their
        // ButtonManager exists.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Dropdown MakeDropdown(string name, GameObject parent, int value, params string[] options)
    {
        Dropdown dropdown = Make(name, parent).AddComponent<Dropdown>();
        // Options are added before value is set, because value indexes into them.
        dropdown.AddOptions(new List<string>(options));
        dropdown.value = value;
        return dropdown;
    }

    static AudioSource Sound(GameObject go, string clip, float seconds)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // The sample count is seconds times the 44100 Hz rate: 40 seconds gives 1,764,000 samples
        // per channel, so the clip lasts as long as asked.
        source.clip = AudioClip.Create(clip, (int)(seconds * 44100), 2, 44100, false);
        return source;
    }

    static void BuildMenu()
    {
        // The objects that live on through scene loads; a later copy destroys itself.
        GameObject audio = Make("AudioManager");
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.music = new[] { Sound(audio, "Music0", 40), Sound(audio, "Music1", 60) };
        audioManager.soundFx = new[] { Sound(audio, "Win", 3), Sound(audio, "Up", 1), Sound(audio, "Down", 1) };
        // Routing output through a group of the shared Mixer lets the Settings volume slider act
        // on the game's sound.
        audioManager.overallMixer = new AudioMixerGroup(Mixer);

        GameObject canvas = Make("Advertising");
        Advertising advertising = canvas.AddComponent<Advertising>();
        advertising.GameCountTimeText = MakeText("Timer", canvas);
        advertising.Unlock = Make("Unlock", canvas);
        // Sure and No get no listener here.
        advertising.Sure = MakeButton("Sure", advertising.Unlock);
        advertising.No = MakeButton("No", advertising.Unlock);
        advertising.Cover = Make("Cover", canvas);
        advertising.CoverTimeText = MakeText("CoverTime", advertising.Cover);
        advertising.CoverBtn = MakeButton("CoverButton", advertising.Cover);
        advertising.CoverStart = MakeButton("CoverStart", canvas);
        advertising.Mask = Make("Mask", canvas);

        Make("ADManager").AddComponent<ADManager>();
        Make("ADSystem").AddComponent<ADSystem>();
        Make("ADMgr").AddComponent<ADMgr>();
        Make("ADMgrListener").AddComponent<ADMgrListener>();

        GameObject menu = Make("MainMenu");
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        // The title uses TMP text with its own translator, keyed "TITLE".
        Set(Make("Title", menu).AddComponent<TMP_Text>().gameObject.AddComponent<TextMeshProTranslator>(), "key", "TITLE");
        MakeButton("NewGame", menu, mainMenu.Load_NewGame, "NEW_GAME");
        MakeButton("Continue", menu, mainMenu.Load_Level, "CONTINUE");
        MakeButton("SelectLevel", menu, mainMenu.SelectLevelPanel, "SELECT_LEVEL");
        MakeButton("Settings", menu, mainMenu.SettingsPanel, "SETTINGS");
        MakeButton("Exit", menu, mainMenu.ExitGame, "EXIT");

        // The panel starts inactive, so Screen lists none of its level buttons until it is made
        // active.
        mainMenu.selectLevelPanel = Make("LevelSelectPanel", menu, false);
        for (int i = 1; i <= LevelCount; i++)
        {
            Button button = MakeButton("Level" + i, mainMenu.selectLevelPanel);
            ButtonManager buttonManager = button.gameObject.AddComponent<ButtonManager>();
            // Level i is given scene number i, which matches the order in which Register added
            // "level" + i.
            Set(buttonManager, "sceneToLoad", i);
            button.onClick.AddListener(buttonManager.LoadScene);
        }

        GameObject settings = mainMenu.settingsPanel = Make("SettingsPanel", menu, false);
        SeettingsMenu settingsMenu = settings.AddComponent<SeettingsMenu>();
        settingsMenu.audioMixer = Mixer;
        Make("Volume", settings).AddComponent<Slider>().onValueChanged.AddListener(settingsMenu.SetVolume);
        // The value is set inside MakeDropdown before the listener is added, so the starting
        // quality does not trigger SetQuality.
        MakeDropdown("Quality", settings, QualitySettings.GetQualityLevel(), "Low", "Medium", "High").onValueChanged.AddListener(settingsMenu.SetQuality);
        Toggle fullScreen = Make("FullScreen", settings).AddComponent<Toggle>();
        // The toggle is set to the current mode before its listener is added, so this does not
        // call SetFullScreen.
        fullScreen.isOn = Screen.fullScreen;
        fullScreen.onValueChanged.AddListener(settingsMenu.SetFullScreen);
        // The Resolution dropdown is created with no options; nothing here fills it.
        settingsMenu.resolutionDropDown = Make("Resolution", settings).AddComponent<Dropdown>();
        settingsMenu.resolutionDropDown.onValueChanged.AddListener(settingsMenu.SetResolution);
        // myLangs is given in the same order as the dropdown's options, "English" then "中文".
        Set(MakeDropdown("Language", settings, 0, "English", "中文").gameObject.AddComponent<LangDropDown>(), "myLangs", new[] { "English", "Chinese" });

        Make("DataManager").AddComponent<DataManager>();
    }

    // Every level: three pieces shuffled onto three table slots; piece i belongs on slot i.
    static void BuildLevel()
    {
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        GameObject managerObject = Make("GameManager");
        GameManager gameManager = managerObject.AddComponent<GameManager>();
        gameManager.camera = camera;
        gameManager.zoomCamera = 1.5f;
        // Screen reports the emission state of the first material only.
        gameManager.baseMaterials = new[] { new Material("Table"), new Material("Pieces") };
        // Both lights start inactive at the root, so they are hidden from the printed screen at
        // first.
        gameManager.luzLeds = new[] { Make("Light0", null, false), Make("Light1", null, false) };
        gameManager.panelUI = Make("Panel");
        MakeButton("Next", gameManager.panelUI, gameManager.NextScene);
        MakeButton("Previous", gameManager.panelUI, gameManager.PreviousScene);
        MakeButton("MainMenu", gameManager.panelUI, gameManager.MainMenu);
        gameManager.soundButton = MakeButton("Sound", null, gameManager.SoundButton).gameObject;
        // Sound and NoSound are root buttons; NoSound starts hidden, so at first only Sound is on
        // screen.
        gameManager.noSoundButton = MakeButton("NoSound", null, gameManager.NoSoundButton).gameObject;
        gameManager.noSoundButton.SetActive(false);

        GameController controller = Make("GameController").AddComponent<GameController>();
        controller.pieces = new GameObject[3];
        controller.tablePositions = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            controller.tablePositions[i] = Make("Slot" + i);
            // Slots stand two units apart along x: Slot0 at 0, Slot1 at 2 and Slot2 at 4.
            controller.tablePositions[i].transform.position = new Vector3(2 * i, 0, 0);
            controller.pieces[i] = Make("Piece" + i);
            // Each piece gets a collider and a Clicked component, and Screen prints the position
            // of any object that has Clicked.
            controller.pieces[i].AddComponent<BoxCollider>();
            controller.pieces[i].AddComponent<Clicked>();
            // Each piece's correct position is its own slot's position: Piece2 belongs at (4, 0,
            // 0).
            controller.correctPositions_0.Add(new Correct_Positions_0
            {
                pieceName = controller.pieces[i].name,
                piece = controller.pieces[i],
                correctPosition = new[] { controller.tablePositions[i].transform.position },
            });
        }
        // Checking is turned on only after all three entries are in the list.
        controller.checkPositions_0 = true;

        Make("DataManager").AddComponent<DataManager>();
    }
}
