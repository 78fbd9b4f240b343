/*
 * Loads the scene named nextLevel when anything enters the trigger. It loads directly when the
 * target is just a new scene, and otherwise plays its sound first and loads through
 * MainMenu.LoadLevel.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {
	public string nextLevel;
	public bool nextLevelIsJustNewScene;
	// Use this for initialization
	void Awake () {
		if (nextLevel == null) {
			Debug.LogError("set nextLevel first");
		}
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (nextLevelIsJustNewScene) {
			Application.LoadLevel(nextLevel);
		} else {
			AudioSource audio = GetComponent<AudioSource>();
			audio.volume = PlayerPrefs.GetFloat("NoiseSlider");
			audio.Play();
			MainMenu.LoadLevel(nextLevel);
		}
	}
}
