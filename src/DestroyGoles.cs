/*
 * Plays the goal and sparks animations, then deactivates its own object 1.2 seconds later.
 */
using UnityEngine;

public class DestroyGoles : MonoBehaviour
{
	public Animator gol;
	public Animator chispas;

	public void Marcar ()
	{
		Invoke ("DestruirGoles", 1.2f);
		gol.Play ("golazo");
		chispas.Play ("chispas");
	}

	void DestruirGoles ()
	{
		print ("Destruir");
		gameObject.SetActive(false);
	}
}
