/*
 * Fills one results row with a friend's score for a conquest character and decides which of four
 * rows are shown. In the Game scene, Start stores the object in the slot field matching its name,
 * then faceData parses "FriendsConq" from PlayerPrefs. personaje picks the entry whose "perso"
 * equals the saved "idComputer" and keeps its "marcadores" list. updateButtons shows one row per
 * score, up to four, and calls initWith on each shown row. With a stored FacebookID, initWith asks
 * NuestroFacebook for the friend's info, and setearInfo sets the name and downloads the picture.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using System.IO;

public class fbUpdateConquest : MonoBehaviour
{
	public SpriteRenderer foto;
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtMarcador;
	private JSONNode persona;
	public NuestroFacebook face;
	public BoxCollider collider;
	private int index;
	private int id;
	private JSONNode json;
	JSONNode nuevoNodo;
	private JSONNode au;
	
	/// <summary>
	/// Start fills only the field matching this object's own name, so on any one object
	/// updateButtons sees at most one of these four slots.
	/// </summary>
	private GameObject primero;
	private GameObject segundo;
	private GameObject tercero;
	private GameObject cuarto;

	public void initWith(JSONNode pro)
	{
		print("Entro al init");
		persona = pro;
		// -- Loading default --
		foto.sprite = Resources.Load<Sprite>("top/fo");

		// A positive difference gets a plus sign: 3 shows "+3", -2 shows "-2" and 0 shows "0".
		int mark = persona["dif"].AsInt;
		txtMarcador.text = (mark>0)? "+" + mark: mark.ToString();
		// With a stored FacebookID the collider is disabled and friend info is requested by the
		// entry's id; without one the collider is enabled.
		if(PlayerPrefs.HasKey("FacebookID"))
		{
			if(collider)
			{
				collider.enabled = false;
			}
			face.getInfoFromUserCategoria((string)persona["id"]);
			print("Hay Login en el pop");
		}
		else
		{
			if(collider)
			{
				collider.enabled = true;
			}
			print("No Hay Login en el pop");
		}
	}
	
	public void setearInfo(string id, string name, string url)
	{
		StartCoroutine (getPicture (url,foto));
		name = name.ToLower ();
		txtName.text = name;
	}

	/// <summary>
	/// Waits for the download; on error it keeps the default sprite set in initWith. Otherwise it
	/// builds a sprite from the 50×50 lower-left area of the texture, pivoted at its centre, at 100
	/// pixels per unit.
	/// </summary>
	private IEnumerator getPicture(string url, SpriteRenderer spritex)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
			yield break;
		Sprite sprite = new Sprite();
		sprite =Sprite.Create (www.texture, new Rect (0F, 0F, 50, 50), new Vector2 (0.5f, 0.5f), 100.0F);
		spritex.sprite = sprite;
		www.LoadImageIntoTexture (spritex.sprite.texture);
	}

	/// <summary>
	/// Takes the first au entry whose perso equals indice, keeps its marcadores in json and
	/// refreshes the rows. Nothing happens if au is null or no entry matches.
	/// </summary>
	public void personaje(int indice)
	{
		index = indice;
		if(au != null)
		{
			print("Cuantos Tienes " + au.Count);
			for (int i = 0; i < au.Count; i++) {
				if(au[i]["perso"].AsInt == index)
				{
					print ("id mono " + index);
					print("id json " + (string)au[i]["perso"]);
					json = au[i]["marcadores"];
					print("json AU " + json.ToString());
					if((index > -1)&&(json!=null))
					{
						print("Index " + index);
						print("json AU " + json.ToString());
						updateButtons ();
					}
					i = au.Count;
				}
			}
		}
	}

	private void faceData()
	{
		au = JSON.Parse(PlayerPrefs.GetString("FriendsConq"));
		if (au!=null) {
			print("AU Marcodores conqiosta " + au.ToString());
			// The saved character id selects which entry's scores are shown.
			id = PlayerPrefs.GetInt("idComputer");
			personaje(id);
		}
	}

	void Start()
	{
		if(Application.loadedLevelName == "Game")
		{
			if(this.gameObject.name == "Primero")
			{
				primero = this.gameObject;
			}
			if(this.gameObject.name == "Segundo")
			{
				segundo = this.gameObject;
			}
			if(this.gameObject.name == "Tercero")
			{
				tercero = this.gameObject;
			}
			if(this.gameObject.name == "Cuarto")
			{
				cuarto = this.gameObject;
			}
			print("StartResultados");
			faceData();
		}
	}


	/// <summary>
	/// Row n is active only when json has at least n scores: with 2 scores Primero and Segundo show
	/// and Tercero and Cuarto hide. Each shown row is then filled with entry n-1.
	/// </summary>
	private void updateButtons()
	{
		print("index actual: " + index);

		//0
		if(primero)
		{
			if(json.Count<1)
			{
				if(primero.activeInHierarchy)
					primero.SetActive(false);
			}
			else
			{
				if(!primero.activeInHierarchy)
					primero.SetActive(true);
			}
		}
		//1
		if(segundo)
		{
			if(json.Count<2)
			{
				if(segundo.activeInHierarchy)
				   segundo.SetActive(false);
			}
			else
			{
				if(!segundo.activeInHierarchy)
					segundo.SetActive(true);
			}
		}
		//2
		if(tercero)
		{
			if(json.Count<3)
			{
				if(tercero.activeInHierarchy)
				   tercero.SetActive(false);
			}
			else
			{
				if(!tercero.activeInHierarchy)
					tercero.SetActive(true);
			}
		}
		//3
		if(cuarto)
		{
			if(json.Count<4)
			{
				if(cuarto.activeInHierarchy)
					cuarto.SetActive(false);
			}
			else
			{
				if(!cuarto.activeInHierarchy)
					cuarto.SetActive(true);
			}
		}




		if(primero && json.Count>0)
		{
			primero.GetComponent<fbUpdateConquest>().initWith(json[0]);
		}
		if(segundo && json.Count>1)
		{
			segundo.GetComponent<fbUpdateConquest>().initWith(json[1]);
		}
		if(tercero && json.Count>2)
		{
			tercero.GetComponent<fbUpdateConquest>().initWith(json[2]);
		}
		if(cuarto && json.Count>3)
		{
			cuarto.GetComponent<fbUpdateConquest>().initWith(json[3]);
		}
	}
	
}
