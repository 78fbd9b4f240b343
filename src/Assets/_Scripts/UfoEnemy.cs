/*
 * An enemy UFO that fires a laser bomb every 5 seconds, catches the player's UFO on contact, and
 * is removed once it falls more than D units behind that UFO. A hit from the player's laser plays
 * an explosion and a sound, shrinks it to zero scale and destroys it half a second later. The
 * active flag then stops further shots and collisions during that delay.
 */
using UnityEngine;

public class EnemyUfo : MonoBehaviour {
	protected Ufo tigerUfo;
	public GameObject recoveryPoint;
	public GameObject laserBomb;
	public float laserSpeedX = -8f;
	public GameObject explosion;
	private const float D = 20f;
	bool active = true;

	protected void Awake() {
		GameObject ufoControl = GameObject.Find("TigerUfo");
		tigerUfo = ufoControl.GetComponent<Ufo>();
		if (recoveryPoint == null) {
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		Invoke("LaserFire", 5f);
	}

	private void OnTriggerEnter2D(Collider2D collider) {
		if(!active) { return; }
		if (collider.gameObject.CompareTag("PlayerScript") || collider.gameObject.CompareTag("Player")) {
			tigerUfo.Catched(recoveryPoint.transform.position);
		} else if (collider.gameObject.CompareTag("LaserTiger")) {
			GameObject ex = Instantiate(explosion, new Vector3(transform.position.x, transform.position.y, transform.position.z + 1f), Quaternion.identity);
			ParticleSystem particle = ex.GetComponent<ParticleSystem>();
			particle.Play();
			AudioSource audioSource = GetComponent<AudioSource>();
			audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
			audioSource.Play();
			Destroy(collider.gameObject, 0.1f);
			// Zero scale hides it at once while its sound plays until the delayed destroy.
			transform.localScale = new Vector3(0f, 0f, 0f);
			Destroy(gameObject, 0.5f);
			active = false;
		}
	}

	void LaserFire() {
		if (!active) { return; }
		// Spawns 0.5 below the UFO at z -3.1 and travels horizontally at laserSpeedX.
		Vector3 pos = new Vector3(transform.position.x, transform.position.y - 0.5f, -4f + 0.9f);
		GameObject laser = Instantiate(laserBomb, pos, Quaternion.identity);
		laser.GetComponent<Rigidbody2D>().velocity =  new Vector2 (laserSpeedX, 0f);
		Invoke("LaserFire", 5f);
	}

	void Update() {
		if (transform.position.x < tigerUfo.transform.position.x - D) {
			Destroy(gameObject);
		}
	}

}
