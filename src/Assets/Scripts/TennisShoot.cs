/*
 * Carries out a volley shot: the ball is hidden, a run of spawned tennis balls is fired one by
 * one, and then the real ball is launched. triggerPower arms powerEnabled and shows the aura. The
 * next ball contact, while no goal is being validated, runs PrepararPoder to freeze the ball and
 * slide it beside the player, and 0.2 s later CrearPelotas starts the chain. Each CrearPelotas
 * call starts CrearYLanzarPelotas, which spawns a ball and schedules the next call 0.1 s on; the
 * shared counter contador decides when the real ball is released.
 */
using UnityEngine;
using System.Collections;

public class TennisShoot : ShootPower {

    /// <summary>
    /// This is the limit for contador; with 10, nine tennis balls fly before the real ball.
    /// </summary>
    int cantidadBalones = 10;
    private bool powerEnabled = false;
    private AI_Noob ai;
    private Aura aura;
    private Vector2 dest;
    private float padingX;    
    private bool loadPower = false;
    private bool secondTime = false;
    private float y;    
    private float antY;
    private GameObject tennisBall;
    private int contador;
    private int auxConut = 0;
    private GameObject objEnemy, _target;
    private Jugador jugador;
    private Vector2 dirFuerza;
    private float[] pos;
    private GameObject jugador2;
    Transform animBalon;
    bool toggle = false;
	CharPowerAnim charcAnim;

	public override void triggerPower()
	{
		powerEnabled = true;

		if(!jugador.esHuevoPascua){
			// Jugador2 with a stored idComputer of 110 pays 1 instead of iv.
			if(tag == "Jugador2" && PlayerPrefs.GetInt("idComputer") == 110)
				jugador.barra.reducirPoder(1f);
			else
				jugador.barra.reducirPoder(iv);
		}
		else
			jugador.esHuevoPascua= false;

		aura.gameObject.SetActive(true);
		aura.runAnimacion(iv);
		SoundManager.PlaySFX("auraStart");
		SoundManager.PlaySFX(aura.gameObject, "auraloop", true, 1f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        if (jugador.noqueado)
            jugador.Desnoqueado();
	}

    void Awake()
    {
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
		animBalon = ball.transform.FindChild("balonPoder_1");
        iv = 3;//velocidad
        iy = 15f;
        if (tag == "Jugador1")
        {
            padingX = 1f;
            force = 1500f;
        }

        else
        {
            padingX = -1f;
            force = -1500f;
        }
        if (gameObject.tag == "Jugador2" && PlayerPrefs.GetInt("idComputer") == 110)
            cantidadBalones = 10;
        else
            cantidadBalones = 10;
        setPos();
    }    
    // Update is called once per frame
    void Update()
    {
        if (loadPower)
        {
            ball.transform.position = Vector3.MoveTowards(ball.transform.position, dest, iy * Time.deltaTime);
        }        
    }
    public void PrepararPoder()
    {
		time = marcadorTiempo.tiempoPartido;
		if(tag == "Jugador1"){
			objEnemy = getTarget(1);
			_target = getTarget(3);
		}else{
			_target = getTarget(2);
			objEnemy = getTarget(0);
		}
		if(objEnemy && tag == "Jugador1"){
			ai = objEnemy.GetComponent<AI_Noob>();
		}
		ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Rigidbody2D>().AddTorque(force);
		contador = 0;
		// The first time time is -1, the side offset and the force are negated; secondTime keeps
		// them from flipping back.
		if(time == -1 && !secondTime){
			padingX = -padingX;
			force = -force;	
			secondTime = true;
			print("Force " + force);
		}
		dest = new Vector2(transform.position.x + padingX, transform.position.y + 0.3f);
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Collider2D>().isTrigger = true;
        loadPower = true;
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
    void CrearPelotas()
    {
        // StartCoroutine runs CrearYLanzarPelotas up to its first yield before the contador++
        // below. The coroutine's checks therefore see the old count, and the EjecutarPoder after
        // the yield sees the new one. Counts 0–8 each spawn and schedule, then resume at 1–9 and
        // fire that ball. Count 9 spawns nothing and schedules nothing, then resumes at 10 and
        // releases the real ball.
        if (contador < cantidadBalones)
        {        
            ball.SetActive(false);
            ball.GetComponent<Rigidbody2D>().fixedAngle = true;
            ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            loadPower = false;
            StartCoroutine("CrearYLanzarPelotas", 0f);
        }
        contador++;
    }
    IEnumerator CrearYLanzarPelotas(float duration)
    {
        if (contador < cantidadBalones - 1)
        {            
            if (contador == 0)
                y = transform.position.y + Random.Range(0.3f, 0.8f);
            tennisBall = (GameObject)Instantiate(Resources.Load("Powers/TennisBall"));
            // Heights zigzag around the player's y + 0.55. Starting 0.7 above the player gives 0.7
            // - 0.4 = 0.3, then 0.3 + 0.45 = 0.75, and so on.
            y = (y > transform.position.y + 0.55f) ? y - Random.Range(0.35f, 0.5f) : y + Random.Range(0.35f, 0.5f);
            tennisBall.transform.position = new Vector2(transform.position.x + padingX, y);
            tennisBall.GetComponent<Rigidbody2D>().fixedAngle = true;
            // Mirrors the tennis ball when time is -1 for Jugador1 or 1 for Jugador2.
            if (time == -1 && tag == "Jugador1")
            {
                tennisBall.transform.localScale = new Vector2(-1f, 1f);
            }
            else if (time == 1 && tag == "Jugador2")
            {
                tennisBall.transform.localScale = new Vector2(-1f, 1f);
            }
            Invoke("CrearPelotas", 0.1f);
        }
        else if (contador == cantidadBalones)
        {
            EjecutarPoder(ball);
        }
        yield return new WaitForSeconds(duration);
        // tennisBall is the most recently spawned ball. Once contador has reached the limit,
        // EjecutarPoder ignores it and launches the real ball.
        EjecutarPoder(tennisBall);
    }
    public void EjecutarPoder(GameObject pelota)
    {
		// A tennis ball gets double the horizontal force, e.g. 3000 for Jugador1 with force 1500,
		// and no vertical push.
		if (contador < cantidadBalones && pelota != null)
        {            
            pelota.GetComponent<Rigidbody2D>().gravityScale = 1.2f;
            pelota.GetComponent<Collider2D>().isTrigger = false;
            pelota.GetComponent<Rigidbody2D>().mass = 1f;
            pelota.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 2f, 0f));
            ball.GetComponent<BalonCollisiones>().isPower = true;
        }

        else
        {
            print("contador " + contador);
            ball.SetActive(true);
            ball.GetComponent<Rigidbody2D>().fixedAngle = false;
            ball.GetComponent<Rigidbody2D>().gravityScale = 1f;
            ball.GetComponent<Collider2D>().isTrigger = false;
            // The real ball gets force along x and a random negative push along y.
            ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(force, Random.Range(-50, -200)));
            ball.GetComponent<BalonCollisiones>().isPower = true;
            GetComponent<Rigidbody2D>().gravityScale = 1f;
        }        
        ball.GetComponent<BalonCollisiones>().setPowerDoing(true, 2f);
        aura.gameObject.SetActive(false);
		SoundManager.StopSFXObject(aura.gameObject);
		SoundManager.PlaySFX("Fuego");
		// These flags are cleared on every launch, so they are already false from the first tennis
		// ball on.
		jugador.hasPower = false;
		jugador.doingPower = false;
    }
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
                // A miss for levels 8–10 sets toggle, so the next call always counters; levels
                // above 10 never counter here.
                if (Random.Range(0, 2) == 1 && !toggle)
                    ai.CounterPower3(4);
                else if (!toggle)
                    toggle = true;
                else
                {
                    ai.CounterPower3(4);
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
			// The 0.2 s delay lets Update slide the ball toward dest before CrearPelotas hides it.
			Invoke("CrearPelotas", 0.2f);
			SetBallAnimation();
			TestAiBlock();
			charcAnim.AnimacionPoder(this.gameObject.tag,marcadorTiempo.tiempoPartido);
		}
	}
    void setPos()
    {
        pos = new float[] { -0.2f, -0.4f, -0.7f, -0.9f, -1.1f, -1.4f };
        reshuffle(pos);
    }    
    void reshuffle(float[] vec)
    {
        for (int i = 0; i < vec.Length; i++)
        {
            // random value from i to len - 1
            var tmp = vec[i];
            // Integer Random.Range excludes its maximum, so r runs from i to the last index.
            // Swapping each slot with a random slot at or after it shuffles the array in place.
            var r = Random.Range(i, vec.Length);
            vec[i] = vec[r];
            vec[r] = tmp;
        }
    }
}
