/*
 * Drives a falling piano spawned by Piano. It is pushed down at start, knocks out the opposing
 * player's areaKo at most once, and breaks on the platform, and these events decide which Piano
 * callback fires.
 */
using UnityEngine;

public class PianoEffect : MonoBehaviour {

	public Piano piano;
	bool collison;
	bool pianoColl;
	GameObject humo;
	Animator animator;
	Animator animHumo;

	void Start () {
		humo=transform.GetChild (0).gameObject;
		animHumo = humo.GetComponent<Animator> ();
		animator = GetComponent<Animator> ();

		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, -500));
	}


	void OnTriggerEnter2D(Collider2D other)
	{
		// The name set by Piano picks the only player tag this piano may hit, and collison allows
		// at most one knockout.
		if (transform.name == "piano1") {
			if (other.tag == "areaKo" && !collison && other.transform.parent.tag == "Jugador2") {
				piano.PianoEffect ();
				Invoke ("Humo", 0);
				pianoColl = true;
				collison = true;
			}
		} else if (transform.name == "piano2") {
			if (other.tag == "areaKo" && !collison && other.transform.parent.tag == "Jugador1") {
				piano.PianoEffect ();
				Invoke ("Humo", 0);
				pianoColl = true;
				collison = true;
			}
		}

		if (other.gameObject.tag == "plataforma") {
			GetComponent<Rigidbody2D> ().isKinematic = true;

			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("animPianoRoto")) {
				animator.Play ("animPianoRoto");
				// The crash sound is played here only if no player was hit, because PianoEffect
				// has already played it in that case.
				if (!pianoColl) {
					piano.PlataformEffect ();
				}
				collison = true;
			}
		}

	}

	void Humo()
	{
		animHumo.Play ("animExplosion");
	}
}
