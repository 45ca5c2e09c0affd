/*
 * Keeps its Rigidbody fully frozen until something tagged Player collides with it, then removes
 * all constraints so physics can move it.
 */
using UnityEngine;

public class Laci : MonoBehaviour {

    private Rigidbody myrigidbody;
	// Use this for initialization
	void Awake () {
        myrigidbody = GetComponent<Rigidbody>();
        myrigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
    void OnCollisionEnter(Collision target)
    {
        if (target.gameObject.tag == "Player")
        {
            myrigidbody.constraints = RigidbodyConstraints.None;
        }
    }
 }
