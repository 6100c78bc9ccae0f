/*
 * Carries out an eagle shot. triggerPower takes the power-bar cost, shows the looping aura and
 * arms powerEnabled. The next time the ball touches this player while no goal is being validated,
 * the shot starts: PrepararPoder freezes the ball and the player and picks a point above the
 * player, and Update slides the ball there while loadPower is set. One second later EjecutarPoder
 * stops the aura sound, pushes the ball at the target and restores its physics. An eagle prefab
 * rides on the ball, and a Jugador1 facing an AI opponent may see that AI told to counter.
 */
using UnityEngine;
using System;

public class PhoenixShoot : ShootPower
{
    private Transform animBalon;
    /// <summary>
    /// Set by triggerPower and cleared by the first qualifying collision, so each trigger gives one
    /// shot.
    /// </summary>
    private bool powerEnabled = false;
    /// <summary>
    /// True from the collision until EjecutarPoder; while true, Update pulls the ball toward dest
    /// each frame.
    /// </summary>
    private bool loadPower = false;
    private float padingX;
	private Jugador jugador;
    private Aura aura;
	private CharPowerAnim charcAnim;

    private Vector2 dest;
    private Vector2 dirFuerza;
    private GameObject target;
    private GameObject aguila;
    private GameObject enemy;
    private AI_Noob ai;
    private bool toggle = false;

    void Awake()
    {
        iv = 3;//velocidad
        force = 1500f;
        iy = 8f;
        padingX = -UnityEngine.Random.Range(0f, 5f);
        ix = 4f;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		if(!jugador){
			jugador = GetComponent<Jugador>();
		}
		getMarcadorTiempo ();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
		animBalon = ball.transform.FindChild("balonPoder_1");
		enemy = getTarget (1);
    }

	public override void triggerPower()
	{
		powerEnabled = true;

		// An esHuevoPascua flag pays for this use instead of the bar and is consumed.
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
	}

	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		// ai is only looked up for Jugador1, so only that side's shot can prompt an AI counter.
		if(enemy && tag == "Jugador1"){
			ai = enemy.GetComponent<AI_Noob>();			
		}
		ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
        if(tag == "Jugador1"){
			target = getTarget(3);
            padingX = -UnityEngine.Random.Range(0f, 5f);
        }else{
			target = getTarget(2);
			padingX = UnityEngine.Random.Range(0f, 5f);
		}
		// With ix = 4, a Jugador1 standing at y = -1 whose padingX rolled -3.2 gets dest = (-3.2,
		// 3). The x is absolute rather than an offset from the player: it lies in [-5, 0] for
		// Jugador1 and [0, 5] otherwise.
		dest = new Vector2(padingX, transform.position.y + ix);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        ball.GetComponent<Collider2D>().isTrigger = true;
        // Only the player regains gravity at 0.2 s; the ball stays weightless and a trigger until
        // EjecutarPoder at 1 s.
        Invoke("ResetPlayer", 0.2f);
    }
    private void ResetPlayer()
    {
		jugador.doingPower = false;
        GetComponent<Rigidbody2D>().gravityScale = 1f;
    }
	void ApplyForce()
    {
        // This is the vector from ball to target, lowered by up to 0.3. A ball at (0, 3) and a
        // target at (6, 0) with a 0.15 roll give (6, -3.15), so the force is (1200, -630).
        Vector2 dir = new Vector2(target.transform.position.x, target.transform.position.y - UnityEngine.Random.Range(0f, 0.3f)) - new Vector2(ball.transform.position.x, ball.transform.position.y);
        dirFuerza = dir * 200f;
        // Applying the force at a point off the ball's centre also spins it; that point shifts by
        // 0.1 × time along x.
        ball.GetComponent<Rigidbody2D>().AddForceAtPosition(dirFuerza, new Vector2(target.transform.position.x + 0.1f * time , target.transform.position.y));
        ball.GetComponent<BalonCollisiones>().isPower = true;
		jugador.hasPower = false;
		SoundManager.PlaySFX("poderAguila");
    }
	public void EjecutarPoder()
    {
		SoundManager.StopSFXObject(aura.gameObject);
        ApplyForce();
        ball.GetComponent<Collider2D>().isTrigger = false;
        ball.GetComponent<Rigidbody2D>().gravityScale = 1f;
        ball.GetComponent<BalonCollisiones>().setPowerDoing(true, iv);
        aura.gameObject.SetActive(false);
        loadPower = false;
    }
    void Update()
    {
        if (loadPower)
        {
            ball.transform.position = Vector3.MoveTowards(ball.transform.position, dest, iy * Time.deltaTime);
        }
    }
    void resetBall()
    {
        if (animBalon.gameObject.activeInHierarchy)
        {
            animBalon.GetComponent<SpriteRenderer>().sprite = null;
            animBalon.GetComponent<AnimBalon>().stopAnimacion();
            animBalon.gameObject.SetActive(false);
        }
    }
    void AguilaInstance()
    {
        GameObject eagle;
        eagle = (GameObject)Instantiate(Resources.Load("Powers/Eagle"));
        eagle.name = "Eagle";
        eagle.transform.parent = ball.transform;
        eagle.transform.localPosition = new Vector2(0f, 0f);
        if (transform.localScale.x < 0f && tag == "Jugador1")
        {            
            eagle.transform.localScale = new Vector2(-1f, 1f);
        }else if (transform.localScale.x < 0f && tag == "Jugador2")
        {            
            eagle.transform.localScale = new Vector2(-1f, 1f);
        }
    }
    void TestAiBlock()
    {
        // Integer Random.Range excludes its maximum, so level 5 counters 1 time in 4 and levels
        // 6–7 1 time in 3. Levels above 10 always counter, and levels 8–10 go through toggle.
        if(ai && ai.aiLevel > 4){            
            if (ai.aiLevel == 5 && UnityEngine.Random.Range(0, 4) == 1)
            {
                ai.CounterPower2();
            }else if(ai.aiLevel > 5 && ai.aiLevel < 8 && UnityEngine.Random.Range(0, 3) == 1)
            {
                ai.CounterPower2();
            }
            else if(ai.aiLevel >= 8 && ai.aiLevel <= 10)
            {                
                // A miss sets toggle, and the next call then counters for sure and clears it, so
                // two misses never come in a row.
                if (UnityEngine.Random.Range(0, 2) == 1 && !toggle)
                    ai.CounterPower3(0);
                else if(!toggle)
                    toggle = true;
                else
                {
                    ai.CounterPower3(0);
                    toggle = false;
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
			resetBall();
			PrepararPoder();
            loadPower = true;
            powerEnabled = false;
			// PrepararPoder runs before loadPower is set, so Update never moves the ball toward a
			// stale dest.
			Invoke("EjecutarPoder", 1f);
			charcAnim.AnimacionPoder(this.gameObject.tag,marcadorTiempo.tiempoPartido);
            TestAiBlock();
            AguilaInstance();            
		}    
    }
}
