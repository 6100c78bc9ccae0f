/*
 * Sets up one scene variant, chosen by the inspector-set id, once when the object starts.
 * Depending on the case, Start attaches a behaviour component to this object, to the object tagged
 * Jugador2, or (once) to the one tagged Jugador1. Some cases instead load and instantiate prefabs
 * by Resources path, and some also hide Porteria1, Porteria2 or mask. The public GameObject fields
 * serve both as inspector inputs and as slots where some cases store what they create or find. Ids
 * with no case, and case 7, change nothing.
 */
using UnityEngine;

public class Dynamic : MonoBehaviour {

	/// <summary>
	/// Chooses the single case run by Start. It is read only once, so changing it after Start has
	/// no effect.
	/// </summary>
	public int id;
	/// <summary>
	/// Must be assigned for the cases that call SetActive on it or on Porteria2: 111, 87, 83, 100,
	/// 21, 22 and 107.
	/// </summary>
	public GameObject Porteria1;
	public GameObject Porteria2;
	public GameObject duende;
	public GameObject toro;
	public GameObject mano;
	public GameObject mano2;
	public GameObject chimenea;
	public GameObject jugador2;
	public GameObject mascara;
	public GameObject marcador;
	public GameObject selva;
	public GameObject balon;
	/// <summary>
	/// Only case 81 touches this, and it deactivates it.
	/// </summary>
	public GameObject mask;
	/// <summary>
	/// Filled only by case 106, with the DynamicRabit it adds to the second player.
	/// </summary>
	public DynamicRabit rabit;

	/// <summary>
	/// Unity calls Start once before the object's first frame, so all setup below happens a single
	/// time per instance.
	/// </summary>
	void Start () {
		switch (id) {
		case 1:
			gameObject.AddComponent<DynamicMrB> ();
			break;
		case 3:
			gameObject.AddComponent<DynamicDrone> ();
			break;
		case 4:
			gameObject.AddComponent<DynamicGaucho> ();
			break;
		case 5:
			gameObject.AddComponent<DynamicBethoo> ();
			break;
		case 6:
			gameObject.AddComponent<DynamicSombrero> ();
			break;
		case 7:
			break;
		case 16:
			gameObject.AddComponent<DynamicRamosGame> ();
			break;
		case 99:
			gameObject.AddComponent<DynamicHaoHoi> ();
			break;
		case 102:
			gameObject.AddComponent<DynamicPiedra> ();
			break;
		case 105:
			gameObject.AddComponent<DynamicCupid> ();
			break;
		case 64:
			gameObject.AddComponent<DynamicLonk> ();
			break;
		case 2:
			gameObject.AddComponent<DynamicDoli>();
			break;
		case 11:
			gameObject.AddComponent<Eins>();
			break;
		case 12:
			gameObject.AddComponent<AndyC>();
			break;
		case 79:
			gameObject.AddComponent<DynamicRoben>();
			break;
		case 18:
			gameObject.AddComponent<DynamicLamper> ();
			break;
		case 9:
			gameObject.AddComponent<DynamicCusto> ();
			break;
		case 111:
			gameObject.AddComponent<DynamicPorba>();
			Porteria2.SetActive (false);
			break;
		case 14:
			gameObject.AddComponent<DynamicKurto>();
			break;
		case 13:
			gameObject.AddComponent<DynamicNadali>();
			break;
		case 69:
			gameObject.AddComponent<DynamicFredy>();
			break;
		case 109:
			gameObject.AddComponent<TheBird>();
			break;
		case 87:
			// The cast assumes each Resources path names a GameObject prefab. Resources.Load
			// returns null for a path it cannot find, and Instantiate cannot clone null.
			duende = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Duende/Duende"));
			Porteria2.SetActive (false);
			break;
		case 113:
			gameObject.AddComponent<DynamicZuker>();
			break;
		case 15:
			toro = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Guaje/Toro"));
			break;
		case 103:
			mano = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Figuera/Mano"));
			break;
		case 19:
			gameObject.AddComponent<DynamicChumi>();
			break;
		case 83:
			chimenea = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Santa/Chimenea"));
			// FindGameObjectWithTag returns null when nothing carries the tag. Here the net is
			// attached only if a second player exists, but the chimney and the Porteria2 change
			// happen either way.
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			if (jugador2) {
				GameObject lazo = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Santa/Red"));
				lazo.transform.parent = jugador2.transform;
				// Set after parenting, so the offset is relative to the player and the net follows
				// it.
				lazo.transform.localPosition = new Vector3 (-0.5700002f, 1.159f,-1);
				lazo.transform.localScale= new Vector2(1,1);
			}
			Porteria2.SetActive (false);
			break;
		case 85:
			gameObject.AddComponent<DynamicGreench>();
			break;
		case 100:
			gameObject.AddComponent<DynamicYoMing>();
			Porteria1.SetActive (false);
			Porteria2.SetActive (false);
			break;
		case 73:
			gameObject.AddComponent<DynamicLuffy>();
			break;
		case 106:
			// Needs a Jugador2 object with children named h1, bd1 and bi1; FindChild looks up
			// direct children by name.
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			mascara = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Dienton/bosal"));
			mascara.transform.parent = jugador2.transform.FindChild ("h1").transform;
			mascara.transform.localPosition = new Vector2 (-0.123f, -0.66f);
			// Renaming drops the "(Clone)" suffix Instantiate adds, so the object is named exactly
			// "bosal".
			mascara.name = "bosal";
			// The mano and mano2 fields are reused here for the player's own child objects, which
			// are hidden rather than replaced.
			mano =jugador2.transform.FindChild ("bd1").gameObject;
			mano.SetActive (false);
			mano2 =jugador2.transform.FindChild ("bi1").gameObject;
			mano2.SetActive (false);
			// AddComponent already returns the new component; GetComponent then returns the first
			// DynamicRabit on the object.
			jugador2.AddComponent<DynamicRabit>();
			rabit = jugador2.GetComponent<DynamicRabit> ();
			break;
		case 17:
			marcador = GameObject.FindGameObjectWithTag ("marcador");
			selva = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Romerio/Selva"));
			// Parenting to the object tagged marcador makes the jungle move and deactivate with
			// it.
			selva.transform.parent = marcador.transform;
			break;
		case 84:
			gameObject.AddComponent<DynamicReno>();
			break;
		case 112:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicIbra>();
			break;
		case 108:
			// Unlike the other player cases, this one targets the object tagged Jugador1.
			GameObject.FindGameObjectWithTag ("Jugador1").AddComponent<DynamicPsy>();
			break;
		case 21:
			gameObject.AddComponent<DynamicPotter>();
			Porteria2.SetActive (false);
			break;
		case 22:
			gameObject.AddComponent<DynamicMontana>();
			Porteria2.SetActive (false);
			// The chimenea field is reused to hold the PortAmericano instance.
			chimenea = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase5/PortAmericano"));
			break;
		case 67:
			// The ChuckyCaja prefab must carry a CajaChucky component, whose jugador is pointed at
			// the second player below.
			GameObject chucky = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase6/Chucky/ChuckyCaja"));
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicChucky>();
			chucky.GetComponent<CajaChucky> ().jugador = jugador2;
			break;
		case 71:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DyanamicMuerte>();
			break;
		case 24:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicSinna>();
			break;
		case 77:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<Tiros>();
			break;
		case 101:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<ChinoWarr>();
			break;
		case 26:
			GameObject muroBerlin = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase6/MuroBerlin/MuroBerlin"));
			// Named without the clone suffix. The negative x scale mirrors the wall horizontally
			// at a fixed world position.
			muroBerlin.name ="MuroBerlin";
			muroBerlin.transform.position = new Vector2 (5.92f, -1.81f);
			muroBerlin.transform.localScale = new Vector2 (-1,1);
			break;
		case 27:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<PapaMovil>();
			break;
		case 86:
			// The instance stays in the scene after Start; the reference is kept only in a local
			// variable.
			GameObject diablo = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase6/Diablo/DiabloEscenario"));
			break;
		case 70:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicJson>();
			break;
		case 66:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicSamus>();
			break;
		case 29:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicGhost>();
			break;
		case 28:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<Matador>();
			break;
		case 104:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicZamo>();
			break;
		case 80:
			GameObject toti = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase7/Toti/EscenarioToti"));	
			break;
		case 32:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicBaul>();
			break;
		case 50:
			gameObject.AddComponent<DynamicDonovan>();
			break;
		case 59:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicNavas>();
			break;
		case 31:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicChicharo>();
			break;
		case 107:
			Porteria2.SetActive (false);
			GameObject gales = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase7/Gales/Puerta"));
			break;
		case 81:
			gameObject.AddComponent<DynamicSteven>();
			mask.SetActive (false);
			break;
		case 34:
			GameObject klose = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase7/Klose/bota"));
			break;
		case 33:
			jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
			jugador2.AddComponent<DynamicSanto>();
			break;
		}
	}

}
