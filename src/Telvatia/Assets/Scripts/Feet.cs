/*
 * Deals kick damage when this foot's collider hits the opposing player, and on the first
 * qualifying hit during the tutorial shows a one-time tip and pauses the game. The foot reads the
 * Jugador on its parent for kick state and strength. A hit sets golpe to block repeats until
 * VolveGolpe clears it 0.3 s later, and it also disables the collider.
 */
using UnityEngine;

public class Feet : MonoBehaviour
{
    Vector3 headDir;
    Jugador jugador;
    bool golpe;
    GameObject balon;
    PolygonCollider2D collider;
    float fuerza = 100f;
    public Tutorial tutorial;
    public bool tuto;
    public Punch punch;

    float maxDamage = 4;


    // Use this for initialization
    void Start()
    {
        headDir = Vector3.zero;
        jugador = transform.parent.GetComponent<Jugador>();
        balon = GameObject.FindGameObjectWithTag("Balon");
        // Feet under the second player get their own tag, PieClon.
        if (transform.parent.tag == "Jugador2"){
            tag = "PieClon";
        }

        tutorial = GameObject.FindGameObjectWithTag("Tutorial").GetComponent<Tutorial>();
        // Step 2 at 0 means this tutorial tip has not been shown yet.
        if (tutorial.getPaso(2) == 0)
        {
            tuto = true;
        }
            

        collider = GetComponent<PolygonCollider2D>();

            }


    void VolveGolpe(){
        golpe = false;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Jugador1" || coll.gameObject.tag == "Jugador2"){

            if (coll.gameObject.tag == "Jugador1" && jugador.pateaP2 && !golpe){
                // Damage scales with the owner's pateo: pateo 5 gives 5 / 10 * 4 = 2.
                coll.gameObject.GetComponent<Jugador>().gotDamage((jugador.pateo / 10f) * maxDamage, true);
                golpe = true;
                Invoke("VolveGolpe", 0.3f);
                collider.enabled = false;
            }
            if (coll.gameObject.tag == "Jugador2" && jugador.pateaP1 && !golpe){
                coll.gameObject.GetComponent<Jugador>().gotDamage((jugador.pateo / 10f) * maxDamage, true);
                collider.enabled = false;
                golpe = true;
                Invoke("VolveGolpe", 0.3f);

                // The tip also needs the Punch component's tuto to still be set; clearing tuto
                // here keeps it from firing twice.
                if (tuto && punch.tuto){
                    tuto = false;
                    Invoke("ShowTutorial", 0.2f);
                }
            }

            if (coll.gameObject.tag == "Balon"){
                collider.enabled = false;
            }
        }
    }

    void ShowTutorial()
    {
        GameObject objTuto = Instantiate(Resources.Load<GameObject>("Tutorial/TestTuto"));
        objTuto.transform.Find("txtInstruccion").GetComponent<LetraPorLetra>().RunAnimation("woow! you are a natural figther, hitting your opponent will reduce his health", 2);
        tutorial.setPaso(2);

        Time.timeScale = 0;
    }
}
