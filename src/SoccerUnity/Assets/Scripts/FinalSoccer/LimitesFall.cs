/*
 * Sends the ball or a player back into play when it touches this boundary; the ball's motion is
 * stopped and it drops from a random height above centre, and each player returns to its own side.
 */
using UnityEngine;

public class LimitesFall : MonoBehaviour {

	/// <summary>
	/// The collision and trigger handlers are identical, so the reset works whether or not this
	/// collider is a trigger.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag == "Balon"){
			coll.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			// Random.Range with floats includes both ends, so y lies between 0.5 and 2.5.
			coll.gameObject.transform.position = new Vector3(0,Random.Range(0.5f,2.5f),0);
		}else if(coll.gameObject.tag == "Jugador1"){
			coll.gameObject.transform.position = new Vector3(-4.5f,-2.7f,0);
		}
		else if(coll.gameObject.tag == "Jugador2"){
			coll.gameObject.transform.position = new Vector3(4.5f,-2.7f,0);
		}
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "Balon"){
			coll.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			coll.gameObject.transform.position = new Vector3(0,Random.Range(0.5f,2.5f),0);
		}else if(coll.gameObject.tag == "Jugador1"){
			coll.gameObject.transform.position = new Vector3(-4.5f,-2.7f,0);
		}
		else if(coll.gameObject.tag == "Jugador2"){
			coll.gameObject.transform.position = new Vector3(4.5f,-2.7f,0);
		}
	}
}
