/*
 * Sizes the second player's power marker from its BarraPower.porcentaje. The x scale is 1 minus
 * porcentaje/100, kept between 0 and 1. It looks up the Jugador2 object each frame until it is
 * found.
 */
using UnityEngine;

public class MarcadorPower_2 : MonoBehaviour {
	

	GameObject player;
	BarraPower barra;
	float factorX;
	void Start () {
	}
	
	BarraPower getbarra()
	{
		GameObject jugador = GameObject.FindWithTag("Jugador2");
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

		// A negative porcentaje would widen the marker past full. For example, -10 gives 1.1, so
		// the scale is clamped back to 1.
		if(transform.localScale.x > 1)
			transform.localScale = new Vector2(1, transform.localScale.y);

		if(barra.porcentaje >= 100)
			transform.localScale = new Vector2(0, transform.localScale.y);

	}
}
