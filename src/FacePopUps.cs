/*
 * Shows a share popup for a character: body-part sprites, flag, name, country, message and up to
 * three stars. setData fills the display and stores the id and star count. The share handlers use
 * these to build a link and a localized text that they pass to face.specialShare. Sharing or
 * skipping destroys the popup.
 */
using UnityEngine;

public class FacePopUps : MonoBehaviour {

	public SpriteRenderer bd;
	public SpriteRenderer bi;
	public SpriteRenderer c;
	public SpriteRenderer h;
	public SpriteRenderer imgBandera;
	public SpriteRenderer s1;
	public SpriteRenderer s2;
	public SpriteRenderer s3;
	public tk2dTextMesh txtNombre;
	public tk2dTextMesh txtPais;
	public tk2dTextMesh txtMensaje;
	public tk2dTextMesh txtShare;
	public tk2dTextMesh txtSkip;
	public NuestroFacebook face;

	public int idP;
	int estrellas;

	void Start(){
		txtShare.text = (string)Idioma.instance.idioma["buttons"] ["share"];
		txtSkip.text = (string)Idioma.instance.idioma["buttons"] ["skip"];
	}

	public void setData(int id, Sprite sBd, Sprite sBi, Sprite sC, Sprite sH, Sprite sBandera, string nombre, string pais, string mensaje, int stars){
		bd.sprite = sBd;
		bi.sprite = sBi;
		c.sprite = sC;
		h.sprite = sH;
		imgBandera.sprite = sBandera;

		txtNombre.text = nombre;
		txtPais.text = pais;
		// The message is lowercased, while the name is uppercased in the share text.
		txtMensaje.text = mensaje.ToLower();
		idP = id;
		estrellas = stars;
		print ("Stars  " + stars);
		print ("id    " + idP);

		// Star sprites are set only when s1 is assigned. With 2 stars the first and third are lit
		// and the middle is off; any value other than 1 to 3 turns all three off.
		if (s1) {
			if (stars == 3) {
				s1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
				s2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
				s3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			} else if (stars == 2) {
				s1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
				s2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
				s3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
			} else if (stars == 1) {
				s1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOn");
				s2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
				s3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			} else {
				s1.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
				s2.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
				s3.sprite = Resources.Load<Sprite> ("Estrellas/estrellaOff");
			}
		}
	}

	public void dShareN(){
		
	}

	/// <summary>
	/// The link is a fixed address with idP appended, and the text includes the PlayersCompradas
	/// count; the popup is destroyed right after sharing.
	/// </summary>
	public void uShareN(){
		face.specialShare ("http://www.zenrorix.com/portales/FinalMatchFull/Personajes/" + idP, (string)Idioma.instance.idioma["titles"] ["comprado"] + " " + txtNombre.text.ToUpper() + " " + (string)Idioma.instance.idioma["titles"] ["ahora"] + " "+ PlayerPrefs.GetInt ("PlayersCompradas").ToString () + " " + (string)Idioma.instance.idioma["titles"] ["peronaje"] );
		DestroyObject (this.gameObject);
	}

	/// <summary>
	/// Same as uShareN, but for a defeated character: the link uses a different path and the text
	/// uses the stored star count.
	/// </summary>
	public void uVencidos(){
		face.specialShare ("http://www.zenrorix.com/portales/FinalMatchFull/Vencidos/" + idP, (string)Idioma.instance.idioma["titles"] ["vencido"] + " " + txtNombre.text.ToUpper() + " " + (string)Idioma.instance.idioma["titles"] ["with"] + " "+ estrellas.ToString () + " " + (string)Idioma.instance.idioma["titles"] ["stars"] );
		print ("URL " +"http://www.zenrorix.com/portales/FinalMatchFull/Vencidos/" + idP);
		DestroyObject (this.gameObject);
	}

	public void dSikp(){
		
	}

	public void uSikp(){
		DestroyObject (this.gameObject);
	}
}
