/*
 * Shows one player's row in a category leaderboard: place, name, photo and score. For the "master"
 * category the score becomes a medal sprite, a translated rank title and a level number; the other
 * categories show plain points. initWith asks the NuestroFacebook component for the user's
 * details, and setearInfo fills in the lowercased name and the downloaded photo.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class BotonProducto : MonoBehaviour {

	public tk2dTextMesh lugar;
	public tk2dTextMesh nombre;
	public tk2dTextMesh rankText;
	public tk2dTextMesh levelText;
	public tk2dTextMesh puntosText;
	public SpriteRenderer foto;
	public SpriteRenderer rango;
	public JSONNode producto;
	public GameObject rank;
	public GameObject level;
	public GameObject points;

	public NuestroFacebook face;

	// Use this for initialization
	void Start () {
	
	}


	/// <summary>
	/// Takes a leaderboard entry with "categoria", "puntos" and "id" keys and the place to display.
	/// </summary>
	public void initWith(JSONNode pro, int ran){
		producto = pro;
		print (producto["categoria"]);
		string ca = (string)(producto["categoria"]);

		print (ca);

		// In the "master" category the points are a level. For example, 300 gives "medallas/14"
		// and the "expert" title, and the level text shows 300.
		if(string.Compare(ca, "master") == 0){
			print ("entra");
			if(points.activeInHierarchy){
				points.SetActive(false);
			}
			if(!rank.activeInHierarchy){
				rank.SetActive(true);
				level.SetActive(true);
			}
			rango.sprite = Resources.Load<Sprite>("medallas/" + getLevelRankingInt(producto["puntos"].AsInt));
			rankText.text = (string)Idioma.instance.idioma["rangos"][getLevelRankingString(producto["puntos"].AsInt)];
			levelText.text = (string)producto["puntos"];
		}else{
			if(!points.activeInHierarchy){
				points.SetActive(true);
			}
			if(rank.activeInHierarchy){
				rank.SetActive(false);
				level.SetActive(false);
			}
			puntosText.text = (string)producto["puntos"];
		}

		print ("sale1");
		// Requests the user's name and picture by id.
		face.getInfoFromUser((string)producto["id"]);
		print ("sale 2");
		lugar.text = ran.ToString ();
		print ("sale 3");
	}

	/// <summary>
	/// Loads the photo and shows the name in lower case.
	/// </summary>
	public void setearInfo(string id, string name, string url){
		StartCoroutine( getPicture(url, foto));
		name = name.ToLower ();
		nombre.text = name;
	}

	/// <summary>
	/// Same download as in BotonAcceso: a sprite from the 50 by 50 region at the origin, and no
	/// change if the download fails.
	/// </summary>
	IEnumerator getPicture(string url, SpriteRenderer spritex){
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
			yield break;
		Sprite sprite = new Sprite();
		sprite = Sprite.Create(www.texture, new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f), 100);
		spritex.sprite = sprite;
		www.LoadImageIntoTexture (spritex.sprite.texture);
		
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Maps a level to a rank key in the "rangos" language section through descending thresholds; 2
	/// to 5 gives "waterboy", 1000 and above gives "god", below 2 gives "noob".
	/// </summary>
	public string getLevelRankingString(int masterLevel){
		
		if(masterLevel >= 1000){
			return "god";
		}
		if(masterLevel >= 750){
			return "legend";
		}
		if(masterLevel >= 600){
			return "hero";
		}
		if(masterLevel >= 500){
			return "master";
		}
		if(masterLevel >= 420){
			return "superstar";
		}
		if(masterLevel >= 350){
			return "star";
		}
		if(masterLevel >= 290){
			return "expert";
		}
		if(masterLevel >= 240){
			return "pro";
		}
		if(masterLevel >= 195){
			return "advanced";
		}
		if(masterLevel >= 155){
			return "mvp";
		}
		if(masterLevel >= 120){
			return "captain";
		}
		if(masterLevel >= 90){
			return "skillfull";
		}
		if(masterLevel >= 65){
			return "experienced";
		}
		if(masterLevel >= 45){
			return "talent";
		}
		if(masterLevel >= 30){
			return "reserve";
		}
		if(masterLevel >= 20){
			return "amateur";
		}
		if(masterLevel >= 12){
			return "newcommer";
		}
		if(masterLevel >= 6){
			return "apprentice";
		}
		if(masterLevel >= 2){
			return "waterboy";
		}
		return "noob";
	}
	

	/// <summary>
	/// Placeholder state for reuse between entries.
	/// </summary>
	public void resetBoton(){
		foto.sprite = Resources.Load<Sprite>("Leaderboards/foto");
		rankText.text = "-------";
		levelText.text = "-------";
		puntosText.text = "-------";
		lugar.text = "---";
		nombre.text = "----------------";
	}

	/// <summary>
	/// Uses the same thresholds as getLevelRankingString but returns tier numbers 1 to 20 for the
	/// medal sprite name, so the two must change together.
	/// </summary>
	public int getLevelRankingInt(int masterLevel){
		
		if(masterLevel >= 1000){
			return 20;
		}
		if(masterLevel >= 750){
			return 19;
		}
		if(masterLevel >= 600){
			return 18;
		}
		if(masterLevel >= 500){
			return 17;
		}
		if(masterLevel >= 420){
			return 16;
		}
		if(masterLevel >= 350){
			return 15;
		}
		if(masterLevel >= 290){
			return 14;
		}
		if(masterLevel >= 240){
			return 13;
		}
		if(masterLevel >= 195){
			return 12;
		}
		if(masterLevel >= 155){
			return 11;
		}
		if(masterLevel >= 120){
			return 10;
		}
		if(masterLevel >= 90){
			return 9;
		}
		if(masterLevel >= 65){
			return 8;
		}
		if(masterLevel >= 45){
			return 7;
		}
		if(masterLevel >= 30){
			return 6;
		}
		if(masterLevel >= 20){
			return 5;
		}
		if(masterLevel >= 12){
			return 4;
		}
		if(masterLevel >= 6){
			return 3;
		}
		if(masterLevel >= 2){
			return 2;
		}
		return 1;
	}




}
