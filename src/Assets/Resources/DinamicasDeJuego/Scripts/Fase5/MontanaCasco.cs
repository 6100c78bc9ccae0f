/*
 * Helmet pickup whose collider turns solid 1 s after spawning. Touching it tells DynamicMontana
 * which player took it, plays a sound and removes the helmet, so dMontana must be set before any
 * collision.
 */
using UnityEngine;

public class MontanaCasco : MonoBehaviour {
	public DynamicMontana dMontana;
	
	// Use this for initialization
	void Start () {
		Invoke("Body",1f);
	}
	
	private void Body(){
		gameObject.GetComponent<CircleCollider2D>().isTrigger = false;		
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag == "Jugador1"){
			dMontana.Taclear(1);
			SoundManager.PlaySFX("itemCollect",false,0,float.MaxValue,float.MaxValue,new Vector3(),null,SoundDuckingSetting.DoNotDuck,0,1);
			Destroy(gameObject);
		}else if(coll.gameObject.tag == "Jugador2"){
			dMontana.Taclear(2);
			SoundManager.PlaySFX("itemCollect",false,0,float.MaxValue,float.MaxValue,new Vector3(),null,SoundDuckingSetting.DoNotDuck,0,1);
			Destroy(gameObject);
		}
	}
}
