/*
 * Drives a falling projectile that explodes on contact. Half a second after Start it turns off
 * collisions between the Elementos and Jugador2 layers for the whole physics world. The first time
 * it reaches y <= -2.71 it is set rolling left at 1 unit per second. Hitting Jugador1 or the ball
 * spawns a short-lived explosion, plays sounds and pushes the target away; the player is also hit
 * with Dracula(30) and made to bleed.
 */
using UnityEngine;

    public class IgnoreCollision : MonoBehaviour
    {
GameObject jugador2;
public GameObject cabeza;
public GameObject explosion;	
public GameObject balon;
float fuerza=2000f;
Jugador jugador1;
bool terrain;
Rigidbody2D rb;
Rigidbody2D rbPlayer;
public DynamicChicharo chicharo;
Vector3 headDir;
ContactPoint2D contacto;	//Variable usada para almacenar la información de la colisión

void Start()
{
	Invoke("FinObjects",0.5f);
	jugador1 =  GameObject.FindGameObjectWithTag ("Jugador1").GetComponent<Jugador> ();
	rb = this.gameObject.GetComponent<Rigidbody2D> ();
	rbPlayer = jugador1.gameObject.GetComponent<Rigidbody2D> ();
}
void FinObjects(){
	jugador2 = GameObject.FindGameObjectWithTag("Jugador2");
	Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Elementos"), LayerMask.NameToLayer ("Jugador2"));
}
void Update(){
		if(this.transform.position.y<=-2.71f && !terrain)
		{
			terrain=true;
			rb.velocity=new Vector2(-1.0f,0);
		}
}
        void OnCollisionEnter2D(Collision2D coll)
        {
		if(coll.gameObject.tag == "Jugador1"){
		explosion =(GameObject) Instantiate(Resources.Load("Prefabs/GolMenos/Explosion"));
		explosion.transform.position=this.transform.position;
		
		Destroy(explosion,0.3f);
		SoundManager.PlaySFX("ExplosionMisil");
		
		// Destroy takes effect at the end of the frame, so the lines below still run.
		Destroy (this.gameObject);
			jugador1.Dracula(30f);
			jugador1.Sangrar ();
		SoundManager.PlaySFX (SoundManager.LoadFromGroup ("Noqueo"));
			foreach (ContactPoint2D contact in coll.contacts){
				contacto=contact;
			}
			headDir = coll.transform.position - transform.position;
			headDir.Normalize();
			// Flipping a negative y keeps the push level or upward: (0.6, -0.8) becomes (0.6,
			// 0.8).
			if(headDir.y < 0 ) {
				headDir.y *= -1;
			}
			// The player gets a force of 2000 × 10 = 20000 at the last contact point; the ball
			// below gets only 2000.
			rbPlayer.AddForceAtPosition(headDir * (fuerza*10f), contacto.point); 
		}
		else if(coll.gameObject.tag == "Balon"){
			explosion =(GameObject) Instantiate(Resources.Load("Prefabs/GolMenos/Explosion"));
			explosion.transform.position=this.transform.position;
			Destroy(explosion,0.3f);
		SoundManager.PlaySFX("ExplosionMisil");
		
		Destroy (this.gameObject);
			
			foreach (ContactPoint2D contact in coll.contacts){
				contacto=contact;
			}
			headDir = coll.transform.position - transform.position;
			headDir.Normalize();
			if(headDir.y < 0 ) {
				headDir.y *= -1;
			}
			coll.gameObject.GetComponent<Rigidbody2D> ().AddForceAtPosition (headDir * fuerza,contacto.point);
		}
	}
}
