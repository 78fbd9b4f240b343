/*
 * Throws a new stone from its own position every repeatRate plus 0.5 seconds. It sets the Throw
 * animation flag for the half second before each throw.
 */
using UnityEngine;

public class RoboKong : MonoBehaviour {
    public GameObject stone;
    private Animator anim;
    public float repeatRate = 5.0f;

	void Start () {
        anim = GetComponent<Animator>();
        Invoke("TakeStone1", repeatRate);
	}

    private void TakeStone1() {
        anim.SetBool("Throw", true);
        Invoke("throwStone", 0.5f);
    }

    private void throwStone() {
        anim.SetBool("Throw", false);
        GameObject tmp = Instantiate(stone);
        tmp.transform.position = this.transform.position;
        Invoke("TakeStone1", repeatRate);
    }
}
