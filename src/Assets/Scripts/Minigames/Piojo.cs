/*
 * For computer ids 16, 99 and 102 from PlayerPrefs "idComputer", a localized hint appears after 4
 * seconds. Hide removes it 4 seconds later and schedules the next showing 4 seconds after that,
 * until AccionRealizada is called.
 */
using UnityEngine;

public class Piojo : MonoBehaviour {
	public GameObject instruccion;
	public Animator animPiojo;
	public tk2dTextMesh txtInstruccion;
	bool accionRealizada;
	int id;
	void Start () {
		id = PlayerPrefs.GetInt("idComputer");
		switch (id)
		{
			case 16:
				Invoke("MostrarIntruccion",4f);
				break;
			case 99:
				Invoke("MostrarIntruccion",4f);
				break;
			case 102:
				Invoke("MostrarIntruccion",4f);
				break;
		}
	}
	
	
	void Update () {
		
	}
	public void AccionRealizada(){
		accionRealizada = true;
		if (instruccion.activeInHierarchy)
		{
			instruccion.SetActive(false);
		}
	}
	void MostrarIntruccion()
	{
		// This flag is the only thing that ends the cycle, because Hide always schedules another
		// showing.
		if (accionRealizada) {
			return;
		}
		instruccion.SetActive(true);
		animPiojo.Play("showPiojo");
		Invoke("Hide",4f);
		switch (id)
		{
			case 16:
			//copa
			txtInstruccion.text = (string)Idioma.instance.idioma ["titles"] ["copa"];
				break;
			case 99:
			//cabecear
				txtInstruccion.text = (string)Idioma.instance.idioma ["titles"] ["cabecear"];
				break;
			case 102:
			//destruir
				txtInstruccion.text = (string)Idioma.instance.idioma ["titles"] ["destruir"];
				break;
			default:
				break;
		}
		
	}
	void Hide()
	{
		animPiojo.Play ("hidePiojo");
		Invoke ("MostrarIntruccion",4f);
	}
}
