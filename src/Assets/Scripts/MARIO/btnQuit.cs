/*
 * On Start, caches the Tickets component of the object tagged "Tickets"; the other methods have
 * empty bodies.
 */
using UnityEngine;

public class btnQuit : MonoBehaviour {
	GameObject objoTorneo;
	GameObject objArcade;
	GameObject objLiga;
	Tickets jTickets;
	// Use this for initialization
	void Start () {
		jTickets = (GameObject.FindGameObjectWithTag ("Tickets")).GetComponent<Tickets> ();

	}
	
	void playSpund()
	{

	}

	public void uQuit()
	{
	}
}
