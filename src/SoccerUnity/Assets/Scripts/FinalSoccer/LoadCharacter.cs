/*
 * Dresses a six-part player rig with sprites loaded by character id. In the Game scene Start picks
 * the id itself: the object named JugadorS1 uses idPlayer as player 1, and any other uses
 * idComputer as player 2. Only player 1 gets the chosen costume and boots in place of the
 * character's own. In the Home scene the parts are also tinted grey or white, depending on whether
 * the linked hex is locked.
 */
using UnityEngine;

public class LoadCharacter : MonoBehaviour {

	// Use this for initialization
	public Sprite[] piezasEsqueleto;
	public PropiedadesJugador pro;
	public Hex hex;
	public Transform player;
	LoadAvatar loadAvatar;
	void Start () {
	
		if(Application.loadedLevelName == "Game"){
			if(transform.gameObject.name == "JugadorS1"){
				ModPlayer(PlayerPrefs.GetInt("idPlayer"),1,false);
			}else{
				ModPlayer(PlayerPrefs.GetInt("idComputer"),2,false);
			}
			
		}
	}
	
	/// <summary>
	/// Sprites 0 to 5 of the id's folder go to children 0 to 5 in order, so the folder needs at
	/// least six sprites and the rig six children. A CostumeSelected or BootsSelected of 0 keeps
	/// the character's own sprite. Any other value loads a shared sprite named by that number, for
	/// player 1 only.
	/// </summary>
	public void ModPlayer(int id, int idPlayer, bool vencido){
		if(player == null){
			// With no player assigned, the rig is this object's own transform.
			player = transform;
		}
		piezasEsqueleto = null;
		piezasEsqueleto = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/"+id);
		player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[0];//Cabeza
		player.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[1];//musculo

		if(PlayerPrefs.GetInt("CostumeSelected") == 0){
			player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[2];//playera
		}else{
			if(idPlayer == 1){
				player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UniformesMediano/"+PlayerPrefs.GetInt("CostumeSelected"));
			}
		}
		if(idPlayer==1)
		{
			if(PlayerPrefs.GetInt("CostumeSelected") == 0){
				player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[2];//playera
			}else{
				player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UniformesMediano/"+PlayerPrefs.GetInt("CostumeSelected"));
			}
		}else{
			player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[2];//playera
		}
		player.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[3];//Aguja
		
		// The same boot sprite goes on both the back and the front boot.
		if(PlayerPrefs.GetInt("BootsSelected") == 0 || idPlayer != 1){
			player.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[4];//TachonArr
			player.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezasEsqueleto[5];//Tachon adelante
		}else if(idPlayer == 1){
			player.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/"+PlayerPrefs.GetInt("BootsSelected"));//TachonArr
			player.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/"+PlayerPrefs.GetInt("BootsSelected"));//Tachon adelante
		}
		if(!loadAvatar){
			// The LoadAvatar lookup is cached after the first call that finds one.
			loadAvatar = player.GetComponent<LoadAvatar>();
		}
		if(loadAvatar){
			loadAvatar.ChangePlayer(id);
			print("Mod player");
		}
		ChangeColor();
	}
	/// <summary>
	/// Runs only in the Home scene, where hex must be assigned. A locked hex multiplies every
	/// part's colour by 0.3, and white restores the sprite's own colours.
	/// </summary>
	public void ChangeColor(){
		if(Application.loadedLevelName == "Home"){
			if(player == null){
				player = transform;
			}
			if(hex.bloqueado){
				player.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f,1f);
				player.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f,1f);
				player.transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f,1f);
				player.transform.GetChild(3).GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f,1f);
				player.transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f,1f);
				player.transform.GetChild(5).GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f,1f);
			}else{
				player.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,1f);
				player.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,1f);
				player.transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,1f);
				player.transform.GetChild(3).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,1f);
				player.transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,1f);
				player.transform.GetChild(5).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,1f);
			}
		}
	}
}
