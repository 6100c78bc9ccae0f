/*
 * Drives the post-match results screen. Awake finds scene singletons by tag and fills in both
 * players' names, skill totals, power icons and flags from the ids stored in PlayerPrefs. It also
 * picks the mode controller from the GameMode pref: 1 arcade, 2 tournament, 3 league and 4
 * survival, while mode 0 keeps its progress in jConquista and jgames. Start localizes the labels
 * and blocks input for 2.5 seconds. setResultados must be called once marcador1 and marcador2 hold
 * the final score; it runs the win, tie or loss branch, updates mode progress, analytics and
 * stored records, draws both characters and computes the coin reward. The paired d/u handlers act
 * as button press and release, and the u handlers reset Time.timeScale and load the next scene,
 * with SetComputer drawing a new random opponent before Versus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

//Resultados/Asignar personajes/Escena 3
public class Resultados : MonoBehaviour
{

    /// <summary>
    /// Sprite sheet of the character chargeContent drew last; entries 0 to 5 are assigned to that
    /// character's first six child renderers.
    /// </summary>
    private Sprite[] piezasJugador;

    public MyPlayers jsonPlayers;
    public Transform player1, player2;

    /// <summary>
    /// marcador1 holds the player's goals and marcador2 the computer's; the result branches, the
    /// sprite choice and the button handlers all compare these two. matchSurvival adds 20 coins per
    /// match to the survival reward and is logged when a survival run is lost.
    /// </summary>
    public int marcador1, marcador2, matchSurvival;
    public SpriteRenderer globo1, globo2, power1, power2, imgBandera1, imgBandera2;
    public Sprite sGloboWin, sGloboLose;
    public tk2dTextMesh txtM1, txtM2, txtRewardCoints, txtSkills1, txtSkills2, txtNombreJ, txtNombreC, txtInvite;
    public PropiedadesJugador propJ, propC;

    public Transform btnMenu, btnRematch;

    public AudioClip sClick, sBack;

    /// <summary>
    /// Turns the three BoxColliders back on after Start switches them off; the timed Invoke in
    /// Start only sets actBotones, so the colliders stay off until this method runs.
    /// </summary>
    public void HabilitarColliders(){
        btnPlay.enabled = true;
        btnShareColl.enabled = true;
        btnRematchColl.enabled = true;
    }

    [Header("Idioma")]
    public tk2dTextMesh txtTotal;
    [Header("Idioma")]
    public tk2dTextMesh txtRematch;
    [Header("Idioma")]
    public tk2dTextMesh txtContinue;
    [Header("Idioma")]
    public tk2dTextMesh txtSkill1;
    [Header("Idioma")]
    public tk2dTextMesh txtSkill2;
    public tk2dTextMesh txtNrematch, txtNfreeCoins, txtNskills, txtNstore, txtNhome, txtNnextMatch, txtCamera, txtBtnShare;

    /// <summary>
    /// matchWin is the base bonus for the result (500, 200 or 0); idComputer caches the opponent id
    /// that setResultados reads at its start.
    /// </summary>
    private int rewardCoins, matchWin, idComputer;

    jLevelSystem levelSystem;

    private GameObject torneo;
    private GameObject objArcade;
    private GameObject objLiga;
    private GameObject objSurvival;

    TorneoSorteo torneoS;
    ArcadeRol arcade;
    LigaRol ligaRol;
    Survival survival;
    public jGames jgames;

    /// <summary>
    /// While this refers to a live popup, the guarded handlers ignore input. Once Unity destroys
    /// the popup, the reference compares equal to null and input resumes.
    /// </summary>
    private GameObject popUp;
    public GameObject btnContinue;

    public GameObject btnFastButtons;

    public GameObject btnShare;

    int indice = 0;
    private bool added = false;
    /// <summary>
    /// Ids of the opponents that can be drawn for the next match, rebuilt on each SetComputer call;
    /// contrincantes is the fill position and jugadoresDisponibles the count used to size the
    /// array.
    /// </summary>
    public int[] indices;
    int contrincantes, jugadoresDisponibles = 0;

    private int levelAnterior;
    /// <summary>
    /// Stays false until 2.5 seconds after Start; every press and release handler checks it, so
    /// taps made during the result animation do nothing.
    /// </summary>
    bool actBotones;
    public Sprite[] spritesPower;
    jConquista jsonConquista;
    /// <summary>
    /// Per-opponent record values merged with jConquista in setResultados. stars can be raised to
    /// the stored best, while auxStars keeps this match's own count for the star animation.
    /// </summary>
    public int maxGol, minGol, maxDif, maxHits, maxKO, stars, auxStars;
    private GameObject faceBeatChar;
    private FacePopUps facePop;
    Tickets jTickets;

    GestorDeCompras compras;

    Metricas metricas;

    public ResultadosHome resultHome;

    public BoxCollider btnPlay, btnShareColl, btnRematchColl;

    /// <summary>
    /// Each tagged object must already be in the scene when this runs, because the lookups go
    /// straight to GetComponent.
    /// </summary>
    void Awake(){
        
        // Set references
        jsonPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent<MyPlayers> ();
        jTickets = GameObject.FindGameObjectWithTag ("Tickets").GetComponent<Tickets> ();
        levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();
        compras = GameObject.FindGameObjectWithTag("Compras").GetComponent<GestorDeCompras>();
        jsonConquista = GameObject.FindGameObjectWithTag ("jConquista").GetComponent<jConquista> ();
        metricas = GameObject.FindGameObjectWithTag ("Metricas").GetComponent<Metricas> ();

        // Obtain the "PropiedadesJugador" component
        propJ = player1.gameObject.GetComponent<PropiedadesJugador> ();
        propC = player2.gameObject.GetComponent<PropiedadesJugador> ();

        //Llamar al jugador seleccionado
        setPlayer ();
        spritesPower = Resources.LoadAll<Sprite>("Home/Poderes");

        //Llamar al jugador la computadora
        propC = jsonPlayers.getPlayerPropertiesC (propC, PlayerPrefs.GetInt ("idComputer"));
        txtNombreC.text = propC.nombre;
        // The six stats are added as ints before "/60" is concatenated, so stats of 8, 9, 7, 10, 6
        // and 9 give "49/60". The argument is then a string, so {0:00} adds no padding.
        txtSkills2.text = string.Format ("{0:00}", propC.speed + propC.kick + propC.jump + propC.power + propC.punch + propC.health + "/60");
        // Icon names below 10 get a leading zero: powerAI 7 loads "Home/poderes/07" and 12 loads
        // "Home/poderes/12".
        if (PlayerPrefs.GetInt ("powerAI") < 10) {
            power2.sprite = Resources.Load<Sprite> ("Home/poderes/0" + PlayerPrefs.GetInt ("powerAI"));
        } else {
            power2.sprite = Resources.Load<Sprite> ("Home/poderes/" + PlayerPrefs.GetInt ("powerAI"));
        }
		imgBandera2.sprite = Resources.Load<Sprite> ("Home/Banderas/" + propC.pais);

        // Only the controller for the active mode is looked up. setResultados and uMenu use these
        // references, so the matching tagged object must exist for that mode.
        switch (PlayerPrefs.GetInt ("GameMode")) {
        case 1://arcade
            objArcade = GameObject.FindGameObjectWithTag ("Arcade");
            arcade = objArcade.GetComponent<ArcadeRol> ();
            break;
        case 2://torneo
            torneo = GameObject.FindGameObjectWithTag ("TorneoS");
            torneoS = torneo.GetComponent<TorneoSorteo> ();
            break;
        case 3://ligaRol
            objLiga = GameObject.FindGameObjectWithTag ("LigaRol");
            ligaRol = objLiga.GetComponent<LigaRol> ();
            break;
        case 4://survival
            objSurvival = GameObject.FindGameObjectWithTag ("Survival");
            survival = objSurvival.GetComponent<Survival> ();
            break;
        }

        resultHome = GameObject.FindGameObjectWithTag ("ResultHome").GetComponent<ResultadosHome>();
        // Zeroed here so the home screen holds no coin amount until setResultados writes the new
        // reward.
        resultHome.coinsWin = 0;
    }

    /// <summary>
    /// Reloads the player's name, skill total, power icon and flag. When a popup is open it also
    /// redraws player1 through chargeContent.
    /// </summary>
    public void setPlayer(){

        // Get PlayerProperties
        propJ = jsonPlayers.getPlayerPropertiesP (propJ, PlayerPrefs.GetInt ("idPlayer"));

        txtNombreJ.text = propJ.nombre;
        txtSkills1.text = string.Format ("{0:00}", propJ.speed + propJ.kick + propJ.jump + propJ.power + propJ.punch + propJ.health + "/60");
        // Awake calls this before its own icon load, so the icons are loaded here on demand when
        // the array is empty.
        if (spritesPower.Length <= 0) {
            spritesPower = Resources.LoadAll<Sprite>("Home/Poderes");
        }
        // PowerSelected is used directly as an array index, so it must be below the number of
        // loaded icons.
        power1.sprite = spritesPower[PlayerPrefs.GetInt("PowerSelected")];
		imgBandera1.sprite = Resources.Load<Sprite> ("Home/Banderas/" + propJ.pais);

        if (popUp)
        {
            chargeContent(player1, PlayerPrefs.GetInt("idPlayer"));
        }
    }

    /// <summary>
    /// Refreshes only the skill total and leaves the sprites alone.
    /// </summary>
    public void setSkills(){
        propJ = jsonPlayers.getPlayerPropertiesP (propJ, PlayerPrefs.GetInt ("idPlayer"));
        txtSkills1.text = string.Format ("{0:00}", propJ.speed + propJ.kick + propJ.jump + propJ.power + propJ.punch + propJ.health + "/60");
    }
    public void setPower(){
        power1.sprite = spritesPower[PlayerPrefs.GetInt("PowerSelected")];
    }
    // Use this for initialization
    public void Start () {
        // Start: runs after Awake and before any result is shown; it sets the static labels and
        // the input delay.
        PlayerPrefs.SetInt("CheckAd", 0);

        txtTotal.text = (string) Idioma.instance.idioma["titles"]["total"];
        txtRematch.text = (string) Idioma.instance.idioma["buttons"]["rematch"];
        txtContinue.text = (string) Idioma.instance.idioma["buttons"]["continue"];
        txtSkill1.text = (string) Idioma.instance.idioma["titles"]["skills"];
        txtSkill2.text = (string) Idioma.instance.idioma["titles"]["skills"];
        txtNrematch.text = (string)Idioma.instance.idioma["buttons"]["rematch"];
        txtNfreeCoins.text = (string)Idioma.instance.idioma["store"]["freeCoins"];
        txtNskills.text = (string)Idioma.instance.idioma["buttons"]["share"];
        txtNstore.text = (string)Idioma.instance.idioma["titles"]["store"];
        txtNhome.text = (string)Idioma.instance.idioma["buttons"]["menu"];
        txtNnextMatch.text = (string)Idioma.instance.idioma["buttons"]["continue"];
        txtInvite.text = (string)Idioma.instance.idioma["buttons"]["invite"];
        txtBtnShare.text = (string)Idioma.instance.idioma["buttons"]["share"];


        // In mode 0 the rematch, share and continue buttons are swapped for the fast-button group.
        if(PlayerPrefs.GetInt("GameMode")==0){
        btnFastButtons.SetActive (true);
            btnRematch.gameObject.SetActive(false);
            btnShare.gameObject.SetActive(false);
            btnContinue.SetActive(false);

        }

        // Storing the current opponent lets SetComputer avoid drawing the same one for the next
        // match.
        PlayerPrefs.SetInt ("KickOfAnterior",PlayerPrefs.GetInt("idComputer"));

        // Input stays off during the result animation; HabilitarBotones sets actBotones once the
        // 2.5 second delay has passed.
        btnPlay.enabled = false;
        btnShareColl.enabled = false;
        btnRematchColl.enabled = false;
        Invoke("HabilitarBotones", 2.5f);
        
    }

    void HabilitarBotones(){
        actBotones = true;
    }

    /// <summary>
    /// Needs both scores set beforehand. After the win, tie or loss branch it always updates the
    /// league table (mode 3), redraws both characters, computes and shows the reward, clears the
    /// survival counters and saves the level system.
    /// </summary>
    public void setResultados(){

        idComputer = PlayerPrefs.GetInt ("idComputer");


        // The win bonus is 500 coins when the "Game" pref is nonzero and 200 otherwise.
        if (marcador1 > marcador2) {
            if (PlayerPrefs.GetInt ("Game") != 0) {
                matchWin = 500;
            } else {
                matchWin = 200;
            }
            globo1.sprite =  sGloboWin;
            globo2.sprite = sGloboLose;
            GameObject win = ((GameObject)Instantiate(Resources.Load("Result/Win")));
            win.transform.parent = this.transform;

            SoundManager.PlaySFX("Win");





            switch (PlayerPrefs.GetInt ("GameMode")) {
            case 1://Arcade
                objArcade = GameObject.FindGameObjectWithTag ("Arcade");
                arcade = objArcade.GetComponent<ArcadeRol> ();
                // Arcade is flagged as won once avance reaches 9; uMenu adds one to avance after
                // each win.
                if (arcade.avance >= 9) {
                    arcade.arcadeWin = true;
                }
                break;
            case 2://Torneo
                // Each tournament win advances one round. Starting from all flags at 0, the last
                // if sets winOctabos and mC1. The next win takes the else-if, setting winCuartos
                // and mS1, and the third takes the first if, setting winSemiFinal and mF. The
                // else-if chain keeps one win from advancing two rounds.
                if (torneoS.winCuartos == 1) {
                    torneoS.winSemiFinal = 1;
                    // The score text is built by concatenation, so 3 and 1 give "3-1"; {0:00} does
                    // not pad a string.
                    torneoS.mF = string.Format ("{0:00}", string.Empty + marcador1 + "-" + marcador2);
                }
                else if (torneoS.winOctabos == 1) {
                    torneoS.winCuartos = 1;
                    torneoS.mS1 = string.Format ("{0:00}", string.Empty + marcador1 + "-" + marcador2);
                }
                if (torneoS.winOctabos == 0) {
                    torneoS.winOctabos = 1;
                    torneoS.mC1 = string.Format ("{0:00}", string.Empty + marcador1 + "-" + marcador2);
                }
                break;
            }

            // After a win, only mode 0 keeps the rematch button.
            if (PlayerPrefs.GetInt ("GameMode") != 0) {
                btnRematch.gameObject.SetActive (false);
            }

            if (PlayerPrefs.GetInt ("GameMode") == 0) {
                jgames.setGanados (PlayerPrefs.GetInt ("idComputer"));
            }

            // primerPartido is set on the first finished match, win or loss, and is not changed
            // again here.
            if (!PlayerPrefs.HasKey ("primerPartido")) {
                PlayerPrefs.SetInt ("primerPartido", 1);
            } else {
            }





            // Mode 0 scores this win by goal difference: 6-1 gives maxDif 5 and 2 stars, 10-0
            // gives 3 stars and 3-2 gives 1 star.
            if (PlayerPrefs.GetInt ("GameMode") == 0) {
                maxGol = marcador1;
                minGol = marcador2;
                maxDif = marcador1 - marcador2;

                // The animation runs a second later and reads auxStars, so it shows this match's
                // stars even when stars is raised to the stored best below.
                Invoke ("AnimationEstrellas", 1f);

                if (maxDif >= 10) {
                    stars = 3;
                    auxStars = 3;
                } else if (maxDif >= 5) {
                    stars = 2;
                    auxStars = 2;
                } else {
                    stars = 1;
                    auxStars = 1;
                }

                // The first result against an opponent is stored as it is, with won flag 1. Later
                // results keep the larger of the stored and current value for each field. maxHits
                // and maxKO are not set in this method, so they carry the fields' current values.
                if (!jsonConquista.existId (idComputer)) {
                    jsonConquista.addAvance (idComputer, maxGol, minGol, maxDif, maxHits, maxKO, stars, 1,0);
                    print ("set estrellas no existe id " + stars);
                } else if (jsonConquista.existId (idComputer)) {
                    if (jsonConquista.getMaxGol (idComputer) > maxGol) {
                        maxGol = jsonConquista.getMaxGol (idComputer);
                    }
                    if (jsonConquista.getMinGol (idComputer) > minGol) {
                        minGol = jsonConquista.getMinGol (idComputer);
                    }
                    if (jsonConquista.getStars (idComputer) >= stars) {
                        stars = jsonConquista.getStars (idComputer);
                    }
                    if (jsonConquista.getMaxHits (idComputer) > maxHits) {
                        maxHits = jsonConquista.getMaxHits (idComputer);
                    }
                    if (jsonConquista.getMaxKO (idComputer) > maxKO) {
                        maxKO = jsonConquista.getMaxKO (idComputer);
                    }
                    // The face popup is shown 2 seconds later only when the stored best difference
                    // is not larger than this one. For example, a stored 4 and a 4-0 win shows it,
                    // while a stored 6 does not. It never appears on the first win against an
                    // opponent.
                    if (jsonConquista.getMaxDif (idComputer) > maxDif) {
                        maxDif = jsonConquista.getMaxDif (idComputer);
                    } else {
                        Invoke ("PopUpFace", 2f);
                    }
                    jsonConquista.setValores (idComputer, maxGol, minGol, maxDif, maxHits, maxKO, stars, 1,0);

                    print ("setestrellas " + stars);
                }
                print("COnquista siguiente "+ PlayerPrefs.GetInt("ConquistaSiguienteV1"));
                print("COnquista ConquistaActualV1 "+ PlayerPrefs.GetInt("ConquistaActualV1"));
                print("Total jugadores " + PlayerPrefs.GetInt("TotalJugadores"));
                // The result codes sent to metricas are "1" for a win, "3" for a tie and "0" for a
                // loss.
                StartCoroutine(metricas.Juegos(PlayerPrefs.GetInt("ConquistaSiguienteV1").ToString(), "1",PlayerPrefs.GetInt("ConquistaActualV1"),PlayerPrefs.GetInt("Limite")));
                // These milestone checks read the counters before the increment below, so the
                // first win with both counters at 0 logs the first-match event.
                if (PlayerPrefs.GetInt("ConquistaActualV1") == 0 && PlayerPrefs.GetInt("ConquistaSiguienteV1") == 0)
                {
                    FlurryManager.logEvent("Gano Primer partido");
                    print("Gane primer partido");
                    Analytics.CustomEvent("Gano_Primer_partido", new Dictionary<string, object>
                    {
                    });
                }
                if (PlayerPrefs.GetInt("ConquistaActualV1") == 1 && PlayerPrefs.GetInt("ConquistaSiguienteV1") == 1)
                {
                    FlurryManager.logEvent("Gano Segundo partido");
                    print("Gane segundo partido");
                    Analytics.CustomEvent("Gano_Segundo_partido", new Dictionary<string, object>
                    {
                    });
                }
                if (PlayerPrefs.GetInt("ConquistaActualV1") == 2 && PlayerPrefs.GetInt("ConquistaSiguienteV1") == 2)
                {
                    FlurryManager.logEvent("Gano Tercer partido");
                    print("Gane tercero partido");
                    Analytics.CustomEvent("Gano_Tercer_partido", new Dictionary<string, object>
                    {
                    });
                }
                // The next stage unlocks only when the player is at the frontier (current equals
                // next) and below Limite; replaying an earlier opponent leaves the counter
                // unchanged.
                if(PlayerPrefs.GetInt("ConquistaActualV1")==PlayerPrefs.GetInt("ConquistaSiguienteV1")&&PlayerPrefs.GetInt("ConquistaSiguienteV1")<PlayerPrefs.GetInt("Limite")){
                    PlayerPrefs.SetInt("ConquistaSiguienteV1", PlayerPrefs.GetInt("ConquistaSiguienteV1") + 1);
                    StartCoroutine(metricas.RegistrarSession(System.DateTime.Now));
                }
            }
            FlurryManager.logEvent("Gano juego");
            Analytics.CustomEvent("Gano_juego", new Dictionary<string, object>
            {
            });
        } else if (marcador1 == marcador2) {
            matchWin = 0;
            globo1.sprite = null;
            globo2.sprite = null;
            PlayerPrefs.SetInt ("ConsecutiveWins", 0);
            levelSystem.setConsecutiveWins ();

            btnRematch.gameObject.SetActive (false);

            StartCoroutine(metricas.Juegos(PlayerPrefs.GetInt("ConquistaSiguienteV1").ToString(), "3",PlayerPrefs.GetInt("ConquistaActualV1"), PlayerPrefs.GetInt("Limite")));
            FlurryManager.logEvent("Empato juego");
            Analytics.CustomEvent("Empato_juego", new Dictionary<string, object>
            {
            });
        } else {
            // A loss gives no base bonus whatever the "Game" value.
            if (PlayerPrefs.GetInt ("Game") != 0) {
                matchWin = 0;
            } else {
                matchWin = 0;
            }
            globo1.sprite =  sGloboLose;
            globo2.sprite =  sGloboWin;
            GameObject lose = ((GameObject)Instantiate(Resources.Load("Result/Lose")));
            lose.transform.parent = this.transform;
            SoundManager.PlaySFX("Lose");

            PlayerPrefs.SetInt ("ConsecutiveWins", 0);
            levelSystem.setConsecutiveWins ();
            switch (PlayerPrefs.GetInt ("GameMode")) {
            case 1://Arcade
                objArcade = GameObject.FindGameObjectWithTag ("Arcade");
                arcade = objArcade.GetComponent<ArcadeRol> ();
                break;
            case 2://Torneo
                // A tournament loss records the score of the round being played: mC1 before the
                // round of 16 is won, mS1 before the quarters are won, otherwise mF. It then sets
                // loseTorneo.
                if (torneoS.winOctabos == 0) {
                    torneoS.mC1 = string.Format ("{0:00}", string.Empty + marcador1 + "-" + marcador2);
                } else {
                    if (torneoS.winCuartos == 0) {
                        torneoS.mS1 = string.Format ("{0:00}", string.Empty + marcador1 + "-" + marcador2);
                    } else {
                        torneoS.mF = string.Format ("{0:00}", string.Empty + marcador1 + "-" + marcador2);
                    }
                }
                btnRematch.gameObject.SetActive (false);
                torneoS.loseTorneo = 1;
                break;
            case 3://Liga
                btnRematch.gameObject.SetActive (false);
                break;
            case 4://Survival
                // A survival loss logs how many matches were reached.
                Hashtable parametrosSurvival = new Hashtable();
                parametrosSurvival.Add("Numero de partido", matchSurvival);
                FlurryManager.logEvent("Perdio Survival", parametrosSurvival);
                btnRematch.gameObject.SetActive (false);
                break;
            }

            if (PlayerPrefs.GetInt ("GameMode") == 0) {
                jgames.setPerdidos (PlayerPrefs.GetInt ("idComputer"));
            }

            if (!PlayerPrefs.HasKey ("primerPartido")) {
                PlayerPrefs.SetInt ("primerPartido", 1);
            } else {
            }
            // An extra event is logged when the loss leaves no lives.
            if (PlayerPrefs.GetInt ("vida") <= 0) {
                FlurryManager.logEvent ("Se acabo vidas");
            }



            // The loss record uses the same merge as a win but with won flag 0 and no star
            // calculation. stars keeps the field's value, and the stored count replaces it only
            // when strictly larger.
            if (PlayerPrefs.GetInt ("GameMode") == 0) {
                maxGol = marcador1;
                minGol = marcador2;
                maxDif = marcador1 - marcador2;
                if (!jsonConquista.existId (PlayerPrefs.GetInt ("idComputer"))) {
                    jsonConquista.addAvance (idComputer, maxGol, minGol, maxDif, maxHits, maxKO, stars, 0,0);
                } else if (jsonConquista.existId (PlayerPrefs.GetInt ("idComputer"))) {
                    if (jsonConquista.getMaxGol (idComputer) > maxGol) {
                        maxGol = jsonConquista.getMaxGol (idComputer);
                    }
                    if (jsonConquista.getMinGol (idComputer) > minGol) {
                        minGol = jsonConquista.getMinGol (idComputer);
                    }
                    if (jsonConquista.getMaxDif (idComputer) > maxDif) {
                        maxDif = jsonConquista.getMaxDif (idComputer);
                    }
                    if (jsonConquista.getMaxHits (idComputer) > maxHits) {
                        maxHits = jsonConquista.getMaxHits (idComputer);
                    }
                    if (jsonConquista.getMaxKO (idComputer) > maxKO) {
                        maxKO = jsonConquista.getMaxKO (idComputer);
                    }
                    if (jsonConquista.getStars (idComputer) > stars) {
                        stars = jsonConquista.getStars (idComputer);
                    }

                    jsonConquista.setValores (PlayerPrefs.GetInt ("idComputer"), maxGol, minGol, maxDif, maxHits, maxKO, stars, 0, 0);
                }
            }


            // These loss milestone events sit outside the mode check, so they are logged in any
            // mode whenever both counters hold the same value of 0, 1 or 2.
            if (PlayerPrefs.GetInt("ConquistaActualV1") == 0&&PlayerPrefs.GetInt("ConquistaSiguienteV1")==0)
            {
                FlurryManager.logEvent("Perdio Primer partido");
                print("Perdio primer partido");
                Analytics.CustomEvent("Perdio_Primer_partido", new Dictionary<string, object>
                {
                });
            }
            if (PlayerPrefs.GetInt("ConquistaActualV1") == 1&&PlayerPrefs.GetInt("ConquistaSiguienteV1")==1)
            {
                FlurryManager.logEvent("Perdio Segundo partido");
                print("Perdio segundo partido");
                Analytics.CustomEvent("Perdio_Segundo_partido", new Dictionary<string, object>
                {
                });
            }
            if (PlayerPrefs.GetInt("ConquistaActualV1") == 2&&PlayerPrefs.GetInt("ConquistaSiguienteV1")==2)
            {
                FlurryManager.logEvent("Perdio Tercer partido");
                print("Perdio tercero partido");
                Analytics.CustomEvent("Perdio_Tercer_partido", new Dictionary<string, object>
                {
                });
            }

            FlurryManager.logEvent("Pierde juego");
            Analytics.CustomEvent("Pierde_juego", new Dictionary<string, object>
            {
            });
            StartCoroutine(metricas.Juegos(PlayerPrefs.GetInt("ConquistaSiguienteV1").ToString(), "0",PlayerPrefs.GetInt("ConquistaActualV1"), PlayerPrefs.GetInt("Limite")));
        }

        // In the league, player1 is arrayL[0] and the computer is arrayV[0]. win and lose take the
        // winner's goals first, so a 1-3 loss calls win(arrayV[0], 3, 1). On a tie, true marks the
        // arrayL side.
        if (PlayerPrefs.GetInt ("GameMode") == 3) {
            if (marcador1 > marcador2) {
                ligaRol.win (ligaRol.arrayL [0], marcador1, marcador2);
                ligaRol.lose (ligaRol.arrayV [0], marcador1, marcador2);
            } else if (marcador1 == marcador2) {
                ligaRol.empate (ligaRol.arrayL [0], true, marcador1);
                ligaRol.empate (ligaRol.arrayV [0], false, marcador1);
            } else {
                ligaRol.win (ligaRol.arrayV [0], marcador2, marcador1);
                ligaRol.lose (ligaRol.arrayL [0], marcador2, marcador1);
            }
            ligaRol.match++;
        }
        // Both figures are drawn after the result is known, because chargeContent picks the beaten
        // sprite from the score.
        chargeContent (player1, PlayerPrefs.GetInt ("idPlayer"));
        chargeContent (player2, PlayerPrefs.GetInt ("idComputer"));

        if(PlayerPrefs.GetInt ("GameMode") == 4){
            // Survival reward example: a win with "Game" nonzero (500), matchSurvival 3 (60),
            // GolpesDone 12, Bonus 5 and LevelSubidos 1 gives 578. In other modes a 4-2 win with
            // "Game" 0 gives 4*5 + 200 = 220.
            rewardCoins = matchWin + (matchSurvival*20) + (PlayerPrefs.GetInt("GolpesDone") + PlayerPrefs.GetInt("Bonus")) + PlayerPrefs.GetInt("LevelSubidos");
        }else{
            rewardCoins = marcador1*5 + matchWin;
        }
        if (resultHome)
        {
            resultHome.coinsWin = rewardCoins;
        }

        txtM1.text = string.Format ("{0:00}", marcador1);
        txtM2.text = string.Format ("{0:00}", marcador2);
        txtRewardCoints.text = string.Format ("{0:00}", rewardCoins);


        // The survival counters are cleared only after being read, so they do not carry into the
        // next reward; then the level data is saved.
        PlayerPrefs.SetInt("LevelSubidos", 0);
        PlayerPrefs.SetInt("GolpesDone", 0);
        levelSystem.saveJson();

    }

    /// <summary>
    /// Spawns one star prefab for a count of 1 to 3 at a fixed local offset; any other count spawns
    /// nothing.
    /// </summary>
    void AnimationEstrellas(){

        switch (auxStars) {
        case 1:
            GameObject estrella1 = ((GameObject)Instantiate(Resources.Load("Result/Estrella1")));
            estrella1.transform.parent = this.transform;
            estrella1.transform.localPosition = new Vector2(-1.09f,1.218f);
            break;
        case 2:
            GameObject estrella2 = ((GameObject)Instantiate(Resources.Load("Result/Estrella2")));
            estrella2.transform.parent = this.transform;
            estrella2.transform.localPosition = new Vector2(0.053f,1.595f);
            break;
        case 3:
            GameObject estrella3 = ((GameObject)Instantiate(Resources.Load("Result/Estrella3")));
            estrella3.transform.parent = this.transform;
            estrella3.transform.localPosition = new Vector2(-0.06f,1.572f);
            break;
        }
        print ("Cuantas estrellas "+auxStars);
    }

    void PopUpFace(){
        // The popup is given the id of the next stage, ConquistaActualV1 + 1.
        ShowPopUP(PlayerPrefs.GetInt ("ConquistaActualV1") + 1);
    }

    /// <summary>
    /// Copies player2's first four child sprites, so chargeContent must already have drawn the
    /// computer. The popup keeps its x and y but moves to z -4, and it receives stars after the
    /// merge with the stored best.
    /// </summary>
    void ShowPopUP(int id){
        faceBeatChar = ((GameObject)Instantiate(Resources.Load("Prefabs/FaceBeatChar")));
        faceBeatChar.transform.position = new Vector3(faceBeatChar.transform.position.x, faceBeatChar.transform.position.y,-4);
        facePop = faceBeatChar.GetComponent<FacePopUps>();
        facePop.setData(id,player2.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite, player2.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite, 
            player2.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite, player2.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite, imgBandera2.sprite, 
            txtNombreC.text, propC.nombrePais, (string)Idioma.instance.idioma["titles"]["vencido"]+"\n"+txtNombreC.text, stars);
    }

    /// <summary>
    /// Draws a character from its sprite sheet onto six child renderers in order; the sheet needs
    /// at least six sprites.
    /// </summary>
    public void chargeContent(Transform jugador, int id){ 

        // When the player id is 0, the player1 figure keeps the sprites it already has.
        if (PlayerPrefs.GetInt ("idPlayer") == 0 && jugador.tag == "Jugador1") {
            return;
        } else {
            piezasJugador = Resources.LoadAll<Sprite> ("FinalSoccer/Seleccion/JugadoresGrandes/"+id);
            jugador.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = piezasJugador [0];
            jugador.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = piezasJugador [1];
            // A selected costume replaces the sheet's child 2 only on player1.
            if (PlayerPrefs.GetInt ("CostumeSelected") > 0 && jugador.tag == "Jugador1") {
                jugador.transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("UniformesMediano/" + PlayerPrefs.GetInt ("CostumeSelected"));
            } else {
                jugador.transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = piezasJugador [2];
            }

            // Child 3 shows the winner's pose from the sheet and the loser's "Golpeados" sprite. A
            // win gives player1 the sheet pose and the computer its beaten sprite by propC.id. A
            // tie or loss reverses this, so a draw shows player1 beaten.
            if (marcador1 > marcador2) {
                if (jugador.tag == "Jugador1") {
                    jugador.transform.GetChild (3).GetComponent<SpriteRenderer> ().sprite = piezasJugador [3];
                } else {
                    jugador.transform.GetChild (3).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("FinalSoccer/Seleccion/Golpeados/" + propC.id);
                }
            } else {
                if (jugador.tag == "Jugador2") {
                    jugador.transform.GetChild (3).GetComponent<SpriteRenderer> ().sprite = piezasJugador [3];
                } else {
                    jugador.transform.GetChild (3).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("FinalSoccer/Seleccion/Golpeados/" + propJ.id);
                }
            }
            // Selected boots replace both children 4 and 5 with the same sprite, only on player1.
            if (PlayerPrefs.GetInt ("BootsSelected") > 0 && jugador.tag == "Jugador1") {
                jugador.transform.GetChild (4).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("TachonesMedianos/" + PlayerPrefs.GetInt ("BootsSelected"));
                jugador.transform.GetChild (5).GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("TachonesMedianos/" + PlayerPrefs.GetInt ("BootsSelected"));
            } else {
                jugador.transform.GetChild (4).GetComponent<SpriteRenderer> ().sprite = piezasJugador [4];
                jugador.transform.GetChild (5).GetComponent<SpriteRenderer> ().sprite = piezasJugador [5];
            }
        }




    }

    /// <summary>
    /// Press feedback: narrows the button to 0.9 x scale and plays the back sound; uMenu restores
    /// the scale. Neither checks popUp.
    /// </summary>
    public void dmenu(){
        if (actBotones) {
            btnMenu.transform.localScale = new Vector2 (0.9f, 1f);

            GetComponent<AudioSource> ().clip = sBack;
            playSpund();
        }
    }

    public void uMenu(){
        if (actBotones) {

            btnMenu.transform.localScale = new Vector2 (1, 1f);


            // Time.timeScale persists across scene loads, so it is set back to 1 before leaving.
            // After an arcade win, avance goes up by one before Arcade reloads.
            if (marcador1 > marcador2) {
                Time.timeScale = 1f;
                DestroyObject(this.gameObject);
                switch (PlayerPrefs.GetInt ("GameMode")) {
                case 0:
                    Application.LoadLevel ("Home");
                    break;
                case 1:
                    arcade.avance = arcade.avance + 1;
                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Arcade");
                    break;
                case 2:
                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Tournament");
                    break;
                case 3:
                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Liga");
                    break;
                case 4:
                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
                    break;
                }
            } else {
                Time.timeScale = 1f;
                DestroyObject(this.gameObject);
                switch (PlayerPrefs.GetInt ("GameMode")) {
                case 0:
                    Application.LoadLevel ("Home");
                    break;
                case 1:
                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Arcade");
                    break;
                case 2:
                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Tournament");
                    break;
                case 3:
                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Liga");
                    break;
                case 4:
                    // A survival loss destroys the survival controller and calls setCantidad(3) on
                    // the tickets before returning home.
                    if (objSurvival) {
                        DestroyObject (objSurvival);
                    }
                    jTickets.setCantidad(3);

                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
                    break;
                }
            }
            FlurryManager.logEvent("Continua Juego");
            Analytics.CustomEvent("Continua_Juego", new Dictionary<string, object>
            {
            });
        }
    }

    /// <summary>
    /// Plays whichever clip was assigned last, and only when the SoundEffects pref is exactly 1.
    /// </summary>
    private void playSpund()
    {
        if (PlayerPrefs.GetInt("SoundEffects") == 1)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void dRematch(){
        if (!popUp && actBotones) {
            btnRematch.transform.localScale = new Vector2 (0.9f, 1f);

            GetComponent<AudioSource> ().clip = sClick;
            playSpund();
        }
    }

    /// <summary>
    /// After a win, Game reloads directly. After a tie or loss, at least one "vida" is needed;
    /// otherwise a dialog offers package 6 on accept and the screen stays open.
    /// </summary>
    public void uRematch(){
        if (!popUp && actBotones) {
            btnRematch.transform.localScale = new Vector2 (1, 1f);

            if (marcador1 > marcador2) {
                Time.timeScale = 1f;
                DestroyObject (this.gameObject);

                FlurryManager.logEvent ("Reinicio Juego vs ", new System.Collections.Hashtable { { "Nombre", jsonPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")) } });
                Analytics.CustomEvent("Reinicio_Juego_vs", new Dictionary<string, object>
                {
                    { "Nombre", jsonPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")) }
                });
                SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");

            } else {
                if (PlayerPrefs.GetInt ("vida") >= 1) {
                    FlurryManager.logEvent ("Reinicio Juego vs ", new System.Collections.Hashtable { { "Nombre", jsonPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")) } });


                    Analytics.CustomEvent("Reinicio_Juego", new Dictionary<string, object>
                    {
                        { "Nombre", jsonPlayers.getNombre (PlayerPrefs.GetInt ("idComputer")) }
                    });

                    SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");
                    DestroyObject (this.gameObject);
                } else {
                    DialogManager.Instance.ShowSelectDialog((string) Idioma.instance.idioma["alerts"]["attention"],(string) Idioma.instance.idioma["alerts"]["lives"], (accion) => {
                        if (accion == true)
                        {
                            compras.ComprarPaquete(6);
                        }
                    });
                }
                // On every path other than a win, timeScale is reset here, including when the
                // dialog is shown.
                Time.timeScale = 1f;
            }
        }
    }

    public void dSkills(){
        if (!popUp && actBotones) {
            SoundManager.PlaySFX ("playerline");
        }
    }

    /// <summary>
    /// Opens the character store; keeping it in popUp blocks the guarded handlers until it is
    /// destroyed.
    /// </summary>
    public void uSkills(){
        if (!popUp && actBotones) {
            popUp = ((GameObject)Instantiate(Resources.Load("Prefabs/CharactersStore")));
            popUp.name = "PopActivo";
            popUp.GetComponent<LogScreen>().screenName = "Tienda";
        }
    }

    public void dStore(){
        if (actBotones) {
            SoundManager.PlaySFX ("playerline");
        }
    }

    /// <summary>
    /// Opens the general store; like uSkills, it blocks the guarded handlers while open.
    /// </summary>
    public void uStore(){
        if (!popUp && actBotones) {
            popUp = ((GameObject)Instantiate(Resources.Load("Prefabs/Store")));
            popUp.name = "Store";
            FlurryManager.logEvent("Entra a tienda");
            popUp.GetComponent<LogScreen>().screenName = "Home";
        }
    }

    public void dHome(){
        if (!popUp && actBotones) {
            SoundManager.PlaySFX ("playerline");
        }
    }

    /// <summary>
    /// Both branches load Home, but only the win branch resets timeScale.
    /// </summary>
    public void uHome(){
        if (!popUp && actBotones) {
            if (marcador1 > marcador2) {
                Time.timeScale = 1f;
                SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
            } else {
                SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
            }
            FlurryManager.logEvent ("Termina Juego");
            Analytics.CustomEvent("Termina_Juego", new Dictionary<string, object>{});
        }
    }

    public void dNextMatch(){
        if (!popUp && actBotones) {
            SoundManager.PlaySFX ("playerline");
        }
    }

    /// <summary>
    /// Unlike most release handlers, this one does not check popUp.
    /// </summary>
    public void uNextMatch(){
        if (actBotones) {
            SetComputer ();
        }
    }

    void SetComputer(){   

        // After a loss with no lives left, it offers the coin store and returns without choosing
        // an opponent; a tie skips this check.
        if (marcador1 < marcador2) {
            if (PlayerPrefs.GetInt ("vida") < 1) {
                DialogManager.Instance.ShowSelectDialog((string) Idioma.instance.idioma["alerts"]["attention"],(string) Idioma.instance.idioma["alerts"]["coins"], (result) => {
                    if (result == true)
                    {
                        GameObject store = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
                        store.GetComponent<LogScreen>().screenName = "Resultados";
                    }
                });
                return;
            }
        }

        // Two passes over the same filter: the first counts, the second fills, so the array has
        // exactly the needed size. Ids start at 1, so id 0 is never drawn, and ids 88 to 98
        // inclusive are left out while Desarrolladores is 0.
        contrincantes = 0;
        jugadoresDisponibles = 0;
        for (int x = 1; x < jsonPlayers.totalPlayers; x++) {
            if (PlayerPrefs.GetInt ("Master") >= jsonPlayers.getLevelToUnlock (x)) {
                if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
                    if (x >= 88 && x <= 98) {
                    } else {
                        jugadoresDisponibles++;
                    }
                } else {
                    jugadoresDisponibles++;
                }
            }
        }
        indices = new int[jugadoresDisponibles];

        for (int x = 1; x < jsonPlayers.totalPlayers; x++) {
            if (PlayerPrefs.GetInt ("Master") >= jsonPlayers.getLevelToUnlock (x)) {
                if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
                    if (x >= 88 && x <= 98) {
                    } else {
                        indices [contrincantes] = x;
                        contrincantes++;
                    }
                } else {
                    indices [contrincantes] = x;
                    contrincantes++;
                }
            }
        }

        // Random.Range with ints excludes the upper bound, so any index of indices can be drawn.
        int indice = UnityEngine.Random.Range (0, indices.Length);

        // If the draw repeats the previous opponent and there is more than one candidate, the
        // whole method runs again. With n candidates each draw repeats with chance 1/n, so 4
        // candidates give 25 percent.
        if (PlayerPrefs.GetInt ("KickOfAnterior") == indices [indice]&&indices.Length>1) {
            contrincantes = 0;
            jugadoresDisponibles = 0;
            SetComputer ();
            return;
        }
        // With a single candidate, idComputer and KickOfAnterior stay as they were.
        if (indices.Length > 1) {
            PlayerPrefs.SetInt ("idComputer", indices [indice]);
            PlayerPrefs.SetInt ("KickOfAnterior", indices [indice]);
        }
        // powerAI falls in 0 to PowersTotales - 1; Awake builds the icon path from this value.
        PlayerPrefs.SetInt("powerAI", UnityEngine.Random.Range(0, PlayerPrefs.GetInt("PowersTotales")));
        // Versus is loaded only after a win or a loss; on a tie neither branch runs.
        if (marcador1 > marcador2) {
            SMGameEnvironment.Instance.SceneManager.LoadScreen("Versus");
        } else if (marcador1 < marcador2) {
            SMGameEnvironment.Instance.SceneManager.LoadScreen("Versus");
        }
    }
}
