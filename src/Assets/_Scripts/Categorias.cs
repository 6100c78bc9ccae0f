/*
 * Runs the leaderboard category list in pages of five BotonAcceso buttons, with a tab for friends
 * and one for world. On each tab switch both JSON arrays are parsed again from PlayerPrefs, the
 * buttons are reset, and updateButtons shows or hides buttons and the up and down arrows from
 * index, then initializes each visible button with the matching friends and world entries. The up
 * and down handlers move index by five and repeat the reset and update. Update rewrites all labels
 * from the language table every frame.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class Categorias : MonoBehaviour {

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject b4;
	public GameObject b5;

	public GameObject arriba;
	public GameObject abajo;

	/// <summary>
	/// Position of the first shown category; the paging handlers keep it a multiple of five.
	/// </summary>
	private int index;


	private JSONNode json;
	private JSONNode au;
	private JSONNode fri;
	private JSONNode wor;

	public SpriteRenderer worldSprite;
	public SpriteRenderer friendsSprite;
	public NuestroFacebook facebook;

	public tk2dTextMesh titulo;
	public tk2dTextMesh amigLbl;
	public tk2dTextMesh mundLbl;
	
	public tk2dTextMesh catego;
	public tk2dTextMesh pri;
	public tk2dTextMesh seg;
	public tk2dTextMesh ter;
	public tk2dTextMesh you;

	/// <summary>
	/// Starts true so the friends() call in Start passes its guard and loads the friends tab.
	/// </summary>
	private bool mundial = true;

	// Use this for initialization
	void Start () {
		index = 0;
		facebook = this.gameObject.GetComponent<NuestroFacebook> ();
		friends ();
	}

	void playSound()
	{
		if (PlayerPrefs.GetInt("SoundEffects") == 1) {
			AudioSource aS = GetComponent<AudioSource>();
			aS.Play();
		}
	}

	/// <summary>
	/// Acts only on a real tab change: it swaps the two tab sprites and reloads.
	/// </summary>
	public void world(){
		if(!mundial){
			mundial = true;
			worldSprite.sprite = Resources.Load<Sprite>("Leaderboards/pest1");
			friendsSprite.sprite = Resources.Load<Sprite>("Leaderboards/pest2");
			callButtons ();
		}

	}


	public void friends(){
		if(mundial){
			mundial = false;
			worldSprite.sprite = Resources.Load<Sprite>("Leaderboards/pest2");
			friendsSprite.sprite = Resources.Load<Sprite>("Leaderboards/pest1");
			callButtons ();
		}
	}
	
	/// <summary>
	/// Parses both arrays because each button gets its friends and world entries together. If the
	/// chosen array is missing or empty, the buttons keep whatever they showed.
	/// </summary>
	private void callButtons(){
		print ("Amigos" + PlayerPrefs.GetString("Friends"));
		print("Debe meter botones");
		fri = JSON.Parse (PlayerPrefs.GetString ("Friends"));
		wor = JSON.Parse (PlayerPrefs.GetString ("World"));

		if (!mundial) {
			json = fri;
		} else {
			json = wor;
		}

		if (json != null && json.Count > 0) {
			b5.GetComponent<BotonAcceso> ().resetBoton ();
			b4.GetComponent<BotonAcceso> ().resetBoton ();
			b3.GetComponent<BotonAcceso> ().resetBoton ();
			b2.GetComponent<BotonAcceso> ().resetBoton ();
			b1.GetComponent<BotonAcceso> ().resetBoton ();
			updateButtons ();
		} else {
			print("Botones vacios");
		}


	}

	/// <summary>
	/// b1 is never hidden here. For example, with 7 categories and index 5, b2 shows (7 is not
	/// below 7), b3 to b5 hide, the up arrow shows and the down arrow hides.
	/// </summary>
	private void updateButtons(){
		print ("index actual: " + index);
		if(json.Count < index + 2){
			if(b2.activeInHierarchy){
				b2.SetActive(false);
			}
		}else{
			if(!b2.activeInHierarchy){
				b2.SetActive(true);
			}
		}
		if(json.Count < index + 3){
			if(b3.activeInHierarchy){
				b3.SetActive(false);
			}
		}else{
			if(!b3.activeInHierarchy){
				b3.SetActive(true);
			}
		}
		if(json.Count < index + 4){
			if(b4.activeInHierarchy){
				b4.SetActive(false);
			}
		}else{
			if(!b4.activeInHierarchy){
				b4.SetActive(true);
			}
		}
		if(json.Count < index + 5){
			if(b5.activeInHierarchy){
				b5.SetActive(false);
			}
		}else{
			if(!b5.activeInHierarchy){
				b5.SetActive(true);
			}
		}
		// Up arrow appears only after paging forward.
		if(index > 0){
			if(!arriba.activeInHierarchy){
				arriba.SetActive(true);
			}
		}else{
			if(arriba.activeInHierarchy){
				arriba.SetActive(false);
			}
		}
		// Down arrow appears only when entries exist past the current five.
		if(json.Count > index + 5){
			if(json.Count == index+5){
				if(abajo.activeInHierarchy){
					abajo.SetActive(false);
				}
			}else{
				if(!abajo.activeInHierarchy){
					abajo.SetActive(true);
				}
			}
		}else{
			if(abajo.activeInHierarchy){
				abajo.SetActive(false);
			}
		}
		// Entries are read from both arrays at the same index, so the friends and world lists need
		// the same category order.
		if(json.Count > index){
			b1.GetComponent<BotonAcceso>().initWith(fri[index], wor[index], mundial);
		}
		if(json.Count > (index+1)){
			b2.GetComponent<BotonAcceso>().initWith(fri[index+1], wor[index+1], mundial);
		}
		if(json.Count > (index+2)){
			b3.GetComponent<BotonAcceso>().initWith(fri[index+2], wor[index+2], mundial);
		}
		if(json.Count > (index+3)){
			b4.GetComponent<BotonAcceso>().initWith(fri[index+3], wor[index+3], mundial);
		}
		if(json.Count > (index+4)){
			b5.GetComponent<BotonAcceso>().initWith(fri[index+4], wor[index+4], mundial);
		}
	}

	/// <summary>
	/// Press effects only; paging happens on release.
	/// </summary>
	public void dArriba(){
		SoundManager.PlaySFX("next-prev", false, 0f, float.MaxValue, float.MaxValue, Vector3.zero,
		                         null, SoundDuckingSetting.DoNotDuck, 0f);
		arriba.transform.localScale = new Vector3 (0.6f,0.6f,0.0f);
	}

	public void dAbajo(){
		SoundManager.PlaySFX("next-prev", false, 0f, float.MaxValue, float.MaxValue, Vector3.zero,
		                         null, SoundDuckingSetting.DoNotDuck, 0f);
		abajo.transform.localScale = new Vector3 (0.6f,0.6f,0.0f);
	}

	/// <summary>
	/// Moves back a page only when one exists, then resets and refills the buttons.
	/// </summary>
	public void uArriba(){
		arriba.transform.localScale = new Vector3 (0.7f,0.7f,0.0f);
		if(index >= 5){
			index -= 5;
			b5.GetComponent<BotonAcceso> ().resetBoton ();
			b4.GetComponent<BotonAcceso> ().resetBoton ();
			b3.GetComponent<BotonAcceso> ().resetBoton ();
			b2.GetComponent<BotonAcceso> ().resetBoton ();
			b1.GetComponent<BotonAcceso> ().resetBoton ();
			updateButtons();
		}
	}

	/// <summary>
	/// Moves forward only when entries exist past the current page.
	/// </summary>
	public void uAbajo(){
		abajo.transform.localScale = new Vector3 (0.7f,0.7f,0.0f);
		if(json.Count > (index + 5)){
			index += 5;
			b5.GetComponent<BotonAcceso> ().resetBoton ();
			b4.GetComponent<BotonAcceso> ().resetBoton ();
			b3.GetComponent<BotonAcceso> ().resetBoton ();
			b2.GetComponent<BotonAcceso> ().resetBoton ();
			b1.GetComponent<BotonAcceso> ().resetBoton ();
			updateButtons();
		}
	}
	
	// Update is called once per frame
	void Update () {
		titulo.text = (string)Idioma.instance.idioma["buttons"]["leaderboards"];
		catego.text = (string)Idioma.instance.idioma["titles"]["catego"];
		pri.text = (string)Idioma.instance.idioma["titles"]["pri"];
		seg.text = (string)Idioma.instance.idioma["titles"]["seg"];
		ter.text = (string)Idioma.instance.idioma["titles"]["ter"];
		you.text = (string)Idioma.instance.idioma["titles"]["you"];
		amigLbl.text = (string)Idioma.instance.idioma["titles"]["friends"];
		mundLbl.text = (string)Idioma.instance.idioma["titles"]["world"];
	}
}
