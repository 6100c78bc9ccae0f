/*
 * Loops a door-and-train cycle. Six seconds after Start the door rises to local y 1.81; three
 * seconds later a train prefab is spawned, driven to x = -12.17 and destroyed. Ten seconds after
 * that the door lowers to -0.83, then reopens after 6 to 8 seconds. An Invoke callback sets the
 * flag for each phase, and Update clears it once the object is within 0.2 units of its target.
 */
using UnityEngine;

public class GalesPuerta : MonoBehaviour {

	public GameObject puerta;
	public GameObject tren;
	bool abrir;
	bool marcha;
	bool cerrar;
	Vector2 dest;
	float velocityP = 5f;
	float velocityTren = 8f;
	// Use this for initialization
	void Start () {
		Invoke ("AbrirPuerta", 6f);
	}
	void AbrirPuerta(){
		abrir = true;
		Invoke ("SonidoTren", 2f);
	}
	void SonidoTren(){
		SoundManager.PlaySFX ("tren");
	}
	// Update is called once per frame
	void Update () {
		if (abrir) {
			// Distance is measured in 2D, so the fixed z of 3 plays no part in the arrival check.
			puerta.transform.localPosition = Vector3.MoveTowards (puerta.transform.localPosition, new Vector3 (puerta.transform.localPosition.x, 1.81f, 3f), velocityP * Time.deltaTime);
		if (Vector2.Distance (puerta.transform.localPosition, new Vector2 (puerta.transform.localPosition.x, 1.81f)) <= 0.2f) {
				abrir = false;
				Invoke ("Tren", 3f);
			}
		}
		// Unity's null check on tren stops this block once the train has been destroyed.
		if (tren && marcha) {
			tren.transform.position =  Vector3.MoveTowards (tren.transform.position, new Vector2 (-12.17f, tren.transform.position.y), velocityTren * Time.deltaTime);
			if (Vector2.Distance(tren.transform.position,new Vector2(-12.17f, tren.transform.position.y)) <= 0.2f){
				marcha = false;
				Destroy(tren);
				Invoke("CerrarPuerta", 10f);
			}
		}
		if (cerrar) {
			puerta.transform.localPosition = Vector3.MoveTowards (puerta.transform.localPosition, new Vector3 (puerta.transform.localPosition.x, -0.83f, 3f), velocityP * Time.deltaTime);
			if (Vector2.Distance (puerta.transform.localPosition, new Vector2 (puerta.transform.localPosition.x, -0.83f)) <= 0.2f) {
				cerrar = false;
				Invoke ("AbrirPuerta", Random.Range (6, 9));
			}
		}
	}
	void Tren (){
		tren = (GameObject) Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase7/Gales/Tren"));
		marcha = true;
	}
	void CerrarPuerta(){
		cerrar = true;
	}
}
