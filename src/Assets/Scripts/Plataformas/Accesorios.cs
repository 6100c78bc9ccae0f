/*
 * On start, picks the accessory from the player's id: 64 and 67 load sprite Accesorios/<id>, 67
 * also drops it 0.5 units and enables it, 28 hides it.
 */
using UnityEngine;

public class Accesorios : MonoBehaviour {

	public SpriteRenderer accedorio;

	PropiedadesJugador prop;
	// Use this for initialization
	void Start () {
		
		prop = gameObject.GetComponent<PropiedadesJugador>();
		
		switch(prop.id)
		{
		
			case 64:
				
				accedorio.sprite = Resources.Load<Sprite>("Accesorios/" + prop.id);
				break;
				
			case 67:
		
				accedorio.sprite = Resources.Load<Sprite>("Accesorios/" + prop.id);
				accedorio.transform.position = new Vector3(accedorio.transform.position.x, accedorio.transform.position.y - 0.5f, 1);
				accedorio.enabled = true;
				break;
				
			case 28:
				
				accedorio.enabled = false;
				break;	
		}
	}
}
