/*
 * Runs a meteor-rain power shot for the player it is attached to. triggerPower spends the bar and
 * arms the power. The next contact with the ball (OnCollisionEnter2D) freezes the ball and lifts
 * it toward a point above the player. EjecutarPoder then fires, either after the 0.4 s flash or as
 * soon as Update sees the ball arrive. It puts the ball back under gravity and starts a chain of
 * CreateMeteor and AnimMeteor calls through Invoke. Those calls share the countBall and
 * countMeteor counters and the meteoros array until ResetPowerVars clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeteorShoot : ShootPower {
	private bool powerEnabled;
	private bool loadPower;
	private bool secondTime;
    private bool toggle;

	/// <summary>
	/// Number of meteor slots in meteoros. Slot 0 is always the real ball and slots 1 to 5 are
	/// clones, so addPositions fills only five target positions.
	/// </summary>
	private int cantidadMeteoros = 6;
	private int countBall;
	private int countMeteor;
    private int orientacion = 1;

	private float padingX;
	private float countTime;
	private float ancho;
	private float alto;
	private float ajsuteAltura;
    /// <summary>
    /// Horizontal offsets already handed out by getRandomNumber during the current cast.
    /// addPositions replaces the list so each cast starts empty.
    /// </summary>
    private List<float> randomNumber = new List<float>();
    private float min = 1f;
    private float max = 2f;
    private float fixY = 0.2f;

	private Jugador jugador;
    private Aura aura;
    private AI_Noob ai;
    private CharPowerAnim charcAnim;
    private MeteorRain meterR;

	private Vector2 dest;
	private Vector2 dirFuerza;
	private Vector3 dirMeteoros;
	private Vector3[] arrayPositions;
	private GameObject[] meteoros;
	private GameObject target;
    private GameObject objEnemy;
    private Transform animBalon;
    private SpriteRenderer sBall;


	// Use this for initialization
    void Awake()
    {
        iv = 3; // Power value
        iy = 15f; //velocity moving
        ix = 2.5f; //height
        countTime = 0.2f;
        
        aura=gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
        jugador = GetComponent<Jugador>();
        getMarcadorTiempo();
        ball = getBall(); //take the ball
        sBall = ball.GetComponent<SpriteRenderer>();
        charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();

        // The sign of force, padingX and orientacion encodes which way this player shoots.
        // Jugador2 gets the mirrored values here.
        if (this.tag == "Jugador1")
        {
            force = 1200;
        }
        else
        {
            force = -1200;
            padingX = -1;
            orientacion = -1;
        }

        animBalon = ball.transform.FindChild("balonPoder_1");

    }
    /// <summary>
    /// Returns the vertical offset for the current aspect ratio relative to 4:3. For example,
    /// 1920x1080 gives relacion = 1.3333/1.7778 = 0.75, fijo = 4.8 * 0.75 = 3.6, and a result of
    /// -1.2. A 4:3 screen gives 0.
    /// </summary>
    float ajustarAltura()
    {
        ancho = Screen.width;
        alto = Screen.height;

        float relacion = 1.3333334f / (ancho / alto);
        float normal = 4.8f;
        float fijo = normal * relacion / 1f;
        ajsuteAltura = fijo - normal;

        return ajsuteAltura;
    }

    /// <summary>
    /// Only arms the power and pays its cost. The shot itself starts in OnCollisionEnter2D, when
    /// the ball next touches this player while powerEnabled is true.
    /// </summary>
    public override void triggerPower()
    {
        powerEnabled = true;
        // When the esHuevoPascua flag is set, the bar is not reduced and the flag is cleared, so
        // it covers a single use.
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

        // ai is looked up only when this is Jugador1, so TestAiBlock does nothing for Jugador2.
        if (objEnemy != null && this.tag == "Jugador1")
        {
            ai = objEnemy.GetComponent<AI_Noob>();
        }

        ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        ball.GetComponent<Rigidbody2D>().gravityScale = 0;

        if (this.tag == "Jugador1")
        {
            target = getTarget(3);
            // The int overload of Random.Range excludes its upper bound, so padingX becomes 0 or
            // -1 here, and 0 or 1 for Jugador2.
            padingX = -Random.Range(0, 2);
        }
        else
        {
            target = getTarget(2);
            padingX = Random.Range(0, 2);
        }

        // -.-' caso especial cuando es en el medio campo y se salta un turno
        if (time == -1 && gameObject.tag == "Jugador1")
        {
            padingX = Random.Range(0, 2);
        }
        if (time == -1 && gameObject.tag == "Jugador2")
        {
            padingX = -Random.Range(0, 2);
        }

        // secondTime is never cleared in this class, so the side flip for time == -1 happens at
        // most once for the life of this component.
        if (time == -1 && !secondTime)
        {
            force = -force;
            secondTime = true;
            orientacion = -orientacion;
        }


        // Target point for the ball lift in Update: the player's x shifted by padingX, at height
        // ix (2.5).
        dest = new Vector2(transform.position.x + padingX, ix);

        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().gravityScale = 0;

        Destello();
    }
    public void Destello()
    {
        GameObject destello= (GameObject)Instantiate(Resources.Load("Powers/Destello"));
        destello.transform.position = new Vector2(transform.position.x,transform.position.y+fixY);
        Destroy(destello, 0.4f);

        SoundManager.PlaySFX("PrepPower");
        // EjecutarPoder runs after 0.4 s unless Update reaches dest first and cancels this pending
        // call.
        Invoke("EjecutarPoder",0.4f);
    }

    /// <summary>
    /// Gives the ball its physics back, marks it as a power shot with strength iv, turns the aura
    /// off and begins the meteor sequence. loadPower is cleared so Update stops moving the ball.
    /// </summary>
    public void EjecutarPoder()
    {
        sBall.enabled = true;
        ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        jugador.doingPower = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        ball.GetComponent<Collider2D>().isTrigger = false;
        ball.GetComponent<Rigidbody2D>().gravityScale = 1;
        ball.GetComponent<BalonCollisiones>().setPowerDoing(true, iv);
        aura.gameObject.SetActive(false);
        SoundManager.StopSFXObject(aura.gameObject);
        loadPower = false;

        addPositions();
    }

    /// <summary>
    /// Draws from [1, 2) until it gets a value not yet in randomNumber, records it and returns it,
    /// so no two meteors share the same horizontal offset.
    /// </summary>
    float getRandomNumber()
    {
        
        while (true)
        {
            float rnd = Random.Range(min, max);
            if (!randomNumber.Contains(rnd))
            {
                randomNumber.Add(rnd);
                // number is unique in the set
                return rnd;
            }
        }
        
    }

    void addPositions()
    {
        float rand = 0;
        float rand2 = 0;

        float fixAltura = .1f;

        arrayPositions = new Vector3[cantidadMeteoros];
        meteoros = new GameObject[cantidadMeteoros];
        randomNumber = new List<float>();

        // Builds the five spawn points for slots 1 to 5. Each is 1 to 2 units left or right of the
        // ball and up to 0.3 units above or below it, with each sign chosen by a coin flip.
        for (int i = 0; i <5; i++)
        {
            rand = getRandomNumber();
            rand2 = Random.Range(0.0f, 0.3f);

            if (Random.Range(0, 2) == 1)
                rand = -rand;
            if (Random.Range(0, 2) == 1)
                rand2 = -rand2;
            Vector3 targetPos = new Vector3(ball.transform.position.x + (rand), ball.transform.position.y + (rand2), ball.transform.position.z);
            arrayPositions[i] = targetPos;

        }

        meteoros[0] = ball;
        CreateMeteor();
    }

    /// <summary>
    /// Called once from addPositions and then repeatedly through Invoke, and countBall selects the
    /// step. At countBall 0 the real ball gets the meteor animation and MeteorRain. At counts 1 to
    /// 5 a clone spawns at arrayPositions[countBall - 1]. Each step schedules the next one
    /// countTime seconds later, with gaps of 0.2, 0.21, 0.22 and so on, plus an AnimMeteor call 0.1
    /// s later.
    /// </summary>
    void CreateMeteor() {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("Meteoro"));
	
		if (countBall < cantidadMeteoros) {
			if(countBall>0){
				GameObject balonInstance = Instantiate(ball, arrayPositions[countBall-1], Quaternion.identity) as GameObject;
                balonInstance.name = "Meteor";
				balonInstance.GetComponent<Rigidbody2D>().gravityScale=1;
                // Clones start hidden. The AnimMeteor call for this slot makes them visible and
                // solid.
                balonInstance.GetComponent<SpriteRenderer>().enabled = false;

                //this script prevent meteor to change the drawOrder by rotation                
                balonInstance.AddComponent<NoRotate>();
				balonInstance.transform.localScale = new Vector2(1, 1);

				if (!balonInstance.GetComponent<MeteorRain> ()) {
					balonInstance.AddComponent<MeteorRain>();
					meterR = balonInstance.GetComponent<MeteorRain>();
                    meterR.orientacion = orientacion;   //set if the meteor is meant to move right or left.
				}
				
				ball.GetComponent<BalonCollisiones>().isPower=true;
				meteoros[countBall]=balonInstance;
				// Each clone is destroyed after 0.5 s. AnimMeteor's null check covers a slot that
				// is already gone.
				Destroy (meteoros [countBall],.5f);

			}else{

				// animacion de meteoro por encima de la pelota
				GameObject meteoro=(GameObject)Instantiate (Resources.Load("Powers/Meteoros"));
				meteoro.transform.parent=ball.transform;
				meteoro.transform.position=ball.transform.position;
                ball.transform.localScale = new Vector2(1, 1);
                // Mirrors the meteor animation horizontally to match the shooting direction.
                meteoro.transform.localScale = new Vector2(orientacion, 1);
				meteoro.name="MeteorAnim";
				
				// parisitar a la primera pelota
				ball.AddComponent<MeteorRain>();
				meterR=ball.GetComponent<MeteorRain>();
                meterR.orientacion = orientacion;

				dirFuerza=(target.transform.position - meteoros[countBall].transform.position);
				dirFuerza=(dirFuerza*150);
				meteoros[countBall].GetComponent<Rigidbody2D>().gravityScale=1;
				ball.GetComponent<BalonCollisiones>().isPower=true;
				Destroy (meteoro,.5f);
				
			}
            Invoke("CreateMeteor", countTime);
            Invoke("AnimMeteor", .1f);
			countTime = countTime + .01f;
		}
		countBall++;
		
		// countMeteor reaches cantidadMeteoros only after all six AnimMeteor calls have run. The
		// pending CreateMeteor is then cancelled and the counters are reset for the next use.
		if (countMeteor >= cantidadMeteoros) {
            CancelInvoke("CreateMeteor");
            ResetPowerVars();           
		}
	}
    /// <summary>
    /// Reveals slot countMeteor and advances the counter by one per call, whether or not the slot
    /// was revealed.
    /// </summary>
    void AnimMeteor()
    {
        if (countMeteor < cantidadMeteoros && meteoros[countMeteor]!=null)
        {
            meteoros[countMeteor].GetComponent<SpriteRenderer>().enabled = true;
            meteoros[countMeteor].GetComponent<Collider2D>().isTrigger = false;
        }
        countMeteor++;
    }


    /// <summary>
    /// Clearing hasPower here ends the power from the Jugador side once all meteors are out.
    /// </summary>
    void ResetPowerVars()
    {
        countBall = 0;
        countMeteor = 0;
        countTime = .2f;
        jugador.hasPower = false;
    }

    /// <summary>
    /// While loadPower is true, moves the ball toward dest at iy (15) units per second. Once it is
    /// within 0.5 units, the pending delayed EjecutarPoder is cancelled and the call is made at
    /// once, so the shot runs only once.
    /// </summary>
    void Update()
    {
        if (loadPower)
        {
            ball.transform.position = Vector3.MoveTowards(ball.transform.position, dest, iy * Time.deltaTime);
            if (Vector2.Distance(ball.transform.position, dest) < .5f)
            {
	
                CancelInvoke("EjecutarPoder");
                EjecutarPoder();
            }
        }
        
    }

    /// <summary>
    /// Hides the ball's balonPoder_1 child and stops its animation if it is active.
    /// </summary>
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
    /// Lets an AI opponent at level 5 or above try a counter. Level 5 succeeds on a 1 in 4 roll and
    /// levels 6 to 7 on a 1 in 3 roll, using CounterPower2. At levels 8 to 10, a miss sets toggle,
    /// so the next call always calls CounterPower3 and clears toggle. At most two shots go by
    /// without a counter.
    /// </summary>
    void TestAiBlock()
    {
        if (ai && ai.aiLevel > 4)
        {
            if (ai.aiLevel == 5)
            {
                if (Random.Range(0, 4) == 1)
                    ai.CounterPower2();
            }

            else if (ai.aiLevel > 5 && ai.aiLevel < 8)
            {

                if (Random.Range(0, 3) == 1)
                    ai.CounterPower2();
            }

            else if (ai.aiLevel >= 8 && ai.aiLevel <=10)
            {
                if (Random.Range(0, 2) == 1 && !toggle)
                {
                    ai.CounterPower3(2);
                }

                else
                {
                    if (!toggle)
                        toggle = true;

                    else
                    {
                        ai.CounterPower3(2);
                        toggle = false;
                    }
                }
            }
        }
    }  
    

    /// <summary>
    /// Starts the shot only if the power is armed and marcadorTiempo.validGol is false.
    /// powerEnabled is cleared right away so later contacts do not start it again.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol)
        {
            jugador.doingPower = true;
            PrepararPoder();
            loadPower = true;
            powerEnabled = false;

            sBall.enabled = false;
            SetBallAnimation();
            TestAiBlock();
            charcAnim.AnimacionPoder(gameObject.tag, marcadorTiempo.tiempoPartido);            

        }

    }
}
