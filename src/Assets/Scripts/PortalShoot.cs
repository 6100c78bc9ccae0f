/*
 * Carries out a teleport shot as a chain of timed steps. triggerPower arms powerEnabled and shows
 * the aura. The next ball contact, while no goal is being validated, runs PrepararPoder (freeze
 * and spin the ball, pick the target, flash) and opens an entry portal beside the player. Update
 * then hides the ball and schedules EjecutarPoder 0.3 s later, which frees the player and
 * schedules Teleportation 0.8 s after that. Teleportation opens the exit portal near the target;
 * because the entry portal still exists, crearPortal moves the ball there and schedules
 * ApplyForce, which shows the ball again and launches it.
 */
using UnityEngine;

public class PortalShoot : ShootPower
{
    private bool powerEnabled = false;
    private bool loadPower = false;
    /// <summary>
    /// Set on each collision from the gap between ball and target; Teleportation reads it to choose
    /// the exit point.
    /// </summary>
    private bool rango = true;
    /// <summary>
    /// Latches after the one-time mirror in PrepararPoder, so the side values are negated at most
    /// once per component.
    /// </summary>
    private bool secondTime = false;
    private float padingX;
    private float puntoSalida;
    private float fueraDeRango;
    private float fixY = 0.2f;
    private float rangoSalida;
    private float forceY;

	private Jugador jugador;
	private Aura aura;
	private CharPowerAnim charcAnim;
	private Vector2 dest;
	private GameObject target;
	/// <summary>
	/// Holds the entry portal between the two crearPortal calls; its presence is what makes the
	/// second call move the ball.
	/// </summary>
	private GameObject portal;
	private GameObject tunel;
	private GameObject objEnemy;
	private Transform animBalon;
	private AI_Noob ai;
	private bool toggle = false;
	/// <summary>
	/// +1 for Jugador1 and -1 otherwise, and flipped with the mirror. It makes the range test in
	/// OnCollisionEnter2D work for either side.
	/// </summary>
	private int direction = 1;


    void Awake()
    {
        iv = 3;//velocidad con la que se mueve la bola para llegar a posicion
        iy = 15f;
        ix = -1.84f; //posición 'y' donde la bola se ubica para iniciar el 'teletransporte'        
        aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();		
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
        if (tag == "Jugador1")
        {
            force = 1000f;
            padingX = 1f; //variacion de salida de la bola hacia donde dispara el jugador
            rangoSalida = 1.5f; //variacion de centro generado por el portal respecto del jugador
            puntoSalida = 1f; //Punto de posición respecto de la bola de la salida del teleport
            fueraDeRango = 2.5f; //variacion del punto Teleport para fuera de rango
        }

        else
        {
            force = -1000f;
            padingX = -1f; //variacion de salida de la bola hacia donde dispara el jugador
            rangoSalida = -1.5f;//variacion de centro generado por el portal respecto del jugador
            puntoSalida = -1f;//Punto de posición respecto de la bola de la salida del teleport
            fueraDeRango = -2.5f; //variacion del punto Teleport para fuera de rango
			direction = -1;
        }
		animBalon = ball.transform.FindChild("balonPoder_1");
    }

	public override void triggerPower()
	{
		powerEnabled = true;        

		if(!jugador.esHuevoPascua)
			jugador.barra.reducirPoder(iv);
		else
			jugador.esHuevoPascua= false;

		aura.gameObject.SetActive(true);
		aura.runAnimacion(iv);
		SoundManager.PlaySFX("auraStart");
		SoundManager.PlaySFX(aura.gameObject, "auraloop", true, 1f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        if (jugador.noqueado)
            jugador.Desnoqueado();
		if(tag == "Jugador1")
			objEnemy = getTarget(1);
		else
			objEnemy = getTarget(0);
	}

    public void PrepararPoder()
    {
		time = marcadorTiempo.tiempoPartido;
		if(objEnemy && tag == "Jugador1"){
			ai = objEnemy.GetComponent<AI_Noob>();			
		}
		// This applies only to Jugador1 against an AI with id 10 or 48. The writes change fields
		// that persist into later shots. Id 10 gets an exit exactly at the target x, a horizontal
		// push from 50 to 99 and a downward push of 1000; id 48 gets a purely upward push. In
		// every other case forceY keeps its default of 0.
		if(ai){
			if(ai.GetComponent<PropiedadesJugador>().id == 10 && tag == "Jugador1"){
				puntoSalida = 0f;
				force = UnityEngine.Random.Range(50, 100);				
				forceY = -1000f;
			}else if(ai.GetComponent<PropiedadesJugador>().id == 48 && tag == "Jugador1"){
				puntoSalida = 0f;
				force = 0f;
				forceY = 1000f;
			}
		}
		ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Rigidbody2D>().AddTorque(force);
		if(tag == "Jugador1")
			target = getTarget(3);
		else
			target = getTarget(2);
		// The first time time is -1, every side-dependent value is negated. The torque above has
		// already used the old sign, and secondTime blocks flipping back.
		if(time == -1 && !secondTime){
			padingX = -padingX;
			puntoSalida = -puntoSalida;
			fueraDeRango = -fueraDeRango;
			rangoSalida = -rangoSalida;
			direction = -direction;
			force = -force;
			secondTime = true;
		}
		// The entry point is padingX from the player at the fixed height ix = -1.84; this matches
		// the entry portal created in OnCollisionEnter2D.
		dest = new Vector2(transform.position.x + padingX, ix);
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Collider2D>().isTrigger = true;
		Destello ();
	}

	public void Destello(){
		GameObject destello;
		destello = (GameObject)Instantiate(Resources.Load("Powers/Destello"));
		destello.transform.position = new Vector2 (transform.position.x, transform.position.y + fixY);
		Destroy (destello, 0.4f);
		SoundManager.PlaySFX("PrepPower");
	}

    void Update()
    {
        
        if (loadPower)
        {            
            // This branch runs once per shot: the ball takes one step toward dest with z forced to
            // 2, is hidden, and loadPower is cleared so EjecutarPoder is scheduled only once.
            ball.transform.position = Vector3.MoveTowards(new Vector3(ball.transform.position.x, ball.transform.position.y, 2), dest, iy * Time.deltaTime);
            ball.SetActive(false);
            Invoke("EjecutarPoder", 0.3f);
            loadPower = false;
        }
    }
    void EjecutarPoder()
    {
		jugador.doingPower = false;
        GetComponent<Rigidbody2D>().gravityScale = 1f;

        aura.gameObject.SetActive(false);
        // From collision to launch the delay is 0.3 + 0.8 + 0.5 = 1.6 s.
        Invoke("Teleportation", 0.8f);
    }
    void Teleportation()
    {        
        ball.GetComponent<BalonCollisiones>().setPowerDoing(true, iv);
        if (rango)
        {
            crearPortal(new Vector2(target.transform.position.x - puntoSalida, ix));
        }
        else
        {
            // Out of range, the exit is shifted by rangoSalida: for Jugador1 with the target at x
            // = 5 it lands at 5 + (1 - 1.5) = 4.5, against 5 - 1 = 4 when in range.
            crearPortal(new Vector2(target.transform.position.x + (puntoSalida - rangoSalida), ix));
        }        
    }
    void crearPortal(Vector2 destino)
    {
        // The first call, from the collision, finds no portal and only spawns the entry. The
        // second call, from Teleportation, destroys the entry, places the ball at the exit and
        // schedules the launch.
        if (portal)
        {
			Destroy(portal);
            ball.transform.position = destino;
            Invoke("ApplyForce", 0.5f);
			sonidoPortal();
        }
		portal = Instantiate(Resources.Load<GameObject> ("Powers/espejismo"), destino, transform.rotation) as GameObject;
		SoundManager.StopSFXObject(aura.gameObject);
		sonidoPortal();
    }
	void sonidoPortal(){
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("Teletransportacion"));
	}
    void ApplyForce()
    {
		ball.SetActive(true);
		ball.GetComponent<Collider2D>().isTrigger = false;
		ball.GetComponent<Rigidbody2D>().gravityScale = 1f;
		// Removes the exit portal spawned by the second crearPortal.
		Destroy(portal);
		ball.GetComponent<BalonCollisiones>().isPower = true;
		if (rango)
		{
			// Without the id overrides, forceY is 0 and force is ±1000 from Awake (or its mirror),
			// so the push is purely horizontal.
			ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(force ,forceY));
		}
		else
		{
			ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(force , forceY));
		}			
		jugador.hasPower = false;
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
    void TestAiBlock()
    {
        if (ai && ai.aiLevel > 4)
        {
            if (ai.aiLevel == 5 && UnityEngine.Random.Range(0, 4) == 1)
            {
                ai.CounterPower2();
            }
            else if (ai.aiLevel > 5 && ai.aiLevel < 8 && UnityEngine.Random.Range(0, 3) == 1)
            {
                ai.CounterPower2();
            }
            else if (ai.aiLevel >= 8 && ai.aiLevel <= 10)
            {
                // Levels 5–7 counter by chance. Levels 8–10 alternate through toggle, so a miss is
                // always followed by a counter. With no final else, levels above 10 never counter
                // here.
                if (UnityEngine.Random.Range(0, 2) == 1 && !toggle)
                    ai.CounterPower3(3);
                else if (!toggle)
                    toggle = true;
                else
                {
                    ai.CounterPower3(3);
                    toggle = false;
                }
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
			charcAnim.AnimacionPoder(this.gameObject.tag,marcadorTiempo.tiempoPartido);
            crearPortal(new Vector2(transform.position.x + padingX, ix));
            // The gap is signed by direction. For Jugador1 with the target at x = 5, a ball at 4.5
            // gives -0.5 > -1.24, so rango is false; a ball at 2 gives -3, so rango is true. This
            // runs before Teleportation reads rango.
            if ((ball.transform.position.x - target.transform.position.x) * direction > -1.24f)
            {
                rango = false;
            }
            else
            {
                rango = true;
            }
            TestAiBlock();
        }       
    }
}
