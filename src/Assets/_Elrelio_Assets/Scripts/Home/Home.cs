// Home scene hub (tag "Home"): ModPlayer dresses the character shown in Home again after the stores change it.
using UnityEngine;

/// <summary>
/// Re-dresses the character in Home from PlayerPrefs. The body pieces come from its sprite folder,
/// and the shirt and boots come from the character's own sprites or the selected costume and boots;
/// its LoadAvatar is then updated.
/// </summary>
public class Home : MonoBehaviour {

	public Transform player;
	Sprite[] piezas;
	LoadAvatar loadAvatar;

	public void ModPlayer(){
		// Falls back to this object's own transform when none is assigned.
		if(player == null){
			player = transform;
		}
		int id = PlayerPrefs.GetInt("idPlayer");
		// Children 0 to 5 take sprites 0 to 5 of this folder in order, so the folder needs at
		// least six sprites.
		piezas = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/"+id);
		player.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezas[0];//Cabeza
		player.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezas[1];//musculo
		// Costume or boots 0 keeps the character's own sprite; any other id loads that id, and
		// both boot children get the same sprite.
		if(PlayerPrefs.GetInt("CostumeSelected") == 0){
			player.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezas[2];//playera
		}else{
			player.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UniformesMediano/"+PlayerPrefs.GetInt("CostumeSelected"));
		}
		player.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezas[3];//Aguja
		if(PlayerPrefs.GetInt("BootsSelected") == 0){
			player.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezas[4];//TachonArr
			player.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezas[5];//Tachon adelante
		}else{
			player.GetChild(4).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/"+PlayerPrefs.GetInt("BootsSelected"));
			player.GetChild(5).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/"+PlayerPrefs.GetInt("BootsSelected"));
		}
		if(!loadAvatar){
			loadAvatar = player.GetComponent<LoadAvatar>();
		}
		if(loadAvatar){
			loadAvatar.ChangePlayer(id);
		}
	}
}
