/*
 * Runs the match ball. It picks the ball's physics material, mass, sprite and collider from
 * PlayerPrefs, caps its spin, and counts goals when it enters a goal trigger. It also applies
 * kicks from foot contacts, damages players hit by a powered ball, and drives tutorial phases and
 * small side challenges. MarcadorTiempo.validGol lets only one goal count until ReorganizarPartida
 * clears it. Power state is ended by resetBalon after the next collision or trigger, and
 * setPowerDoing cancels a reset that is still pending.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BalonCollisiones : MonoBehaviour {

	public CrearPersonajes personajes;
	public MarcadorTiempo marcadorTiempo;
	public Shake shake;
	Vector2 shootDir;
	/// <summary>
	/// Gate whether contacts with "Pie" and "PieClon" colliders apply a kick force.
	/// </summary>
	public bool countDownP1;
	public bool countDownP2;
	public AudioSource sonidoBalon;
	public AudioClip[] sonidoRebote;
	public bool doingPower;
	/// <summary>
	/// Damage is numPower times 33.333332, so a power of 3 deals about 100.
	/// </summary>
	public float numPower;
	public float fuerza= 500;
	float velBall;
	public PhysicsMaterial2D materialTigre;
	public PhysicsMaterial2D materialOriginal;
	public bool headTutorial;
	/** Restricciones angulares. **/
	private float maxAngularVelocity = 200.0f;
	/// <summary>
	/// Counts Jugador1 head touches in a row; any other contact resets it, and at 5 the bonus fires
	/// once, guarded by huevoCabeza.
	/// </summary>
	int cabezasos;
	int huevoCabeza;
	/// <summary>
	/// 0.2 s debounce so one header counts only once.
	/// </summary>
	int entra;
	AI_Noob ai;
	bool fixEagle;
	public PhysicsMaterial2D material;
	// Use this for initialization
	void Start () {
        sonidoRebote = Resources.LoadAll<AudioClip>("Sonido/ReboteBalon"); 
		// Shot speed threshold for the goal bonus; velBall-8 (10) is the lower tier.
		velBall = 18;
		if (!PlayerPrefs.HasKey ("BallsSelected")) {
			PlayerPrefs.SetInt ("BallsSelected", 0);
		}
		huevoCabeza = 0;
		setBall ();
		subBall = transform.GetChild (0).gameObject;
		animBalon = subBall.GetComponent<AnimBalon> ();
		sSubBall = subBall.GetComponent<SpriteRenderer> ();
		sonidoBalon = GameObject.Find("SonidoBalon").GetComponent<AudioSource>();
		balonBody = GetComponent<Rigidbody2D> ();
	}
	public void setBall(){
		// BallsSelected 8 and 16 get their own material and a heavier mass; any other value gets
		// the default material with mass 1.
		switch (PlayerPrefs.GetInt ("BallsSelected")) {
		case 8:
			material = Resources.Load<PhysicsMaterial2D> ("Materiales2D/Balones/Playa");
			GetComponent<Rigidbody2D> ().mass = 1.1f;
			break;
		case 16:
			material = Resources.Load<PhysicsMaterial2D> ("Materiales2D/Balones/Stone");
			GetComponent<Rigidbody2D> ().mass = 1.2f;
			break;
		default:
			material = Resources.Load<PhysicsMaterial2D> ("Materiales2D/Balones/Rebote");
			GetComponent<Rigidbody2D> ().mass = 1f;
			break;

	}
		// With idComputer 22, the polygon collider and an alternate sprite are used instead of the
		// circle.
		if (PlayerPrefs.GetInt ("idComputer") == 22) {
			GetComponent<PolygonCollider2D> ().enabled = false;
			GetComponent<CircleCollider2D> ().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().sprite= Resources.Load<Sprite> ("DinamicasDeJuego/Prefabs/Fase5/balonAmericano");
		} else {
			gameObject.GetComponent<SpriteRenderer> ().sprite= Resources.Load<Sprite> ("balonesCampo/"+ PlayerPrefs.GetInt("BallsSelected"));
			GetComponent<PolygonCollider2D> ().enabled = false;
			GetComponent<CircleCollider2D> ().enabled = false;
		}
		if (material != null) {
			if (PlayerPrefs.GetInt ("idComputer") == 22) {
				GetComponent<PolygonCollider2D> ().sharedMaterial = material;
			} else {
				GetComponent<CircleCollider2D> ().sharedMaterial = material;
			}
		}
			// Both colliders stay off here; EnableCollider turns on only the chosen one 0.01 s
			// later.
			GetComponent<CircleCollider2D> ().enabled = false;
			Invoke ("EnableCollider", 0.01f);
	}
		
	void EnableCollider(){
		if (PlayerPrefs.GetInt ("idComputer") == 22) {
			GetComponent<PolygonCollider2D> ().enabled = true;
		} else {
			GetComponent<CircleCollider2D> ().enabled = true;
		}
	}


	void FixedUpdate() { 

		// Example: an angular velocity of -350 is set to -200, keeping its sign.
		if (Mathf.Abs (GetComponent<Rigidbody2D> ().angularVelocity) > maxAngularVelocity) {
			// Si la velocidad angular supera el límite establecido, le asignamos directamente la velocidad máxima.
			GetComponent<Rigidbody2D> ().angularVelocity = Mathf.Sign (GetComponent<Rigidbody2D> ().angularVelocity) * maxAngularVelocity;
		}
	
	}

	/// <summary>
	/// Adds coins to the scoreboard and the same amount to the saved "Points" total.
	/// </summary>
	void Monedas(int valor){
		marcadorTiempo.Monedas (valor, false);
		PlayerPrefs.SetInt ("Points",PlayerPrefs.GetInt ("Points")+valor);
	}

    /// <summary>
    /// Allow goals into port2 and port1 respectively.
    /// </summary>
    public bool unico1 = true,unico2 = true;
	void OnTriggerEnter2D(Collider2D coll){
		// Entering port2 counts a goal for side 1.
		if (coll.gameObject.tag == "port2" && !marcadorTiempo.validGol && unico1) {
			// With idComputer 21, the goal counts only while the ball moves right.
			if (PlayerPrefs.GetInt ("idComputer") == 21 || PlayerPrefs.GetInt ("idComputer") == 21) {
				if (balonBody.velocity.x <= 0) {
					return;
				}
			}
			// In TutorialFase 1 or 2, the goal counts only after headTutorial is set; otherwise
			// only golHead is marked.
			if (PlayerPrefs.GetInt ("TutorialFase") == 1 || PlayerPrefs.GetInt ("TutorialFase") == 2) {
				if (!headTutorial) {
					marcadorTiempo.golHead = true;
					return;
				} else {
					marcadorTiempo.golHead = true;
				}
			}
			if (PlayerPrefs.GetInt ("TutorialFase") == 4 || PlayerPrefs.GetInt ("TutorialFase") == 5 || PlayerPrefs.GetInt ("TutorialFase") == 6) {
				Invoke ("SiguienteFase", 2f);
			}
			marcadorTiempo.SumarGol (1);
			marcadorTiempo.validGol = true;
			// Example: velocity.x 20 gives 10 coins with a strong shake, 12 gives 5 coins, and 8
			// gives 2 coins.
			if (GetComponent<Rigidbody2D> ().velocity.x > velBall) {
				shake.Temblar ();
				Monedas (10);
				if (PlayerPrefs.GetInt ("Vibrar") == 1) {
					Handheld.Vibrate ();
				}
			} else if (GetComponent<Rigidbody2D> ().velocity.x > velBall - 8) {
				shake.TemblarGolpe ();
				Monedas (5);
				if (PlayerPrefs.GetInt ("Vibrar") == 1) {
					Handheld.Vibrate ();
				}
			} else {
				Monedas (2);
			}
		} else if (coll.gameObject.tag == "port1" && !marcadorTiempo.validGol && unico2) {
			marcadorTiempo.SumarGol (2);
			marcadorTiempo.validGol = true;
			if (GetComponent<Rigidbody2D> ().velocity.x * -1 > velBall) {
				shake.Temblar ();
				if (PlayerPrefs.GetInt ("Vibrar") == 1) {
					Handheld.Vibrate ();
				}
			} else if (GetComponent<Rigidbody2D> ().velocity.x * -1 > velBall - 8) {
				shake.Temblar ();
				if (PlayerPrefs.GetInt ("Vibrar") == 1) {
					Handheld.Vibrate ();
				}
			}
		}
		// Any trigger other than "areaKo" ends the power at once; "areaKo" ends it 0.1 s later.
		if (coll.gameObject.tag != "areaKo") {
			if (isPower) {
				resetBalon ();
				isPower = false;
			}
		} else {
			if (isPower) {
				Invoke ("resetBalon", 0.1f);
			}
		}
	}
	/// <summary>
	/// Moves TutorialFase 4 to 5, 5 to 6 and 6 to 7, reloading the Game scene each time.
	/// </summary>
	void SiguienteFase(){
		print ("FAse " + PlayerPrefs.GetInt ("TutorialFase"));
		switch (PlayerPrefs.GetInt ("TutorialFase")) {
		case 4:
			PlayerPrefs.SetInt ("TutorialFase", 5);
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Game");
			break;
		case 5:
			PlayerPrefs.SetInt ("TutorialFase", 6);
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Game");
			break;
		case 6:
			PlayerPrefs.SetInt ("TutorialFase", 7);
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Game");
			break;
		default:
			break;
		}
	}
	void setAi(){
		if (personajes.jugador2.activeInHierarchy) {
			ai = GameObject.FindWithTag ("Jugador2").GetComponent<AI_Noob> ();
		}
	}
	void OnCollisionEnter2D(Collision2D coll){
		// "Pie", "head" and "Hand" tags enter both blocks; the parent's tag decides which player
		// takes the damage. Hits on player 2 also award balonazoMonedas.
		if (coll.gameObject.tag == "Jugador1" || coll.gameObject.tag == "Pie" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand") {
			if (coll.gameObject.tag == "Jugador1") {
				if (isPower) {
					coll.gameObject.GetComponent<Jugador> ().gotDamage (numPower * 33.333332f, false);
				}
				tocoBalon = 1;
			} else if (coll.gameObject.tag == "Pie" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand"){
				if (coll.gameObject.transform.parent.tag == "Jugador1" && isPower) {
					coll.gameObject.transform.parent.GetComponent<Jugador> ().gotDamage (numPower * 33.333332f, false);
				}
			}

		} 
		if (coll.gameObject.tag == "Jugador2" || coll.gameObject.tag == "Pie" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand") {
			if (coll.gameObject.tag == "Jugador2") {
				if (isPower) {
					coll.gameObject.GetComponent<Jugador> ().gotDamage (numPower * 33.333332f, false);
					marcadorTiempo.balonazoMonedas ();
				}
				tocoBalon = 2;
			} else if (coll.gameObject.tag == "Pie" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand") {
				if (coll.gameObject.transform.parent.tag == "Jugador2" && isPower) {
					coll.gameObject.transform.parent.GetComponent<Jugador> ().gotDamage (numPower * 33.333332f, false);
					marcadorTiempo.balonazoMonedas ();
				}
			}
		} 

		// A hit on either side wall makes the AI back off for 2 s; this applies only to the object
		// named "Balon".
		if (coll.gameObject.name == "LimiteIzquierdo" || coll.gameObject.name == "LimiteDerecho") {
			if (ai == null) {
				setAi ();
			}
				if (this.name == "Balon" && ai != null) {
					StartCoroutine (ai.MoveTime (ai.PlayerDireccion, 2));

				}
		}
	
	
		foreach (ContactPoint2D contacto in coll.contacts) {

            // The kick points from the other body toward the ball. A ball between y -3 and -2.7
            // gets lifted; for example (1,0) becomes (0.5,0.6) before scaling by fuerza, with no
            // renormalizing.
            if (contacto.collider.gameObject.tag == "Pie") {
                if (countDownP1)
                {

                    shootDir = coll.transform.position - transform.position;
                    shootDir.Normalize();
                    shootDir = -shootDir;
                    if (transform.position.y > -3f)
                    {
                        if (transform.position.y < -2.7f)
                        {
                            if (shootDir.y <= 0)
                            {
                                shootDir = new Vector2(shootDir.x - 0.5f, shootDir.y + 0.6f);
                            }
                            else
                            {
                                shootDir = new Vector2(shootDir.x, shootDir.y + 0.2f);

                            }
                        }
                    }
                    balonBody.AddForceAtPosition(shootDir * fuerza, contacto.point);
                    // In TutorialFase 2, the first kick marks headTutorial and schedules the
                    // TutorialFase check 6 s later.
                    if (PlayerPrefs.GetInt("TutorialFase") == 2 && !headTutorial)
                    {
                        headTutorial = true;
                        Invoke("TutorialFase", 6);
                        print("patada");
                    }
                    tocoBalon = 1;
                }
            }
            // Mirror of the "Pie" kick; the x shift is +0.5 instead of -0.5.
            if (contacto.collider.gameObject.tag == "PieClon") {
				if (countDownP2) {

					shootDir = coll.transform.position - transform.position;
					shootDir.Normalize ();
					shootDir = -shootDir;
					if (transform.position.y > -3f) {
						if (transform.position.y < -2.7f) {
							if (shootDir.y <= 0) {
								shootDir = new Vector2 (shootDir.x + 0.5f, shootDir.y + 0.6f);
							} else {
								shootDir = new Vector2 (shootDir.x, shootDir.y + 0.2f);

							}
						}
					}
					balonBody.AddForceAtPosition (shootDir * fuerza, contacto.point);
					tocoBalon = 2;
				}
			}
			if (coll.gameObject.tag == "Jugador1"  ) {
                    if (contacto.collider.gameObject.tag == "head" && huevoCabeza == 0  && entra == 0) {
					cabezasos++;
					Invoke ("actCabezaso", 0.2f);
					entra = 1;
					if (cabezasos >= 5) {
						huevoCabeza = 1;
						//Own Golden Ball Skill *
						personajes.player.huevo ();
						personajes.jugador2.GetComponent<Jugador> ().golpeaUpper ();

					}
					if (PlayerPrefs.GetInt ("TutorialFase") == 1 && !headTutorial) {
						headTutorial = true;
						Invoke ("TutorialFase", 4);
						print ("Cabezita");
					}
				}
				// With idComputer 99, a Jugador1 contact opens a 2 s window in which hitting
				// "Bambu" counts.
				if (PlayerPrefs.GetInt ("idComputer") == 99 && !cabecar) {
					cabecar = true;
					Invoke ("TimeOutCabecear", 2f);
				}
			}
			// Any contact that is not Jugador1's head breaks the header streak.
			if (contacto.collider.gameObject.tag != "head" || coll.gameObject.tag != "Jugador1" ) {
				cabezasos = 0;
			}
		}
		// Counts headers into the bamboo; TerminaAccion reports to piojo once the count exceeds 1.
		if (coll.gameObject.tag == "Bambu" && cabecar) {
			cabecearHaciaBambu++;
			CancelInvoke ("TimeOutCabecear");
			cabecar = false;
			TerminaAccion ();
			print ("Cebecea hacia el bambu");
		}
		// Touching a goal collider cuts both velocity components to a fifth.
		if(coll.gameObject.tag == "port1" || coll.gameObject.tag == "port2"){
			GetComponent<Rigidbody2D> ().velocity = new Vector2(GetComponent<Rigidbody2D> ().velocity.x/5,GetComponent<Rigidbody2D> ().velocity.y/5);
		}
		// Bounce sound only when the previous one has finished and play is allowed; SonidosRebote
		// also checks the SoundEffects preference.
		if (!sonidoBalon.isPlaying) {
			if (marcadorTiempo.canPlayPlayer) {
				SonidosRebote ();
			}
		}
		// Any collision ends an active power.
		if (isPower) {
			resetBalon ();
			isPower = false;
		}
		// In TutorialFase 1, each collision schedules a reload of the Game scene 4 s later unless
		// headTutorial is set by then.
		if (PlayerPrefs.GetInt ("TutorialFase") == 1) {
			Invoke ("TutorialFase", 4);
		}
	}

	void TutorialFase(){
		if (!headTutorial) {
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Game");
		}
	}

	void actCabezaso(){
		entra = 0;
	}

	public void setPowerDoing(bool doing, float power){
		doingPower = doing;
		numPower = power;
		CancelInvoke ("resetBalon");
	}

	void SonidosRebote ()
	{
        sonidoBalon.clip = sonidoRebote[UnityEngine.Random.Range(0, sonidoRebote.Length)];
        if (!sonidoBalon.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
			sonidoBalon.Play ();
		}
	}
	/// <summary>
	/// Parks the ball at x 0 and a random height of 0.5 to 2.5, kinematic with no gravity, and
	/// clears validGol for the next kickoff.
	/// </summary>
	void ReorganizarPartida(){
		transform.position = new Vector3(0,UnityEngine.Random.Range(0.5f,2.5f),0);
		transform.GetComponent<Rigidbody2D> ().gravityScale = 0;
		transform.GetComponent<Rigidbody2D> ().isKinematic = true;
		marcadorTiempo.validGol = false;
		marcadorTiempo.ReorganizarPartida ();
	}
	void desEagle(){
		animBalon.stopAnimacion ();
		sSubBall.sprite = null;
		subBall.SetActive (false);
		fixEagle = false;
	}
	/// <summary>
	/// Clears all power state, ends an "Eagle" child effect if one exists, and hides the animated
	/// sub-ball.
	/// </summary>
	public void resetBalon(){
		doingPower = false;
		isPower = false;
		if(transform.FindChild ("Eagle")){
			transform.FindChild ("Eagle").GetComponent<EagleEffect> ().term ();
		}
		numPower = 0;
		animBalon.stopAnimacion ();
		sSubBall.sprite = null;
		subBall.SetActive (false);
	}

	void TimeOutCabecear(){
		cabecar = false;
	}

	void TerminaAccion(){
		if (cabecearHaciaBambu > 1) {
			piojo.AccionRealizada ();
		}
	}

	public Piojo piojo;
	GameObject subBall;
	AnimBalon animBalon;
	SpriteRenderer sSubBall;
	/// <summary>
	/// Last player to touch the ball: 1 or 2.
	/// </summary>
	public int tocoBalon;
	Rigidbody2D balonBody;
	int cabecearHaciaBambu;
	bool cabecar;

	public bool isPower;
}
