/*
 * Places a rank or level-up banner according to the screen aspect, fills its texts from the
 * localization table and the saved "Master" level, then destroys itself after a delay. Which texts
 * are set depends on the game object's name, "anim_levelup" or "rankup". The two ranking methods
 * map a master level to a localization key and to a medal number, using the same twenty
 * thresholds.
 */
using UnityEngine;

public class AnimRangos : MonoBehaviour {

	public tk2dTextMesh txtMasterLevel;
	public tk2dTextMesh txtRango;
	public tk2dTextMesh txtLevelUp;
	public tk2dTextMesh txtExperience;

	public SpriteRenderer medalla;
	public SpriteRenderer backgr;

	private float ancho;
	private float alto;
	private float ajsuteAltura;

	// Use this for initialization
	void Start () {

		ancho = Screen.width;
		alto = Screen.height;
		
		// pos shrinks as the screen gets wider. At an aspect of 1.3333 it is 4.8, and at 16:9
		// (1.7778) it is 4.8 × 0.75 = 3.6.
		float pos = 4.8f*(1.33333333f/(ancho/alto));


		
		// Outside the Game scene the object's centre sits half the background height below pos. In
		// Game it is lowered by a further 4.8 − pos, so on 16:9 that is 3.6 − 1.2 − half the
		// height.
		if (Application.loadedLevelName!="Game")
			ajsuteAltura = pos - backgr.bounds.size.y / 2;
		else
			ajsuteAltura = pos - backgr.bounds.size.y / 2 - (4.8f - pos);

		transform.position = new Vector2 (0, ajsuteAltura);

		if (gameObject.name == "anim_levelup") {
			txtMasterLevel.text = (string)Idioma.instance.idioma ["titles"] ["master"] + " " + string.Format("{0:000}",PlayerPrefs.GetInt("Master"));
			Invoke ("DestroyAnim", 2.5f);
			txtLevelUp.text = (string)Idioma.instance.idioma ["titles"] ["levelUp"];
		}

		if (gameObject.name == "rankup") {
			// Both lookups must keep the same thresholds. For example, Master 100 gives the key
			// "skillfull" and the medal sprite medallas/9.
			txtRango.text = (string)Idioma.instance.idioma ["rangos"] [getLevelRankingString( PlayerPrefs.GetInt ("Master"))];
			medalla.sprite = Resources.Load<Sprite> ("medallas/" + getLevelRankingInt (PlayerPrefs.GetInt ("Master")));
			Invoke ("DestroyAnim", 3f);
			txtExperience.text = (string)Idioma.instance.idioma ["titles"] ["rankup"];
		}
	}


	void DestroyAnim(){
		DestroyObject (gameObject);

	}

	public string getLevelRankingString(int masterLevel)
	{
		// Thresholds are checked from the highest down, so the first match wins. Anything below 2,
		// including negative values, is "noob".
		if (masterLevel >= 1000)
			return "god";
		else if (masterLevel >= 750)
			return "legend";
		else if (masterLevel >= 600)
			return "hero";
		else if (masterLevel >= 500)
			return "master";
		else if (masterLevel >= 420)
			return "superstar";
		else if (masterLevel >= 350)
			return "star";
		else if (masterLevel >= 290)
			return "expert";
		else if (masterLevel >= 240)
			return "pro";
		else if (masterLevel >= 195)
			return "advanced";
		else if (masterLevel >= 155)
			return "mvp";
		else if (masterLevel >= 120)
			return "captain";
		else if (masterLevel >= 90)
			return "skillfull";
		else if (masterLevel >= 65)
			return "experienced";
		else if (masterLevel >= 45)
			return "talent";
		else if (masterLevel >= 30)
			return "reserve";
		else if (masterLevel >= 20)
			return "amateur";
		else if (masterLevel >= 12)
			return "newcommer";
		else if (masterLevel >= 6)
			return "apprentice";
		else if (masterLevel >= 2)
			return "waterboy";
		else
			return "noob";
	}

	public int getLevelRankingInt(int masterLevel)
	{
		if (masterLevel >= 1000)
			return 20;
		else if (masterLevel >= 750)
			return 19;
		else if (masterLevel >= 600)
			return 18;
		else if (masterLevel >= 500)
			return 17;
		else if (masterLevel >= 420)
			return 16;
		else if (masterLevel >= 350)
			return 15;
		else if (masterLevel >= 290)
			return 14;
		else if (masterLevel >= 240)
			return 13;
		else if (masterLevel >= 195)
			return 12;
		else if (masterLevel >= 155)
			return 11;
		else if (masterLevel >= 120)
			return 10;
		else if (masterLevel >= 90)
			return 9;
		else if (masterLevel >= 65)
			return 8;
		else if (masterLevel >= 45)
			return 7;
		else if (masterLevel >= 30)
			return 6;
		else if (masterLevel >= 20)
			return 5;
		else if (masterLevel >= 12)
			return 4;
		else if (masterLevel >= 6)
			return 3;
		else if (masterLevel >= 2)
			return 2;
		else
			return 1;
	}

}
