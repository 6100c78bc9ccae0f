/*
 * Collects a nickname and an age in a popup with two tk2d text inputs and keeps the nickname
 * lowercase while it is typed. Start fills the localized labels and finds Metricas. Update mirrors
 * the lowercased text every frame and lifts the popup while a field has focus. On acceptance,
 * Aceptar stores both values in PlayerPrefs and reports them to Metricas and Unity Analytics. It
 * then either shows popAvatar or writes the nickname into the scene labels and removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Age : MonoBehaviour {

	//VariablesAge
	public string txtEdad;
	public string aux_edad;
	public tk2dUITextInput txtAge;
	public tk2dUITextInput txtNickName;
	public tk2dTextMesh inputNick;
	public GameObject popAvatar;
	public GameObject contenedor;
	private Age auxAge;
	private Metricas metricas;
	private string auxNickName;

	//TextsAge
	public tk2dTextMesh txtTitulo;
	public tk2dTextMesh txtCancelar;
	public tk2dTextMesh txtAceptar;
	public tk2dTextMesh txtNickNameLbl;
	public tk2dTextMesh txtSetNickName;
	public tk2dTextMesh txtAvatarName;
	bool focus = false;

	void Start (){
		// Aceptar calls into this Metricas reference, so an object tagged "Metricas" must exist
		// when Start runs.
		metricas = GameObject.FindGameObjectWithTag ("Metricas").GetComponent<Metricas>();
		//LenguajeAge
		if (gameObject.name == "PopAge") {
			// Only the instance named "PopAge" gets localized labels and survives scene loads;
			// other instances keep their labels as set in the scene.
			txtTitulo.text = (string)Idioma.instance.idioma ["titles"] ["tituloAge"];
			txtAceptar.text = (string)Idioma.instance.idioma ["buttons"] ["accept"];
			txtCancelar.text = (string)Idioma.instance.idioma ["buttons"] ["cancel"];
			txtNickNameLbl.text = (string)Idioma.instance.idioma ["titles"] ["nickname"];
			DontDestroyOnLoad (gameObject);
		}

		if (txtNickName) {
			// Seeds the input with the lowercased label text, so a prefilled nickname starts out
			// lowercase.
			auxNickName = inputNick.text.ToLower ();
			txtNickName.Text = auxNickName;
		}
	}
	void Update () {
		if (txtNickName && txtNickName.enabled){ 
			auxNickName = inputNick.text.ToLower ();
			inputNick.text = auxNickName;
			if (txtAge.IsFocus || txtNickName.IsFocus) {
				// The flag makes the one-unit lift happen once per focus period, and the branch
				// below undoes it once. Without the flag the popup would climb one unit every
				// frame while a field is focused.
				if (!focus) {
					focus = true;
					transform.position = new Vector3 (transform.position.x, transform.position.y + 1,transform.position.z);
				}
			} else {
				if (focus) {
					transform.position = new Vector3 (transform.position.x, transform.position.y - 1,transform.position.z);
					focus = false;
				}
			}
			
			if (txtNickName.IsFocus){
					print ("Teclado ");
				// Both Return and the keypad enter key run the same check as the send button.
				if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown ("enter")) {
					NickName ();
					print ("Focus return");
				}
			}
		} 
	}
	public void NickName()//btnSend
	{
		// This check only prints a message when the nickname is shorter than 2 characters; it
		// blocks nothing.
		if (txtNickName && txtNickName.Text.Length < 2) {
			print("Debes escribir tu Nick name");//alerta nickname
		}
	}
	public void dAceptar(){
		SoundManager.PlaySFX ("playerline", false, 0f, float.MaxValue, float.MaxValue, new Vector3() ,null, SoundDuckingSetting.DoNotDuck, 0f, 1f);

	}
	public void Aceptar(){
		// Both fields need at least 2 characters. For example, nickname "ab" with age "9" passes
		// the nickname test and then returns from the age branch with only a printed message. A
		// short nickname shows a dialog whose callback does nothing.
		if (txtNickName.Text.Length < 2 || txtAge.Text.Length < 2){
			if (txtNickName.Text.Length < 2){
				print("Debes escribir tu Nick name");//alerta nickname
			DialogManager.Instance.ShowSubmitDialog ((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["apodo"], delegate(bool resultado) {
					return;
				});
				return;
			}else if (txtAge.Text.Length < 2){
				print("Debes escribir tu Edad");//alerta age
				return;
			}
		}else{
			txtNickName.Text = txtNickName.Text.ToLower ();
			print ("Nombre " + txtNickName.Text + " edad " + txtAge.Text);//soporteprueba
			// The saved nickname comes from auxNickName, the value last copied from inputNick by
			// Update or Miniscula, and is lowercased again here.
			PlayerPrefs.SetString ("Nick",auxNickName.ToLower());
			// Disabling the nickname input also ends Update's per-frame work, because Update
			// checks txtNickName.enabled.
			txtNickName.enabled = false;
			txtNickName.cursor.SetActive (false);
			txtAge.enabled = false;
			txtAge.cursor.SetActive (false);
			PlayerPrefs.SetString("Age",txtAge.Text);

			//Guardar Registro Usuario
			metricas.RegistrarUsuario(PlayerPrefs.GetString ("Nick"),txtAge.Text);//mtrcs
			StartCoroutine(metricas.UserProfile(PlayerPrefs.GetString ("Nick"),txtAge.Text));//mtrcspython

			//Guardar Registro Analytics
			string eventName = "NickName";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add ("Nombre", PlayerPrefs.GetString("Nick"));
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);

			// Outside the "Home" scene the avatar popup opens and the container is destroyed after
			// 0.1 seconds. In "Home", the label tagged "NickName" and txtAvatarName receive the
			// nickname and only this popup is destroyed.
			if (Application.loadedLevelName != "Home")
			{
				popAvatar.SetActive(true);
				Destroy(contenedor,0.1f);
			}else{
				txtSetNickName = GameObject.FindGameObjectWithTag("NickName").GetComponent<tk2dTextMesh>();
				txtSetNickName.text = auxNickName;
				txtAvatarName.text = auxNickName;
				Destroy(gameObject);
			}
		}
	}
	public void setEdad(string stringEdad,string nick)//btnSend
	{
	}
	IEnumerator SendEdad(string _edad,string nick)
	{
		// Text longer than 2 characters is parsed as a date and rebuilt as year-month-day without
		// zero padding, for example "2001/03/07" becomes "2001-3-7". Convert.ToDateTime throws a
		// FormatException on text it cannot parse. Shorter text falls back to the stored "Age".
		if (_edad.Length > 2) {
			System.DateTime oDate = System.Convert.ToDateTime(_edad);
			aux_edad = oDate.Year.ToString () + "-" + oDate.Month.ToString () + "-" + oDate.Day.ToString ();
		} else {
			aux_edad = PlayerPrefs.GetString ("Age");
		}

		WWWForm form = new WWWForm();
		form.AddField("id", "DEVICE_ID_PLACEHOLDER");
		form.AddField("nickName", "demo");
		form.AddField("edad", aux_edad);
		form.AddField("edad_local", txtEdad);
		print ("EL ID " + SystemInfo.deviceUniqueIdentifier);
		print ("EL Cumpleaños es " + aux_edad);
		print ("La edda es " + txtEdad);
		string url = "http://portal.example/portales/FinalMatchExperimento/Experimento1/Age.php";

		WWW hs_post = new WWW(url, form);


		print ("request ");
		// The response is awaited in a separate coroutine, so SendEdad finishes right after it
		// starts the request.
		StartCoroutine(WaitForRequestEmail(hs_post));

		yield break;
	}
	IEnumerator WaitForRequestEmail(WWW www)
	{
		// Yielding a WWW waits until the request completes. A null error means success, and that
		// branch does nothing.
		yield return www;
		
		// check for errors
		if (www.error == null)
		{

		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			print("Error "+ www.text);
		}    
	}
	/// <summary>
	/// Unlike Update, this copies from the given field into the inputNick label, and only when
	/// txtNickName is assigned.
	/// </summary>
	public void Miniscula(tk2dUITextInput txtField){
		if (txtNickName) {
			auxNickName = txtField.Text.ToLower ();
			inputNick.text = auxNickName;
			print ("Estoy escribiendo " + inputNick.text);
		}
	}
	public void Cancelar()
	{
		// Closing through this path saves nothing to PlayerPrefs and sends no metrics.
		Destroy (gameObject);
	}
}
