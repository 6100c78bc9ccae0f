/*
 * Turns a boot into a breakable target: a "Balon" hit faster than 5 units per second on the
 * collider named Coll1 or Coll2 swaps the parent's sprite for a more damaged boot, shows the
 * parent's second child, removes that collider and plays a bounce sound, while the same hit on any
 * other collider destroys the parent.
 */
using UnityEngine;

public class DynamicBota : MonoBehaviour {

	PolygonCollider2D coll1;
	GameObject parent;
	// Use this for initialization
	void Start () {
		parent = this.gameObject.transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Balon"){
			// Slower contacts, say a magnitude of 4, change nothing.
			if(coll.relativeVelocity.magnitude >5f){
				if(this.gameObject.name == "Coll1"){
					
					parent.GetComponent<SpriteRenderer>().sprite= Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase7/Klose/bota2");
					parent.transform.GetChild(1).gameObject.SetActive(true);
					Destroy(this.gameObject);
					SoundManager.PlaySFX("rebote3");
				}
				else if(this.gameObject.name == "Coll2"){
					parent.GetComponent<SpriteRenderer>().sprite= Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase7/Klose/bota3");
					parent.transform.GetChild(1).gameObject.SetActive(true);
					Destroy(this.gameObject);
					SoundManager.PlaySFX("rebote3");
				}else{
					Destroy(parent);
				}
			}
		}
	}
}
