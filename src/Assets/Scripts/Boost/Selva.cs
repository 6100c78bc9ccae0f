/*
 * Sets up a jungle pitch where two animated creatures catch the ball and shoot it at the goal
 * tagged port1. On trigger, the ball is hidden and parked in the left or right creature's mouth
 * depending on whether x is at least 4. After 2 seconds the shoot animation plays, and 0.2 seconds
 * later force is applied toward the goal. comio blocks another catch until 1 second after the
 * throw.
 */
using UnityEngine;

public class Selva : MonoBehaviour {
	
	public SpriteRenderer cancha;
	public Sprite sBrasil;
	
	bool comio;
	Rigidbody2D balon;
	Vector2 dirFuerza;
	Transform porteria;
	public Animator animS1;
	public Animator animS2;
	public GameObject animLenguaS1;
	public GameObject animLenguaS2;
	
	void Start () 
	{
		this.cancha = GameObject.Find("cancha").GetComponent<SpriteRenderer>();
		this.porteria = GameObject.FindGameObjectWithTag("port1").transform;
		this.cancha.sprite = this.sBrasil;
		this.animLenguaS1.SetActive(false);
		this.animLenguaS2.SetActive(false);
		int delayS1 = Random.Range(1,4);
		this.Invoke("AnimS1",delayS1);
		// The second creature's tongue appears 1 or 2 seconds after the first one's, which itself
		// waits 1 to 3 seconds.
		this.Invoke("AnimS2",delayS1 + Random.Range(1,3));
		
	}
	
	void AnimS1()
	{
		this.animLenguaS1.SetActive(true);
	}
	
	void AnimS2()
	{
		this.animLenguaS2.SetActive(true);
	}
	
	void OnTriggerEnter2D (Collider2D coll) 
	{	
		if(coll.gameObject.tag == "Balon"  && !this.comio)
		{
			this.balon = coll.gameObject.GetComponent<Rigidbody2D>();
			this.balon.isKinematic = true;
			this.balon.gameObject.SetActive(false);
			this.comio = true;
			this.Invoke("Disparar",2.0f);
			
			// The parked position also decides the side in Disparar and Lanzar, since both re-test
			// x ≥ 4 on it.
			if(this.balon.transform.position.x >= 4.0f)
			{
				this.animS2.Play("0");
				this.balon.transform.position = new Vector2 (5.26f,0.93f);
				this.animLenguaS2.SetActive(false);
			}
			else
			{
				this.animS1.Play("0");
				this.balon.transform.position = new Vector2 (0.94f,-0.24f);
				this.animLenguaS1.SetActive(false);
			}
			
		}
	}
	
	void Disparar()
	{
		if(this.balon.transform.position.x >= 4.0f)
		{
			this.animS2.Play("animDisparar");
		}
		else
		{
			this.animS1.Play("animDisparoIzq");
		}
		this.Invoke("Lanzar",0.2f);
	}
	
	void Lanzar()
	{
		if(this.balon.transform.position.x >= 4.0f)
		{
			this.animLenguaS2.SetActive(true);
		}
		else
		{
			this.animLenguaS1.SetActive(true);
		}
		this.ApplyForce();
	}
	
	void ApplyForce()
	{
		if(this.balon)
		{
			this.balon.isKinematic = false;
			this.balon.gameObject.SetActive(true);
			
			Vector2 direccion =	new Vector2(this.porteria.transform.position.x,this.porteria.transform.position.y+	Random.Range(0.1f,1.3f)) - 
				new Vector2(	this.balon.transform.position.x,this.balon.transform.position.y);

			// Force scales the offset to the goal, e.g. a 5-unit gap gives 825; applying it
			// slightly left of centre adds torque.
			this.dirFuerza = direccion *165;
			this.balon.AddForceAtPosition(this.dirFuerza,new Vector2(this.balon.transform.position.x-0.08f,this.balon.transform.position.y));
			this.Invoke("cd",1.0f);
			print ("lanzar");
		}
	}
	
	void cd()
	{
		this.comio = false;
	}
}
