/*
 * Runs the caged lion's talk. Its animator is taken from the lion object, and being given
 * SPECIAL_ITEM_4 starts a two-line conversation.
 */
using UnityEngine;

public class Prison : Talker {
	public GameObject lion;
	
	void Start () {
		
	}

	protected new void Awake() {
		base.Awake();
		anim = lion.GetComponent<Animator>();
	}
    
	void FixedUpdate () {
        base.FixedUpdate();
	}

	protected override string getNextMessage(bool newCollision) {
		// start conversation stuff
		if (newCollision) {
			// A new collision restarts at the first line. After the second line, null is returned,
			// which ends the lines.
			talkState = 0;
		}

		if (talkState == 0) {
			talkState++;
			return "Rette uns!";
		} else if (talkState == 1) {
			talkState++;
			return "Offne das Tor!";
		}		
		return null;
	}

	public override bool TakeItem(Cheese.ITEM_TYPE itemType) {
		if (itemType == Cheese.ITEM_TYPE.SPECIAL_ITEM_4) {
			StartTalking();
			return true;
		}
		return false;
	}
}
