/*
 * Portal that raises a ghost: on start it plays a sound, spawns the ghost at its own x and moves
 * it 3 units up at a random speed of 2 to 4 units per second.
 */
using UnityEngine;

public class PortalMuerte : MonoBehaviour {

	private float velocity = 2f;
	private Vector2 destino;
	private bool mover;
	private GameObject fantasma;
	// Use this for initialization
	void Start () {
		SoundManager.PlaySFX("portal",false,0,float.MaxValue,float.MaxValue,new Vector3(),null,SoundDuckingSetting.DoNotDuck,0,1);
		destino = transform.position;
		mover = true;
		fantasma = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase5/LaMuerte/fantasma"));
		fantasma.transform.position = new Vector3(transform.position.x,fantasma.transform.position.y,1);
		destino = new Vector3 (fantasma.transform.position.x, fantasma.transform.position.y + 3,1);
		velocity = Random.Range (2f, 4);
	}
	
	// Update is called once per frame
	void Update () {
		if(mover){
			fantasma.transform.position = Vector3.MoveTowards(fantasma.transform.position, new Vector3(destino.x,destino.y,1),velocity * Time.deltaTime);

			// Once the ghost is within 0.2 units of the target, it stops, and 0.8 s later the
			// ghost and the portal are destroyed together.
			if(Vector2.Distance(fantasma.transform.position,destino) < .2f){
				mover = false;
				Invoke("Cd",.8f);
			}
		}
	}
	void Cd(){
		Destroy(fantasma);
		Destroy(gameObject);
	}
}
