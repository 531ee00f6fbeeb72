using UnityEngine;

public class Neucleon : MonoBehaviour {

    Rigidbody body;

    public float forceMag = 1f;

	// Use this for initialization
	void Awake () {
        body = transform.GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // Pulls toward the parent's origin with a force that grows with distance, like a spring.
        body.AddForce(transform.localPosition * -forceMag);
	}
}
