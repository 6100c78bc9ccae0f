/*
 * Spends one life from the vida preference, which starts at 5, when a touch that began on boton
 * ends.
 */
using UnityEngine;

public class VidaMenos : MonoBehaviour {

	public Collider2D boton;
	public bool press;
	private int vidas;
	void Start () {
		if (!PlayerPrefs.HasKey ("vida")) {
			PlayerPrefs.SetInt ("vida", 5);
		}
		vidas = PlayerPrefs.GetInt ("vida");
	}
	void Update(){
		foreach (Touch touch in Input.touches) {
			Vector3 touchPosition = Camera.main.ScreenToWorldPoint (touch.position);
			Vector2 touchPoint = new Vector2(touchPosition.x,touchPosition.y);
			// press is set only when a touch starts over this collider.
			if (touch.phase == TouchPhase.Began && boton == Physics2D.OverlapPoint(touchPoint)) {
				press = true;
			}
			// Any touch that ends or is cancelled fires accion while press is set, even one ending
			// away from the button.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if(press)
					accion();
				press = false;
			}
		}
	}

	private void accion(){
		vidas = PlayerPrefs.GetInt ("vida");
		// This keeps the stored lives from going below zero.
		if (vidas >= 1) {
			vidas--;
		}
		PlayerPrefs.SetInt ("vida", vidas);
		vidas = PlayerPrefs.GetInt ("vida");
		print ("reset time: "+PlayerPrefs.GetString("timepoPerdio"));

	}
}
