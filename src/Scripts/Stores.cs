/*
 * Drives a store menu. Each store has a pair of handlers: one plays the click sound and resets
 * CodigoSecreto to 0, and the other instantiates the matching store prefab, sets its LogScreen
 * name to "Tienda" and logs the visit. Start shows the saved player and outfit through LoadPlayer.
 * When the menu is opened in the Game scene, Start also finds the player and ball so powerStore
 * can refuse while a power is active.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class Stores : MonoBehaviour {

    private GameObject popUp;
    private GestorDeCompras compras;
    public Transform btnChar, btnBoots, btnBalls, btnCostumes, btnPower, btnCoins, btnVida;
    public Transform player;

    private Jugador jugador;
    private BalonCollisiones balon;
    private Sprite[] sPiezas;
    private LoadAvatar loadAvatar;

    //Metricas
    private Metricas metricas;

    //Tutorial
    private GameObject objTuto, mano;
    private LetraPorLetra tuto;

    // Use this for initialization
    void Start() {
        compras = GameObject.FindGameObjectWithTag("Compras").GetComponent<GestorDeCompras>();

        // Outside the Game scene these stay null, which makes powerStore skip its in-match check.
        if(Application.loadedLevelName == "Game") {
            jugador = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
            balon = GameObject.FindGameObjectWithTag("Balon").GetComponent<BalonCollisiones>();
        }

        LoadPlayer();

        metricas = GameObject.FindGameObjectWithTag("Metricas").GetComponent<Metricas>();

        // The visit is reported both to the metrics coroutine and to Analytics, the latter with no
        // parameters.
        if(metricas) {

            StartCoroutine(metricas.VisitaTienda());

        }

        Analytics.CustomEvent("Entra_a_tienda", new Dictionary<string, object>
        {
        });

    }

  
    /// <summary>
    /// Plays only when the SoundEffects preference is exactly 1.
    /// </summary>
    void playSound() {
        if(PlayerPrefs.GetInt("SoundEffects") == 1) {
            GetComponent<AudioSource>().Play();
        }
    }

    //----JUGADORES
    public void dPlayersStore() {
        playSound();
        PlayerPrefs.SetInt("CodigoSecreto", 0);
    }

    /// <summary>
    /// Does nothing during a match; otherwise it opens the characters store, removes any tutorial
    /// pop-up and hand pointer, and sets the pressed button's z to -1.
    /// </summary>
    public void playersStore(tk2dUIItem boto) {

        if(Application.loadedLevelName == "Game") {
            return;
        }

        popUp = (GameObject)Instantiate(Resources.Load("Prefabs/CharactersStore"));
        popUp.GetComponent<LogScreen>().screenName = "Tienda";

        FlurryManager.logEvent("Entro a habilidades y jugador");
        Analytics.CustomEvent("Entro_a_habilidades_y_jugador", new Dictionary<string, object>
        {
        });

        //Destruir tutorial
        objTuto = GameObject.FindGameObjectWithTag("popTuto");
        mano = GameObject.FindGameObjectWithTag("mano");
        if(mano) {
            DestroyObject(mano);
        }
        if(objTuto) {
            DestroyObject(objTuto);
        }

        boto.transform.localPosition = new Vector3(boto.transform.localPosition.x, boto.transform.localPosition.y, -1);
    }

    //----TACHONES
    public void dBootsStore() {
        playSound();
        PlayerPrefs.SetInt("CodigoSecreto", 0);
    }

    public void bootsStore() {

        popUp = (GameObject)Instantiate(Resources.Load("Prefabs/BootsStore"));
        FlurryManager.logEvent("Entro a tachones");
        Analytics.CustomEvent("Entro_a_tachones", new Dictionary<string, object>
        {
        });
        popUp.GetComponent<LogScreen>().screenName = "Tienda";
    }

    //----BALONES
    public void dBallsStore() {
        playSound();
        PlayerPrefs.SetInt("CodigoSecreto", 0);
    }

    public void ballsStore()
    {

        popUp = (GameObject)Instantiate( Resources.Load("Prefabs/BallsStore") );
        FlurryManager.logEvent("Entro a balones");
        Analytics.CustomEvent("Entro_a_balones", new Dictionary<string, object>
        {
        });
        popUp.GetComponent<LogScreen>().screenName = "Tienda";
    }

    //----UNIFORMES
    public void dCostumesStore() {
        playSound();
        PlayerPrefs.SetInt("CodigoSecreto", 0);
    }
    public void costumesStore() {

        popUp = (GameObject)Instantiate(Resources.Load("Prefabs/CustomStore"));
        FlurryManager.logEvent("Entro a uniformes");
        Analytics.CustomEvent("Entro_a_uniformes", new Dictionary<string, object>
        {
        });
        popUp.GetComponent<LogScreen>().screenName = "Tienda";
    }

    //----PODERES
    public void dPowerStore() {

        playSound();
        PlayerPrefs.SetInt("CodigoSecreto", 0);

    }

    public void powerStore() {

        // In a match, the powers store is refused while the player holds a power or the ball is
        // powered; the dialog's callback does nothing, and no store is created.
        if(jugador && balon) {
            if(jugador.hasPower || balon.isPower) {

                DialogManager.Instance.ShowSubmitDialog((string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["noPower"], (bool resultado) => {
                    return;
                });
                return;
            }
        }

        popUp = (GameObject)Instantiate(Resources.Load("Prefabs/PowerStore"));
        FlurryManager.logEvent("Entro a poderes");
        Analytics.CustomEvent("Entro_a_poderes", new Dictionary<string, object>
        {
        });
        popUp.GetComponent<LogScreen>().screenName = "Tienda";
    }

    //----MONEDAS
    public void dCoinsStore() {
        playSound();
        PlayerPrefs.SetInt("CodigoSecreto", 0);
    }
    public void coinsStore() {

        popUp = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
        // Replaces Unity's default "(Clone)" name with a fixed one; unlike the other stores, this
        // one sends no Analytics event.
        popUp.name = "CoinsStore";
        FlurryManager.logEvent("Entra a tienda de monedas");
        popUp.GetComponent<LogScreen>().screenName = "Tienda";
    }

    //----COMPRAR VIDA
    public void dBuyVida() {
        playSound();
        PlayerPrefs.SetInt("CodigoSecreto", 0);
    }
    public void buyVida() {
        // Opens the hearts store with no logging and without keeping the instance in popUp.
        Instantiate(Resources.Load("Prefabs/StoreCorazones"));
    }


    //OBTENER JUGADOR EN CURSO

    public void LoadPlayer() {
        
        // Rebuilds the preview from the saved player's sheet, which must hold at least four
        // sprites: children 0, 1 and 3 come from the sheet, and child 2 comes from it only when
        // CostumeSelected is 0, otherwise from the chosen medium uniform.
        sPiezas = null;
        sPiezas = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/" + PlayerPrefs.GetInt("idPlayer"));
        player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sPiezas[0];
        player.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = sPiezas[1];

        if(PlayerPrefs.GetInt("CostumeSelected") == 0) {
            player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = sPiezas[2];
        }
        else {
            player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UniformesMediano/" + PlayerPrefs.GetInt("CostumeSelected"));
        }

        player.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = sPiezas[3];

        // LoadAvatar is looked up once and reused on later calls; when present, it is also
        // switched to the saved player.
        if(!loadAvatar) {
            loadAvatar = player.GetComponent<LoadAvatar>();
        }

        if(loadAvatar) {
            loadAvatar.ChangePlayer(PlayerPrefs.GetInt("idPlayer"));
            print("Mod player");
        }
    }

}
