/*
 * When a collider tagged PlayerBody enters this trigger, calls FadeAnim on the GameManager found
 * by object name in Start.
 */
using UnityEngine;

public class WaterTrigger : MonoBehaviour {

    private GameManager gm;

	void Start () {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void OnTriggerEnter (Collider target)
    {
        if (target.tag == "PlayerBody")
        {
            gm.FadeAnim();
        }
    }

}
