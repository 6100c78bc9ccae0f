/*
 * Catches the opposing player when a tiger touches it: tigre2 acts on Jugador1, tigre1 on
 * Jugador2. The player is lifted to y 6, made kinematic and flagged as doingPower, then
 * TigerShoot.Aux is called.
 */
using UnityEngine;

public class TigerEffect : MonoBehaviour {
	public TigerShoot tiger;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter2D(Collision2D coll){
        if (coll.gameObject.tag == "Jugador1" && gameObject.name == "tigre2")
        {
			coll.gameObject.transform.position = new Vector3(coll.gameObject.transform.position.x,6,coll.gameObject.transform.position.z);
			coll.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			coll.gameObject.GetComponent<Jugador>().doingPower = true;
			tiger.Aux();
		}else if(coll.gameObject.tag == "Jugador2" && gameObject.name == "tigre1")
        {
			coll.gameObject.transform.position = new Vector3(coll.gameObject.transform.position.x,6,coll.gameObject.transform.position.z);
			coll.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			coll.gameObject.GetComponent<Jugador>().doingPower = true;
			tiger.Aux();
		}
	}
}
