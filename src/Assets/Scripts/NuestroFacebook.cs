// The game's Facebook wrapper on the SDK's FB: sign-in, sync request, like, share, invite, and the friends' names and photos it hands back through setearInfo.
using UnityEngine;
using SimpleJSON;

public class NuestroFacebook : MonoBehaviour {

	public Pin pin;
	public Hex hex;
	public BotonAcceso tabla;

	int accion;
	string urlShare, mensajeShare;

	void Start () {
		if (hex != null && PlayerPrefs.HasKey ("FacebookID")) {
			FB.Init (delegate {
				if (FB.IsLoggedIn) {
					hex.FaceData ();
				}
			});
		}
	}

	// 1 sincronizar, 2 invitar, 3 compartir, 6 revisar el like, 7 ir a la pagina
	public void InitFace (int accionFace) {
		accion = accionFace;
		if (!FB.IsInitialized) {
			FB.Init (OnInitComplete);
		} else {
			OnInitComplete ();
		}
	}

	void OnInitComplete () {
		if (FB.IsLoggedIn) {
			Accion ();
		} else {
			FB.Login ("public_profile,email,user_friends,user_likes,publish_actions", LoginCallback);
		}
	}

	void LoginCallback (FBResult result) {
		if (result.Error != null || !FB.IsLoggedIn) {
			print ("Login Facebook " + result.Error);
			return;
		}
		PlayerPrefs.SetString ("FacebookID", FB.UserId);
		Accion ();
	}

	void Accion () {
		switch (accion) {
		case 1:
			SendMessage ("IniciarSincronizacion", SendMessageOptions.DontRequireReceiver);
			break;
		case 2:
			FB.AppRequest ("Come play Final Match with me!", "Final Match", Respuesta);
			break;
		case 3:
			FB.Feed (urlShare, mensajeShare, Respuesta);
			break;
		case 6:
			FB.API ("/me/likes/000000000000000", HttpMethod.GET, LikeCallback);
			break;
		case 7:
			Application.OpenURL ("https://www.facebook.com/ExampleGamePage");
			break;
		}
	}

	void Respuesta (FBResult result) {
		if (result.Error != null) {
			print ("Facebook error " + result.Error);
		} else if (accion == 2) {
			SendMessage ("regalo", SendMessageOptions.DontRequireReceiver);
		}
	}

	void LikeCallback (FBResult result) {
		if (result.Error != null) {
			print ("Facebook error " + result.Error);
			return;
		}
		JSONNode data = JSON.Parse (result.Text) ["data"];
		if (data != null && data.Count > 0) {
			PlayerPrefs.SetInt ("Like", 1);
		}
	}

	public void uRequest () {
		InitFace (1);
	}

	public void InvitarAmigos () {
		InitFace (2);
	}

	public void specialShare (string url, string message) {
		urlShare = url;
		mensajeShare = message;
		InitFace (3);
	}

	// Nombre y foto de un usuario para una fila del ranking completo
	public void getInfoFromUser (string id) {
		FB.API ("/" + id + "?fields=name,picture", HttpMethod.GET, delegate(FBResult result) {
			if (result.Error != null) {
				print ("Facebook error " + result.Error);
				return;
			}
			JSONNode user = JSON.Parse (result.Text);
			GetComponent<BotonProducto> ().setearInfo (id, (string)user ["name"], (string)user ["picture"] ["data"] ["url"]);
		});
	}

	// Nombre y foto de un usuario para un pin, un hexagono, una categoria o un marcador de conquista
	public void getInfoFromUserCategoria (string id) {
		FB.API ("/" + id + "?fields=name,picture", HttpMethod.GET, delegate(FBResult result) {
			if (result.Error != null) {
				print ("Facebook error " + result.Error);
				return;
			}
			JSONNode user = JSON.Parse (result.Text);
			string nombre = (string)user ["name"];
			string url = (string)user ["picture"] ["data"] ["url"];
			if (pin != null) {
				pin.setearInfo (id, url);
			} else if (hex != null) {
				hex.setearInfo (id, url);
			} else if (tabla != null) {
				tabla.setearInfo (id, nombre, url);
			} else {
				GetComponent<fbUpdateConquest> ().setearInfo (id, nombre, url);
			}
		});
	}
}
