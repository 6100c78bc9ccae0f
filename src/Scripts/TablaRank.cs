/*
 * Shows a twenty-row rank table and marks the player's rank. Start creates one row per rank,
 * filling it with the points threshold from getLevelRankingInt, the localized title from
 * getLevelRankingString and a level label. It then places the marker bar on the row that
 * getLevelRankingPos picks for the saved Master points. The lookups share the same steps, so
 * getLevelRankingPos(getLevelRankingInt(i)) returns i for every rank from 1 to 20.
 */
using UnityEngine;

public class TablaRank : MonoBehaviour {

    public Transform barra;
    private float posX, pading, posBarraX;

    public tk2dTextMesh titulo, txtLvl;

    // Use this for initialization
    void Start () {

        // Ranks 1 to 10 form a left column at x -2.75 and ranks 11 to 20 a right one at x 2.75;
        // the marker uses ±2.746.
        posX = -2.75f;
        posBarraX = -2.746f;
        pading = 0;

        for(int i=1; i<=20; i++) {
            GameObject row = (GameObject)Instantiate(Resources.Load("TablaRank/Niveles"));
            // Thresholds are padded to four digits, so rank 9 shows "0090" and rank 20 "1000".
            row.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = string.Format("{0:0000}", getLevelRankingInt(i));
            row.transform.GetChild(1).GetComponent<tk2dTextMesh>().text = (string)Idioma.instance.idioma["rangos"][getLevelRankingString(i)];
            row.transform.GetChild(2).GetComponent<tk2dTextMesh>().text = (string)Idioma.instance.idioma["titles"]["lvl"];

            // At rank 11 the column switches to the right and the vertical offset restarts at 0,
            // so rank 11 lines up with rank 1.
            if(i==11) {
                posX = 2.75f;
                pading = 0f;
                posBarraX = 2.746f;
            }

            row.transform.parent = transform;
            // Each row's local y is its world y after parenting minus pading, which grows by 0.58
            // per row, so rank 3 sits 1.16 below rank 1.
            row.transform.localPosition = new Vector2(posX, row.transform.position.y - pading);

            // For example, 100 saved Master points fall in the 90 to 119 band, which is rank 9, so
            // the marker moves to the ninth row of the left column.
            if(getLevelRankingPos(PlayerPrefs.GetInt("Master")) == i) {
                barra.transform.position = new Vector2(posBarraX, row.transform.position.y);
            }

            pading = pading + .580f;
            
        }

        titulo.text = (string)Idioma.instance.idioma["titles"]["ranks"];



    }

    /// <summary>
    /// Maps a rank to its key in the "rangos" language table; 20 and above give "god", and 1 or
    /// anything lower gives "noob".
    /// </summary>
    public string getLevelRankingString(int masterLevel) {

        if(masterLevel >= 20) {
            return "god";
        }
        else if(masterLevel >= 19) {
            return "legend";
        }
        else if(masterLevel >= 18) {
            return "hero";
        }
        else if(masterLevel >= 17) {
            return "master";
        }
        else if(masterLevel >= 16) {
            return "superstar";
        }
        else if(masterLevel >= 15) {
            return "star";
        }
        else if(masterLevel >= 14) {
            return "expert";
        }
        else if(masterLevel >= 13) {
            return "pro";
        }
        else if(masterLevel >= 12) {
            return "advanced";
        }
        else if(masterLevel >= 11) {
            return "mvp";
        }
        else if(masterLevel >= 10) {
            return "captain";
        }
        else if(masterLevel >= 9) {
            return "skillfull";
        }
        else if(masterLevel >= 8) {
            return "experienced";
        }
        else if(masterLevel >= 7) {
            return "talent";
        }
        else if(masterLevel >= 6) {
            return "reserve";
        }
        else if(masterLevel >= 5) {
            return "amateur";
        }
        else if(masterLevel >= 4) {
            return "newcommer";
        }
        else if(masterLevel >= 3) {
            return "apprentice";
        }
        else if(masterLevel >= 2) {
            return "waterboy";
        }
        else {
            return "noob";
        }
    }

    /// <summary>
    /// Turns a points total into a rank from 1 to 20 by the highest threshold it reaches, checked
    /// from the top: 154 gives 10, 155 gives 11, and zero or negative totals give 1.
    /// </summary>
    public int getLevelRankingPos(int masterLevel) {
        

        if(masterLevel >= 1000) {
            return 20;
        }
        else if(masterLevel >= 750) {
            return 19;
        }
        else if(masterLevel >= 600) {
            return 18;
        }
        else if(masterLevel >= 500) {
            return 17;
        }
        else if(masterLevel >= 420) {
            return 16;
        }
        else if(masterLevel >= 350) {
            return 15;
        }
        else if(masterLevel >= 290) {
            return 14;
        }
        else if(masterLevel >= 240) {
            return 13;
        }
        else if(masterLevel >= 195) {
            return 12;
        }
        else if(masterLevel >= 155) {
            return 11;
        }
        else if(masterLevel >= 120) {
            return 10;
        }
        else if(masterLevel >= 90) {
            return 9;
        }
        else if(masterLevel >= 65) {
            return 8;
        }
        else if(masterLevel >= 45) {
            return 7;
        }
        else if(masterLevel >= 30) {
            return 6;
        }
        else if(masterLevel >= 20) {
            return 5;
        }
        else if(masterLevel >= 12) {
            return 4;
        }
        else if(masterLevel >= 6) {
            return 3;
        }
        else if(masterLevel >= 2) {
            return 2;
        }
        else {
            return 1;
        }
    }

    /// <summary>
    /// Gives the minimum points of each rank, clamped so that ranks above 20 give 1000 and ranks
    /// below 2 give 1.
    /// </summary>
    public int getLevelRankingInt(int masterLevel) {
        if(masterLevel >= 20) {
            return 1000;
        }
        else if(masterLevel >= 19) {
            return 750;
        }
        else if(masterLevel >= 18) {
            return 600;
        }
        else if(masterLevel >= 17) {
            return 500;
        }
        else if(masterLevel >= 16) {
            return 420;
        }
        else if(masterLevel >= 15) {
            return 350;
        }
        else if(masterLevel >= 14) {
            return 290;
        }
        else if(masterLevel >= 13) {
            return 240;
        }
        else if(masterLevel >= 12) {
            return 195;
        }
        else if(masterLevel >= 11) {
            return 155;
        }
        else if(masterLevel >= 10) {
            return 120;
        }
        else if(masterLevel >= 9) {
            return 90;
        }
        else if(masterLevel >= 8) {
            return 65;
        }
        else if(masterLevel >= 7) {
            return 45;
        }
        else if(masterLevel >= 6) {
            return 30;
        }
        else if(masterLevel >= 5) {
            return 20;
        }
        else if(masterLevel >= 4) {
            return 12;
        }
        else if(masterLevel >= 3) {
            return 6;
        }
        else if(masterLevel >= 2) {
            return 2;
        }
        else {
            return 1;
        }
    }

    /// <summary>
    /// Plays the "Play" effect and destroys the parent object, removing the whole table along with
    /// this one.
    /// </summary>
    void OnMouseUp() {
        SoundManager.PlaySFX("Play");
        DestroyObject(transform.parent.gameObject);
    }

}
