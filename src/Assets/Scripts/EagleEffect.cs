/*
 * Destroys its object when term is called, but only once 0.5 s have passed since Start.
 */
using UnityEngine;

public class EagleEffect : MonoBehaviour {

	private bool actCollision;
	void Start () {
		Invoke ("HabilitarCollision", 0.5f);
	}

	private void HabilitarCollision(){
		actCollision = true;
	}

	public void term(){
		if (actCollision) {
			Destroy (gameObject);
		}
	}

}
