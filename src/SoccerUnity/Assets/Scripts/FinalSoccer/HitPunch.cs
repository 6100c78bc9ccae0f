/*
 * Destroys its own GameObject half a second after it starts.
 */
using UnityEngine;

public class HitPunch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("DestroyTrap",0.5f);
	}
	
	void DestroyTrap () {
		DestroyObject(gameObject);
	}
	void OnCollisionEnter2D(Collision2D coll){
	
	}
}
