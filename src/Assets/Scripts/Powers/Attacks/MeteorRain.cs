/*
 * Drives a meteor at a fixed diagonal velocity. On impact it leaves a crater on platforms, removes
 * itself or its MeteorAnim child, and shakes the camera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class MeteorRain : MonoBehaviour {
	GameObject meteorAnim;
	/// <summary>
	/// Sign of the horizontal speed: Update sets the velocity to (20 times orientacion, -9) every
	/// frame, overriding gravity and bounces.
	/// </summary>
	public int orientacion;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (20 * orientacion, -9);
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// True for anything not tagged Meteor, so meteors ignore each other.
		if (coll.gameObject.tag == "plataforma" || coll.gameObject.tag != "Meteor") {
			if (!meteorAnim) {
				if (coll.gameObject.tag == "plataforma") {
					meteorAnim = (GameObject)Instantiate (Resources.Load ("Powers/Crater"));
					DestroyObject (meteorAnim, 0.5f);
					meteorAnim.transform.position = transform.position;
					if (transform.childCount > 0) {

					}
					if (this.gameObject.name == "Meteor") {
						DestroyObject (this.gameObject);
					} else {
						// Objects not named Meteor stay in the scene; only this script is removed,
						// so they stop being driven.
						Destroy (this.GetComponent<MeteorRain> ());
					}
				} else {
					if (this.name == "Meteor") {
						DestroyObject (this.gameObject);
					} else if (transform.FindChild ("MeteorAnim")) {
						DestroyObject (transform.FindChild ("MeteorAnim").gameObject);
						Destroy (this.GetComponent<MeteorRain> ());
					}

				}
			}
			Camera.main.GetComponent<Shake> ().TemblarGolpe ();
		}
	}
}
