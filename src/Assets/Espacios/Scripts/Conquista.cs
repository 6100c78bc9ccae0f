/*
 * Shows a carousel of three opponents (previous, current and next) taken from an ordered list of
 * computer ids, and decides which of them can be played. Start caches the ids from jConquista and
 * restores the starting position from PlayerPrefs. setIndex then calls UpdateStates, which redraws
 * all three slots, and atras and adelante move the position by one through setIndex. Each slot
 * loads its sprites by id, fills in name, country, flag and stars, and shows a padlock or a mask
 * based on the "Master" level and the "ConquistaSiguienteV1" progress. Play checks those same
 * values to load the Versus screen or show an alert, and showMap stores the position before
 * spawning the map prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class Conquista : MonoBehaviour
{
    /// <summary>
    /// flechaIzq and flechaDer are hidden at the two ends of the list, ant, act and sig are the
    /// slot roots, and fbConques and btnLogin are switched by actBestDif.
    /// </summary>
    public GameObject flechaIzq, flechaDer, ant, act, sig, fbConques, btnLogin;
    GestorDeCompras compras;
    public jConquista jsonConquista;
    MyPlayers jPlayers;

    /// <summary>
    /// Computer ids in list order, where a position in this array is the carousel index; it is
    /// filled only in Start, so UpdateStates needs Start to have run first.
    /// </summary>
    int[] idsComp;

    [HideInInspector]
    int index;

    public SpriteRenderer imgBandera1, imgBandera2, imgBandera3,imgPoder, starAnt1, starAnt2, starAnt3, starAct1, starAct2, starAct3, starSig1, starSig2, starSig3;
    public SpriteRenderer antH, antC, antBi, antBd, actH, actC, actBi, actBd, sigH, sigC, sigBi, sigBd;
    public tk2dTextMesh txtAntNombre, txtActNombre, txtSigNombre, txtAntPais, txtActPais, txtSigPais;
    public tk2dTextMesh txtSkills, txtNivel;
    public PropiedadesJugador propAnt, propAct, propSig;
    public SpriteRenderer maskAnt, maskAct, maskSig;
    public Candado candadoAnt, candadoAct, candadoSig;
    public fbConquista fConquista;

    /// <summary>
    /// Filled by UpdateStates just before setAnterior, setActual or setSiguiente runs; those
    /// methods read elements 0 to 3, so each id folder needs at least four sprites in the order
    /// LoadAll returns them.
    /// </summary>
    Sprite[] charAnt, charAct, charSig;

    void Start()
    {
        jsonConquista = GameObject.FindGameObjectWithTag("jConquista").GetComponent<jConquista>();
        jPlayers = GameObject.FindGameObjectWithTag("jsonPlayers").GetComponent<MyPlayers>();
        compras = GameObject.FindGameObjectWithTag("Compras").GetComponent<GestorDeCompras>();
        // One slot per jsonConq entry, so getId(i) is called for every i from 0 to Count - 1.
        idsComp = new int[jsonConquista.jsonConq.Count];
        for (int i = 0; i < idsComp.Length; i++)
        {
            idsComp[i] = jsonConquista.getId(i);
        }
        actBestDif();
        // A saved position above TotalJugadores is lowered by one, so a saved 11 with
        // TotalJugadores 10 starts at 10; any other value is used as it is, and a missing key
        // gives 0.
        if (PlayerPrefs.GetInt("ConquistaActualV1") > PlayerPrefs.GetInt("TotalJugadores"))
        {
            setIndex(PlayerPrefs.GetInt("ConquistaActualV1") - 1);
        }
        else {
            setIndex(PlayerPrefs.GetInt("ConquistaActualV1"));
        }
    }
    /// <summary>
    /// Returns the id at a carousel position with no bounds check, so an index outside idsComp
    /// throws IndexOutOfRangeException.
    /// </summary>
    public int getIdMono(int indice)
    {
        return idsComp[indice];
    }
    public void actBestDif()
    {

        // A missing "Sincronizado" key reads as 0, so in that case the login button shows even
        // when a FacebookID exists.
        if (!PlayerPrefs.HasKey("FacebookID") || PlayerPrefs.GetInt("Sincronizado") != 1)
        {
            fbConques.SetActive(false);
            btnLogin.SetActive(true);
        }
        else {
            fbConques.SetActive(true);
            btnLogin.SetActive(false);
        }
        
    }
    /// <summary>
    /// Stores the position, tells fConquista about it only when that reference is set and a
    /// FacebookID key exists, then redraws every slot.
    /// </summary>
    public void setIndex(int ind)
    {
        index = ind;
        if (fConquista != null && PlayerPrefs.HasKey("FacebookID")){
            fConquista.personaje(index);
        }
        
        UpdateStates();
    }
    /// <summary>
    /// Each slot goes through the same three cases. If the level is too low, a padlock shows the
    /// required level and the mask goes on "jugador" order 6. If progress has reached the slot, the
    /// padlock is hidden and the mask drops to Default order 3. Otherwise the mask stays on top
    /// with no padlock. Example: index 4, progress 4, level high enough gives uncovered slots 3 and
    /// 4, while slot 5 stays masked without a padlock.
    /// </summary>
    public void UpdateStates()
    {
        // At position 0 there is no previous opponent, so that slot is hidden and none of its
        // sprites are loaded.
        if (index <= 0)
        {
            flechaIzq.SetActive(false);
            ant.SetActive(false);
        }
        else
        {
            flechaIzq.SetActive(true);
            ant.SetActive(true);
            // Must run before setAnterior, which reads charAnt.
            charAnt = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/" + idsComp[index - 1]);
            setAnterior(idsComp[index - 1]);
            if (PlayerPrefs.GetInt("Master") < jPlayers.getLevelToUnlock(idsComp[index - 1]))
            {
                candadoAnt.gameObject.SetActive(true);
                candadoAnt.txtLvlUnlock.text = jPlayers.getLevelToUnlock(idsComp[index - 1]).ToString();
                maskAnt.sortingLayerName = "jugador";
                maskAnt.sortingOrder = 6;
            }
            else if(PlayerPrefs.GetInt("ConquistaSiguienteV1") >= index - 1){
                candadoAnt.gameObject.SetActive(false);
                maskAnt.sortingLayerName = "Default";
                maskAnt.sortingOrder = 3;
            }else {
                maskAnt.sortingLayerName = "jugador";
                maskAnt.sortingOrder = 6;
                candadoAnt.gameObject.SetActive(false);
            }
        }
        // The current slot is always drawn, so index has to be a valid position in idsComp.
        charAct = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/" + idsComp[index]);
        setActual(idsComp[index]);
        if (PlayerPrefs.GetInt("Master") < jPlayers.getLevelToUnlock(idsComp[index]))
        {
            candadoAct.gameObject.SetActive(true);
            candadoAct.txtLvlUnlock.text = jPlayers.getLevelToUnlock(idsComp[index]).ToString();
            maskAct.sortingLayerName = "jugador";
            maskAct.sortingOrder = 6;
        }
        else if (PlayerPrefs.GetInt("ConquistaSiguienteV1") >= index)
        {
            candadoAct.gameObject.SetActive(false);
            maskAct.sortingLayerName = "Default";
            maskAct.sortingOrder = 3;
            print("HAzlo");
        } else {
            maskAct.sortingLayerName = "jugador";
            maskAct.sortingOrder = 6;
            candadoAct.gameObject.SetActive(false);
            print("HAzlo 2");
        }

        // With 10 ids and index 9, 9 + 1 >= 10 hides the arrow and the next slot.
        if (index + 1 >= idsComp.Length)
        {
            flechaDer.SetActive(false);
            sig.SetActive(false);
        }
        else
        {
            flechaDer.SetActive(true);
            sig.SetActive(true);
            
            charSig = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/" + idsComp[index + 1]);
            setSiguiente(idsComp[index + 1]);

            if (PlayerPrefs.GetInt("Master") < jPlayers.getLevelToUnlock(idsComp[index + 1]))
            {
                candadoSig.gameObject.SetActive(true);
                candadoSig.txtLvlUnlock.text = jPlayers.getLevelToUnlock(idsComp[index + 1]).ToString();
                maskSig.sortingLayerName = "jugador";
                maskSig.sortingOrder = 6;
            }
            else if(PlayerPrefs.GetInt("ConquistaSiguienteV1") >= index + 1){
                candadoSig.gameObject.SetActive(false);
                maskSig.sortingLayerName = "Default";
                maskSig.sortingOrder = 3;
            } else {
                candadoSig.gameObject.SetActive(false);
                maskSig.sortingLayerName = "jugador";
                maskSig.sortingOrder = 6;
            }
        }
    }
    /// <summary>
    /// Assigns the four sprites in a fixed order, refreshes propAnt through getPlayerPropertiesC,
    /// and sets the stars from getStars; any star count other than 1, 2 or 3, such as 0, turns all
    /// three off.
    /// </summary>
    void setAnterior(int id)
    {
        antBd.sprite = charAnt[0];
        antBi.sprite = charAnt[1];
        antC.sprite = charAnt[2];
        antH.sprite = charAnt[3];
        propAnt = jPlayers.getPlayerPropertiesC(propAnt, id);
        txtAntNombre.text = propAnt.nombre;
        txtAntPais.text = propAnt.nombrePais;
        imgBandera1.sprite = Resources.Load<Sprite>("Home/Banderas/" + propAnt.pais);
        if (jsonConquista.getStars(id) == 3)
        {
            starAnt1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAnt2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAnt3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
        }
        else if (jsonConquista.getStars(id) == 2)
        {
            starAnt1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAnt2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAnt3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
        }
        else if (jsonConquista.getStars(id) == 1)
        {
            starAnt1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAnt2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAnt3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
        }
        else {
            starAnt1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAnt2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAnt3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
        }
    }
    /// <summary>
    /// Works like setAnterior for the middle slot, and also picks the opponent's power and writes
    /// the skills and level texts.
    /// </summary>
    void setActual(int id)
    {
        actBd.sprite = charAct[0];
        actBi.sprite = charAct[1];
        actC.sprite = charAct[2];
        actH.sprite = charAct[3];
   
        propAct = jPlayers.getPlayerPropertiesC(propAct, id);
        txtActNombre.text = propAct.nombre;
        txtActPais.text = propAct.nombrePais;
        imgBandera2.sprite = Resources.Load<Sprite>("Home/Banderas/" + propAct.pais);

        // The opponent with property id 3 always gets power 11. Any other opponent gets a random
        // value from 0 up to but not including PowersTotales, because the integer Random.Range
        // leaves out its maximum; a PowersTotales of 0 gives 0.
        if (propAct.id == 3)
        {
            PlayerPrefs.SetInt("powerAI", 11);
        }
        else {
            PlayerPrefs.SetInt("powerAI", UnityEngine.Random.Range(0, PlayerPrefs.GetInt("PowersTotales")));
        }
        // Values below 10 get a leading zero in the resource name, so 7 loads "Home/Poderes/07"
        // and 11 loads "Home/Poderes/11".
        if (PlayerPrefs.GetInt("powerAI") < 10)
        {
            imgPoder.sprite = Resources.Load<Sprite>("Home/Poderes/0" + PlayerPrefs.GetInt("powerAI"));
        }
        else {
            imgPoder.sprite = Resources.Load<Sprite>("Home/Poderes/" + PlayerPrefs.GetInt("powerAI"));
        }
        print("id POder " + PlayerPrefs.GetInt("powerAI"));


        // The six stats are added as integers before "/60" is appended, so stats totalling 42 give
        // "42/60".
        txtSkills.text = string.Format("{0:00}", (propAct.speed + propAct.kick + propAct.jump + propAct.power + propAct.punch + propAct.health + "/60"));
        // The level shown is one-based and padded to three digits, so index 4 shows "005".
        txtNivel.text = string.Format("{0:000}", (index + 1));

        if (jsonConquista.getStars(id) == 3)
        {
            starAct1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAct2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAct3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
        }
        else if (jsonConquista.getStars(id) == 2)
        {
            starAct1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAct2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAct3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
        }
        else if (jsonConquista.getStars(id) == 1)
        {
            starAct1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starAct2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAct3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
        }
        else {
            starAct1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAct2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starAct3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
        }
    }
    /// <summary>
    /// Same steps as setAnterior, but for the next slot, using imgBandera3 and the starSig sprites.
    /// </summary>
    void setSiguiente(int id)
    {
        sigBd.sprite = charSig[0];
        sigBi.sprite = charSig[1];
        sigC.sprite = charSig[2];
        sigH.sprite = charSig[3];
        propSig = jPlayers.getPlayerPropertiesC(propSig, id);
        txtSigNombre.text = propSig.nombre;
        txtSigPais.text = propSig.nombrePais;
        imgBandera3.sprite = Resources.Load<Sprite>("Home/Banderas/" + propSig.pais);

        if (jsonConquista.getStars(id) == 3)
        {
            starSig1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starSig2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starSig3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
        }
        else if (jsonConquista.getStars(id) == 2)
        {
            starSig1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starSig2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starSig3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
        }
        else if (jsonConquista.getStars(id) == 1)
        {
            starSig1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
            starSig2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starSig3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
        }
        else {
            starSig1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starSig2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
            starSig3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
        }
    }
    /// <summary>
    /// dAtras and dAdelante only play the sound; the position is changed by atras and adelante.
    /// </summary>
    public void dAtras()
    {
        SoundManager.PlaySFX("next-prev");
    }
    public void dAdelante(){
        SoundManager.PlaySFX("next-prev");
    }

    /// <summary>
    /// Does nothing at position 0.
    /// </summary>
    public void atras()
    {
        if (index > 0)
        {
            setIndex(index - 1);
        }
    }
    /// <summary>
    /// Does nothing at the last position.
    /// </summary>
    public void adelante()
    {
        if (index < idsComp.Length - 1)
        {
            setIndex(index + 1);
        }
    }
    /// <summary>
    /// Lives are checked first. With fewer than 1, a dialog offers to buy, and confirming logs the
    /// attempt and calls ComprarPaquete(6). Next, both the level and the progress must pass for the
    /// match to start. Otherwise an alert is chosen according to which check failed.
    /// </summary>
    void Play()
    {
        if(PlayerPrefs.GetInt("vida") < 1) {
            DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["lives"], (bool result) => {
                if (result)
                {
                    string eventName = "Intenta comprar";
                    Hashtable eventParams = new Hashtable();
                    eventParams.Add("Nombre", "vidas");
                    FlurryManager.logEvent(eventName, eventParams);
                    compras.ComprarPaquete(6);
                }
            });
        }else if (PlayerPrefs.GetInt("Master") >= jPlayers.getLevelToUnlock(idsComp[index])  && PlayerPrefs.GetInt("ConquistaSiguienteV1") >= index)
        {
      
            // The opponent id and the position are saved before the scene load; ConquistaActualV1
            // is the value Start reads to restore the carousel later.
            PlayerPrefs.SetInt("idComputer", idsComp[index]);
            PlayerPrefs.SetInt("ConquistaActualV1", index);
            SoundManager.PlaySFX("Play");
            string eventName2 = "Juega vs";
            Hashtable eventParams2 = new Hashtable();
            eventParams2.Add("Nombre", propAct.nombre);
            FlurryManager.logEvent(eventName2, eventParams2);
            // The same event goes to Unity Analytics under an underscore name, with a Dictionary
            // in place of the Hashtable.
            string eventName3 = "Juega_vs";
            Dictionary<string, object> eventParams3 = new Dictionary<string, object>();
            eventParams3.Add("Nombre", propAct.nombre);
            Analytics.CustomEvent(eventName3, eventParams3);
            SMGameEnvironment.Instance.SceneManager.LoadScreen("Versus");
        }
        else
        {
            // If the level passes here, the progress check is the one that failed, meaning this
            // rival has not been reached yet.
            if (PlayerPrefs.GetInt("Master") >= jPlayers.getLevelToUnlock(idsComp[index]))
            {
                DialogManager.Instance.ShowSubmitDialog((string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["rival"], (bool resultado) =>
                {
                    FlurryManager.logEvent("Intenta vs no siguiente");
                    Analytics.CustomEvent("Intenta_vs_no_siguiente", new Dictionary<string, object>());

                });
            }
            else
            {
                DialogManager.Instance.ShowSubmitDialog((string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["needLevel"], (bool resultado) =>
                {

                    FlurryManager.logEvent("Intenta vs nivel superior");
                    Analytics.CustomEvent("Intenta_vs_nivel_superior", new Dictionary<string, object>());
                });
            }
            // This line is outside the dialog callbacks, so the error sound plays as soon as the
            // dialog opens, in both cases.
            SoundManager.PlaySFX("error");
        }
    }

    public void showMap(){
        // The current position is saved under ConquistaSelected before the map prefab is spawned.
        PlayerPrefs.SetInt("ConquistaSelected", index);
        Instantiate(Resources.Load("Prefabs/Camino/Mapa"));
    }
}
