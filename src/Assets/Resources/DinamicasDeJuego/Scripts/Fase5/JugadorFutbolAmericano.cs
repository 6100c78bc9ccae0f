/*
 * Tackler that knocks out the rival player. Its name, set by DynamicMontana, decides the target:
 * jugadorP1 only hits Jugador2 and jugadorP2 only hits Jugador1, through the target's child area
 * tagged areaKo. A hit frees the target's rotation, launches it in the direction the tackler faces
 * and knocks it out 0.03 s later. The hit flag blocks new hits for 1 s.
 */
using UnityEngine;

public class JugadorFutbolAmericano : MonoBehaviour {
	public DynamicMontana dMontana;
	private GameObject jugador;
	private int player = 1;
	private bool hit;
	private float force = 5000;
	// Use this for initialization
	void Start () {
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "areaKo" && !hit && name == "jugadorP1"){
			if(other.transform.parent.tag == "Jugador2"){
				jugador = other.transform.parent.gameObject;
				player = 2;
				Invoke("sendKo",0.03f);
				Invoke("newHit",1);
				hit = true;
				other.transform.parent.GetComponent<Rigidbody2D>().fixedAngle = false;
				if(transform.localScale.x > 0){
					// The horizontal force is 19000 toward the facing side, and the vertical force
					// is picked from 11000 to 20999 because integer Random.Range excludes the
					// maximum. The torque sign follows the same direction.
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(19000,Random.Range(11000,21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(force);
				}else{
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-19000,Random.Range(11000,21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(-force);
				}
			}
		}else if(other.tag == "areaKo" && !hit && name == "jugadorP2"){
			if(other.transform.parent.tag == "Jugador1"){
				jugador = other.transform.parent.gameObject;
				player = 1;
				Invoke("sendKo",0.03f);
				Invoke("newHit",1);
				hit = true;
				other.transform.parent.GetComponent<Rigidbody2D>().fixedAngle = false;
				if(transform.localScale.x > 0){
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(19000,Random.Range(11000,21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(force);
				}else{
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-19000,Random.Range(11000,21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(-force);
				}
			}
		}
	}
	void sendKo(){
		jugador.GetComponent<Jugador>().noquear(0);
	}
	void newHit(){
		hit = false;
	}
}
