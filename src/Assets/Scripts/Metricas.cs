/*
 * Reports play sessions and game events to a remote metrics script by HTTP POST, and sends one
 * event to Unity Analytics. Start keeps the object alive across scenes, works out a session start
 * time from the timestamp saved in PlayerPrefs under "Fecha", and sends it. Update treats 300
 * seconds without mouse movement as the end of a session and the next movement as a new one, while
 * OnApplicationPause reports when the app goes to the background and comes back. Each form-sending
 * coroutine adds the device identifier and a "Funcion" field naming the event, starts the request,
 * and leaves waiting for and logging the reply to Respuesta.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

public class Metricas : MonoBehaviour
{
	/// <summary>
	/// Time.time of the most recent mouse movement; it is reset to zero once inactivity is
	/// detected.
	/// </summary>
	private	float last_move ;
	/// <summary>
	/// Mouse position from the previous frame, compared each frame to detect movement.
	/// </summary>
	private	Vector3 _mouseDelta;
	/// <summary>
	/// True while a session counts as open; Update clears it after 300 s of no movement, and the
	/// next movement reopens the session and reports it.
	/// </summary>
	private bool starSession = true;
	
	//Enviar cuando el jugadorc comienze a jugar o interactue en el juego
	TimeSpan time;
	DateTime tiempoAcutal;
	DateTime fecha;
	/// <summary>
	/// Set only at the end of Start, so a resume callback that arrives earlier does not report a
	/// second session on top of the one Start sends.
	/// </summary>
	bool inicia;
	
	public bool paused;

	
		void Start ()
		{			
				DontDestroyOnLoad (gameObject);			
				//Primero checo si el tiempo ultimo de jugar no me paso
				if (PlayerPrefs.GetString ("Fecha").Length > 0) {//Si existe esa fecha guardada en PlayerPrefs
						//Calculo la diferencia de tiempo en cuanto lo cerro y ahora que lo abro de nuevo
						//Si paso de 5 minutos me aseguro de enviar que la session se cerro +5 min a la va a ver guardado
						time = System.DateTime.Now - System.DateTime.Parse (PlayerPrefs.GetString ("Fecha"));
						// If the saved stamp is 12 minutes old, the reported time is that stamp
						// plus 5 minutes; if it is 3 minutes old, the current time is used
						// instead.
						if (time.TotalMinutes > 5) {
								fecha = System.DateTime.Parse (PlayerPrefs.GetString ("Fecha")).AddMinutes (5);
						} else {
								// Formatting and parsing again drops fractions of a second, so the
								// time matches what the form later sends.
								fecha = System.DateTime.Parse (System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss"));
						}
				} else {
						//De lo contrario 
						fecha = System.DateTime.Parse (System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss"));
				}
				// Written only after the old value has been read, so the next launch measures its
				// gap from this launch.
				PlayerPrefs.SetString ("Fecha", System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss"));
				
				StartCoroutine (RegistrarSession (fecha));		
				inicia = true;
		}
		
		void Update ()
		{
					// _mouseDelta starts at the origin, so a pointer away from (0,0) counts as
					// movement on the first frame; starSession is already true then, so nothing
					// extra is sent.
					if (Vector3.Magnitude (Input.mousePosition - _mouseDelta) > 0) {
							last_move = Time.time;
							if (!starSession) {
									//Si la session eta cerrada entonces inicio una nueva y registro
									StartCoroutine (RegistrarSession (System.DateTime.Now));
									print ("Activo");
							}
							starSession = true;
				}
							
					_mouseDelta = Input.mousePosition;
				
					// Setting last_move to zero keeps this difference above 300, but starSession
					// is false by then, so inactivity is reported only once.
					if (Mathf.Abs (Time.time - last_move) > 300 && starSession) {//5 minutos
							last_move = 0;
							print ("Inactividad");
							starSession = false;
					}		
		}
		
		//Registrar la session
		public IEnumerator RegistrarSession (DateTime f_fecha)
		{
				// Level and limit come from PlayerPrefs, and missing keys are sent as "0".
				WWWForm form = new WWWForm ();
				form.AddField ("id", SystemInfo.deviceUniqueIdentifier);		
				form.AddField ("fecha", f_fecha.ToString ("yyyy-MM-dd HH:mm:ss"));
				form.AddField ("level", PlayerPrefs.GetInt ("ConquistaSiguienteV1").ToString ());
				form.AddField ("limite", PlayerPrefs.GetInt ("Limite").ToString ());
				form.AddField ("Funcion", "Session");	
		
				string url = "http://metricas.example/portales/FinalMatchExperimento/Experimento1/Metricas.php";
				// Constructing the WWW starts the POST, and Respuesta runs as a separate coroutine
				// that waits for the reply.
				WWW www = new WWW (url, form);
				StartCoroutine (Respuesta (www));
				// The yield makes the method an iterator so callers can start it with
				// StartCoroutine.
				if (www == null) {
						yield return null;
				}
		}

	public void RegistrarUsuario (string nickName, string age)
	{
	print ("Mi primer regristro ");
	// Int32.Parse throws on an age that is not a whole number, and the event is then not sent.
	UnityEngine.Analytics.Analytics.CustomEvent ("UserProfile",new Dictionary<string, object>(){
			{"nickName",nickName},
			{"age",Int32.Parse(age)},
			{"limite",PlayerPrefs.GetInt("Limite")},
		});
		}
	
	//Registrar un usuario
		public IEnumerator UserProfile (string nickName, string age)
		{
				// Same form-and-send pattern as RegistrarSession, adding nickname, age, limit and
				// a float "version" pref.
				print ("Enviando un nuevo ususario");
				WWWForm form = new WWWForm ();
				form.AddField ("id", SystemInfo.deviceUniqueIdentifier);		
				form.AddField ("nickName", nickName);		
				form.AddField ("age", age);
				form.AddField ("limite", PlayerPrefs.GetInt ("Limite").ToString ());
		form.AddField ("version", PlayerPrefs.GetFloat ("version").ToString ());
				form.AddField ("Funcion", "UserProfile");
		

				string url = "http://metricas.example/portales/FinalMatchExperimento/Experimento1/Metricas.php";
				WWW www = new WWW (url, form);
				StartCoroutine (Respuesta (www));
				if (www == null) {
						yield return null;
				}
		}
	
		public IEnumerator	PlayerProfile (string genero)
		{				
				WWWForm form = new WWWForm ();
				form.AddField ("id", SystemInfo.deviceUniqueIdentifier);		
				form.AddField ("genero", genero);		
				form.AddField ("Funcion", "PlayerProfile");
	
				string url = "http://metricas.example/portales/FinalMatchExperimento/Experimento1/Metricas.php";
				WWW www = new WWW (url, form);
				StartCoroutine (Respuesta (www));
				if (www == null) {
						yield return null;
				}
		}
		
	/// <summary>
	/// Unlike RegistrarSession, the limit here is taken from the caller, not from PlayerPrefs.
	/// </summary>
	public IEnumerator Juegos (string level, string win, int vs, int limite)
		{
				WWWForm form = new WWWForm ();
				form.AddField ("id", SystemInfo.deviceUniqueIdentifier);		
				form.AddField ("level", level);		
				form.AddField ("win", win);		
				form.AddField ("vs", vs.ToString ());
				form.AddField ("limite", limite.ToString ());
				form.AddField ("Funcion", "Juegos");	
		
				string url = "http://metricas.example/portales/FinalMatchExperimento/Experimento1/Metricas.php";
				WWW www = new WWW (url, form);
				StartCoroutine (Respuesta (www));
				if (www == null) {
						yield return null;
				}
		}
	//Registrar visitas a la tienda		
	public IEnumerator VisitaTienda ()
		{
				WWWForm form = new WWWForm ();
				form.AddField ("id", SystemInfo.deviceUniqueIdentifier);		
				form.AddField ("Funcion", "VisitaTienda");
				print ("Visitar Tienda");
				string url = "http://metricas.example/portales/FinalMatchExperimento/Experimento1/Metricas.php";
				WWW www = new WWW (url, form);
				StartCoroutine (Respuesta (www));
				if (www == null) {
						yield return null;
				}
		}
	//Registrar compra realizada en la tienda		

	public IEnumerator Store_Purchase (string item, string precio)
		{
				
				print ("Item " + item + " precio " + precio);
				WWWForm form = new WWWForm ();
				form.AddField ("id", SystemInfo.deviceUniqueIdentifier);		
				form.AddField ("item", item);	
				form.AddField ("precio", precio);
				form.AddField ("Funcion", "Store_Purchase");		
		
				string url = "http://metricas.example/portales/FinalMatchExperimento/Experimento1/Metricas.php";
				WWW www = new WWW (url, form);
				StartCoroutine (Respuesta (www));

				if (www == null) {
						yield return null;
				}
		}
		//Respuesta del servidor
		IEnumerator Respuesta (WWW www)
		{
				// Suspends this coroutine until the request completes, whether it succeeds or
				// fails.
				yield return www;	
		
				// A null error means success, and the response body is printed; otherwise the
				// error and any body are logged.
				if (www.error == null) {
						print ("Resultado " + www.text);			
				} else {
						Debug.Log ("WWW Error: " + www.error);
						print ("Error " + www.text);
				}	
		
		}
	

		void OnApplicationPause (bool pauseStatus)
		{
				
				// Current time, cut to whole seconds, used for both branches.
				fecha = System.DateTime.Parse (System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss"));
				
				// When pausing, the time is also stored as "Fecha", so the next Start measures the
				// gap from the moment the app went to the background.
				if (pauseStatus) {//if it's pausing, register the session
						print ("Estado del Juego BackGround");
						StartCoroutine (RegistrarSession (fecha));
						PlayerPrefs.SetString ("Fecha", fecha.ToString ("yyyy-MM-dd HH:mm:ss"));
				} else {//resuming, register the session again
						if (inicia) {//Si ya corrio el metodo start
								print ("Estado del Juego Regresa");
								StartCoroutine (RegistrarSession (fecha));
						}
				}	
		}


		



}
