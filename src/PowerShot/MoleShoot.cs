/*
 * Runs a mole power shot that carries the ball underground to the opponent. Touching the armed
 * ball freezes it, hides it and opens a hole beside the player. 0.5 s later a moving tunnel object
 * replaces the hole and, in Update, drags the hidden ball at ground level toward an exit point
 * near the target. On arrival a second hole appears, the tunnel is destroyed and ApplyForce
 * relaunches the ball. Whether the exit is in front of or behind the target depends on rango,
 * computed at contact.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoleShoot : ShootPower {
	private bool powerEnabled;
	private bool loadPower;
	private bool secondTime;
    private bool toggle;
    /// <summary>
    /// True when the ball was more than 1.24 units from the target, on the shooter's side, at
    /// contact. It chooses the exit point and the launch strength.
    /// </summary>
    private bool rango = true;

	private float padingX;
	private float hoyoX;
	private float hoyoY;
	private float bultoY;
	/// <summary>
	/// Exit offsets from the target's x. puntoSalida (±1.2) puts the exit in front of the target.
	/// fueraDeRango (±2.5) puts it past the target when the shot is out of range. Both are mirrored
	/// for Jugador2.
	/// </summary>
	private float puntoSalida;
	private float fueraDeRango;
    private float fixY = .2f;
    /// <summary>
    /// Sign of the shooting direction. It makes the range and arrival checks work on both sides.
    /// </summary>
    private int direction = 1;

    private Jugador jugador;
    private Aura aura;
    private AI_Noob ai;
    private CharPowerAnim charcAnim;
    
	private Vector2 dest;
	private Vector2 dirFuerza;
	
	private GameObject target;
	private GameObject hoyo;
	private GameObject tunel;
    private GameObject objEnemy;
    private Transform animBalon;


	// Use this for initialization


    void Awake()
    {
        iv = 3; // Power value
        iy = 15f; //velocity moving
        ix = -3.6f; //height
        hoyoY = -2.79f; //height for holes
        bultoY = -2.95f; //height for moles
        
        aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
        jugador = GetComponent<Jugador>();
        getMarcadorTiempo();
        ball = getBall(); //take the ball
        charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
        if (tag == "Jugador1")
        {
            padingX = 1;
            force = 1000;
            puntoSalida = 1.2f;
            fueraDeRango = 2.5f;

            hoyoX = 1;
        }
        else
        {
            padingX = -1;
            force = -1000;
            puntoSalida = -1.2f;
            fueraDeRango = -2.5f;
            hoyoX = -0.6f;
            direction = -1;
        }

        animBalon = ball.transform.FindChild("balonPoder_1");

    }

    /// <summary>
    /// Arms the power and pays its cost. The effect starts in OnCollisionEnter2D on the next ball
    /// contact.
    /// </summary>
    public override void triggerPower()
    {
        powerEnabled = true;
        if (!jugador.esHuevoPascua)
            jugador.barra.reducirPoder(iv); // reduce the bar to use the power
        else
            jugador.esHuevoPascua = false;

        aura.gameObject.SetActive(true);
        aura.runAnimacion(iv);
        SoundManager.PlaySFX("auraStart");
        SoundManager.PlaySFX(aura.gameObject, "auraloop", true);

        if (jugador.noqueado)
            jugador.Desnoqueado();

        if (this.tag == "Jugador1")
        {
            objEnemy = getTarget(1);
        }
        else
        {
            objEnemy = getTarget(0);
        }

    }

    public void PrepararPoder()
    {
        

        time = marcadorTiempo.tiempoPartido;
        

        // ai is looked up only for Jugador1, so TestAiBlock has no effect when Jugador2 shoots.
        if (objEnemy != null && this.tag == "Jugador1")
        {
            ai = objEnemy.GetComponent<AI_Noob>();
        }

        ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        ball.GetComponent<Rigidbody2D>().gravityScale = 0;
        // Spins the ball in the shooting direction while it is frozen in place.
        ball.GetComponent<Rigidbody2D>().AddTorque(force);

        if (this.tag == "Jugador1")
        {
            target = getTarget(3);
        }
        else
        {
            target = getTarget(2);

        }

        // -.-' caso especial cuando es en el medio campo y se salta un turno
        if (time == -1 && gameObject.tag == "Jugador1" && !secondTime)
        {
            padingX = -1;
            hoyoX = -0.6f;
            puntoSalida = -puntoSalida;
            fueraDeRango = -fueraDeRango;
            force = -force;
            secondTime = true;
            direction = -direction;
        }

        if (time == -1 && gameObject.tag == "Jugador2" && !secondTime)
        {
            padingX = 1;
            hoyoX = 1f;
            puntoSalida = -puntoSalida;
            fueraDeRango = -fueraDeRango;
            force = -force;
            secondTime = true;
            direction = -direction;
        }

        dest = new Vector2(transform.position.x + padingX, ix);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        // A trigger collider and a kinematic body let the ball move through players while Update
        // sets its position directly.
        ball.GetComponent<Collider2D>().isTrigger = true;
        ball.GetComponent<Rigidbody2D>().isKinematic = true;
        jugador.doingPower = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        Destello();
    }
    public void Destello()
    {
        GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/Destello"));
        destello.transform.position = new Vector2(transform.position.x, transform.position.y + fixY);
        Destroy(destello, 0.4f);

        SoundManager.PlaySFX("PrepPower");
        Invoke("EjecutarPoder", 0.4f);
    }

    /// <summary>
    /// Ends the charge phase by turning the aura off, playing the mole sound and marking the ball
    /// as a power shot. Clearing loadPower stops the ball's movement toward dest.
    /// </summary>
    public void EjecutarPoder()
    {
        
        aura.gameObject.SetActive(false);
        SoundManager.StopSFXObject(aura.gameObject);
        SoundManager.PlaySFX("topo1");
        ball.GetComponent<BalonCollisiones>().setPowerDoing(true, iv);
        loadPower = false;
    }
    
    void Update()
    {
        if (loadPower)
        {
            // The ball is forced to z = 2 while it moves toward dest (height ix = -3.6) at 15
            // units per second.
            ball.transform.position = Vector3.MoveTowards(new Vector3(ball.transform.position.x, ball.transform.position.y, 2), dest, iy * Time.deltaTime);
            
        }

        // In range, the tunnel crawls at 5 units per second toward target.x - puntoSalida with the
        // ball pinned to it. Arrival counts once the signed distance along direction is within
        // 0.05. crearHoyo then destroys the tunnel, which ends this branch.
        if (tunel && rango)
        {
            tunel.transform.position = Vector3.MoveTowards(tunel.transform.position, new Vector2(target.transform.position.x - puntoSalida, bultoY), 5 * Time.deltaTime);
            ball.transform.position = new Vector3(tunel.transform.position.x, bultoY, 2);
            if (((tunel.transform.position.x - (target.transform.position.x - puntoSalida))*direction) > -0.05f)
            {
                crearHoyo(new Vector2(target.transform.position.x - puntoSalida, hoyoY));
                ball.transform.position = new Vector3(target.transform.position.x - puntoSalida, bultoY, 2);
            }
        }
        else if (tunel && !rango)
        {
            tunel.transform.position = Vector3.MoveTowards(tunel.transform.position, new Vector2(target.transform.position.x + fueraDeRango, bultoY), 5 * Time.deltaTime);
            if (Vector2.Distance(tunel.transform.position, new Vector2(target.transform.position.x + fueraDeRango, bultoY)) < 0.05f)
            {
                crearHoyo(new Vector2(target.transform.position.x + fueraDeRango, hoyoY));
                ball.transform.position = new Vector3(target.transform.position.x + fueraDeRango, bultoY, 2);
            }
        }


        // Pressing the m key restores normal time scale.
        if (Input.GetKeyDown("m")) {
            Time.timeScale=1f;
		}
    }

    /// <summary>
    /// Spawns a mole hole at destino. With no tunnel yet, this is the entry hole and the tunnel
    /// follows 0.5 s later. Otherwise it is the exit: the tunnel's looping sound stops, the tunnel
    /// is destroyed and the launch follows 0.5 s later.
    /// </summary>
    void crearHoyo(Vector2 destino)
    {
        hoyo = Instantiate(Resources.Load<GameObject>("Powers/topo"), destino, transform.rotation) as GameObject;
        if (!tunel)
        {
            Invoke("crearTunel", 0.5f);
        }
        else
        {
            SoundManager.StopSFXObject(gameObject);
            SoundManager.PlaySFX("topo3");
            Destroy(tunel);
            Invoke("ApplyForce", 0.5f);
        }
    }
    /// <summary>
    /// Starts the tunnel beside the player with the player's facing scale and hides the ball. It
    /// also removes the entry hole and starts the looping crawl sound.
    /// </summary>
    void crearTunel()
    {
        tunel = Instantiate(Resources.Load<GameObject>("Powers/topoMove"), new Vector2(transform.position.x + padingX, bultoY), transform.rotation) as GameObject;
        tunel.transform.localScale = gameObject.transform.localScale;
        ball.SetActive(false);
        ball.GetComponent<Rigidbody2D>().isKinematic = false;
        Destroy(hoyo);
        SoundManager.PlaySFX(tunel, "topo2", true);
    }
    void ShowBall()
    {
        ball.GetComponent<Collider2D>().isTrigger = false;
    }
    /// <summary>
    /// Relaunches the ball from the exit hole. In range it gets the full horizontal force and 400
    /// to 599 upward. Out of range it gets a tenth of the force and almost no lift. hasPower is
    /// cleared here, and the collider becomes solid again through ShowBall a moment later.
    /// </summary>
    void ApplyForce()
    {
        ball.SetActive(true);
        ball.GetComponent<Rigidbody2D>().gravityScale = 1;
        Destroy(hoyo);
        if (rango)
        {
            ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(force, Random.Range(400, 600)));
        }
        else
        {
            ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(force/10, 10));

        }
        ball.GetComponent<BalonCollisiones>().isPower = true;
        jugador.hasPower = false;
        Invoke("ShowBall", 0.001f);
    }

    void SetBallAnimation()
    {

        if (animBalon.gameObject.activeInHierarchy)
        {
            animBalon.GetComponent<SpriteRenderer>().sprite = null;
            animBalon.GetComponent<AnimBalon>().stopAnimacion();
            animBalon.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// The random test sits inside the else-if conditions. A level 5 or level 6 to 7 opponent that
    /// misses its roll falls through to the final else and still calls CounterPower2, as does any
    /// level above 10. Only levels 8 to 10 use the toggle, so a counter comes on at least every
    /// second call.
    /// </summary>
    void TestAiBlock()
    {
        if (ai && ai.aiLevel > 4)
        {
            if (ai.aiLevel == 5 && Random.Range(0, 4) == 1)
            {
                ai.CounterPower2();
            }

            else if (ai.aiLevel > 5 && ai.aiLevel < 8 && Random.Range(0, 3) == 1)
            {
                ai.CounterPower2();
            }

            else if (ai.aiLevel >= 8 && ai.aiLevel <= 10)
            {
                if (Random.Range(0, 2) == 1 && !toggle)
                {
                    ai.CounterPower3(1);
                }

                else
                {
                    if (!toggle)
                        toggle = true;

                    else
                    {
                        ai.CounterPower3(1);
                        toggle = false;
                    }
                }
            }


            else
            {
                ai.CounterPower2();
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol)
        {
            jugador.doingPower = true;
            PrepararPoder();
            loadPower = true;
            powerEnabled = false;
            
           
            SetBallAnimation();

            charcAnim.AnimacionPoder(gameObject.tag, marcadorTiempo.tiempoPartido);            
            // The entry hole is placed hoyoX from the player at hoyoY.
            crearHoyo(new Vector2(transform.position.x + hoyoX,hoyoY));

            // Example for Jugador1 (direction 1): ball at x 3 and target at x 4 gives -1, which is
            // greater than -1.24, so rango is false and the mole exits behind the target. Ball at
            // x 2 gives -2, so rango is true.
            if ((ball.transform.position.x - target.transform.position.x)* direction> -1.24f )
            {
                rango = false;

            }

            else
                rango = true;
            TestAiBlock();
        }

    }
}
