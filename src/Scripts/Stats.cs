/*
 * Builds a statistics screen. Start reads purchase counters from PlayerPrefs into "bought of
 * total" texts and shrinking bars, and shows the saved player's name, country and flag. It then
 * builds one progress bar per level-system entry through CrearBarras. The bars are laid out in
 * columns using the shared fields pagingX and posY: Start resets them at column breaks and
 * CrearBarras advances them after each bar. All labels come from the Idioma language table.
 */
using UnityEngine;

public class Stats : MonoBehaviour {

    private jLevelSystem levelSystem;
    private MyPlayers jsonPlayers;
    private PropiedadesJugador prop;
    private Sprite[] piezasJugador;
    /// <summary>
    /// Layout cursor for the next bar: pagingX is the column offset and posY the downward offset
    /// inside the column, which CrearBarras grows by pagingY after every bar; both start at zero
    /// for the first column.
    /// </summary>
    private float pagingX;
    private float posY;
    private float pagingY = .71f;

    public tk2dTextMesh txtBoots, txtCostumes, txtPowers, txtBalls, txtPlayers;
    public SpriteRenderer imgBandera;
    public tk2dTextMesh txtNombre, txtPais;
    public GameObject jugador;
    public Transform bootsScale, ballsScale, powersScale, customesScale, charScale;

    [Header("Idioma")]
    public tk2dTextMesh txtEstBoots;
    [Header("Idioma")]
    public tk2dTextMesh txtEstBall;
    [Header("Idioma")]
    public tk2dTextMesh txtEstCostumes;
    [Header("Idioma")]
    public tk2dTextMesh txtEstPowers;
    [Header("Idioma")]
    public tk2dTextMesh txtEstChar;
    [Header("Idioma")]
    public tk2dTextMesh txtLvl;
    [Header("Idioma")]
    public tk2dTextMesh txtTitulo;
    [Header("Idioma")]
    public tk2dTextMesh txtTituloStores;
    [Header("Idioma")]
    public tk2dTextMesh txtBack;

    private float ancho, alto, ajsuteAltura;

    /// <summary>
    /// Moves the object vertically so content laid out for a 4:3 screen fits other aspect ratios:
    /// at 4:3 the desired height is 4.8 and the shift is 0, while at 16:9 it is 4.8 × 0.75 = 3.6,
    /// putting the object at y = -1.2.
    /// </summary>
    void ajustarAltura() {
        ancho = Screen.width;
        alto = Screen.height;

        var alturaDeseada = 4.8f * (1.33333333f / (ancho / alto)) /1;
        ajsuteAltura = alturaDeseada - 4.8f;

        transform.position = new Vector3(transform.position.x, ajsuteAltura, transform.position.z);
    }

    /// <summary>
    /// Both tagged objects must exist in the scene, and they are found here so the references are
    /// ready before Start and CrearBarras use them.
    /// </summary>
    void Awake() {
        levelSystem = GameObject.FindGameObjectWithTag("LevelSystem").GetComponent<jLevelSystem>();
        jsonPlayers = GameObject.FindGameObjectWithTag("jsonPlayers").GetComponent<MyPlayers>();
    }

    // Use this for initialization
    void Start () {
        prop = jugador.GetComponent<PropiedadesJugador>();
        // The component from jugador is passed in with the saved player id, and the returned
        // properties object replaces it for the name, country and flag below.
        prop = jsonPlayers.getPlayerPropertiesP(prop, PlayerPrefs.GetInt("idPlayer"));

        // Each counter reads as bought, the localized "of", then total, for example "3 of 12".
        txtBoots.text = PlayerPrefs.GetInt("BootsCompradas") + " " + (string)Idioma.instance.idioma["titles"]["of"] + " " + PlayerPrefs.GetInt("BootsTotales");
        txtCostumes.text = PlayerPrefs.GetInt("CostumesCompradas") + " " + (string)Idioma.instance.idioma["titles"]["of"] + " " + PlayerPrefs.GetInt("CostumesTotales");
        txtPowers.text = PlayerPrefs.GetInt("PowersCompradas") + " " + (string)Idioma.instance.idioma["titles"]["of"] + " " + PlayerPrefs.GetInt("PowersTotales");
        txtBalls.text = PlayerPrefs.GetInt("BallsCompradas") + " " + (string)Idioma.instance.idioma["titles"]["of"] + " " + PlayerPrefs.GetInt("BallsTotales");
        txtPlayers.text = PlayerPrefs.GetInt("PlayersCompradas") + " " + (string)Idioma.instance.idioma["titles"]["of"] + " " + PlayerPrefs.GetInt("TotalJugadores");

        // The bar's x scale is the share not yet bought: 3 of 12 boots gives 1 - 0.25 = 0.75, and
        // owning all gives 0.
        bootsScale.localScale = new Vector2(1f - (float)PlayerPrefs.GetInt("BootsCompradas") / (float)PlayerPrefs.GetInt("BootsTotales"), 1f);
        ballsScale.localScale = new Vector2(1f - (float)PlayerPrefs.GetInt("BallsCompradas") / (float)PlayerPrefs.GetInt("BallsTotales"), 1f);
        powersScale.localScale = new Vector2(1f - (float)PlayerPrefs.GetInt("PowersCompradas") / (float)PlayerPrefs.GetInt("PowersTotales"), 1f);
        customesScale.localScale = new Vector2(1f - (float)PlayerPrefs.GetInt("CostumesCompradas") / (float)PlayerPrefs.GetInt("CostumesTotales"), 1f);
        charScale.localScale = new Vector2(1f - (float)PlayerPrefs.GetInt("PlayersCompradas") / (float)PlayerPrefs.GetInt("TotalJugadores"), 1f);

        txtNombre.text = prop.nombre;
        txtPais.text = (string)Idioma.instance.idioma["countries"][prop.nombrePais];
        imgBandera.sprite = Resources.Load<Sprite>("Home/Banderas/" + prop.pais);

        print("Level total" + levelSystem.total);
        // contR counts every index, skipped ones included, so a column break happens only when
        // index 4, 8, 12 or 16 is itself shown; with 8 skipped, the second column holds 4, 5, 6
        // and 11, the third starts at 12, the fourth at 16, and indices past 20 continue the
        // fourth.
        int contR = 0;
        float ancho = 2.6f;

        for(int i = 0; i < levelSystem.total; i++) {

            // Indices 7, 8, 9, 10 and 20 get no bar but still advance contR below.
            if(i != 7 && i != 8 && i != 9 && i != 10 && i != 20) {
                if(contR == 4) {
                    posY = 0f;
                    // The first break sets the column offset to 2.6; each later break adds another
                    // 2.6.
                    pagingX = ancho;
                }
                else if(contR == 8) {
                    posY = 0f;
                    pagingX += ancho;
                }
                else if(contR == 12) {
                    posY = 0f;
                    pagingX += ancho;
                }
                else if(contR == 16) {
                    posY = 0f;
                    pagingX += ancho;
                }

                CrearBarras(i);
            } 

            contR += 1;

        }

        // The height adjustment runs only when this screen is shown inside the Game scene.
        if(Application.loadedLevelName == "Game") {
            ajustarAltura();
        }

        txtEstBoots.text = (string)Idioma.instance.idioma["stats"]["boots"];
        txtEstBall.text = (string)Idioma.instance.idioma["stats"]["balls"];
        txtEstPowers.text = (string)Idioma.instance.idioma["stats"]["powers"];
        txtEstCostumes.text = (string)Idioma.instance.idioma["stats"]["costumes"];
        txtEstChar.text = (string)Idioma.instance.idioma["stats"]["characters"];
        txtLvl.text = (string)Idioma.instance.idioma["titles"]["lvl"];
        txtTitulo.text = (string)Idioma.instance.idioma["stats"]["match"];
        txtTituloStores.text = (string)Idioma.instance.idioma["stats"]["store"];
        txtBack.text = (string)Idioma.instance.idioma["buttons"]["back"];
    }

    /// <summary>
    /// Instantiates one bar for entry i under this object: child 0's child 1 is scaled by the
    /// remaining distance from the last level threshold to the next, child 1 gets the localized
    /// name, child 2 gained and needed points padded to two digits such as "05/40", and child 3 the
    /// level.
    /// </summary>
    void CrearBarras(int i) {
        GameObject objBarra = (GameObject)Instantiate(Resources.Load("Prefabs/StatsBars"));
        objBarra.name = "Barra" + i;

        objBarra.transform.parent = transform;
        objBarra.transform.GetChild(0).transform.GetChild(1).transform.localScale = new Vector2(1f - (levelSystem.getSocore(i) - levelSystem.getLastPoints(i)) / (levelSystem.getPointsToLevelUp(i) - levelSystem.getLastPoints(i)), 1f);

        print("Key Names " + (string)Idioma.instance.idioma["stats"][levelSystem.getKeyName(i)]);

        objBarra.transform.GetChild(1).GetComponent<tk2dTextMesh>().text = (string)Idioma.instance.idioma["stats"][levelSystem.getKeyName(i)];
        objBarra.transform.GetChild(2).GetComponent<tk2dTextMesh>().text = string.Format("{0:00}", (levelSystem.getSocore(i) - levelSystem.getLastPoints(i))) + "/" + string.Format("{0:00}", (levelSystem.getPointsToLevelUp(i) - levelSystem.getLastPoints(i)));
        objBarra.transform.GetChild(3).GetComponent<tk2dTextMesh>().text = (string)Idioma.instance.idioma["titles"]["lvl"] + " " + levelSystem.getActualLevel(i);

        // The bar moves right by the column offset and down by posY, then posY grows by 0.71 so
        // the next bar sits below it.
        objBarra.transform.position = new Vector2(objBarra.transform.position.x + pagingX, objBarra.transform.position.y - posY);
        posY = posY + pagingY;
  
    }

    /// <summary>
    /// Dresses jugador from the sprite sheet for id, which needs at least six sprites for children
    /// 0 to 5; the saved costume and boots replace children 2, 4 and 5 only on a figure tagged
    /// Jugador1.
    /// </summary>
    public void chargeContent(int id) {
        piezasJugador = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/" + id);
        jugador.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezasJugador[0];
        jugador.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezasJugador[1];

        if(PlayerPrefs.GetInt("CostumeSelected") > 0 && jugador.tag == "Jugador1") {
            jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UniformesMediano/" + PlayerPrefs.GetInt("CostumeSelected"));
        }
        else {
            jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasJugador[2];
        }

        if(name != "PlayerLose") {
            jugador.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasJugador[3];
        }
        else {
            // On an object named PlayerLose, child 3 takes a sprite from Golpeados keyed by the
            // saved idPlayer rather than by id.
            jugador.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("FinalSoccer/Seleccion/Golpeados/" + PlayerPrefs.GetInt("idPlayer"));
        }

        if(PlayerPrefs.GetInt("BootsSelected") > 0 && jugador.tag == "Jugador1") {
            jugador.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/"+PlayerPrefs.GetInt("BootsSelected"));
            jugador.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/" + PlayerPrefs.GetInt("BootsSelected"));
        }
        else {
            jugador.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezasJugador[4];
            jugador.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezasJugador[5];
        }

    }

    public void Back() {
        SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
        playSound();
    }

    void playSound() {
        if(PlayerPrefs.GetInt("SoundEffects") == 1) {
            GetComponent<AudioSource>().Play();
        }
    }

}
