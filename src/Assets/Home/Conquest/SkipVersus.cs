/*
 * Loads the Game scene on the first mouse press and ignores any later presses.
 */
using UnityEngine;

public class SkipVersus : MonoBehaviour {
	bool press;
	void OnMouseDown () {
		print ("Toque");
		if(!press){
			Application.LoadLevel ("Game");
		}
		press = true;

	}
}
