/*
 * Builds a layered sprite avatar for a player card, along with its nickname, level and rank labels
 * and a rank medal. Start picks one of two sources: when friendId differs from the stored
 * FacebookID, it searches a JSON array of friend records saved in PlayerPrefs; otherwise it reads
 * the local player's own choices from PlayerPrefs and PlayerPrefsX. Both paths load sprites by
 * gender folder and a two-digit index, call setPos to place the facial layers for that gender, and
 * tint the layers. The two ranking methods map a level to a localized rank key and a medal sprite
 * number. The close handlers destroy the card's GameObject.
 */
using UnityEngine;
using System;
using System.Globalization;
using SimpleJSON;

public class AvatarFacebook : MonoBehaviour {

    /// <summary>
    /// Parsed friend array; Start assigns it only on the friend path, so getId reads it only after
    /// such a Start.
    /// </summary>
    JSONNode jAvatar;
    public GameObject customPlayer;
    

    /// <summary>
    /// One renderer per avatar layer; fOjos takes the same index as ojos, and bd and bi are
    /// optional hand layers.
    /// </summary>
    public SpriteRenderer cara, ojos, fOjos, boca, nariz, cabello, cejas, barba, sombrero, bd, bi;

    public SpriteRenderer aretes;
    public SpriteRenderer medalla;

    public string friendId;
    public tk2dTextMesh nombre, nivel, rango;
    public Pin pin;

	// Use this for initialization
	void Start () 
    {
        // A card whose friendId equals the stored FacebookID shows the local player from saved
        // settings, not from the friend JSON.
        if (friendId != PlayerPrefs.GetString("FacebookID"))
        {
            jAvatar = JSONNode.Parse(PlayerPrefs.GetString("jAvatar"));

            if (jAvatar != null && jAvatar.ToString().Length > 0)
            {
                print("Entrando al json " + jAvatar.ToString());
                // Linear search over the friend records. Setting j to Count at the end of a match
                // stops the loop, so only the first record with a matching id is shown. If no
                // record matches, the card keeps whatever sprites and texts it already had.
                for (int j = 0; j < jAvatar.Count; j++)
                {
                    JSONNode jsonObj = jAvatar[j];
                    print("obtiene ids " + (string)jsonObj["id"]);
                    print("Frien id" + friendId);

                    // Compares as strings, so an id stored as a JSON number still matches its text
                    // form.
                    if (friendId.Equals((string)jsonObj["id"]))
                    {
                       print("Encuantra id ");
                        // Id del friendo encontrado
                        setAvatar(jsonObj["genero"].AsInt, jsonObj["cara"].AsInt, jsonObj["ojos"].AsInt, jsonObj["boca"].AsInt, jsonObj["nariz"].AsInt, jsonObj["cabello"].AsInt, jsonObj["cejas"].AsInt, jsonObj["barba"].AsInt, jsonObj["sombrero"].AsInt, jsonObj["aretes"].AsInt);
                        nombre.text = jsonObj["nickname"];
                        // The raw level text is shown, while AsInt of the same field drives the
                        // rank key and medal below; for example, level "100" shows "lvl 100", rank
                        // key "skillfull" and medal 9.
                        nivel.text = "lvl " + (string)jsonObj["level"];
                        // The rank key from getLevelRankingString indexes the "rangos" table of
                        // the current language.
                        rango.text = Idioma.instance.idioma["rangos"][getLevelRankingString(jsonObj["level"].AsInt)];
                        medalla.sprite = Resources.Load<Sprite>("medallas/" + getLevelRankingInt(jsonObj["level"].AsInt));

                        // The skin color is applied only when the field's text is non-empty;
                        // otherwise cara keeps its current color, which nose and hands then copy
                        // below.
                        if (jsonObj["colorPiel"].ToString().Length > 0)
                        {
                            string stringpte = (string)jsonObj["colorPiel"];
                            string[] rgbSplitpte = stringpte.Split(',');                           

                            // Expects "r,g,b" with floats in Unity's 0–1 range. InvariantCulture
                            // makes "0.9" parse with a dot on any device locale. For example,
                            // "0.9,0.7,0.6" gives Color(0.9, 0.7, 0.6) with alpha 1.
                            Color sombraPiel = new Color(float.Parse(rgbSplitpte[0], CultureInfo.InvariantCulture), float.Parse(rgbSplitpte[1], CultureInfo.InvariantCulture), float.Parse(rgbSplitpte[2], CultureInfo.InvariantCulture));
                            cara.color = sombraPiel;
                        }

                        if (jsonObj["colorCabello"].ToString().Length > 0)
                        { 
                            string stringcab = (string)jsonObj["colorCabello"];
                            string[] rgbSplitcab = stringcab.Split(',');
                            Color colorCabello = new Color(float.Parse(rgbSplitcab[0], CultureInfo.InvariantCulture), float.Parse(rgbSplitcab[1], CultureInfo.InvariantCulture), float.Parse(rgbSplitcab[2], CultureInfo.InvariantCulture));
                            cabello.color = colorCabello;
                        }

                        if (jsonObj["colorOjos"].ToString().Length > 0)
                        {
                            string stringojos = (string)jsonObj["colorOjos"];
                            string[] rgbSplitojos = stringojos.Split(',');
                            Color colorOjos = new Color(float.Parse(rgbSplitojos[0], CultureInfo.InvariantCulture), float.Parse(rgbSplitojos[1], CultureInfo.InvariantCulture), float.Parse(rgbSplitojos[2], CultureInfo.InvariantCulture));
                            ojos.color = colorOjos;
                        }
                       

                        // A Unity object tests false when unassigned, so cards without hand layers
                        // skip this block. bi is used here together with bd.
                        if (bd)
                        {
                            bd.sprite = Resources.Load<Sprite>("Avatar/Manos/ManoDer");
                            bi.sprite = Resources.Load<Sprite>("Avatar/Manos/ManoIzq");
                            bi.color = cara.color;
                            bd.color = cara.color;
                        }
                        // Nose and hands follow the skin tint, and eyebrows and beard follow the
                        // hair tint. These copies run after the optional color fields, so they
                        // pick up either the new colors or the ones the renderers already had.
                        nariz.color = cara.color;
                        cejas.color = cabello.color;
                        barba.color = cabello.color;

                        j = jAvatar.Count;
                       
                    }
                }
            }
        }
        else
        {
            // Each saved int array holds one choice per gender: index 0 for male, 1 for female.
            // Switching gender therefore keeps the other gender's picks.
            if (PlayerPrefs.GetInt("Sexo") == 0)
            {
                // "{0:00}" pads the index to at least two digits, so 7 loads ".../Cara/07" and 12
                // loads ".../Cara/12".
                cara.sprite = Resources.Load<Sprite>("Avatar/Hombre/Cara/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cara")[0]));
                ojos.sprite = Resources.Load<Sprite>("Avatar/Hombre/Ojos/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Ojos")[0]));
                fOjos.sprite = Resources.Load<Sprite>("Avatar/Hombre/FondoOjos/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Ojos")[0]));
                boca.sprite = Resources.Load<Sprite>("Avatar/Hombre/Boca/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Boca")[0]));
                nariz.sprite = Resources.Load<Sprite>("Avatar/Hombre/Nariz/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Nariz")[0]));
                cabello.sprite = Resources.Load<Sprite>("Avatar/Hombre/Cabello/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cabello")[0]));
                cejas.sprite = Resources.Load<Sprite>("Avatar/Hombre/Cejas/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cejas")[0]));
                barba.sprite = Resources.Load<Sprite>("Avatar/Hombre/Barba/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Barba")[0]));
                // On the male path the hat comes from the shared "Avatar/Sombrero" folder, but on
                // the female path it comes from "Avatar/Mujer/Sombrero". Earrings come from one
                // shared folder for both.
                sombrero.sprite = Resources.Load<Sprite>("Avatar/Sombrero/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Sombrero")[0]));
                aretes.sprite = Resources.Load<Sprite>("Avatar/Aretes/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Aretes")[0]));
                setPos(0);
            }
            else
            {
                cara.sprite = Resources.Load<Sprite>("Avatar/Mujer/Cara/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cara")[1]));
                ojos.sprite = Resources.Load<Sprite>("Avatar/Mujer/Ojos/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Ojos")[1]));
                fOjos.sprite = Resources.Load<Sprite>("Avatar/Mujer/FondoOjos/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Ojos")[1]));
                boca.sprite = Resources.Load<Sprite>("Avatar/Mujer/Boca/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Boca")[1]));
                nariz.sprite = Resources.Load<Sprite>("Avatar/Mujer/Nariz/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Nariz")[1]));
                cabello.sprite = Resources.Load<Sprite>("Avatar/Mujer/Cabello/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cabello")[1]));
                cejas.sprite = Resources.Load<Sprite>("Avatar/Mujer/Cejas/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cejas")[1]));
                barba.sprite = Resources.Load<Sprite>("Avatar/Mujer/Barba/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Barba")[1]));
                sombrero.sprite = Resources.Load<Sprite>("Avatar/Mujer/Sombrero/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Sombrero")[1]));
                aretes.sprite = Resources.Load<Sprite>("Avatar/Aretes/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Aretes")[1]));
                setPos(1);
            }
            // Unlike the friend path, the colors here are always set from PlayerPrefsX, with no
            // empty-value check.
            cara.color = PlayerPrefsX.GetColor("ColorPiel");
            if (bd)
            {
                bd.sprite = Resources.Load<Sprite>("Avatar/Manos/ManoDer");
                bi.sprite = Resources.Load<Sprite>("Avatar/Manos/ManoIzq");
                bi.color = cara.color;
                bd.color = cara.color;
            }
            nariz.color = cara.color;
            cabello.color = PlayerPrefsX.GetColor("ColorCabello");
            cejas.color = cabello.color;
            barba.color = cabello.color;
            ojos.color = PlayerPrefsX.GetColor("ColorOjos");
            nombre.text = PlayerPrefs.GetString("Nick");
            // The saved "Master" value feeds the level text, the rank key and the medal, the same
            // way the JSON level does on the friend path.
            int master = PlayerPrefs.GetInt("Master");
            nivel.text = "lvl " + master;
            rango.text =  Idioma.instance.idioma["rangos"][getLevelRankingString(master)];
            medalla.sprite = Resources.Load<Sprite>("medallas/" + getLevelRankingInt(PlayerPrefs.GetInt("Master")));
        }
	}

    /// <summary>
    /// Loads every layer sprite for a friend record and then positions the layers. A genero of 0
    /// selects the male folders, and any other value selects the female ones. Colors are set
    /// separately by the caller.
    /// </summary>
    void setAvatar(int genero , int vCara, int vOjos, int vBoca, int vNariz, int vCabello, int vCejas, int vBarba, int vSombrero, int vAretes)
    {       
        if (genero == 0)
        {
            cara.sprite = Resources.Load<Sprite>("Avatar/Hombre/Cara/" + string.Format("{0:00}",vCara));
            ojos.sprite = Resources.Load<Sprite>("Avatar/Hombre/Ojos/" + string.Format("{0:00}", vOjos));
            fOjos.sprite = Resources.Load<Sprite>("Avatar/Hombre/FondoOjos/" + string.Format("{0:00}", vOjos));
            boca.sprite = Resources.Load<Sprite>("Avatar/Hombre/Boca/" + string.Format("{0:00}", vBoca));
            nariz.sprite = Resources.Load<Sprite>("Avatar/Hombre/Nariz/" + string.Format("{0:00}", vNariz));
            cabello.sprite = Resources.Load<Sprite>("Avatar/Hombre/Cabello/" + string.Format("{0:00}", vCabello));
            cejas.sprite = Resources.Load<Sprite>("Avatar/Hombre/Cejas/" + string.Format("{0:00}", vCejas));
            barba.sprite = Resources.Load<Sprite>("Avatar/Hombre/Barba/" + string.Format("{0:00}", vBarba));
            sombrero.sprite = Resources.Load<Sprite>("Avatar/Sombrero/" + string.Format("{0:00}", vSombrero));
            aretes.sprite = Resources.Load<Sprite>("Avatar/Aretes/" + string.Format("{0:00}", vAretes));
            // Placement must match the gender folder just loaded, because the two sprite sets are
            // drawn for different offsets.
            setPos(0);
        }
        else
        {
            cara.sprite = Resources.Load<Sprite>("Avatar/Mujer/Cara/" + string.Format("{0:00}", vCara));
            ojos.sprite = Resources.Load<Sprite>("Avatar/Mujer/Ojos/" + string.Format("{0:00}", vOjos));
            fOjos.sprite = Resources.Load<Sprite>("Avatar/Mujer/FondoOjos/" + string.Format("{0:00}", vOjos));
            boca.sprite = Resources.Load<Sprite>("Avatar/Mujer/Boca/" + string.Format("{0:00}", vBoca));
            nariz.sprite = Resources.Load<Sprite>("Avatar/Mujer/Nariz/" + string.Format("{0:00}", vNariz));
            cabello.sprite = Resources.Load<Sprite>("Avatar/Mujer/Cabello/" + string.Format("{0:00}", vCabello));
            cejas.sprite = Resources.Load<Sprite>("Avatar/Mujer/Cejas/" + string.Format("{0:00}", vCejas));
            barba.sprite = Resources.Load<Sprite>("Avatar/Mujer/Barba/" + string.Format("{0:00}", vBarba));
            sombrero.sprite = Resources.Load<Sprite>("Avatar/Mujer/Sombrero/" + string.Format("{0:00}", vSombrero));
            aretes.sprite = Resources.Load<Sprite>("Avatar/Aretes/" + string.Format("{0:00}", vAretes));
            setPos(1);
        }
    }


    /// <summary>
    /// Moves the facial layers to fixed local offsets for each gender; 1 is female and any other
    /// value is male. Cara, ojos, barba, sombrero and the hands are not moved here, so they keep
    /// their scene positions.
    /// </summary>
    public void setPos(int sexo)
    {
        if (sexo == 1)
        {
            // Mujer
           
           cabello.transform.localPosition = new Vector2(-0.172f, 0.339f);           
           fOjos.transform.localPosition = new Vector2(0.288f, -0.047f);
           boca.transform.localPosition = new Vector2(0.275f, -0.567f);
           nariz.transform.localPosition = new Vector2(0.328f, -0.204f);
           cejas.transform.localPosition = new Vector2(0.204f, 0.085f);
           aretes.transform.localPosition = new Vector2(-0.724f, -0.589f);
           
          
        }
        else
        {
            //Hombre
            
            cabello.transform.localPosition = new Vector2(0.01f, 0.521f);
            fOjos.transform.localPosition = new Vector2(0.36f, -0.047f);
            boca.transform.localPosition = new Vector2(0.292f, -0.612f);
            nariz.transform.localPosition = new Vector2(0.4f, -0.204f);
            cejas.transform.localPosition = new Vector2(0.276f, 0.085f);
            aretes.transform.localPosition = new Vector2(-0.741f, -0.542f);
        }
    }

    /// <summary>
    /// Returns the id itself when a friend record has that numeric id, and 0 when none does. A real
    /// id of 0 is therefore indistinguishable from "not found".
    /// </summary>
    public int getId(int id)
    {
        int num = 0;
        for (int j = 0; j < jAvatar.Count; j++)
        {
            JSONNode jsonObj = jAvatar[j];
             if (id == jsonObj["id"].AsInt)
                {
                    num = jsonObj["id"].AsInt;                    
                    j = jAvatar.Count;
                }
        }

        return num;
    }

    /// <summary>
    /// Checks thresholds from highest to lowest, so the first match wins. For example, 300 fails
    /// the 350 threshold and passes 290, giving "expert". Levels below 2, including zero and
    /// negatives, give "noob". The thresholds must stay in sync with getLevelRankingInt.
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
        else return "noob";
    }


    /// <summary>
    /// Uses the same thresholds as getLevelRankingString and returns the medal number 1–20; for
    /// example, 300 gives 14 and 1000 or more gives 20. Start loads it as
    /// "medallas/&lt;number&gt;", with no zero padding.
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
        else return 1;
    }


    /// <summary>
    /// Press feedback: shrinks the button by 0.1 on each axis (1.0 becomes 0.9) and plays a sound.
    /// uCerrar undoes the same amount on release.
    /// </summary>
    public void dCerrar(tk2dUIItem boton)
    {
        boton.transform.localScale = new Vector2(boton.transform.localScale.x - 0.1f, boton.transform.localScale.y - 0.1f);

        SoundManager.PlaySFX("playerline");
    }

    /// <summary>
    /// Restores the button scale, then destroys the whole card. The scale reset matters only if the
    /// button lives outside this GameObject.
    /// </summary>
    public void uCerrar(tk2dUIItem boton)
    {
        boton.transform.localScale = new Vector2(boton.transform.localScale.x + 0.1f, boton.transform.localScale.y + 0.1f);
        DestroyObject(this.gameObject);
    }


    /// <summary>
    /// Calls TimeDesgloazar on the linked pin's hex before destroying the card, so pin and its hex
    /// must be set for this close path.
    /// </summary>
    public void CerrarPopUp()
    {
        pin.hex.TimeDesgloazar();
        DestroyObject(this.gameObject);

    }

}
