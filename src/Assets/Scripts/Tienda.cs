/*
 * Drives a shop hub screen. On load it shows the player's card, name and country from the
 * PropiedadesJugador reference. It also shows the selected ball and, when one is chosen, the
 * costume and boots, all read from PlayerPrefs. Each button has two handlers. The press handler
 * swaps in the highlighted sprite and plays a sound when the SoundEffects preference is 1. The
 * release handler restores the normal sprite and loads another scene through SMGameEnvironment.
 */
using UnityEngine;
public class Tienda : MonoBehaviour {

	public GameObject popUp;
	public SpriteRenderer estampa,btnMas,btnBack,btnMasEspampa,btnMasBalon,balon,btnUniforme,uniforme,
	btnColeccionables,btnTachon,tachones1,tachones2;
	public Sprite sMasOn,sMasOff,sBackOn,sBackOff,sUniformeOn,sUniformeOff,colOn,colOff;
	public AudioSource sFoto;
	public AudioSource sonidoFondo;
	public AudioClip clipFoto,clipBack,sRebote,sClipPoderes,clipClick;
	public tk2dTextMesh txtPais;
	public tk2dTextMesh txtNombre;
	Sprite[] sprites;
	public PropiedadesJugador prop;
	void Awake(){
		// The music object is looked up by tag; if none exists, sonidoFondo keeps whatever the
		// Inspector assigned.
		if(GameObject.FindGameObjectWithTag("SonidoFondoLoop")){
			sonidoFondo = GameObject.FindGameObjectWithTag("SonidoFondoLoop").GetComponent<AudioSource>();
		}
		if (sonidoFondo != null) {
			if(PlayerPrefs.GetInt("SoundMusic")==1){
				sonidoFondo.volume = 100;
			} else {
				sonidoFondo.volume = 0;
			}
		}
	}
	// Use this for initialization
	void Start () {
		// The ball array is indexed by BallsSelected, so that stored value must stay below the
		// number of sprites in Resources/Balones.
		sprites = Resources.LoadAll<Sprite> ("Balones");
		estampa.sprite = Resources.Load<Sprite>("FinalSoccer/Estampa/"+PlayerPrefs.GetInt("idPlayer"));
		// This overwrites the sprite set on the previous line, so the card shown is the one keyed
		// by prop.id.
		estampa.sprite = Resources.Load<Sprite>("FinalSoccer/Estampa/"+prop.id);
		balon.sprite = sprites[PlayerPrefs.GetInt("BallsSelected")];
		txtNombre.text = prop.nombre;
		txtPais.text = prop.nombrePais;
		print ("En cual voy "+PlayerPrefs.GetInt ("Siguiente"));
		// A stored value of 0 leaves the sprite that the scene already has.
		if(PlayerPrefs.GetInt("CostumeSelected")>0){
			uniforme.sprite = Resources.Load<Sprite>("UniformesTienda/"+PlayerPrefs.GetInt("CostumeSelected"));
		}
		if(PlayerPrefs.GetInt("BootsSelected")>0){
			tachones1.sprite = Resources.Load<Sprite>("TachonesMedianos/"+PlayerPrefs.GetInt("BootsSelected"));
			tachones2.sprite = tachones1.sprite;
		}
	} 

	public void dshowPopUp(){
		btnMasEspampa.sprite = sMasOn;
		sFoto.clip = clipFoto;
		if(PlayerPrefs.GetInt("SoundEffects")==1){
			sFoto.Play();
		}

	}
	public void UpshowPopUp(){
		btnMasEspampa.sprite = sMasOff;
		SMGameEnvironment.Instance.SceneManager.LoadScreen ("SelectPlayer");
	}

	public void dBack(){
		sFoto.clip = clipBack;
		if(PlayerPrefs.GetInt("SoundEffects")==1){
			sFoto.Play();
		}
		btnBack.sprite = sBackOn;
	}
	public void Back(){
		btnBack.sprite = sBackOff;
		var gameMode = PlayerPrefs.GetInt("GameMode");
		// GameMode 0 returns to Arcade; any other value returns to PreGame.
		if(gameMode==0){
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Arcade");
		}
		else{
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("PreGame");
		}
	}

	public void dBalon(){
		sFoto.clip = sRebote;
		if(PlayerPrefs.GetInt("SoundEffects")==1){
			sFoto.Play();
		}
		btnMasBalon.sprite = sMasOn;
	}
	public void Balon(){
		btnMasBalon.sprite = sMasOff;
		print ("En cual voy "+PlayerPrefs.GetInt ("Siguiente"));
		SMGameEnvironment.Instance.SceneManager.LoadScreen ("TiendaBalones");
	}
	public void dTrofeo(){
		sFoto.clip = clipClick;
		if(PlayerPrefs.GetInt("SoundEffects")==1){
			sFoto.Play();
		}
		btnColeccionables.sprite = colOn;
	}
	public void Trofeo(){
		btnColeccionables.sprite = colOff;
		SMGameEnvironment.Instance.SceneManager.LoadScreen ("Coleccionables");
	}
	public void dUniforme(){
		sFoto.clip = clipClick;
		if(PlayerPrefs.GetInt("SoundEffects")==1){
			sFoto.Play();
		}
		btnUniforme.sprite = sUniformeOn;
	}
	public void Uniforme(){
		btnUniforme.sprite = sUniformeOff;
		SMGameEnvironment.Instance.SceneManager.LoadScreen ("TiendaUniformes");
	}
	public void dTachon(){
		sFoto.clip = clipClick;
		if(PlayerPrefs.GetInt("SoundEffects")==1){
			sFoto.Play();
		}
		btnTachon.sprite = sMasOn;
	}
	public void uTachon(){
		btnTachon.sprite = sMasOff;
		SMGameEnvironment.Instance.SceneManager.LoadScreen ("TiendaTachones");
	}

}
