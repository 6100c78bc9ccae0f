/*
 * Runs the options screen: it shows music, effects, vibration, match time and language settings
 * stored in PlayerPrefs, and offers tutorial, credits, rating, social and restore buttons. Each
 * button has a d* handler for press, which usually shrinks the button and plays a click, and a u*
 * handler for release, which does the action. Toggles write PlayerPrefs and then call Volumen to
 * redraw. Update rewrites the localized labels every frame. uBack compares the values snapshotted
 * in Start against current prefs, logs an analytics event for each change, then destroys the
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

public class Opciones : MonoBehaviour {

	public AudioClip clip, clipBack;
	public SpriteRenderer btnSoundMusic, btnSoundEffects, btnVibrar, btnTime;
	public Sprite sMusicOn, sMusicOff, sEffectsOn, sEffectsOff, sVibrarOn, sVibrarOff, sTime45, sTime30;
	public tk2dTextMesh txtMusic, txtSound, txtVibrar, credits, howToLbl, back,titulo,txtIdioma,txtTime;
	public Transform btnFace, btnTwitter, btnCal, btnTuto, objTime;

	/// <summary>
	/// Instances created by uTuto and uCreditos. The credits instance is named "Creditos", and
	/// nearly every handler checks for that name to block input while credits are open.
	/// </summary>
	GameObject howTo;
	GameObject creditos;
	GameObject objCompras;
	GestorDeCompras compras;

	/// <summary>
	/// Preference values read in Start when the screen opens. uBack compares them with current
	/// PlayerPrefs to decide which change events to log.
	/// </summary>
	int efectos, musica, vibrar, idioma,tiempo;

	// Use this for initialization
	void Start () {

		// Volumen runs before the snapshot below and reads PlayerPrefs itself, so the order of
		// these two steps does not matter.
		Volumen ();

		// Inside a match the screen gets a FastStats child placed just above its origin. The child
		// keeps its own world z.
		if (Application.loadedLevelName == "Game") {
			GameObject stats = (GameObject)Instantiate (Resources.Load ("Prefabs/FastStats"));
			stats.name = "FastStats";
			stats.transform.parent = transform;
			stats.transform.localPosition = new Vector3 (0f, .033f, stats.transform.position.z);
		}

		// GetInt returns 0 for keys never set, so a fresh install snapshots every setting as 0.
		efectos = PlayerPrefs.GetInt ("SoundEffects");
		musica = PlayerPrefs.GetInt ("SoundMusic");
		vibrar = PlayerPrefs.GetInt ("Vibrar");
		idioma = PlayerPrefs.GetInt ("Idioma");
		tiempo = PlayerPrefs.GetInt ("TiempoPartido");
	}
	#region Botones Call back Methods
	/// <summary>
	/// Plays whatever clip is currently on the AudioSource, and only when effects are enabled.
	/// Callers assign the clip first.
	/// </summary>
	void playSpund(){
		if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
			GetComponent<AudioSource> ().Play ();
		}
	}
	public void dToggleMusic(){
		if (GameObject.Find ("Creditos") == null) {
			GetComponent<AudioSource>().clip = clip;
			playSpund ();
		}
	}
	public void dToggleEffects(){
		if (GameObject.Find ("Creditos") == null) {
			GetComponent<AudioSource> ().clip = clip;
			playSpund ();
		}
	}
	public void dToggleVibrar(){
		if (GameObject.Find ("Creditos") == null) {
			GetComponent<AudioSource> ().clip = clip;
			playSpund ();
		}
	}

	/// <summary>
	/// Match length cannot change during a match: in the Game scene this plays the "error" effect,
	/// and ToggleTime ignores the release.
	/// </summary>
	public void dToggleTime(){
		if (Application.loadedLevelName == "Game") {
			SoundManager.PlaySFX("error",false,0,float.MaxValue,float.MaxValue,new Vector3(),null,SoundDuckingSetting.DoNotDuck,0,1);
		} else {
			if (GameObject.Find ("Creditos") == null) {
				GetComponent<AudioSource> ().clip = clip;
				playSpund ();
			}
		}
	}

	public void ToggleMusic(){
		if (GameObject.Find ("Creditos") == null) {
			// Any value other than 1 becomes 1. An unset key reads 0 and turns on, and 1 turns
			// off.
			PlayerPrefs.SetInt ("SoundMusic", PlayerPrefs.GetInt ("SoundMusic") == 1 ? 0 : 1);
			// MuteMusic is called only when SoundManager's muted state disagrees with the new
			// preference, so a pref of 1 ends with music unmuted and 0 ends with it muted.
			if (PlayerPrefs.GetInt ("SoundMusic") == 1){
				if(SoundManager.IsMusicMuted())
					SoundManager.MuteMusic();
			}
			else if(!SoundManager.IsMusicMuted())
				SoundManager.MuteMusic();
			Volumen ();
		}
	}
	public void ToggleEffects(){
		if (GameObject.Find ("Creditos") == null) {
			PlayerPrefs.SetInt ("SoundEffects", PlayerPrefs.GetInt ("SoundEffects") == 1 ? 0 : 1);

			// Same reconciliation as in ToggleMusic, applied to SoundManager's effects mute.
			if (PlayerPrefs.GetInt ("SoundEffects") == 1){
				
				if(SoundManager.IsSFXMuted())
					SoundManager.MuteSFX();
			}
			else if(!SoundManager.IsSFXMuted())
				SoundManager.MuteSFX();
			Volumen ();
		}
	}
	public void ToggleVibrar(){
		if (GameObject.Find ("Creditos") == null) {
			PlayerPrefs.SetInt ("Vibrar", PlayerPrefs.GetInt ("Vibrar") == 1 ? 0 : 1);
			// Vibrates once when vibration is turned on, as feedback.
			if (PlayerPrefs.GetInt ("Vibrar") == 1) {
				Handheld.Vibrate ();
			}
			Volumen ();
		}
	}

	public void ToggleTime(){
		if (Application.loadedLevelName != "Game") {
			if (GameObject.Find ("Creditos") == null) {
				PlayerPrefs.SetInt ("TiempoPartido", PlayerPrefs.GetInt ("TiempoPartido") == 1 ? 0 : 1);
				Volumen ();
			}
		}
	}

	/// <summary>
	/// Redraws each toggle from PlayerPrefs rather than from the cached fields. A value of 1 shows
	/// the on sprite with a white "on" label at x -.5. Any other value shows the off sprite with a
	/// black "off" label at x .39, and each label keeps its y.
	/// </summary>
	public void Volumen(){

		if (PlayerPrefs.GetInt ("SoundMusic") == 1){
			btnSoundMusic.sprite = sMusicOn;
			txtMusic.text = (string)Idioma.instance.idioma["buttons"]["on"];
			txtMusic.color = new Color (1f, 1f, 1f);
			txtMusic.transform.localPosition = new Vector2 (-.5f, txtMusic.transform.localPosition.y);
		}else{
			btnSoundMusic.sprite = sMusicOff;
			txtMusic.color = new Color (0f, 0f, 0f);
			txtMusic.text = (string)Idioma.instance.idioma["buttons"]["off"];
			txtMusic.transform.localPosition = new Vector2 (.39f, txtMusic.transform.localPosition.y);
		}
		if (PlayerPrefs.GetInt ("SoundEffects") == 1){
			btnSoundEffects.sprite = sEffectsOn;
			txtSound.text = (string)Idioma.instance.idioma["buttons"]["on"];
			txtSound.color = new Color (1f, 1f, 1f);
			txtSound.transform.localPosition = new Vector2 (-.5f, txtSound.transform.localPosition.y);
		}else{
			btnSoundEffects.sprite = sEffectsOff;
			txtSound.color = new Color (0f, 0f, 0f);
			txtSound.text = (string)Idioma.instance.idioma["buttons"]["off"];
			txtSound.transform.localPosition = new Vector2 (.39f, txtSound.transform.localPosition.y);
		}
		if (PlayerPrefs.GetInt ("Vibrar") == 1){
			btnVibrar.sprite = sVibrarOn;
			txtVibrar.text = (string)Idioma.instance.idioma["buttons"]["on"];
			txtVibrar.color = new Color (1f, 1f, 1f);
			txtVibrar.transform.localPosition = new Vector2 (-.5f, txtVibrar.transform.localPosition.y);
		}else{
			btnVibrar.sprite = sVibrarOff;
			txtVibrar.color = new Color (0f,0f,0f);
			txtVibrar.text = (string)Idioma.instance.idioma["buttons"]["off"];
			txtVibrar.transform.localPosition = new Vector2 (.39f, txtVibrar.transform.localPosition.y);
		}
		// TiempoPartido 1 selects the sTime45 sprite and label "60" and moves objTime to x -.5.
		// Any other value selects sTime30, label "45", and x .25.
		if (PlayerPrefs.GetInt ("TiempoPartido") == 1){
			btnTime.sprite = sTime45;
			txtTime.text = "60";
			objTime.transform.localPosition = new Vector2 (-.5f, objTime.transform.localPosition.y);
		}else{
			btnTime.sprite = sTime30;
			txtTime.text = "45";
			objTime.transform.localPosition = new Vector2 (.25f, objTime.transform.localPosition.y);
		}
	}
	public void dCal(){
		if (GameObject.Find ("Creditos") == null) {
			btnCal.transform.localScale = new Vector2 (.9f, .9f);
			if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
				GetComponent<AudioSource> ().clip = clip;
				playSpund ();
			}
		}
	}
	public void uCal(){
		if (GameObject.Find ("Creditos") == null) {
			btnCal.transform.localScale = new Vector2 (1f, 1f);
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.belmelio.finalmatchfull&hl=es_419");
			FlurryManager.logEvent ("Califica juego");
			UnityEngine.Analytics.Analytics.CustomEvent("Califica_Juego",new Dictionary<string, object>(){});
		}
	}
	public void dFace(){
		if (GameObject.Find ("Creditos") == null) {
			btnFace.transform.localScale = new Vector2 (.9f, .9f);
		}
	}
	public void uFace(){
		if (GameObject.Find ("Creditos") == null) {
			btnFace.transform.localScale = new Vector2 (1f, 1f);
			// Time.timeSinceLevelLoad is read before and after the app-profile OpenURL. When the
			// difference is at most 1, the web page is opened as well.
			float startTime=Time.timeSinceLevelLoad;
			Application.OpenURL ("fb://profile/000000000000000");
			if(Time.timeSinceLevelLoad-startTime<=1)
				Application.OpenURL ("https://www.facebook.com/ExampleGamePage");
		}
	}
	public void dTuto(){
		if (GameObject.Find ("Creditos") == null) {
			btnTuto.transform.localScale = new Vector2 (.9f, .9f);
			if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
				GetComponent<AudioSource> ().clip = clip;
				playSpund ();
			}
		}
	}
	public void uTuto(){
		if (GameObject.Find ("Creditos") == null) {
			btnTuto.transform.localScale = new Vector2 (1f, 1f);
			// In the Game scene the tutorial is moved to y -1.26, keeping its x and z.
			howTo = (GameObject)Instantiate (Resources.Load ("Prefabs/HowToPlay"));
			if (Application.loadedLevelName == "Game") {
				howTo.transform.position =new Vector3(howTo.transform.position.x,-1.26f,howTo.transform.position.z);
			}
			howTo.GetComponent<LogScreen> ().screenName = "Opciones";
			FlurryManager.logEvent ("Entro a Intrucciones");
			UnityEngine.Analytics.Analytics.CustomEvent("Entra_a_Intrucciones",new Dictionary<string, object>(){});
		}
	}
	public void dTwitter(){
		if (GameObject.Find ("Creditos") == null) {
			btnTwitter.transform.localScale = new Vector2 (.9f, .9f);
			if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
				GetComponent<AudioSource> ().clip = clip;
				playSpund ();
			}
		}
	}
	public void uTwitter(){
		if (GameObject.Find ("Creditos") == null) {
			btnTwitter.transform.localScale = new Vector2 (1f, 1f);
			Application.OpenURL ("https://twitter.com/ExampleGamePage");
			FlurryManager.logEvent ("Va a Twitter");
			UnityEngine.Analytics.Analytics.CustomEvent("Va_a_Twitter",new Dictionary<string, object>(){});
		}
	}
	public void dCreditos(){
		if (GameObject.Find ("Creditos") == null) {
			if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
				GetComponent<AudioSource> ().clip = clip;
				playSpund ();
			}
		}
	}
	/// <summary>
	/// Naming the instance "Creditos" is what activates the input guard in the other handlers until
	/// the credits object is gone.
	/// </summary>
	public void uCreditos(){
		if (GameObject.Find ("Creditos") == null) {
			creditos = (GameObject)Instantiate(Resources.Load("Prefabs/BelmelioTeam"));
			creditos.name = "Creditos";
			creditos.GetComponent<LogScreen> ().screenName = "Opciones";
			FlurryManager.logEvent ("Entro a creditos");
			UnityEngine.Analytics.Analytics.CustomEvent("Entro_a_creditos",new Dictionary<string, object>(){});
		}
	}
	/// <summary>
	/// Labels are reassigned every frame from the current Idioma table, so a language change from
	/// uIdioma shows up on the next frame without a manual refresh.
	/// </summary>
	void Update(){
		howToLbl.text = (string)Idioma.instance.idioma ["buttons"] ["howto"];
		credits.text = (string)Idioma.instance.idioma ["buttons"] ["credits"];
		titulo.text = (string)Idioma.instance.idioma ["titles"] ["options"];
		back.text = (string)Idioma.instance.idioma ["buttons"] ["back"];

		if (PlayerPrefs.GetInt ("Vibrar") == 1){
			txtVibrar.text = (string)Idioma.instance.idioma ["buttons"] ["on"];
		}else {
			txtVibrar.text = (string)Idioma.instance.idioma ["buttons"] ["off"];
		}
		if (PlayerPrefs.GetInt ("SoundEffects") == 1){

			txtSound.text = (string)Idioma.instance.idioma ["buttons"] ["on"];
		}else{

			txtSound.text = (string)Idioma.instance.idioma ["buttons"] ["off"];
		}
		if (PlayerPrefs.GetInt ("SoundMusic") == 1){

			txtMusic.text = (string)Idioma.instance.idioma ["buttons"] ["on"];
		}else{

			txtMusic.text = (string)Idioma.instance.idioma ["buttons"] ["off"];
		}
		// Only values 1 to 3 set a language name. Any other value leaves txtIdioma as it was.
		switch (PlayerPrefs.GetInt ("Idioma")) {
		case 1:
			txtIdioma.text = "english";
			break;
		case 2:
			txtIdioma.text = "español";
			break;
		case 3:
			txtIdioma.text = "français";
			break;
		}
	}
	public void dIdioma(){
		GetComponent<AudioSource> ().clip = clip;
		playSpund ();
	}
	/// <summary>
	/// Cycles Idioma from 1 up to UltimoIdioma, then wraps. With UltimoIdioma 3: 1 goes to 2, 2 to
	/// 3, and 3 to 1. An unset Idioma of 0 goes to 1. The Idioma tables and the dialog button
	/// labels are then reloaded for the new language.
	/// </summary>
	public void uIdioma(){
		if ( PlayerPrefs.GetInt ("Idioma")==PlayerPrefs.GetInt ("UltimoIdioma")) {
			PlayerPrefs.SetInt ("Idioma", 1);
		} else {
			PlayerPrefs.SetInt ("Idioma", PlayerPrefs.GetInt ("Idioma") + 1);
		}
		Idioma.instance.updateIdioma ();
		DialogManager.Instance.SetLabel ((string)Idioma.instance.idioma ["alerts"] ["accept"], (string)Idioma.instance.idioma ["alerts"] ["cancel"], (string)Idioma.instance.idioma ["alerts"] ["close"]);
	}
	public void dBack(){
		SoundManager.PlaySFX("back",false,0,float.MaxValue,float.MaxValue,new Vector3(),null,SoundDuckingSetting.DoNotDuck,0,1);
	}
	/// <summary>
	/// Logs only settings whose current pref differs from the Start snapshot, so toggling a setting
	/// twice logs nothing. The screen object is then destroyed.
	/// </summary>
	public void uBack(){
		if (efectos != PlayerPrefs.GetInt ("SoundEffects")) {
			if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
				FlurryManager.logEvent ("Prendio Efectos");
				UnityEngine.Analytics.Analytics.CustomEvent("Prendio_Efectos",new Dictionary<string, object>(){});
			} else {
				FlurryManager.logEvent ("Apago Efectos");
				UnityEngine.Analytics.Analytics.CustomEvent("Apago_Efectos",new Dictionary<string, object>(){});
			}
		}
		if (musica != PlayerPrefs.GetInt ("SoundMusic")) {
			if (PlayerPrefs.GetInt ("SoundMusic") == 1) {
				FlurryManager.logEvent ("Prendio Musica");
				UnityEngine.Analytics.Analytics.CustomEvent("Prendio_Musica",new Dictionary<string, object>(){});
			} else {
				FlurryManager.logEvent ("Apago Musica");
				UnityEngine.Analytics.Analytics.CustomEvent("Apago_Musica",new Dictionary<string, object>(){});
			}
		}
		if (vibrar != PlayerPrefs.GetInt ("Vibrar")) {
			if (PlayerPrefs.GetInt ("Vibrar") == 1) {
				FlurryManager.logEvent ("Prendio Prendio");
				UnityEngine.Analytics.Analytics.CustomEvent("Prendio_Prendio",new Dictionary<string, object>(){});
			} else {
				FlurryManager.logEvent ("Apago Vibrar");
				UnityEngine.Analytics.Analytics.CustomEvent("Apago_Vibrar",new Dictionary<string, object>(){});
			}
		}

		if (idioma != PlayerPrefs.GetInt ("Idioma")) {
			// The language switch reads the snapshot from Start, so the name logged is the
			// language active when the screen opened. Snapshots outside 1 to 3 log nothing.
			switch (idioma) {
			case 1:
				FlurryManager.logEvent ("Cambia idioma", new System.Collections.Hashtable{
					{"Nombre", "ingles" }
				});
				UnityEngine.Analytics.Analytics.CustomEvent("Cambia_idioma",new Dictionary<string, object>{
					{"Nombre", "ingles" }
				});
				break;
			case 2:
				FlurryManager.logEvent ("Cambia idioma", new System.Collections.Hashtable{
					{"Nombre", "espanol" }
				});
				UnityEngine.Analytics.Analytics.CustomEvent("Cambia_idioma",new Dictionary<string, object>{
					{"Nombre", "espanol" }
				});
				break;
			case 3:
				FlurryManager.logEvent ("Cambia idioma", new System.Collections.Hashtable{
					{"Nombre", "frances" }
				});
				UnityEngine.Analytics.Analytics.CustomEvent("Cambia_idioma",new Dictionary<string, object>{
					{"Nombre", "frances" }
				});
				break;
			}
		}
		if (tiempo != PlayerPrefs.GetInt ("TiempoPartido")) {
			// The time branch also reads the snapshot from Start, not the new pref.
			if (tiempo == 1) {
				FlurryManager.logEvent ("Cambio tiempo a ", new System.Collections.Hashtable{
					{"Tiempo", "45" }
				});
				UnityEngine.Analytics.Analytics.CustomEvent("Cambio_tiempo_a",new Dictionary<string, object>{
					{"Tiempo", "45" }
				});
			} else {
				FlurryManager.logEvent ("Cambio tiempo a ", new System.Collections.Hashtable{
					{"Tiempo", "35" }
				});
				UnityEngine.Analytics.Analytics.CustomEvent("Cambio_tiempo_a",new Dictionary<string, object>{
					{"Tiempo", "35" }
				});
			}
		}
		DestroyObject(gameObject);
	}

	public void dRestore(){
				SoundManager.PlaySFX("playerline",false,0,float.MaxValue,float.MaxValue,new Vector3(),null,SoundDuckingSetting.DoNotDuck,0,1);
	}
	public void uRestore(){
		// Caches the GestorDeCompras found on the object tagged "Compras". When no such object
		// exists, compras stays as it was.
		objCompras = GameObject.FindGameObjectWithTag("Compras");
		if(objCompras)
			compras=objCompras.GetComponent<GestorDeCompras>();

	}
	#endregion
}
