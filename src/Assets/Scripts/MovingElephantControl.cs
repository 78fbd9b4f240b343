/*
 * Swaps a flying elephant for a standing one. Once the flying elephant enters this trigger and its
 * buttons can be disabled, it slides toward the hidden elephant at 0.2 units per physics step.
 * When it is within 0.1, the tiger and elephant appear and the flying one is hidden.
 */
using UnityEngine;

public class MovingElephantControl : MonoBehaviour {
    public GameObject tiger;
    public GameObject flyingElephant;
    public GameObject elephant;
    /// <summary>
    /// 0 is waiting for the trigger, 1 is flying in, and 2 is done. No step leaves state 2.
    /// </summary>
    private int state;
	
    void Awake() {
        tiger.SetActive(false);
        elephant.SetActive(false);
    }

    void FixedUpdate() {
        if (state == 1) {
            flyingElephant.transform.position = Vector2.MoveTowards(flyingElephant.transform.position, elephant.transform.position, 0.2f);
            if (Vector2.Distance(elephant.transform.position, flyingElephant.transform.position) < 0.1f) {
                state = 2;
                tiger.SetActive(true);
                elephant.SetActive(true);
                flyingElephant.SetActive(false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (state == 0  &&  flyingElephant == collider.gameObject &&  flyingElephant.GetComponent<FlyingElephant>().DisableButtons()) {
            state = 1;
        }
    }
}
