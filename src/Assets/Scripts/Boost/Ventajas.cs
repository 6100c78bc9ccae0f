/*
 * Holds the list of chosen boost codes. When Temp runs, it applies each code to the timer, the
 * player or the scene, then empties the list. Codes 0 to 8 each map to one effect, and other
 * values are ignored. Start must have found the tagged timer and player first.
 */
using UnityEngine;
using System.Collections;

//activa en el juego las ventajas elegidas
public class Ventajas : MonoBehaviour {

	public string boostElegidos;

	MarcadorTiempo marcador; 
	Jugador jugador;

	public ArrayList lista = new ArrayList();
		
	void Start () {
		this.marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
		this.jugador = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
	}

	public void SetBoost()
	{
		this.boostElegidos = string.Empty;
	}

	public void Temp()
	{
		foreach (int item in lista) 
		{
			switch(item)
			{
				
				case 0:
				this.gameObject.AddComponent<DynamicBrody>();
				break;

				case 1:
				this.marcador.Boost(1);
				break;
				
				case 2:
				this.jugador.Boost(1);
				break;
				
				case 3:
				this.jugador.Boost(2);
				break;
				
				case 4:
				// Code 4 has no immediate effect here; it only stores ActBoostKO = 1 in
				// PlayerPrefs.
				PlayerPrefs.SetInt("ActBoostKO",1);
				break;

				case 5:
				GameObject muroBoost = (GameObject) Instantiate(Resources.Load("Boost/Prefabs/Pared/objPared"));
				break;
				
				case 6:
				GameObject escudo = (GameObject)Instantiate(Resources.Load("Boost/Prefabs/Escudo/Escudo"));
				escudo.transform.parent = this.jugador.gameObject.transform;
				escudo.transform.localPosition = new Vector2(-0.08f,0.24f);
				this.jugador.inmune = true;
				break;
				
				case 7:
				this.jugador.Boost(4);
				break;
				
				case 8:
				this.jugador.Boost(3);
				break;
			}
		}
		lista = new ArrayList();
	}
}
