// The opponent pop-up a conquest hex opens (NuevoHome/PopPlayer, tag PlayerDetails): the opponent's card and stars, the ball the player takes (the tip), and play to pick him as the next opponent.
using UnityEngine;

/// <summary>
/// Fills the pop-up in Start from the public fields set before it runs, and handles its play and
/// close buttons.
/// </summary>
public class PlayerDetails : MonoBehaviour {

	public int id;
	public int levelToUnlock;
	public int estrellas;
	/// <summary>
	/// One-based conquest level. The zero-based value level - 1 is what uJugar compares and stores.
	/// </summary>
	public int level;
	public jConquista jConq;

	public SpriteRenderer bd, bi, c, h, imgBandera, star1, star2, star3, sBall;
	public tk2dTextMesh txtNombre, txtPais, txtSkills, txtNivel;

	PropiedadesJugador prop;
	MyPlayers jPlayers;
	GestorDeCompras compras;
	Sprite[] piezas;

	void Start () {
		jPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent<MyPlayers> ();
		compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent<GestorDeCompras> ();
		prop = GetComponent<PropiedadesJugador> ();
		// Fills prop with the roster data for id, so every text below depends on id matching a
		// roster entry.
		prop = jPlayers.getPlayerPropertiesC (prop, id);

		// The folder named by id must hold at least four sprites, because indices 0 to 3 fill the
		// card pieces in order.
		piezas = Resources.LoadAll<Sprite> ("FinalSoccer/Seleccion/JugadoresGrandes/" + id);
		bd.sprite = piezas [0];
		bi.sprite = piezas [1];
		c.sprite = piezas [2];
		h.sprite = piezas [3];

		txtNombre.text = prop.nombre;
		txtPais.text = (string)Idioma.instance.idioma ["countries"] [prop.nombrePais];
		imgBandera.sprite = Resources.Load<Sprite> ("Home/Banderas/" + prop.pais);
		// The six skills are summed and padded to two digits: for example, 3+4+2+5+1+6 gives
		// "21/60".
		txtSkills.text = string.Format ("{0:00}", prop.speed + prop.kick + prop.jump + prop.power + prop.punch + prop.health) + "/60";
		// Padded to three digits, so level 7 shows "007".
		txtNivel.text = string.Format ("{0:000}", level);

		// Any value outside 1 to 3, including negatives, shows all three stars off.
		if (estrellas == 3) {
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
		} else if (estrellas == 2) {
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
		} else if (estrellas == 1) {
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
		} else {
			star1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			star2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			star3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
		}
		uTip ();
	}

	// El balon que lleva el jugador; la tienda de balones lo llama al cambiarlo
	public void uTip () {
		// The ball number is padded to two digits, so BallsSelected 3 loads "Balones/03".
		sBall.sprite = Resources.Load<Sprite> ("Balones/" + string.Format ("{0:00}", PlayerPrefs.GetInt ("BallsSelected")));
	}

	public void dJugar () {
		SoundManager.PlaySFX ("playerline");
	}

	public void uJugar () {
		// With no lives left, accepting the dialog asks the store for pack 6. Once paid, that pack
		// refills vida to limite_vida.
		if (PlayerPrefs.GetInt ("vida") < 1) {
			DialogManager.Instance.ShowSelectDialog ((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["lives"], (bool result) => {
				if (result) {
					compras.ComprarPaquete (6);
				}
			});
		} else if (PlayerPrefs.GetInt ("ConquistaSiguienteV1") >= level - 1) {
			// Reached when ConquistaSiguienteV1 >= level - 1. With 4 stored, levels 1 to 5 can be
			// played.
			PlayerPrefs.SetInt ("GameMode", 0);
			PlayerPrefs.SetInt ("idComputer", id);
			PlayerPrefs.SetInt ("ConquistaActualV1", level - 1);
			// Random.Range on ints excludes the upper bound, so the value is 0 to PowersTotales -
			// 1, or 0 when PowersTotales is 0.
			PlayerPrefs.SetInt ("powerAI", Random.Range (0, PlayerPrefs.GetInt ("PowersTotales")));
			SoundManager.PlaySFX ("Play");
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Versus");
		} else {
			// For a locked opponent, the dialog only informs, and its callback does nothing.
			DialogManager.Instance.ShowSubmitDialog ((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["rival"], delegate(bool resultado) {
			});
			SoundManager.PlaySFX ("error");
		}
	}

	public void uCerrar () {
		DestroyObject (gameObject);
	}
}
