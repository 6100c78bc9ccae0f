// Keeps an object from rotating (the meteors of MeteorShoot keep their draw order).
using UnityEngine;

public class NoRotate : MonoBehaviour {

	void LateUpdate () {
		transform.rotation = Quaternion.identity;
	}
}
