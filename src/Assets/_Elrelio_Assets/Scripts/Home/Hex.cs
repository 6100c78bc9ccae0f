/*
 * Drives one hexagonal level node on the home map. The node's GameObject name is parsed as its
 * level number, and idPersonaje maps through the conquest data to a character id. Start and
 * checkPlayer decide whether the node is locked by player level or by conquest progress, then set
 * tint, stars, flag and the character preview. Pressing a node opens a details popup for unlocked
 * nodes. FaceData places friend photo pins from a stored ranking, and Desglozar fans those stacked
 * pins out and back. The remaining coroutines download pin images and post the node's character
 * name and level to a web endpoint.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class Hex : MonoBehaviour {

	public int idPersonaje;

	public SpriteRenderer sHex;

	public SpriteRenderer star1;

	public SpriteRenderer star2;

	public SpriteRenderer star3;

	public tk2dTextMesh txtNumero;

	public Candado candado;

	public int id;

	public GameObject brillo;

	public GameObject fPin;

	public GameObject players;

	public jConquista jsonConquista;

	public bool bloqueado;

	public PlayerDetails playerDetails;

	MyPlayers jPlayers;

	NuestroFacebook face;

	GameObject fbFoto;

	public GameObject objEstrellas;

	public GameObject bandera;

	float padingX;

	float padingY;

	/// <summary>
	/// aux holds the sorting order of the newest friend pin. Start resets it to 8, and each pin
	/// raises it by 2.
	/// </summary>
	bool load;

	int levelToUnlock;

	int index;

	public int aux = 8;

	int estrellas;

	bool iniciar;

	int test = 5;

	public JSONNode fri;

	public ResultadosHome resultHome;

	public LoadCharacter loadCharacter;

	Scroll scroll;

	public string facebookId;

	public int amigos;

	public bool showPerfil;

	float desX;

	float unDesx;

	bool toggle;

	int ant;

	void Start () {

		// The sibling NuestroFacebook component gets a back-reference so it can call into this
		// hex.
		face = GetComponent<NuestroFacebook>();
		face.hex = this;

		aux = 8;

		// The GameObject name must be an integer; int.Parse throws otherwise.
		index = int.Parse (name);

		jPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent<MyPlayers> ();
		
		jsonConquista = GameObject.FindGameObjectWithTag ("jConquista").GetComponent<jConquista> ();

		id = jsonConquista.getId (idPersonaje-1);

		levelToUnlock = jPlayers.getLevelToUnlock (id);
		
		resultHome = GameObject.FindGameObjectWithTag ("ResultHome").GetComponent<ResultadosHome>();

		checkPlayer (id);

		scroll = GameObject.FindGameObjectWithTag ("Scroll").GetComponent<Scroll> ();

	}


	/// <summary>
	/// Checks run in a fixed order. First, a required level above the stored "Master" level shows
	/// the padlock and a dark tint. Next, the node is dimmed when conquest progress is more than
	/// one behind it: with index 5, a stored 3 locks it (3 &lt; 4) and a stored 4 unlocks it.
	/// Otherwise the padlock is hidden and the tint cleared.
	/// </summary>
	public void ReloadHex () {
		if (levelToUnlock > PlayerPrefs.GetInt ("Master")) {
			candado.gameObject.SetActive (true);
			candado.txtLvlUnlock.text = levelToUnlock.ToString ();
			sHex.color = new Color (0.3f, 0.3f, 0.3f, 1);
			bloqueado = true;
			loadCharacter.ChangeColor ();
		} else if (PlayerPrefs.GetInt ("ConquistaSiguienteV1") < index -1) {
			sHex.color = new Color (0.4f,0.4f,0.4f, 1);
			loadCharacter.ChangeColor ();
			bloqueado = true;
		} else {
			candado.gameObject.SetActive (false);
			sHex.color = new Color (1, 1, 1, 1);
			bloqueado = false;
			loadCharacter.ChangeColor ();
		}
	}

	public void checkPlayer (int id){
		ReloadHex ();
		txtNumero.text = index.ToString ();
		estrellas = jsonConquista.getStars(id);
		// Star counts 3, 2 and 1 light that many stars. Any other value turns all three off.
		if (estrellas == 3) {
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
		}
		else if (estrellas == 2) {
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
		}
		else if (estrellas == 1) {
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
		}
		else{
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
		}
		// Places the results marker on this node when it holds the last computer opponent id.
		if (PlayerPrefs.GetInt ("idComputer") == id) {
			resultHome.setResult (transform.position);
		}
		// The flag marks nodes at or before the stored next-conquest index.
		if (PlayerPrefs.GetInt ("ConquistaSiguienteV1") >= index) {
			bandera.SetActive (true);
		}

		loadCharacter.ModPlayer (id, 2, bloqueado);

		iniciar = true;

	}

	public void PressDown(){
		SoundManager.PlaySFX ("playerline", false, 0.0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0, 1);
	}
	
	public void PressUp(){
		
		// A release that ends a scroll drag is ignored, so dragging the map does not open nodes.
		if (scroll.scrollDrag == true) {
			return;
		}

		// Only the level requirement is tested here. If it is met, the popup receives the id,
		// unlock level, stars and node index.
		if (levelToUnlock > PlayerPrefs.GetInt ("Master")) {
			DialogManager.Instance.ShowSubmitDialog ((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["needLevel"], delegate(bool resultado) { 
			});
		} else {
			GameObject instance = (GameObject)Instantiate (Resources.Load ("NuevoHome/PopPlayer"));
			playerDetails = instance.GetComponent<PlayerDetails> ();
			playerDetails.id = id;
			playerDetails.levelToUnlock = levelToUnlock;
			playerDetails.estrellas = estrellas;
			playerDetails.level = index;
			playerDetails.jConq = jsonConquista;
		}
		
	}

	/// <summary>
	/// Reads the "RankConq" JSON array and pins every friend whose "niv" equals this node's index.
	/// When this node is the next conquest, it also pins the stored own Facebook id. Nothing is
	/// pinned without a stored FacebookID or with an empty or unparsable ranking.
	/// </summary>
	public void FaceData () {
		fri = JSON.Parse (PlayerPrefs.GetString ("RankConq"));

		if (fri != null) {
			if (fri.Count > 0 && PlayerPrefs.HasKey ("FacebookID")) {
				for (int i = 0; i < fri.Count; i++) {
					if (fri [i] ["niv"].AsInt == index) {
						InstanceObj (fri [i] ["id"]);
					} 
				}

				if (PlayerPrefs.GetInt ("ConquistaSiguienteV1") == index) {
					InstanceObj (PlayerPrefs.GetString ("FacebookID"));
				}
			}
		}

	} 

	void InstanceObj (string idFace) {   
		fbFoto = (GameObject)Instantiate (Resources.Load ("fbFoto/marcoPin"));
		// Incrementing by 2 before use gives sorting orders 10/11 for the first pin and 12/13 for
		// the second, so later pins draw above earlier ones.
		fbFoto.name = "fbFoto" + (aux += 2);
		fbFoto.transform.parent = players.transform;
		fbFoto.GetComponent <Pin>().hex = this;
		fbFoto.GetComponent <Pin> ().faceId = idFace;
		facebookId = idFace;

		fbFoto.transform.position = new Vector3 (transform.position.x - 0.44f + padingX, transform.position.y + 0.9f - padingY, -12);
		fbFoto.transform.localPosition = new Vector3 (fbFoto.transform.localPosition.x, fbFoto.transform.localPosition.y, -1);
		fbFoto.GetComponent<SpriteRenderer> ().sortingOrder = aux;
		fbFoto.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = aux + 1;
		// Each pin shifts 0.1 right and 0.01 down from the one before, so pins stack with a small
		// visible offset.
		padingX += 0.1F;
		padingY += 0.01f;
		amigos++;

		print ("Instanciando foto");

	}

	/// <summary>
	/// Targets fbFoto, which is only the most recently created pin, so the image lands on that pin.
	/// </summary>
	public void setearInfo (string id, string url) {
		print ("URl " + url);
		StartCoroutine (getPicture (url, fbFoto.transform.GetChild (0).GetComponent <SpriteRenderer> ()));
	}

	IEnumerator getPicture (string url, SpriteRenderer spritex) {
		WWW www = new WWW (url);

		yield return www;
		if (www.error != null)
			yield break;

		Sprite sprite = new Sprite ();

		// Uses the 50×50 region at the texture's origin, centered, at 100 pixels per unit.
		sprite= Sprite.Create (www.texture, new Rect (0, 0, 50, 50), new Vector2 (0.5f, 0.5f), 100.0f);
		spritex.sprite = sprite;	
		www.LoadImageIntoTexture (spritex.sprite.texture);
	}

	/// <summary>
	/// Each call flips toggle. With more than one pin and showPerfil false, each pin after the
	/// first moves by a growing offset: +0.35, +0.70 and so on when spreading out, and the same
	/// amounts back when collapsing. When showPerfil is already true, or there is one pin or none,
	/// the call only sets showPerfil and moves nothing.
	/// </summary>
	public void Desglozar () {

		if (toggle == false) {
			toggle = true;
		} else if (toggle == true) {
			toggle = false;
		}

		desX = 0;
		
		if (players.transform.childCount > 1 && showPerfil == false) {
			showPerfil = false;
			foreach (Transform child in players.transform) {
				if (child.GetSiblingIndex () != 0) {
					if (toggle) {
						desX += 0.35f;
					} else {
						desX -= 0.35f;
					}
					
					print ("valor " + desX);
					child.transform.localPosition = new Vector3 (child.transform.localPosition.x + desX, child.transform.localPosition.y, child.transform.localPosition.z);
				}
			}

			if (toggle) {
				showPerfil = true;
			}		
		}else {
			showPerfil = true;
		}

	}

	public void CancelTimeDesgloazar () {
		CancelInvoke ("TempDesglozar");
	}

	public void TempDesglozar () {
		// Clears showPerfil so that Desglozar takes its moving branch and collapses the spread
		// pins.
		showPerfil = false;
		Desglozar ();
	}

	public void TimeDesgloazar () {
		print ("Desglosar");
		// Collapses the pins 2 seconds later unless CancelTimeDesgloazar runs first.
		Invoke ("TempDesglozar", 2);
	}


	void Temporal () {
		print ("Nombres " + jPlayers.getNombre (jsonConquista.getId (idPersonaje-1)) + " Level " + index);
		StartCoroutine (TempPlayer(jPlayers.getNombre (jsonConquista.getId (idPersonaje-1)), index));
	}

	/// <summary>
	/// Posts the character name and level as form fields. Respuesta waits for the request and logs
	/// the response text or the error.
	/// </summary>
	public IEnumerator TempPlayer (string nombre, int level) {
		WWWForm form = new WWWForm ();

		form.AddField ("nombre", nombre);
		form.AddField ("level", level);

		string url = "http://portal.example/portales/FinalMatchExperimento/Experimento1/Personajes.php";
		
		WWW www = new WWW (url, form);

		StartCoroutine (Respuesta (www));
		if (www == null) {
			yield return null;
		}
	}

	IEnumerator Respuesta (WWW www) {		
		yield return www;
		
		if (www.error == null) {
			print ("Resultado " + www.text);
		} else {
			Debug.Log ("WWW Error: " + www.error);
			print ("Error " + www.text);
		} 
	}
}
