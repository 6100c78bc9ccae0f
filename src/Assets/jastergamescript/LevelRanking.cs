/*
 * Shows the player's stored "Master" level as a padded number, a medal sprite and a localized rank
 * title, and keeps them current. Start seeds the key if it is missing and fills the widgets.
 * Update compares the stored level with levelAnterior each frame and redraws only when it has
 * changed. Both lookup methods walk the same descending thresholds: one returns a key into the
 * "rangos" language table, the other a medal index from 1 to 20 that names a sprite under
 * "medallas/".
 */
using UnityEngine;

public class LevelRanking : MonoBehaviour 
{
	
	public tk2dTextMesh txtLevel;
	public tk2dTextMesh txtRank;
	public tk2dTextMesh txtNickName;
	public SpriteRenderer sMedalla;
	/// <summary>
	/// Level last drawn; Update redraws only when PlayerPrefs holds a different value.
	/// </summary>
	private int levelAnterior;

	void Start () 
	{

		// Without this seed, GetInt returns its default of 0 and the level text would read "000"
		// instead of "001" on a first run.
		if(!PlayerPrefs.HasKey("Master"))
		{
			PlayerPrefs.SetInt("Master",1);
		}

        levelAnterior = PlayerPrefs.GetInt("Master");

        sMedalla.sprite = Resources.Load<Sprite>("medallas/" + getLevelRankingInt(PlayerPrefs.GetInt("Master")));

        // "{0:000}" pads to at least three digits, e.g. 7 becomes "007"; 1000 still prints as
        // "1000".
        txtLevel.text = string.Format("{0:000}", PlayerPrefs.GetInt("Master"));
        txtRank.text = (string)Idioma.instance.idioma["rangos"][getLevelRankingString(PlayerPrefs.GetInt("Master"))];

        // The nickname field is optional; Unity's object check skips it when it is not assigned.
        if(txtNickName)
		{
            txtNickName.text = PlayerPrefs.GetString("Nick");
        }
    }
	
    void Update()
    {
        if (levelAnterior != PlayerPrefs.GetInt("Master"))
        {
            
            sMedalla.sprite = Resources.Load<Sprite>("medallas/" + getLevelRankingInt(PlayerPrefs.GetInt("Master")));
            txtLevel.text = string.Format("{0:000}", PlayerPrefs.GetInt("Master"));
            txtRank.text = (string)Idioma.instance.idioma["rangos"][getLevelRankingString(PlayerPrefs.GetInt("Master"))];

            // Store the value just drawn so later frames skip the reload until the level changes
            // again.
            levelAnterior = PlayerPrefs.GetInt("Master");
        }
    }

    /// <summary>
    /// Thresholds are tested from highest to lowest and the first match wins, e.g. 100 fails "&gt;=
    /// 120" but passes "&gt;= 90" and returns "skillfull". Anything below 2, including 0 and
    /// negatives, returns "noob". Each returned string must exist as a key under "rangos" in
    /// Idioma's table, spelled exactly as written here.
    /// </summary>
    public string getLevelRankingString(int masterLevel)
    {
        if (masterLevel >= 1000)
        {
            return "god";
        }
        else if (masterLevel >= 750)
        {
            return "legend";
        }
        else if (masterLevel >= 600)
        {
            return "hero";
        }
        else if (masterLevel >= 500)
        {
            return "master";
        }
        else if (masterLevel >= 420)
        {
            return "superstar";
        }
        else if (masterLevel >= 350)
        {
            return "star";
        }
        else if (masterLevel >= 290)
        {
            return "expert";
        }
        else if (masterLevel >= 240)
        {
            return "pro";
        }
        else if (masterLevel >= 195)
        {
            return "advanced";
        }
        else if (masterLevel >= 155)
        {
            return "mvp";
        }
        else if (masterLevel >= 120)
        {
            return "captain";
        }
        else if (masterLevel >= 90)
        {
            return "skillfull";
        }
        else if (masterLevel >= 65)
        {
            return "experienced";
        }
        else if (masterLevel >= 45)
        {
            return "talent";
        }
        else if (masterLevel >= 30)
        {
            return "reserve";
        }
        else if (masterLevel >= 20)
        {
            return "amateur";
        }
        else if (masterLevel >= 12)
        {
            return "newcommer";
        }
        else if (masterLevel >= 6)
        {
            return "apprentice";
        }
        else if (masterLevel >= 2)
        {
            return "waterboy";
        }
        else
        {
            return "noob";
        }

    }

    /// <summary>
    /// Uses the same thresholds as getLevelRankingString and must stay in step with it; e.g. 100
    /// returns 9, so Start loads "medallas/9".
    /// </summary>
    public int getLevelRankingInt(int masterLevel)
    {
        if (masterLevel >= 1000)
        {
            return 20;
        }
        else if (masterLevel >= 750)
        {
            return 19;
        }
        else if (masterLevel >= 600)
        {
            return 18;
        }
        else if (masterLevel >= 500)
        {
            return 17;
        }
        else if (masterLevel >= 420)
        {
            return 16;
        }
        else if (masterLevel >= 350)
        {
            return 15;
        }
        else if (masterLevel >= 290)
        {
            return 14;
        }
        else if (masterLevel >= 240)
        {
            return 13;
        }
        else if (masterLevel >= 195)
        {
            return 12;
        }
        else if (masterLevel >= 155)
        {
            return 11;
        }
        else if (masterLevel >= 120)
        {
            return 10;
        }
        else if (masterLevel >= 90)
        {
            return 9;
        }
        else if (masterLevel >= 65)
        {
            return 8;
        }
        else if (masterLevel >= 45)
        {
            return 7;
        }
        else if (masterLevel >= 30)
        {
            return 6;
        }
        else if (masterLevel >= 20)
        {
            return 5;
        }
        else if (masterLevel >= 12)
        {
            return 4;
        }
        else if (masterLevel >= 6)
        {
            return 3;
        }
        else if (masterLevel >= 2)
        {
            return 2;
        }
        else
        {
            return 1;
        }

    }


}
