/*
 * Destroys its own GameObject after a delay set in Start: 0.8 s for tag Combo, 1.4 s for the name
 * knockout, and 0.5 s otherwise.
 */
using UnityEngine;

///////////BORRAR ESPECIFICO/////////
public class DestroyMe : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{                                   
		if(this.gameObject.tag == "Combo")
			Invoke("Destroy", 0.8f); 
		else if(gameObject.name == "knockout")
			Invoke("Destroy", 1.4f);
		else
			Invoke("Destroy", 0.5f);
	}

	void Destroy()
	{
		DestroyObject(this.gameObject);
	}
}
