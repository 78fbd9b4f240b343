/*
 * Drives the in-level HUD: hearts, coin counter, item buttons, quit box, game-over text and
 * on-screen control panels. Awake finds these by fixed object names, shows or hides the control
 * panels by platform and JoystickMode, loads the saved coin count and registers with the first
 * controller found on the PlayerScript-tagged object. Losing the last heart spends COINS_PER_HEART
 * coins for a new one when possible, otherwise ends the level. Item counts live only in this
 * instance, while coins are saved on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusPanel : MonoBehaviour {

	/// <summary>
	/// Coin value shown during the countdown animation; DecrementCoins steps it down to coins.
	/// </summary>
	private int decrementCounter = 0;
	// my controlled player gameobject
	protected TigerControl tigerScript;
	protected FlyingElephant elephantScript;
	protected Car carScript;
	protected Ufo ufoScript;
	protected GameOverCounterAndHelper gameOverCounterAndHelper;

	// game objects
	public Text cheeseText;
	public Image cheeseImage; // should blink, when decrementCounter is active
	private Text positionText;
	public Text gameOverText;

	/// <summary>
	/// Hearts left, from 0 to 5; hearts with an index below lifeCounter are shown.
	/// </summary>
	protected int lifeCounter = 5;
	public Image hearth1, hearth2, hearth3, hearth4, hearth5;
	private Image[] hearths = new Image[5];
	
	public const int COINS_PER_HEART = 10;
	private int coins;
	
	public Button itemButton1, itemButton2, itemButton3, itemButton4;
	private Button[] itemButtons = new Button[4];
	public GameObject quitMessageBox;
	public GameObject rightPanel;
	public GameObject leftPanel;
	public GameObject rightPanel_2nd;
	public GameObject leftPanel_2nd;
	/// <summary>
	/// Count per ITEM_TYPE, indexed by its integer value.
	/// </summary>
	private int[] itemCounter = new int[4];
	
	protected void Awake() {
		
		hearths[0] = hearth1 = GameObject.Find("HearthImage0").GetComponent<Image>();
		hearths[1] = hearth2 = GameObject.Find("HearthImage1").GetComponent<Image>();
		hearths[2] = hearth3 = GameObject.Find("HearthImage2").GetComponent<Image>();
		hearths[3] = hearth4 = GameObject.Find("HearthImage3").GetComponent<Image>();
		hearths[4] = hearth5 = GameObject.Find("HearthImage4").GetComponent<Image>();

		itemButtons[0] = itemButton1 = GameObject.Find("ItemButton1").GetComponent<Button>();
		itemButtons[1] = itemButton2 = GameObject.Find("ItemButton2").GetComponent<Button>();
		itemButtons[2] = itemButton3 = GameObject.Find("ItemButton3").GetComponent<Button>();
		itemButtons[3] = itemButton4 = GameObject.Find("ItemButton4").GetComponent<Button>();

		rightPanel = GameObject.Find("RightPanel");
		leftPanel = GameObject.Find("LeftPanel");
		rightPanel_2nd = GameObject.Find("RightPanel_2nd");
		leftPanel_2nd = GameObject.Find("LeftPanel_2nd");

		// A missing RightPanel or LeftPanel is looked up under its Sky and then its Car name; the
		// _2nd panels have no fallback.
		if (rightPanel == null) {
			rightPanel = GameObject.Find("RightPanelSky");
		}
		
		if (leftPanel == null) {
			leftPanel = GameObject.Find("LeftPanelSky");
		}
		
		if (rightPanel == null) {
			rightPanel = GameObject.Find("RightPanelCar");
		}
		
		if (leftPanel == null) {
			leftPanel = GameObject.Find("LeftPanelCar");
		}

		quitMessageBox = GameObject.Find("QuitMessageBoxPanel");

		cheeseText = GameObject.Find("CheeseText").GetComponent<Text>();
		cheeseImage = GameObject.Find("CheeseImage").GetComponent<Image>();
		gameOverText = GameObject.Find("GameOverText").GetComponent<Text>();


		gameOverText.enabled = false;
		quitMessageBox.SetActive(false);
	
		// itemCounter starts at zero, so on a fresh panel every found item button starts hidden
		// until IncrementItem shows it.
		for (int i = 0; i < itemButtons.Length; i++) {
			if (itemButtons[i] != null && itemCounter[i] <= 0) {
				itemButtons[i].gameObject.SetActive(false);
			}
		}

		// find the player gameobject and get the controller
		GameObject gameOverCounterAndHelperGameObj = GameObject.Find("GameOverCounterAndHelper");	
		gameOverCounterAndHelper = gameOverCounterAndHelperGameObj.GetComponent<GameOverCounterAndHelper>();

		// On Windows all four touch panels are hidden; elsewhere the first pair stays only in
		// BUTTONS mode and the _2nd pair only in CURSOR mode.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			if (rightPanel != null) {
		        rightPanel.SetActive(false);
			}
			if (leftPanel != null) {
		        leftPanel.SetActive(false);
			}
			if (rightPanel_2nd != null) {
		        rightPanel_2nd.SetActive(false);
			}
			if (leftPanel_2nd != null) {
		        leftPanel_2nd.SetActive(false);
			}
			JoystickMode.isOnPC = true;
		} else {
			if (JoystickMode.mode != JoystickMode.MODE.BUTTONS) {
				if (rightPanel != null) {
			        rightPanel.SetActive(false);
				}
				if (leftPanel != null) {
			        leftPanel.SetActive(false);
				}
			}
			if (JoystickMode.mode != JoystickMode.MODE.CURSOR) {
				if (rightPanel_2nd != null) {
			        rightPanel_2nd.SetActive(false);
				}
				if (leftPanel_2nd != null) {
			        leftPanel_2nd.SetActive(false);
				}
			}
			JoystickMode.isOnPC = false;
		}

		if (!PlayerPrefs.HasKey("Coins")) {
			PlayerPrefs.SetInt("Coins", 0);
		}
		coins = PlayerPrefs.GetInt("Coins");
		cheeseText.text = coins.ToString();

		// At most one of the four controller fields ends up set, since each later type is tried
		// only when the earlier ones are missing; that controller receives this panel through
		// setStatusPanel.
		if (tigerScript == null) {
			GameObject player = GameObject.FindGameObjectWithTag("PlayerScript");
			tigerScript = player.GetComponent<TigerControl>();
		}


		if (tigerScript != null) {
			tigerScript.setStatusPanel(this);
			return;
		}

		if (elephantScript == null) {
			GameObject player = GameObject.FindGameObjectWithTag("PlayerScript");
			elephantScript = player.GetComponent<FlyingElephant>();
		}

		if (elephantScript != null) {
			elephantScript.setStatusPanel(this);
			return;
		}
		
		if (carScript == null) {
			GameObject player = GameObject.FindGameObjectWithTag("PlayerScript");
			carScript = player.GetComponent<Car>();
		}
		
		if (carScript != null) {
			carScript.setStatusPanel(this);
			return;
		}
	
		if (ufoScript == null) {
			GameObject player = GameObject.FindGameObjectWithTag("PlayerScript");
			ufoScript = player.GetComponent<Ufo>();
		}
	
		if (ufoScript != null) {
			ufoScript.setStatusPanel(this);
		} else {
			Debug.Log("No Control Script found");
		}
		
	}
	
	/// <summary>
	/// Returns false only on game over. Example: with one heart and 23 coins the last heart is
	/// hidden, coins drop to 13 and are saved, the counter animates from 23 down to 13, and a heart
	/// returns after 2.2 seconds; with 9 coins the game-over text shows and MainMap loads after 4
	/// seconds.
	/// </summary>
	public bool DecrementLife() {
		if (lifeCounter > 0) {
			lifeCounter --;
			if (gameOverCounterAndHelper != null) gameOverCounterAndHelper.SetHeartOfActualLevel(lifeCounter, coins);
			hearths[lifeCounter].enabled = false;
		}

		if (lifeCounter == 0) {
			if (coins >= COINS_PER_HEART) {
				decrementCounter = coins;
				coins -= COINS_PER_HEART;
				PlayerPrefs.SetInt("Coins", coins);
				DecrementCoins();
				Invoke("IncrementLife", 2.2f);
				return true;
			} else {
				gameOverText.enabled = true;
				if (gameOverCounterAndHelper != null) gameOverCounterAndHelper.IncrementgameOversOfActualLevel();
				Invoke("GoToMainMenu", 4.0f);
				return false;
			}
		}
		
		return true; // valid heart
	}
	
	/// <summary>
	/// Repeats every 0.2 seconds, hiding the coin image on even values and showing it on odd ones,
	/// until the shown value reaches coins; the image is left visible at the end.
	/// </summary>
	private void DecrementCoins() {
		decrementCounter --;
		if (decrementCounter % 2 == 0) {
			cheeseImage.enabled = false;
		} else {
			cheeseImage.enabled = true;
		}
		cheeseText.text = "" + decrementCounter;
		if (decrementCounter > coins) {
			Invoke("DecrementCoins", 0.2f);
		} else {
			cheeseImage.enabled = true;
		}
	}

	/// <summary>
	/// Shows the heart at index lifeCounter before counting it, so with 2 hearts it shows
	/// hearths[2] and sets 3; with all five it returns false and changes nothing.
	/// </summary>
	public bool IncrementLife() {
		if (lifeCounter < hearths.Length) {
			hearths[lifeCounter].enabled = true;
			lifeCounter ++;
			if (gameOverCounterAndHelper != null) gameOverCounterAndHelper.SetHeartOfActualLevel(lifeCounter, coins);
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Each coin is saved at once, so the total carries across levels and restarts.
	/// </summary>
	public void IncrementCheese() {
		coins ++;
		cheeseText.text = "" + coins;
		PlayerPrefs.SetInt("Coins", coins);
	}
	
	public void setPositions(int pos) {
		if (positionText == null) {
			positionText = GameObject.Find("PositionText").GetComponent<Text>();
		}
		positionText.text = "" + pos;
	}
	
	public void ShowGiveUpMessageBox() {
	    quitMessageBox.SetActive(true);
	}
	
	public void GoToMainMenu() {
		Debug.Log("Back to MainMap");
	    quitMessageBox.SetActive(false);
	    Application.LoadLevel("MainMap");
	}
	
	public void GoBackToGame() {
		Debug.Log("Back to Game");
	    quitMessageBox.SetActive(false);
	}

	public void IncrementItem(Cheese.ITEM_TYPE item) {
		itemCounter[(int) item] ++;
		// A collected item always makes its button visible, labelled with the new count.
		itemButtons[(int) item].gameObject.SetActive(true);
		Text itemText = itemButtons[(int) item].GetComponentInChildren<Text>();
		itemText.text = "" +  itemCounter[(int) item];
	}

	public void DecrementItem(Cheese.ITEM_TYPE item) {
		itemCounter[(int) item] --;
		Text itemText = itemButtons[(int) item].GetComponentInChildren<Text>();
		itemText.text = "" +  itemCounter[(int) item];
		// The button hides when the count reaches zero, which also disables the Ctrl shortcut in
		// Update.
		if (itemCounter[(int) item] <= 0) {
			itemButtons[(int) item].gameObject.SetActive(false);
		}
	}
	
	public void Update() {
		if (Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl)) {
			// Either Ctrl key throws a bomb, but only while the bomb button is visible.
			if (itemButtons[(int) Cheese.ITEM_TYPE.CHEESE_BOMB_ITEM1].gameObject.activeSelf) {
				ClickItemCheeseBomb();
			}
		}
	}

	public void ClickItemCheeseBomb() {
		// Only the tiger and elephant controllers throw bombs; with a car or ufo controller the
		// click does nothing.
		if (tigerScript != null) {
			DecrementItem(Cheese.ITEM_TYPE.CHEESE_BOMB_ITEM1);
			tigerScript.ThrowCheeseBomb();
		}
		if (elephantScript != null) {
			DecrementItem(Cheese.ITEM_TYPE.CHEESE_BOMB_ITEM1);
			elephantScript.ThrowCheeseBomb();
			}
	}
	
	public void ClickItemBanana() {
		if (tigerScript != null) {
			// The item is used up only when the controller accepts it.
			if (tigerScript.TryToGiveItem(Cheese.ITEM_TYPE.BANANA_ITEM_2)) {
				DecrementItem(Cheese.ITEM_TYPE.BANANA_ITEM_2);
			}
		}
	}
	
	public void ClickItemCoffee() {
		if (tigerScript != null) {
			if (tigerScript.TryToGiveItem(Cheese.ITEM_TYPE.COFFEE_ITEM_3)) {
				DecrementItem(Cheese.ITEM_TYPE.COFFEE_ITEM_3);
			}
		}
	}
	
	public void ClickItem4() {
		if (tigerScript != null) {
			if (tigerScript.TryToGiveItem(Cheese.ITEM_TYPE.SPECIAL_ITEM_4)) {
				DecrementItem(Cheese.ITEM_TYPE.SPECIAL_ITEM_4);
			}
		}
	}
}
