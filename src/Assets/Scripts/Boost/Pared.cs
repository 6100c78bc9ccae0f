/*
 * Turns a sprite into a breakable wall that takes three hard hits from the ball. Each hit at a
 * relative speed of 6 or more advances a counter, swaps to a more damaged sprite, spawns an
 * explosion and shrinks the collider. The third hit destroys the wall after 0.3 seconds.
 */
using UnityEngine;

public class Pared : MonoBehaviour {

	SpriteRenderer pared;
	Sprite[] paredes;
	int contador;
	bool cd;
	GameObject explosion;
	 BoxCollider2D collider;

	// Use this for initialization
	void Start () {
		this.pared = this.gameObject.GetComponent<SpriteRenderer>();
		this.collider = this.gameObject.GetComponent<BoxCollider2D>();

		// The MuroBerlin object uses its own sprite sheet, and every other wall uses the boost
		// wall sheet. Both must hold at least three sprites, since indices 1 and 2 are read.
		if(this.gameObject.name == "MuroBerlin")
		{
			this.paredes = Resources.LoadAll<Sprite>("DinamicasDeJuego/Prefabs/Fase6/MuroBerlin");
		}
		else{
			this.paredes = Resources.LoadAll<Sprite>("Boost/Prefabs/Pared/Sec");
		}
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		if(coll.gameObject.tag == "Balon")
		{
			// Softer hits below 6 units per second do no damage.
			if(coll.relativeVelocity.magnitude >= 6.0f)
			{
				this.contador++;
				
				if (this.contador == 1)
				{
					this.pared.sprite = paredes[1];
					this.explosion = (GameObject)Instantiate(Resources.Load("Boost/Prefabs/Pared/Explosion"));
					this.explosion.transform.position = new Vector2(base.transform.position.x,-1.86f );
					this.collider.size = new Vector2(0.45f,1.85f);
				}

				else if (this.contador == 2)
				{
					this.pared.sprite = paredes[2];
					this.explosion = (GameObject)Instantiate(Resources.Load("Boost/Prefabs/Pared/Explosion"));
					this.explosion.transform.position = new Vector2(base.transform.position.x,-1.86f );
					this.collider.offset = new Vector3(this.collider.offset.x,-0.4f,0 );
					this.collider.size = new Vector2(0.45f,1.24f);
				}

				else if (this.contador == 3)
				{
					this.explosion = (GameObject)Instantiate(Resources.Load("Boost/Prefabs/Pared/Explosion"));
					this.explosion.transform.position = new Vector2(base.transform.position.x,-2.75f );	
					this.Invoke("Destruir",0.3f);				
				}
				
			}
		}
	}

	void Destruir()
	{
		DestroyObject(this.gameObject);
	}
}
