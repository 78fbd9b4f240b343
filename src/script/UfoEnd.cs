/*
 * Plays the closing scene. Two seconds after Awake the UFO flies to a target, then shows seven
 * lines in turn with a typewriter effect, then loads "MainMap" five seconds after the last line
 * closes. The state moves from START to FLY, TALK and END. A three-state mouse tracker turns a
 * held key or button into one click per press. The message panel and its text are static, so they
 * are looked up once and shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UfoEnd : MonoBehaviour {
	
	/// <summary>
	/// Static so the first instance to wake finds and hides the panel, and later instances reuse
	/// it.
	/// </summary>
	private static GameObject messagePanel;
	
	private static Text messageText;
	
	public GameObject flyTargetlPosition;

	/// <summary>
	/// Full text of the current message, revealed up to actualIndex characters.
	/// </summary>
	private string actualText;
	private int actualIndex;
	private float delay;
	
	
	private enum STATE {START, FLY, TALK, END}
	private enum MOUSE {UP, CLICKED, DOWN}
	
	private STATE state;
	private MOUSE mouse;
	
	/// <summary>
	/// Index of the next line for getNextMessage. Values 0 to 6 each give one line, and 7 or more
	/// give null.
	/// </summary>
	private int talkState;

	private void Awake(){
		if(messagePanel == null){
			messagePanel = GameObject.FindGameObjectWithTag("MessagePanel");
			if(messagePanel != null){
				messageText = GameObject.Find("MessageText").GetComponent<Text>();
				messagePanel.SetActive(false);
			}
		}
		Invoke("UfoStart",2.0f);
	}
	
	private void UfoStart(){
		state = STATE.FLY;
	}
	
	private void UfoLeaveToEnd(){
		Application.LoadLevel("MainMap");
	}
	
	
	private bool GetKeyOrMousePressed(){
		// Counts as pressed while the left mouse button is held, or on a frame where any key goes
		// down.
		return Input.GetMouseButton(0) || Input.anyKeyDown;
	}
	
	/// <summary>
	/// Consumes a pending click by moving it to DOWN, so one press is read only once until release
	/// sets UP again.
	/// </summary>
	private bool GetMouseClicked(){
		if(mouse == MOUSE.CLICKED){
			mouse = MOUSE.DOWN;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Drops a pending click so the press that opened a message cannot skip its text at once.
	/// </summary>
	private void ResetMouseClick(){
		if(mouse == MOUSE.CLICKED){
			mouse = MOUSE.DOWN;
		}
	}
	
	/// <summary>
	/// UP goes to CLICKED on a press and DOWN goes to UP on release. Only GetMouseClicked or
	/// ResetMouseClick moves CLICKED to DOWN.
	/// </summary>
	private void UpdateMouse(){
		if(mouse == MOUSE.UP){
			if(GetKeyOrMousePressed()){
				mouse = MOUSE.CLICKED;
			}
		}else if(mouse == MOUSE.DOWN){
			if(!GetKeyOrMousePressed()){
				mouse = MOUSE.UP;
			}
		}
	}
	
	void FixedUpdate () {
		if(state == STATE.FLY){
			// Moves at most 0.1 units per physics step toward the target.
			transform.position = Vector2.MoveTowards(transform.position, new Vector2(flyTargetlPosition.transform.position.x, flyTargetlPosition.transform.position.y), 0.1f);
			// Only height is checked, with 0.1 of slack, since MoveTowards may stop just short of
			// the target.
			if (transform.position.y >= flyTargetlPosition.transform.position.y - 0.1f){
				AudioSource audioSource = GetComponent<AudioSource>();
				audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
				audioSource.Play();
				string text = getNextMessage(true);
				openMessagePanel(text);
				state = STATE.TALK;
			}
		}else if(state == STATE.TALK){
			UpdateMouse();
			if(actualIndex < actualText.Length){
				// A click while the text is typing shows the whole message, and a later click
				// closes it.
				if(GetMouseClicked()){
					actualIndex = actualText.Length;
					messageText.text = actualText;
				}else{
					// In FixedUpdate deltaTime is the fixed step, so with a step above 0.01s one
					// character is added each step.
					delay = delay + Time.deltaTime;
					if(delay > 0.01f){
						delay = 0;
						actualIndex++;
						messageText.text = actualText.Substring(0, actualIndex);
					}
				}
			}else{
				if(GetMouseClicked()){
					closeMessagePanel();
				}
			}
		}
	}
	
	private void closeMessagePanel(){
		// Closing a message opens the next one. After the last line the panel hides, the scene is
		// left after 5s, and END stops all further updates.
		string text = getNextMessage(false);
		if(text != null){
			openMessagePanel(text);
		}else{
			messagePanel.SetActive(false);
			
			Invoke("UfoLeaveToEnd",5.0f);
			
			state = STATE.END;
		}
	}
	
	public void openMessagePanel(string text){
		Debug.Log("Talk "+text);
		
		ResetMouseClick();
		
		if(messagePanel != null){
			messagePanel.SetActive(true);
			actualText = text;
			// Starts with the first character showing, and FixedUpdate reveals the rest.
			actualIndex = 1;
			messageText.text = actualText.Substring(0, actualIndex);
			delay = 0;
		}
		
	}
	
	protected string getNextMessage(bool newCollision){
		if(talkState == 0){
			talkState++;
			return MultiLanguage.get("Und so konnte der böse Zentralcomputer auf dem Mond besiegt werden!","And so the evil central computer was defeated");
			
		}else if(talkState == 1){
			talkState++;
			return MultiLanguage.get("Und all der Käse war gerettet!","And all the cheese could get saved!");
			
		}else if(talkState == 2){
			talkState++;
			return MultiLanguage.get("Hier endet nun die Legende des letzten Käsejägers!","Here ends now the story of last cheesehunter!");
			
		}else if(talkState == 3){
			talkState++;
			return MultiLanguage.get("Das Spiel ist jetzt zu Ende!","This is the end of the game.");
			
		}else if(talkState == 4){
			talkState++;
			return MultiLanguage.get("Ihr dürft jetzt einen Kaffee trinken gehen!","You should now go to drink a coffee!");
			
		}else if(talkState == 5){
			talkState++;
			return MultiLanguage.get("Oder ihr könntet einen Käse essen gehen!","Or you could go and eat a cheese!");
			
		}else if(talkState == 6){
			talkState++;
			return MultiLanguage.get("ENDE","The End");
			
		}
		return null;
	}
	

}
