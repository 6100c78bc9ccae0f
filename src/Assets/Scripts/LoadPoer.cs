/*
 * Shows the selected power's sphere sprite on a button. Pressing the button (dEsfera) plays that
 * power's sound and shows the "on" button sprite. Releasing it (upEsfera) shows the "off" sprite
 * and opens the PowerTienda screen.
 */
using UnityEngine;

public class LoadPoer : MonoBehaviour {
	public SpriteRenderer sEsfera;
	public SpriteRenderer sBoton;
	public Sprite botonOn;
	public Sprite botonOff;
	public AudioSource sPoderes;
	public AudioClip sAguila, sTopo, sMeteoro, sTele;
	
	
	// Use this for initialization
	void Start () {
		print("Valor de variable "+PlayerPrefs.GetInt("PowerSelected"));
		// The sprite path is built from the PowerSelected index, so each index needs a matching
		// poderN sprite under Resources.
		sEsfera.sprite = Resources.Load<Sprite>("PoderLockers/poder"+PlayerPrefs.GetInt("PowerSelected"));
		
	}
	
	// Metodo anticipado para carga de poder
	public void dEsfera(){	
		
		Sonidos();
		sBoton.sprite = botonOn;
	}
	
	//Metodo para reproducir sonidos de poderes
	void Sonidos(){
		// Indexes 0 to 3 map to fixed clips. Index 4 picks one of the four at random, because
		// Random.Range with int bounds excludes 4. Any other value leaves the previous clip in
		// place.
		switch (PlayerPrefs.GetInt("PowerSelected"))
		{
		case 0:					
			sPoderes.clip = sAguila;
			break;
		case 1:			
			sPoderes.clip = sTopo;
			break;
		case 2:
			sPoderes.clip = sMeteoro;
			break;
		case 3:
			sPoderes.clip = sTele;
			break;
		case 4:			
			int random = Random.Range(0, 4);
			switch (random)
			{
			case 0:					
				sPoderes.clip = sAguila;
				break;
			case 1:			
				sPoderes.clip = sTopo;
				break;
			case 2:
				sPoderes.clip = sMeteoro;
				break;
			case 3:
				sPoderes.clip = sTele;
				break;
			}
			break;
		}
		
		if (PlayerPrefs.GetInt("SoundEffects") == 1)
			sPoderes.Play();
	}
	
	//Metodo para detener carga de poderes
	public void upEsfera(){
		sBoton.sprite = botonOff;
		SMGameEnvironment.Instance.SceneManager.LoadScreen("PowerTienda");
	}
	
}
