/*
 * Builds the half-time screen for the human player and the computer by filling in names, skill
 * totals, chosen powers, flags and body sprites. It also starts the animators in two delayed
 * waves, sets localized titles and asks the level system to save. Awake only fetches the MyPlayers
 * and PropiedadesJugador components. Start then replaces propJ and propC with what MyPlayers
 * returns for the ids stored in PlayerPrefs, and everything after that reads those values.
 */
using UnityEngine;

public class HalfTime : MonoBehaviour
{
    public MyPlayers jsonPlayers;
    private Sprite[] piezasJugador;
    public SpriteRenderer bandera1, bandera2;
    public SpriteRenderer power1, power2;
    public tk2dTextMesh txtNombre1, txtNombre2;
    public tk2dTextMesh txtGol1, txtGol2;
    public tk2dTextMesh txtSkills1, txtSkills2;
    public tk2dTextMesh marcador1, marcador2;
    public PropiedadesJugador propJ, propC;

    public Animator anim1, anim2, anim3, anim4;

    public Transform player1, player2;
    public Sprite[] spritesPower;
    jLevelSystem levelSystem;

    [Header("Idioma")]
    public tk2dTextMesh txtSkill1;
    [Header("Idioma")]
    public tk2dTextMesh txtSkill2;
    [Header("Idioma")]
    public tk2dTextMesh txtHalfTime;

    void Awake()
    {
        jsonPlayers = GameObject.FindGameObjectWithTag("jsonPlayers").GetComponent<MyPlayers>();
        propJ = player1.gameObject.GetComponent<PropiedadesJugador>();
        propC = player2.gameObject.GetComponent<PropiedadesJugador>();
    }

    void Start()
    {
        propJ = jsonPlayers.getPlayerPropertiesP(propJ, PlayerPrefs.GetInt("idPlayer"));
        propC = jsonPlayers.getPlayerPropertiesC(propC, PlayerPrefs.GetInt("idComputer"));

        spritesPower = Resources.LoadAll<Sprite>("Home/Poderes");

        txtNombre1.text = propJ.nombre;
        txtNombre2.text = propC.nombre;

        // Sum of the six stats, padded to two digits: a total of 7 shows as 07/60.
        txtSkills1.text = string.Format("{0:00}/60", propJ.speed + propJ.kick + propJ.jump + propJ.power + propJ.punch + propJ.health);
        txtSkills2.text = string.Format("{0:00}/60", propC.speed + propC.kick + propC.jump + propC.power + propC.punch + propC.health);

        // The stored PlayerPrefs indices pick from the sprites loaded under Home/Poderes, so each
        // stored index has to fall within that array.
        power1.sprite = spritesPower[PlayerPrefs.GetInt("PowerSelected")];
        power2.sprite = spritesPower[PlayerPrefs.GetInt("powerAI")];

        bandera1.sprite = Resources.Load<Sprite>("Home/Banderas/" + propJ.pais);
        bandera2.sprite = Resources.Load<Sprite>("Home/Banderas/" + propC.pais);

        chargeContent(player1, PlayerPrefs.GetInt("idPlayer"));
        chargeContent(player2, PlayerPrefs.GetInt("idComputer"));


        // anim3 and anim4 start after 0.2 s, anim1 and anim2 after 1 s.
        Invoke("IniciarAnim1", 0.2f);
        Invoke("IniciarAnim2", 1f);

        //Hacemos cambios oportunos para el idioma del talbero
        txtSkill1.text = (string)Idioma.instance.idioma["titles"]["skills"];
        txtSkill2.text = (string)Idioma.instance.idioma["titles"]["skills"];
        txtHalfTime.text = (string)Idioma.instance.idioma["titles"]["half"];

        levelSystem = GameObject.FindGameObjectWithTag("LevelSystem").GetComponent<jLevelSystem>();
        levelSystem.saveJson();
    }

    void IniciarAnim1()
    {
        anim3.enabled = true;
        anim4.enabled = true;
    }

    void IniciarAnim2()
    {
        anim1.enabled = true;
        anim2.enabled = true;
    }

    /// <summary>
    /// Dresses a player's six child renderers from the sprites loaded for id: children 0 to 5 take
    /// sprites 0 to 5, so that folder needs at least six. A selected costume or boots is used only
    /// when the transform is tagged Jugador1 and the PlayerPrefs value is above 0; otherwise the
    /// id's own sprites are used. piezasJugador is overwritten on every call.
    /// </summary>
    public void chargeContent(Transform jugador, int id)
    {

        //Implementacion del costume y los botines
        piezasJugador = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/" + id);
        jugador.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezasJugador[0];
        jugador.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezasJugador[1];

        //implementar costume
        if (PlayerPrefs.GetInt("CostumeSelected") > 0 && jugador.tag == "Jugador1"){
            jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("chargeContent/" + PlayerPrefs.GetInt("CostumeSelected"));
        }else{
            jugador.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasJugador[2];
        }
            
        jugador.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasJugador[3];

        //Implementar botines
        if (PlayerPrefs.GetInt("BootsSelected") > 0 && jugador.tag == "Jugador1"){
            // The same boot sprite goes on both feet, children 4 and 5.
            jugador.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/" + PlayerPrefs.GetInt("BootsSelected") );
            jugador.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/" + PlayerPrefs.GetInt("BootsSelected"));
        }else{
            jugador.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezasJugador[4];
            jugador.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezasJugador[5];
        }        
    }
}
