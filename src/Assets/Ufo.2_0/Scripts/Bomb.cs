/*
 * Explodes on its first trigger contact: plays its sound at the saved noise volume and its
 * particles, then destroys itself after the particle duration. Each contact with a Wall, Coin or
 * Enemy destroys that object after 0.2 seconds.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

    public AudioClip explosion;
	bool exploding = false;

	void Start () {
	}
	
	void OnTriggerEnter2D (Collider2D collider) {
		if (!exploding) {
			exploding = true;
			Explode();
		}

		if (collider.gameObject.CompareTag("Wall") ||
		    collider.gameObject.CompareTag("Coin") ||
	 collider.gameObject.CompareTag("Enemy")) {
			Destroy(collider.gameObject, 0.2f);
		}
	}

	private void Explode() {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
        audioSource.Play();
		ParticleSystem pSystem = GetComponent<ParticleSystem>();
		pSystem.Play();
		Destroy(gameObject, pSystem.duration);
	}

}
