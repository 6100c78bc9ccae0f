/*
 * Pushes the body once at start, sideways and possibly upward, randomly.
 */
using UnityEngine;

public class EinsFormula : MonoBehaviour {
	
	
	void Start () {
		this.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1,2) * 100,Random.Range(0,2) *100));
		
	}
}
