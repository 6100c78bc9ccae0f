/*
 * Shows the first-match rewards screen. Start sets the FirstTime and idPlayer preferences, fills
 * the labels from the language table and adds the reward to Points. dContinuar plays a sound and
 * uContinuar loads the Home screen.
 */
using UnityEngine;

public class ResultFirstMatch : MonoBehaviour {
	private MyPlayers jsonPlayers;
	public tk2dTextMesh txtTitulo;
	public tk2dTextMesh txtSubtitulo;
	public tk2dTextMesh txtMacthC;
	public tk2dTextMesh txtMatchCantidad;
	public tk2dTextMesh txtMatchWon;
	public tk2dTextMesh txtMatchWonCant;
	public tk2dTextMesh txtTutoComplet;
	public tk2dTextMesh txtTutoCant;
	public tk2dTextMesh txtRewards;
	private int dinero;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("FirstTime",1);
		PlayerPrefs.SetInt("idPlayer",0);
		jsonPlayers = GameObject.FindGameObjectWithTag("jsonPlayers").GetComponent<MyPlayers>();
		txtTitulo.text = (string)Idioma.instance.idioma["titles"]["well"];
		txtSubtitulo.text = (string)Idioma.instance.idioma["titles"]["frstMatch"];
		txtRewards.text = (string)Idioma.instance.idioma["titles"]["rewards"];
		txtMacthC.text = (string)Idioma.instance.idioma["titles"]["matchCompleted"];
		txtMatchWon.text = (string)Idioma.instance.idioma["titles"]["matchWon"];
		txtTutoComplet.text = (string)Idioma.instance.idioma["titles"]["tutorialCompleted"];
		txtMatchCantidad.text = "+1500";
		// The displayed amounts add up to dinero: 1500 + 500 + 1500 = 3500 when auxFirstMatch is
		// true, and 1500 + 0 + 1500 = 3000 otherwise.
		if(jsonPlayers.auxFirstMatch==true){
			txtMatchWonCant.text = "+500";
			dinero = 3500;
		}
		else{
			txtMatchWonCant.text = "+0000";
			dinero = 3000;
		}
		txtTutoCant.text = "+1500";
		
		// Added on top of the saved Points each time Start runs.
		PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")+dinero);
	}

	public void dContinuar(){
		SoundManager.PlaySFX("Play");
	}
	
	//botones
	public void uContinuar(){
		SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
	}
	
}
