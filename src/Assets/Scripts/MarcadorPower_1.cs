/*
 * Sizes the first player's power marker. Its x scale is 1 minus porcentaje/100, so it covers the
 * part of the bar that is not yet filled. For example, porcentaje 25 gives a scale of 0.75.
 */
using UnityEngine;

public class MarcadorPower_1 : MonoBehaviour {
	
	GameObject barraBrillo;
	GameObject player;
	BarraPower barra;
	void Start () {
		barraBrillo = GameObject.FindWithTag("barraLuz1");
	}

	BarraPower getbarra()
	{
		// If no Jugador1 exists, the earlier barra is kept. Until one is found, Update retries the
		// lookup every frame.
		GameObject jugador = GameObject.FindWithTag("Jugador1");
		if(jugador != null)
		{
			barra = jugador.GetComponent<BarraPower>();
		}
		return barra;
	}
	
	// Update is called once per frame
	void Update () {

		if(barra == null)
		{
			getbarra();
			return;
		}

		if(barra.porcentaje <= 0)
			transform.localScale = new Vector2(1, transform.localScale.y);

		float escalaX = 1- (barra.porcentaje/ 100);
		transform.localScale = new Vector2(escalaX, transform.localScale.y);
		
		// At 100 or more, the marker is set to zero width so it never goes negative.
		if(barra.porcentaje >= 100)
			transform.localScale = new Vector2(0, transform.localScale.y);
	}
}
