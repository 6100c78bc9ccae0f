/*
 * When the ball touches this child collider, it is pushed sideways away from the object with a
 * downward component. The AI_Noob on Jugador2's parent is also told to move.
 */
using UnityEngine;

public class Move_Ball : MonoBehaviour {

	private float valor = 300f;

	AI_Noob Ai(){
		return transform.parent.GetComponent<AI_Noob>();
	}

	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.tag == "Balon"){
			AI_Noob IA = Ai ();

			if(IA != null && transform.parent.tag == "Jugador2"){
				StartCoroutine(IA.MoveTime(IA.PlayerDireccion, 0.3f));
			}

			// The push direction comes from which side of this object the ball is on: force (-300,
			// -100) to the left, (300, -100) to the right.
			if(other.transform.position.x < transform.position.x)
				other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-valor, -100));
			else
				other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(valor, -100));
		}
	}
}
