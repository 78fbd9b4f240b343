/*
 * Runs the start menu plus a language helper. Start copies saved volumes, language and joystick
 * mode from PlayerPrefs into the UI, records level names from the button names, and after 0.3
 * seconds unlocks level buttons up to the saved progress. Volume handlers save each change and
 * play a test sound, swap handlers cycle and save settings, and scene handlers show the splash
 * panel and load a scene. LoadLevel is static and needs levelNames, which holds nulls until some
 * MainMenu has run Start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public static class MultiLanguage {

	/// <summary>
	/// Returns the German text only when language is DE; EN and any other value fall back to the
	/// English text.
	/// </summary>
	public static string get(string de, string en) {
		switch (language) {
			case LANGUAGE.DE:
				return de;
			case LANGUAGE.EN:
			default:
				return en;
		}
	}

	public static LANGUAGE language = LANGUAGE.EN;
	public enum LANGUAGE {
		DE = 0,
		EN = 1
	}

}

public class MainMenu : MonoBehaviour {

public Slider MusicSlider, NoiseSlider;
public Text languageText, joystickText;
public GameObject splashPanel;

const int NOF_BUTTONS = 10;  // number of level buttons

public Button[] LevelButton = new Button[NOF_BUTTONS];
/// <summary>
/// Static so that LoadLevel can use it without a menu instance.
/// </summary>
public static string[] levelNames = new string[NOF_BUTTONS]; // trick: filled with names of the LevelButtons

AudioSource audioSource;
 public AudioClip testMusic, testNoise;
/// <summary>
/// Set when a saved volume differs from the slider's value, so the next volume handler call saves
/// without playing a test sound; one flag serves both sliders.
/// </summary>
private bool sliderChangedFromPreferencesFlag = false;


	void Start(){

		splashPanel.SetActive(false);
		
		audioSource = GetComponent<AudioSource>();
		
		if (PlayerPrefs.HasKey("MusicSlider")) {
		    float musicSliderFromPreferences = PlayerPrefs.GetFloat("MusicSlider");

		    if (MusicSlider.value != musicSliderFromPreferences) {
		    	sliderChangedFromPreferencesFlag = true;
		    }
		    MusicSlider.value = musicSliderFromPreferences;

		} else {
			PlayerPrefs.SetFloat("MusicSlider", 1.0f); // set init value volume
		}

		if (PlayerPrefs.HasKey("NoiseSlider")) {
		    float noiseSliderFromPreferences = PlayerPrefs.GetFloat("NoiseSlider");

		    if (NoiseSlider.value != noiseSliderFromPreferences) {
		    	sliderChangedFromPreferencesFlag = true;
		    }
		    NoiseSlider.value = noiseSliderFromPreferences;

		} else {
			PlayerPrefs.SetFloat("NoiseSlider", 1.0f); // set init value volume
		}


		if (PlayerPrefs.HasKey("Language")) {
		    // The stored int is cast straight to the enum without a range check.
		    MultiLanguage.language = (MultiLanguage.LANGUAGE) PlayerPrefs.GetInt("Language");
		} else {
			PlayerPrefs.SetInt("Language", (int) MultiLanguage.language);
		}

		if (MultiLanguage.language == MultiLanguage.LANGUAGE.EN) {
			languageText.text = "English";
		} else {
			languageText.text = "deutsch";
		}


		if (PlayerPrefs.HasKey("JoystickMode")) {
		    JoystickMode.mode = (JoystickMode.MODE) PlayerPrefs.GetInt("JoystickMode");

		} else {
			PlayerPrefs.SetInt("JoystickMode", (int) JoystickMode.mode);
		}

		if (JoystickMode.mode == JoystickMode.MODE.CURSOR) {
			joystickText.text = "Cursor";

		} else if (JoystickMode.mode == JoystickMode.MODE.BUTTONS) {
			joystickText.text = "Buttons";

		} else {
			joystickText.text = "Joystick";
		}

		for (int i = 0; i < MainMenu.NOF_BUTTONS; i++) {
			// Drops the first five characters of each button's name; every name needs at least
			// five characters, or Substring throws.
			MainMenu.levelNames[i] = LevelButton[i].name.Substring(5, LevelButton[i].name.Length-5);
		}

		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			GameObject.Find("CursorButton").SetActive(false); // no joystick available
			JoystickMode.isOnPC = true;
		}

		Invoke("ShowLevels", 0.3f);

  	}

public void ShowLevels() {

	// GetInt gives 0 when no level is saved, so the first button is always enabled; with 2 saved,
	// buttons 0 to 2 are enabled and the rest show their DisablePanel.
	int reachedLevel = PlayerPrefs.GetInt("Level");

	for (int i = 0; i < MainMenu.NOF_BUTTONS; i++) {

		// Search for a child named "DisablePanel"
		Transform DisablePanelTrans = LevelButton[i].transform.Find("DisablePanel");
		GameObject DisablePanel = null;
		if (DisablePanelTrans != null) {
			DisablePanel = DisablePanelTrans.gameObject;
		}

		if (i <= reachedLevel) {
			LevelButton[i].enabled = true;
			if (DisablePanel != null) {
				DisablePanel.SetActive(false);
			}
		} else {
			LevelButton[i].enabled = false;
			if (DisablePanel != null) {
				DisablePanel.SetActive(true);
			}
		}
	}
}	// ShowLevels


public static void LoadLevel(string level) {
	Debug.Log("Go to "+level);
	// A found level with a higher index than the saved one becomes the new saved progress; a name
	// not in levelNames is logged, and both paths load MainMap.
	int reachedLevel = PlayerPrefs.GetInt("Level");
	for (int i = 0; i < MainMenu.NOF_BUTTONS; i++) {
		if (MainMenu.levelNames[i].CompareTo(level) == 0) {
			if (i > reachedLevel) {
				PlayerPrefs.SetInt("Level", i); // increment level
			}
            Application.LoadLevel("MainMap");
			return;
		}
	}

    Debug.LogError("Not Found "+level);
    Application.LoadLevel("MainMap");
}


	public void musicVolumeChanged() {

		float musicSlider = MusicSlider.value;
		PlayerPrefs.SetFloat("MusicSlider", musicSlider);

		if (sliderChangedFromPreferencesFlag) {
			sliderChangedFromPreferencesFlag = false;
			return;
		}

		// Plays the matching test clip at the new slider value so the chosen volume can be heard.
		audioSource.clip = testMusic;
		audioSource.volume = musicSlider;
        audioSource.Play();
	}

	public void noiseVolumeChanged() {

		float noiseSlider = NoiseSlider.value;
		PlayerPrefs.SetFloat("NoiseSlider", noiseSlider);

		if (sliderChangedFromPreferencesFlag) {
			sliderChangedFromPreferencesFlag = false;
			return;
		}

		audioSource.clip = testNoise;
		audioSource.volume = noiseSlider;
        audioSource.Play();
	}

	public void quit() {
		Application.Quit();
	}

	public void swapLanguage() {

		if (MultiLanguage.language == MultiLanguage.LANGUAGE.EN) {
			MultiLanguage.language = MultiLanguage.LANGUAGE.DE;
			languageText.text = "deutsch";

		} else {
			MultiLanguage.language = MultiLanguage.LANGUAGE.EN;
			languageText.text = "English";
		}

		PlayerPrefs.SetInt("Language", (int) MultiLanguage.language);

	}

	public void swapJoystick() {

		// Cycles JOYSTICK to CURSOR to BUTTONS and back; any other mode goes to JOYSTICK, and the
		// choice is saved.
		if (JoystickMode.mode == JoystickMode.MODE.JOYSTICK) {
			JoystickMode.mode = JoystickMode.MODE.CURSOR;
			joystickText.text = "Cursor";
		} else if (JoystickMode.mode == JoystickMode.MODE.CURSOR) {
			JoystickMode.mode = JoystickMode.MODE.BUTTONS;
			joystickText.text = "Buttons";
		} else {
			JoystickMode.mode = JoystickMode.MODE.JOYSTICK;
			joystickText.text = "Joystick";
		}
		PlayerPrefs.SetInt("JoystickMode", (int) JoystickMode.mode);
	}

	/// <summary>
	/// Each scene handler activates the splash panel and then loads its scene by name, so each name
	/// must match a scene in the build.
	/// </summary>
	public void _Tutorial() {
		splashPanel.SetActive(true);
		Application.LoadLevel("Tutorial");
	}

	public void _PinkElephant() {
		splashPanel.SetActive(true);
		Application.LoadLevel("PinkElephant");
	}

	public void _FlyInTheSky() {
		splashPanel.SetActive(true);
		Application.LoadLevel("FlyInTheSky");
	}

	public void _TheCheeseMaster() {
		splashPanel.SetActive(true);
		Application.LoadLevel("MasterOfCheese");
	}

	public void _IceBearBar() {
		splashPanel.SetActive(true);
		Application.LoadLevel("IceBearBar");
	}

	public void _SharkSea() {
		splashPanel.SetActive(true);
		Application.LoadLevel("SharkSea");
	}

	public void _CloudLion() {
		splashPanel.SetActive(true);
		Application.LoadLevel("CloudLion");
	}

	public void _FireCar() {
		splashPanel.SetActive(true);
		Application.LoadLevel("RoadTrip");
	}

	public void _Space() {
		splashPanel.SetActive(true);
		Application.LoadLevel("SpaceShip");
	}

	public void _MoonBase() {
		splashPanel.SetActive(true);
		Application.LoadLevel("MoonBase");
	}
}
