/*
 * Fills a popup with a category label, the localized "toLevel" title and a two-digit number, then
 * restarts its animation through the "Dispara" trigger; Start also computes horizontal targets
 * from orientacion.
 */
using UnityEngine;

public class ToLevelUp : MonoBehaviour {
	public tk2dTextMesh txtCat;
	public tk2dTextMesh txtToLevel;
	public tk2dTextMesh txtNum;
	Vector3 destinoCat;
	Vector3 destinoToLevel;
	public Animator animacion;
	float velocity = 1.2f;
	float velocity2 = 2.0f;
	float opacidad = 1.0f;
	float diminucion = 0.15f;
	public int orientacion = 1;

	void Start () {
		orientacion = 1;
		setDestino ();
	}
	void setDestino()
	{
		// Computed only from Start, so calling setOrientagion afterwards changes no destination.
		destinoCat = new Vector3(-10.0f * orientacion,txtCat.gameObject.transform.position.y ,2);
		destinoToLevel = new Vector3(-10.0f * orientacion,txtToLevel.gameObject.transform.position.y ,2);
	}

	public void setOrientagion(int valor)
	{
		orientacion = valor;
	}
	
	public void setOrigen(string cat, int puntos)
	{
		txtCat.text = cat;
		txtToLevel.text = (string)Idioma.instance.idioma ["titles"] ["toLevel"];
		// "{0:00}" pads to two digits: 7 shows as "07", while 123 stays "123".
		txtNum.text = string.Format ("{0:00}", puntos);
		animacion.Play ("Default");
		animacion.SetTrigger ("Dispara");
	}
}
