/*
 * Moves this object 15 units toward negative z, starting after five seconds.
 */
using UnityEngine;

public class BG_Camera : MonoBehaviour {
	
	void Start () {
        iTween.MoveBy(gameObject, iTween.Hash("z", -15, "easeType", "easeInOutExpo", "delay", 5, "speed", 5.0f));
	}
	
	void Update () {
	
	}
}
