/*
 * Snitch that waits at one screen edge, x 8.25 or -8.25, then flies to the opposite edge at 5
 * units per second, pausing 1 s plus 4 to 8 s between flights. When the ball touches it, it passes
 * balon.tocoBalon to DynamicPotter, scores a goal and disappears.
 */
using UnityEngine;

public class Snitch : MonoBehaviour {
	private bool mover;
	private float velocity = 5;
	private Vector2 destino;
	private BalonCollisiones balon;

	public DynamicPotter potter;

	// Use this for initialization
	void Start () {
		if(Random.Range(0,2) == 1){
			transform.position = new Vector2 (8.25f, Random.Range(1.69f,-0.46f));
			destino = new Vector2 (-8.25f, Random.Range(1.69f,-0.46f));
		}else{
			transform.position = new Vector2 (-8.25f, Random.Range(1.69f,-0.46f));
			destino = new Vector2 (8.25f, Random.Range(1.69f,-0.46f));
		}
		Invoke("SnitchDorada", Random.Range(4,8));
	}

	/// <summary>
	/// The target side comes from the current x, so the destination set in Start is replaced before
	/// the first flight.
	/// </summary>
	void SnitchDorada(){
		if(transform.position.x > 0){
			destino = new Vector2 (-8.25f, Random.Range(1.69f,-0.46f));
		}else{
			destino = new Vector2 (8.25f, Random.Range(1.69f,-0.46f));
		}
		mover = true;	
	}


	// Update is called once per frame
	void Update () {
		if(mover){
			transform.position = Vector3.MoveTowards(transform.position, destino,velocity * Time.deltaTime);

			if(Vector3.Distance(transform.position,destino) < 0.6f){
				mover = false;
				Invoke("Cd",1f);
			}
		}
	}

	void Cd(){
		Invoke("SnitchDorada", Random.Range(4,9));
	}

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "Balon"){
			if(!balon){
				balon = coll.gameObject.GetComponent<BalonCollisiones>();
				potter.Accion(balon.tocoBalon);
				// Any value other than 1 scores for player 2.
				if(balon.tocoBalon == 1)
				{
					balon.marcadorTiempo.SumarGol(1);
					balon.marcadorTiempo.validGol = true;
				}
				else
				{
					balon.marcadorTiempo.SumarGol(2);
					balon.marcadorTiempo.validGol = true;
				}
					
			}else{
				potter.Accion(balon.tocoBalon);
			}
			Destroy(gameObject);
		}
	}

}
