// Tests of the main menu and its settings, and the level progress.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    // The MainMap scene: sliders, texts, splash panel and the level buttons, each with a "DisablePanel".
    static MainMenu Menu()
    {
        // The menu removes CursorButton when it detects a PC, and keeps it otherwise.
        Scene.Make("CursorButton");
        MainMenu menu = Scene.Make("Menu").Add<MainMenu>(m =>
        {
            m.gameObject.AddComponent<AudioSource>();
            m.MusicSlider = Scene.Make("MusicSlider").AddComponent<Slider>();
            m.NoiseSlider = Scene.Make("NoiseSlider").AddComponent<Slider>();
            m.languageText = Scene.Make("LanguageText").AddComponent<Text>();
            m.joystickText = Scene.Make("JoystickText").AddComponent<Text>();
            m.splashPanel = Scene.Make("SplashPanel");
            m.testNoise = new AudioClip();
            // One button per entry in Scene.Levels, in the same order, each with a DisablePanel
            // child that marks it locked.
            for (int i = 0; i < Scene.Levels.Length; i++)
            {
                GameObject button = Scene.Make("Level" + Scene.Levels[i]);
                Scene.Make("DisablePanel", button);
                m.LevelButton[i] = button.AddComponent<Button>();
            }
        });
        // The slider listeners are wired here, as a scene would wire them, so setting a slider
        // value calls the menu's handler.
        menu.MusicSlider.onValueChanged.AddListener(v => menu.musicVolumeChanged());
        menu.NoiseSlider.onValueChanged.AddListener(v => menu.noiseVolumeChanged());
        return menu;
    }

    [Fact]
    public void MenuReadsSettingsUnlocksLevelsSwapsAndLoads()
    {
        Scene.New();
        // The prefs are set before Menu() so the menu reads them when it starts.
        PlayerPrefs.SetFloat("MusicSlider", 0.3f);
        PlayerPrefs.SetFloat("NoiseSlider", 0.6f);
        PlayerPrefs.SetInt("Language", (int)MultiLanguage.LANGUAGE.DE);
        PlayerPrefs.SetInt("JoystickMode", (int)JoystickMode.MODE.JOYSTICK);
        PlayerPrefs.SetInt("Level", 2);
        MainMenu menu = Menu();
        Host.Step();
        Assert.Equal(0.3f, menu.MusicSlider.value);
        Assert.Equal(0.6f, menu.NoiseSlider.value);
        Assert.Equal("deutsch", menu.languageText.text);
        Assert.Equal("Joystick", menu.joystickText.text);
        // JOYSTICK mode on WindowsPlayer marks the game as on PC and removes CursorButton.
        Assert.True(JoystickMode.isOnPC);
        Assert.Null(GameObject.Find("CursorButton"));
        // Loading the saved slider values does not play the test noise.
        Assert.False(menu.GetComponent<AudioSource>().isPlaying);

        // The lock state is set only after some steps. Saved Level 2 then unlocks buttons 0 to 2
        // and locks button 3.
        Assert.True(menu.LevelButton[3].enabled);
        Host.Step(15);
        Assert.True(menu.LevelButton[2].enabled);
        Assert.False(menu.LevelButton[2].transform.Find("DisablePanel").gameObject.activeSelf);
        Assert.False(menu.LevelButton[3].enabled);
        Assert.True(menu.LevelButton[3].transform.Find("DisablePanel").gameObject.activeSelf);

        // Each swap flips the setting, shows it and saves it: DE becomes EN and JOYSTICK becomes
        // CURSOR.
        menu.swapLanguage();
        Assert.Equal("English", menu.languageText.text);
        Assert.Equal((int)MultiLanguage.LANGUAGE.EN, PlayerPrefs.GetInt("Language"));
        menu.swapJoystick();
        Assert.Equal("Cursor", menu.joystickText.text);
        Assert.Equal((int)JoystickMode.MODE.CURSOR, PlayerPrefs.GetInt("JoystickMode"));

        // Moving the noise slider saves its value and plays testNoise at that volume.
        menu.NoiseSlider.value = 0.9f;
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("NoiseSlider"));
        AudioSource audio = menu.GetComponent<AudioSource>();
        Assert.Same(menu.testNoise, audio.clip);
        Assert.Equal(0.9f, audio.volume);
        Assert.True(audio.isPlaying);

        // The tutorial button shows the splash panel and loads Tutorial. One step later the menu
        // object is gone.
        menu._Tutorial();
        Assert.True(menu.splashPanel.activeSelf);
        Assert.Equal("Tutorial", Application.loadedLevelName);
        Host.Step();
        Assert.True(menu == null);
    }

    [Fact]
    public void FirstStartSavesDefaults()
    {
        Scene.New();
        // With no prefs saved, the menu writes defaults. On Android it keeps CursorButton, and
        // only the first level is open.
        Application.platform = RuntimePlatform.Android;
        MainMenu menu = Menu();
        Host.Step(20);
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicSlider"));
        Assert.Equal((int)MultiLanguage.LANGUAGE.EN, PlayerPrefs.GetInt("Language"));
        Assert.Equal("Cursor", menu.joystickText.text);
        Assert.NotNull(GameObject.Find("CursorButton"));
        Assert.True(menu.LevelButton[0].enabled);
        Assert.False(menu.LevelButton[1].enabled);
    }

    [Fact]
    public void ReachingALevelsEndUnlocksTheNextAndGoesBackToMainMap()
    {
        Scene.New();
        Menu();
        Host.Step();
        // The menu runs one step and is then cleared, so the tiger and the level end are built in
        // a fresh scene.
        Host.Clear();
        TigerControl tiger = Scene.Tiger();
        NextLevel end = Scene.Make("End").Add<NextLevel>(n => { n.nextLevel = "PinkElephant"; n.gameObject.AddComponent<AudioSource>(); });
        Scene.Touch(end.gameObject, tiger.Player());
        // Ending a level whose next level is PinkElephant, index 1 in Scene.Levels, saves Level 1
        // and goes back to MainMap.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal("MainMap", Application.loadedLevelName);

        // Loading Tutorial, index 0, leaves the saved Level at 1.
        MainMenu.LoadLevel("Tutorial");
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));

        // The console is captured so the error line can be checked, and restored before the
        // asserts.
        StringWriter log = new StringWriter();
        TextWriter output = System.Console.Out;
        System.Console.SetOut(log);
        Application.loadedLevelName = null;
        // An unknown name logs "Error: Not Found Nowhere", loads MainMap instead and keeps the
        // saved Level.
        MainMenu.LoadLevel("Nowhere");
        System.Console.SetOut(output);
        Assert.Contains("Error: Not Found Nowhere", log.ToString());
        Assert.Equal("MainMap", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }
}
