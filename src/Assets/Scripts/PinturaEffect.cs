/*
 * Destroys the paint 0.1 s after the ball hits it faster than 7, telling the dDoli owner first if
 * it is set.
 */
using UnityEngine;

public class PinturaEffect : MonoBehaviour {

	public DynamicDoli dDoli;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter2D (Collision2D coll) {
		if (coll.gameObject.tag == "Balon") {
			if (coll.relativeVelocity.magnitude > 7f) {
				Invoke ("Destruir", 0.1f);
			}
		}
	}

	void Destruir(){
		if (dDoli) {
			dDoli.PinturaDestruida ();
		}
		Object.DestroyObject (gameObject);
	}
}
