// Zuker (opponent 113): sends a notification pop-up at intervals; closing it (FaceNotification) sends the next one.
using UnityEngine;

public class DynamicZuker : MonoBehaviour {

	private GameObject notificacion;

	void Start () {
		Invoke ("EnviarNotificacion", Random.Range (7, 10));
	}

	void EnviarNotificacion(){
		notificacion = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Zuker/FaceNotification"));
	}

	public void ReSendNotification(){
		Invoke ("EnviarNotificacion", Random.Range (5, 9));
	}
}
