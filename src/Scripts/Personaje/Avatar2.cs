/*
 * Runs the avatar editor screen. Start fills the labels with localized text, applies the stored
 * Sexo value to part visibility and face layout, stamps the device id and start time, and finds
 * the Metricas component (and, in the Home scene, the player's LoadAvatar). Part selectors report
 * each change through ContarMovimiento. The Hombre and Mujer buttons rewrite Sexo, redraw every
 * part through SetAvatar and move the features with setPos. Aceptar checks the move count, reports
 * the gender and either loads Home or swaps the player in place. Registrar and WaitForRequest post
 * the stored part indexes, colors and session times to a web endpoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Avatar2 : MonoBehaviour
{
    public Transform t1, t2, t3, t4, t5, t6, t7, t8;
    public SpriteRenderer s1, s2, s3, s4, indicadorTipo, indicadorItem, sIzquierda, sDerecha;
    public SpriteRenderer cabello, ojos, fondoOjos, boca, nariz, rostro, cejas, barba, sombrero, aretes;
    public Sprite[] spriteSheet, spritesItems;
    /// <summary>
    /// movimiento counts part changes reported through ContarMovimiento; Aceptar reads it to gate a
    /// first save.
    /// </summary>
    private int index, selected, tipoSelect, totalItems, movimiento;
    private bool editing;

    private Sprite[] array_ojos, array_fondoOjos, array_Rostro, array_Boca, array_Nariz, array_Cabello, array_Cejas,  array_Barba, array_Sombrero;
    public tk2dTextMesh cPiel, cCabello, cOjos;  
    public tk2dTextMesh txtRostro, txtNariz, txtBoca, txtCabello, txtBarba, txtOjos, txtCejas, txtSombrero, txtAretes, txtTitulo, txtBtnPlay, txtNickName;

    public GameObject objBarba, objSombrero;

    public TiposCaras tipoCaras;
    public TiposBocas tipoBoca;
    public TiposNariz tipoNariz;
    public TiposCeja tipoCeja;
    public TipoOjos tipoOjos;
    public TiposBarba tipoBarba;
    public TiposCabello tipoCabello;
    public TipoSombrero tipoSombrero;
    public TipoAretes tipoAretes;

    /// <summary>
    /// genero is written only by setPos, as "Hombre" or "Mujer", and is the value Aceptar reports.
    /// </summary>
    private string genero;
    private Metricas metricas;

    /// <summary>
    /// horaInicio and uniqueId are filled by SendTime during Start and sent by Registrar.
    /// </summary>
    private string horaInicio;
    private string uniqueId;
    /// <summary>
    /// Looked up only when Start runs in the Home scene, and Aceptar uses it only on that same
    /// branch.
    /// </summary>
    private LoadAvatar loadAvatar;

    // Use this for initialization
    void Start()
    {
        cPiel.text = (string)Idioma.instance.idioma["titles"]["cPiel"];
        cCabello.text = (string)Idioma.instance.idioma["titles"]["cCabello"];
        cOjos.text = (string)Idioma.instance.idioma["titles"]["cOjos"];
      
       
        txtRostro.text = (string)Idioma.instance.idioma["titles"]["rostro"];
        txtNariz.text = (string)Idioma.instance.idioma["titles"]["nariz"];
        txtBoca.text = (string)Idioma.instance.idioma["titles"]["boca"];
        txtCabello.text = (string)Idioma.instance.idioma["titles"]["cabello"];
        txtBarba.text = (string)Idioma.instance.idioma["titles"]["barba"];
        txtOjos.text = (string)Idioma.instance.idioma["titles"]["ojos"];
        txtCejas.text = (string)Idioma.instance.idioma["titles"]["ceja"];
        txtSombrero.text = (string)Idioma.instance.idioma["titles"]["sombrero"];
        txtAretes.text = (string)Idioma.instance.idioma["titles"]["aretes"];
        txtTitulo.text = (string)Idioma.instance.idioma["titles"]["tituloAvatar"];
        txtBtnPlay.text = (string)Idioma.instance.idioma["buttons"]["listo"];
        // Sexo 0, which is also what GetInt returns when the key was never set, shows the beard
        // and hat selectors with the male layout; any other value hides them and uses the female
        // layout.
        if (PlayerPrefs.GetInt("Sexo") == 0)
        {
            objBarba.SetActive(true);
            objSombrero.SetActive(true);
            setPos(0);
        }
        else
        {
            objBarba.SetActive(false);
            objSombrero.SetActive(false);
            setPos(1);
        }

        // Found once here because Aceptar starts its PlayerProfile coroutine on this reference.
        metricas = GameObject.FindGameObjectWithTag("Metricas").GetComponent<Metricas>();

        // Stamps the session start before any editing, so Registrar can send both a start and an
        // end time.
        SendTime();
        if (Application.loadedLevelName == "Home")
        {
           loadAvatar = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<LoadAvatar>();
        }

        txtNickName.text = PlayerPrefs.GetString("Nick");
       

    }

    /// <summary>
    /// Only plays the shared click sound; uNickName opens the popup.
    /// </summary>
    public void dNickName()
    {
        SoundManager.PlaySFX("playerline");
    }

    public void uNickName()
    {
        // Loads the PopAge prefab from Resources and hands its Age component this screen's
        // nickname text mesh.
        GameObject pop = (GameObject)Instantiate(Resources.Load("Avatar/PopAge"));
        pop.GetComponent<Age>().txtAvatarName = txtNickName;
    }

    public void dAceptar()
    {
        SoundManager.PlaySFX("playerline");
    }

    public void  Aceptar()
    {
        // A first save, with neither "Avatar1" nor "Avatar" stored, needs at least two recorded
        // moves. With zero or one move the player sees an attention dialog whose callback does
        // nothing, and nothing is saved.
        if (!PlayerPrefs.HasKey("Avatar1") && !PlayerPrefs.HasKey("Avatar") && movimiento <= 1)
        {
            DialogManager.Instance.ShowSubmitDialog((string)Idioma.instance.idioma["alerts"]["attention"],
                        (string)Idioma.instance.idioma["alerts"]["avatar"],
                        delegate (bool resultado)
                        {
                            
                        });
           
          return;
        }

		// From here the avatar is accepted. The gender comes from genero as last set by setPos:
		// "Mujer" maps to female and anything else to male.
		StartCoroutine(metricas.PlayerProfile(genero));
		if(genero == "Mujer"){
			Analytics.SetUserGender(Gender.Female);
		}else{
			Analytics.SetUserGender(Gender.Male);
		}

        // Storing "Avatar1" lets later visits skip the move check above.
        PlayerPrefs.SetString("Avatar1", "avatar");
        // Outside Home the Home scene is loaded. Inside Home the existing player is refreshed with
        // ChangePlayer(0) and this editor object destroys itself.
        if (Application.loadedLevelName != "Home"){
         Application.LoadLevel("Home");

        }else{
            loadAvatar.ChangePlayer(0);
            DestroyObject(gameObject);
        }
    }

    /// <summary>
    /// Shrinks the button by 0.1 on x and y. Hombre, Mujer and the part arrows add the same 0.1
    /// back, so each shrink must be paired with one grow to keep the button's size.
    /// </summary>
    public void minScale(tk2dUIItem boton)
    {
        boton.gameObject.transform.localScale = new Vector3(boton.gameObject.transform.localScale.x - 0.1f, boton.gameObject.transform.localScale.y - 0.1f, boton.gameObject.transform.localScale.z);
    }

    public void Hombre(tk2dUIItem boton)
    {
        boton.gameObject.transform.localScale = new Vector3(boton.gameObject.transform.localScale.x + 0.1f, boton.gameObject.transform.localScale.y + 0.1f, boton.gameObject.transform.localScale.z);

        // Pressing the sex that is already active does nothing beyond restoring the button scale.
        if(PlayerPrefs.GetInt("Sexo") == 0){
            return;
        }
        // Sexo is written before SetAvatar because the part components read it to pick which slot
        // to draw, as TipoAretes.setAretes does.
        PlayerPrefs.SetInt("Sexo", 0);
        objBarba.SetActive(true);
        objSombrero.SetActive(true);
        SetAvatar();
        setPos(0);

    }

    public void Mujer(tk2dUIItem boton)
    {
        boton.gameObject.transform.localScale = new Vector3(boton.gameObject.transform.localScale.x + 0.1f, boton.gameObject.transform.localScale.y + 0.1f, boton.gameObject.transform.localScale.z);
        if (PlayerPrefs.GetInt("Sexo") == 1)
        {
            return;
        }
        PlayerPrefs.SetInt("Sexo", 1);
        objBarba.SetActive(false);
        objSombrero.SetActive(false);
        SetAvatar();
        setPos(1);
    }

    /// <summary>
    /// Asks each part component to redraw from its stored selection; it is called only after Sexo
    /// changes.
    /// </summary>
    private void SetAvatar ()
    {
        print("Editado");
        tipoCaras.setFace();
        tipoBoca.setBoca();
        tipoNariz.setNariz();
        tipoCeja.setCejas();
        tipoOjos.setOjos();
        tipoBarba.setBarba();
        tipoCabello.setCabello();
        tipoSombrero.setSombrero();
        tipoAretes.setAretes();
    }

    /// <summary>
    /// Moves the hair, eyes, mouth, nose, brows and earrings to fixed local offsets. A value of 1
    /// selects the female set and any other value the male set, and genero follows the same choice.
    /// </summary>
    public void setPos(int sexo)
    {
        if (sexo == 1)
        {
            cabello.transform.localPosition = new Vector2(-0.172f, 0.339f);
            fondoOjos.transform.localPosition = new Vector2(0.288f, -0.047f);
            boca.transform.localPosition = new Vector2(0.275f, -0.567f);
            nariz.transform.localPosition = new Vector2(0.328f, -0.204f);
            cejas.transform.localPosition = new Vector2(0.204f, 0.085f);
            aretes.transform.localPosition = new Vector2(-0.713f, -0.54f);
            genero = "Mujer";
        }
        else
        {
            cabello.transform.localPosition = new Vector2(0.01f, 0.521f);
            fondoOjos.transform.localPosition = new Vector2(0.36f, -0.047f);
            boca.transform.localPosition = new Vector2(0.292f, -0.612f);
            nariz.transform.localPosition = new Vector2(0.4f, -0.204f);
            cejas.transform.localPosition = new Vector2(0.276f, 0.085f);
            aretes.transform.localPosition = new Vector2(-0.741f, -0.542f);
            genero = "Hombre";
        }
    }

    /// <summary>
    /// Builds a form from the stored part indexes, the color keys "Color", "ColorCabelloSelect" and
    /// "ColorOjosSelect", the device id and the start time, with the end time taken now. Times use
    /// "H:m:s" without padding, so 9:05:07 is sent as "9:5:7".
    /// </summary>
    IEnumerator Registrar()
    {

        WWWForm form = new WWWForm();
        form.AddField("id", uniqueId);
        form.AddField("rostro", PlayerPrefs.GetInt("TipoCara"));
        form.AddField("barba", PlayerPrefs.GetInt("TipoBarba"));
        form.AddField("cabello", PlayerPrefs.GetInt("TipoCabello"));
        form.AddField("boca", PlayerPrefs.GetInt("TipoBoca"));
        form.AddField("ojos", PlayerPrefs.GetInt("TipoOjos"));
        form.AddField("cejas", PlayerPrefs.GetInt("TipoCejas"));
        form.AddField("nariz", PlayerPrefs.GetInt("TipoNariz"));
        form.AddField("sombrero", PlayerPrefs.GetInt("TipoSombrero"));
        form.AddField("cPiel", PlayerPrefs.GetInt("Color"));
        form.AddField("cCabello", PlayerPrefs.GetInt("ColorCabelloSelect"));
        form.AddField("cOjos", PlayerPrefs.GetInt("ColorOjosSelect"));
        form.AddField("tInicio", horaInicio);
        form.AddField("tFin", DateTime.Now.ToString("H:m:s"));

        string url = "http://portal.example/portales/FinalMatchExperimento/Avatar.php";
        WWW www = new WWW(url, form);
        print("request ");
        // The request is awaited in WaitForRequest, so this coroutine ends at once.
        StartCoroutine(WaitForRequest(www));

        yield break;
    }

    /// <summary>
    /// Yielding the WWW resumes once the request completes. A success is ignored and only an error
    /// is logged.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            print("Error " + www.text);
        }
    }

    /// <summary>
    /// Records the device identifier and the local start time; it is called once, from Start.
    /// </summary>
    private void SendTime()
    {
        uniqueId = SystemInfo.deviceUniqueIdentifier;
        horaInicio = DateTime.Now.ToString("H:m:s");
    }

    /// <summary>
    /// The part selectors call this after each arrow press; TipoAretes is one of them.
    /// </summary>
    public void ContarMovimiento()
    {
        movimiento++;
    }


    public void Cerrar()
    {

    }

}
