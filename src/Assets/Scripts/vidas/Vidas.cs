/*
 * Displays the life count stored in the vida preference and re-reads it every frame, so changes
 * made by other scripts show at once. In the Game and Home scenes, when the object has more than
 * one child, it lights heart sprites. Otherwise it writes the number into a text mesh.
 */
using UnityEngine;

public class Vidas : MonoBehaviour {

	public Sprite off;
	public Sprite on;
	public tk2dTextMesh texto;
	public tk2dTextMesh txtVida;
	private GameObject objVida;
	private int numVidas;
	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey ("vida")) {
			PlayerPrefs.SetInt ("vida", 5);
			print ("LLEnar vidas");
		}
		// Outside the Game scene, the text mesh is taken from the first child, replacing any
		// Inspector value.
		if(Application.loadedLevelName!="Game")
			txtVida = transform.GetChild(0).GetComponent<tk2dTextMesh>();
		
		
	}

	private void changeImg(){
		// Counts above 5 leave the text unchanged.
		if(numVidas>5)
			return;
		if(txtVida!=null){
			txtVida.text = ""+numVidas;
		}
	
	}
	private void Corazones(){
		// Child i is lit when numVidas is at least i+1, so with 3 lives the first three hearts are
		// on and the last two off. The object needs at least five children.
		if(numVidas>=1){
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = on;
		}else{
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = off;
		}
		if(numVidas>=2){
			transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = on;
		}else{
			transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = off;
		}
		if(numVidas>=3){
			transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = on;
		}else{
			transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = off;
		}
		if(numVidas>=4){
			transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = on;
		}else{
			transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = off;
		}
		if(numVidas>=5){
			transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = on;
		}else{
			transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = off;
		}
	}
	// Update is called once per frame
	void Update () {
		numVidas = PlayerPrefs.GetInt ("vida");
		if (Application.loadedLevelName == "Game" || Application.loadedLevelName == "Home") {

		if(transform.childCount>1){
			Corazones ();	

		}else{
			changeImg ();
		}
		} else {
			changeImg();
		}
	}


}
