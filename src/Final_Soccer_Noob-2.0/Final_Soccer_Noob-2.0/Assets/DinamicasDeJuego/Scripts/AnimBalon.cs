// The power animation on the ball (its child balonPoder_1): plays the animation of a power level, stops it.
using UnityEngine;

public class AnimBalon : MonoBehaviour {

	Animator anim;

	public void playAnimacionName(string nombre){
		if (anim == null) {
			anim = GetComponent<Animator> ();
		}
		anim.enabled = true;
		anim.Play (nombre);
	}

	public void stopAnimacion(){
		if (anim == null) {
			anim = GetComponent<Animator> ();
		}
		anim.enabled = false;
	}
}
