/*
 * Spawns a copy of stone at this position every repeatRate seconds, beginning after one interval,
 * by rescheduling itself each time.
 */
using UnityEngine;

public class StoneThrower : MonoBehaviour {
	public GameObject stone;
	public float repeatRate = 5.0f;
	// Use this for initialization
	void Start () {
		Invoke("throwStone", repeatRate);
	}


	void Update () {

	}

	private void throwStone() {
		GameObject tmp = Instantiate(stone);
		tmp.transform.position = this.transform.position;
		Invoke("throwStone", repeatRate);
	}
}
