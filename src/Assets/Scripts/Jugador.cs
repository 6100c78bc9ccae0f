using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// This class is intended to contains all the properties and methods for the game character (player and IA)
/// You can add specific script to manage peculiar aspects like abilities
/// </summary>
public class Jugador : Power
{
		/// <summary>
		/// This variable contains the speed from the character, the higher it is, the faster the character will be.
		/// </summary>
		private float baseVelocidad = 2f;

		/// <summary>
		/// This variable holds the force applied to the character jump, the higher this value is, the higher the character will jump.
		/// </summary>
		public float fuerzaSalto = 2300f;

		/// <summary>
		/// This variable holds the jump stat for the character
		/// </summary>
		private float salto;

		/// <summary>
		/// This variable is intended to multiply the character speed stat with this value and that will be reflected in the character speed
		/// </summary>
		private float factorVelocidad;

		/// <summary>
		/// This variable holds the kick value for the character kick ability
		/// </summary>
		public float pateo;

		/// <summary>
		/// This variable holds the velocity for the character.
		/// </summary>
		public float velocidad;

		/// <summary>
		/// This variable holds the punch value for the character punch ability
		/// </summary>
		public float punch;

		/// <summary>
		/// This variable holds the kok out resistence for the character
		/// </summary>
		public float resistence;

		/// <summary>
		/// This variable holds the amount of time which the character will be knocked out
		/// </summary>
		public float duracionNoqueo = 5f;

		/// <summary>
		/// This variable is used to manage the match timer
		/// </summary>
		public MarcadorTiempo marcadorTiempo;

		/// <summary>
		/// This variable helps to manage the character creation
		/// </summary>
		public CrearPersonajes personajes;

		/// <summary>
		/// This variable multiplies the jump stat to get the jump force
		/// </summary>
		public float factorFuerza;

		/// <summary>
		/// This variable holds the velocity value from the character
		/// </summary>
		public float testVel;

		/// <summary>
		/// This variable holds the player one power level
		/// </summary>
		public float powerLevel;

		/// <summary>
		/// This variable holds the power level from the player two
		/// </summary>
		public float powerLevelP2;

		/// <summary>
		/// This variable holds the Balls Collisions component
		/// </summary>
		private BalonCollisiones balonCollisions;

		/// <summary>
		/// This variable determines if the character can jump (character have to touch the ground to jump)
		/// </summary>
		public bool puedeSaltar;

		/// <summary>
		/// This variable is used to not allow double jump
		/// </summary>
		public bool bandera;

		// Player 1 
		/// <summary>
		/// This variable is used when Player 1 is being manage to move the character, if false the character shouldn't move
		/// </summary>
		public bool movingPlayerP1;

		// Player 2
		/// <summary>
		/// This variable is used when Player 2 is being manage to move the character, if false the character shouldn't move
		/// </summary>
		public bool movingPlayerP2;

		/// <summary>
		/// This variable is used to know if the ball have been kicked by player 1.
		/// </summary>
		public bool pateaP1;

		/// <summary>
		/// This variable is used to know if the ball have been kicked by player 2.
		/// </summary>
		public bool pateaP2;

		//IA Player
		/// <summary>
		/// This variable is used to make the character a IA character instead of a Player character
		/// </summary>
		public bool aiPlayer;

		// Noqueo de Jugador
		/// <summary>
		/// This variable states that the character is knocked out
		/// </summary>
		public bool noqueado;

		/// <summary>
		/// This variable states that the character is using the power
		/// </summary>
		public bool doingPower;

		/// <summary>
		/// This variable makes the character ignore hits and knock outs
		/// </summary>
		public bool inmune;

		/// <summary>
		/// This variable holds the IA component for the computer character
		/// </summary>
		public AI_Noob ai;

		/// <summary>
		/// This variable holds the animator for the character
		/// </summary>
		public Animator animator;

		/// <summary>
		/// This variable holds the animator for the damage indicator
		/// </summary>
		public Animator animBarra;

		/// <summary>
		/// This variables contains the Power Bar composition
		/// </summary>
		public BarraPower barra;

		/// <summary>
		/// This variable holds the kick sounds
		/// </summary>
		public AudioClip[] sonidosPatada;

		/// <summary>
		/// This variable holds the knocked out sounds
		/// </summary>
		public AudioClip[] sonidosNoqueo;

		/// <summary>
		/// This variable holds the hits sounds
		/// </summary>
		public AudioClip[] SonidosGolpes;

		/// <summary>
		/// This variable holds the hit sound effects
		/// </summary>
		private AudioSource sGolpe;

		/// <summary>
		/// This variable holds the kick sounds
		/// </summary>
		public AudioSource sPatada;

		/// <summary>
		/// This variable holds the right goal
		/// </summary>
		private GameObject porteriaD;

		/// <summary>
		/// This variable holds the left goal
		/// </summary>
		private GameObject porteriaI;

		// Barra energia
		/// <summary>
		/// This variable holds the health bar
		/// </summary>
		private GameObject bHeal;

		/// <summary>
		/// This variable holds the damage indicator for the health bar
		/// </summary>
		private GameObject bInd;

		private GameObject objVentaja;

		/// <summary>
		/// This variable loads the Level IA 1-10 for the Game "IA Level"
		/// </summary>
		public int level;

		/// <summary>
		/// This variable holds the random Box value for UpperCut
		/// </summary>
		public int randomBox;

		/// <summary>
		/// This variable states that the character has power
		/// </summary>
		public bool hasPower;

		/// <summary>
		/// This variable states that the character is hitting the ball
		/// </summary>
		public bool golpeando;
		/// <summary>
		/// This variable is used when the hits are too strong and the camera have to shake, it uses a componente shake to do it
		/// </summary>
		public Shake shake;

		/// <summary>
		/// This variable is used to know the properties from the character instance, like stats and anything else, very useful.
		/// </summary>
		public PropiedadesJugador prop;

		private int contador;//this count is the hits the player have taken

		/// <summary>
		/// This variable counts the number of hits that the character have recieved, everytime it recieves a hit it adds 1
		/// </summary>
		public int contadorGolpes;

		/// <summary>
		/// This variable holds the poser id
		/// </summary>
		public int nPoder;

		/// <summary>
		/// This variable holds the blood prefab
		/// </summary>
		private GameObject sangre;

		/// <summary>
		/// This variable holds the button sprite
		/// </summary>
		private SpriteRenderer btnKo;

		/// <summary>
		/// This variable holds the spriterenderer for the UpperCut
		/// </summary>
		public SpriteRenderer manoUpperCut;

		/// <summary>
		/// This variable holds the Dinamita Sprite for Feet packs.
		/// </summary>
		public Sprite img10;

		/// <summary>
		/// This variable holds the Dragon Ball sprite for hands packs
		/// </summary>
		public Sprite img3;

		/// <summary>
		/// This variable states that the power 3 has already been activated automatically
		/// </summary>
		public bool power3Auto;

		/// <summary>
		/// This variable states that the power 3 was triggered directly instead of filling the power bar
		/// </summary>
		public bool esHuevoPascua;

		/// <summary>
		/// This variable holds the level system, this is the system for level up
		/// that helps to manage the gain of virtual currency
		/// </summary>
		private jLevelSystem levelSystem;

		/// <summary>
		/// This variable help to manage the virtual currency
		/// </summary>
		private Tickets jTickets;

		/// <summary>
		/// This variable holds the arcade game object, it is used for manage ranking module that combines the game "Sports Rol" with "Arcade" and "Campaign Mode"
		/// </summary>
		private GameObject objArcade;

		/// <summary>
		/// This variable holds the arcade component,
		/// it is used for manage ranking module that combines the game "Sports Rol"
		/// with "Arcade" and "Campaign Mode"
		/// </summary>
		private ArcadeRol arcade;

		/// <summary>
		/// This variable holds the count of the number of hits that the player have done
		/// </summary>
		private int golpesDone;
		/// <summary>
		/// This variable holds the number of knock outs done
		/// </summary>
		private int koDone;

		/// <summary>
		/// This variable holds the Control Player component, this is used to simulate the switch for Player 2
		/// </summary>
		private ControlPlayer control;

		/// <summary>
		/// This variable holds the power aura, this is very useful for merge the power with the current
		/// character
		/// </summary>
		public GameObject aura;

		/// <summary>
		/// This counts the growth steps of Metamorfosis and goes back to 0 after the fourth.
		/// </summary>
		private int metamorphTime;

		//Poderes
		/// <summary>
		/// This variable holds the power 1
		/// </summary>
		public Power poder1;

		/// <summary>
		/// This variable holds the power 2
		/// </summary>
		public Power poder2;

		/// <summary>
		/// This variable holds the power 3
		/// </summary>
		public Power poder3;

		/// <summary>
		/// This variable is to check if the character have touched the yellow block
		/// </summary>
		private int hongo;

		/// <summary>
		/// This variable help to avoit the infinite loop when touching the shroon
		/// </summary>
		private bool upBuff;

		/// <summary>
		/// This variable is used for UpperCut, its needed to make the character make the animation perfectly
		/// </summary>
		public PhysicsMaterial2D matMono;

		/// <summary>
		/// This variable is used for UpperCut, its needed to make the character make the animation perfectly
		/// </summary>
		public PhysicsMaterial2D matImpulso;

		/// <summary>
		/// This variable is used for boxers (IA)
		/// </summary>
		public bool boxeador;

		/// <summary>
		/// This variable is used to know if the IA should use the boxer kick (KIKE)
		/// </summary>
		public bool kikeEffect;

		/// <summary>
		/// This variable states that the damage indicator animation is running
		/// </summary>
		public bool animHits;

		/// <summary>
		/// This variable holds the punch component used to check the combos of player 1
		/// </summary>
		private Punch punchPlayer;

		/// <summary>
		/// This variable states that the character is in tutorial mode
		/// </summary>
		private bool tuto;

		/// <summary>
		/// This variable holds the shader for the head, its used to show the energy bar
		/// </summary>
		private _2dxFX_EnergyBar energyBar;

		/// <summary>
		/// This variable states tha the character is using the iron pack
		/// </summary>
		public bool arma;

		/// <summary>
		/// This variable only defines the number of hits that character have done in a row
		/// </summary>
		private int countCombo;

		private float aux1;

		public LoadAvatar loadAvatar;

		public GameObject morete;

		/// <summary>
		/// This variable defines the number of hits that the character have to take before showing blood.
		/// </summary>
		private int toGetKnockedOut = 10;

		/// <summary>
		/// This variable is used to determine the amount of health the character have, all the hits or kicks from the opponent will reduce this value
		/// </summary>
		private float health = 100f; //Cantidad de maxHealth

		/// <summary>
		/// This variable stores the maximum value for health, as the character gets knocked out, this value will be also reduced
		/// </summary>
		private float maxHealth = 100f;

		/// <summary>
		/// This variable holds the maximum health the character started with
		/// </summary>
		private float KMaxHealth;

		/// <summary>
		/// This variable divides the jump force while the character is tired
		/// </summary>
		private int cansancio = 1;

		/// <summary>
		/// This variable is useful to know when to move to another tutorial step, with 10 the character can pass from step 3 to 4
		/// </summary>
		private int countGolpesTuto = 10; //Cantidad de golpes para pasar a paso 4, tutorial

		/// <summary>
		/// Variable needed for tutorial
		/// </summary>
		private Tutorial tutorial;

		/// <summary>
		/// This variable holds the fraction of health lost, it is shown on the damage indicator
		/// </summary>
		private float bDamage;

		void Start ()
		{
				power3Auto = false;
				// The first blood threshold is an int from 5 to 9. Desnoqueado redraws it higher
				// later.
				toGetKnockedOut = UnityEngine.Random.Range (5, 10);

				duracionNoqueo = 5;
				golpeando = false;
				marcadorTiempo = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
				personajes = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<CrearPersonajes> ();
				control = GameObject.FindGameObjectWithTag ("Control").GetComponent<ControlPlayer> ();
				prop = gameObject.GetComponent<PropiedadesJugador> ();
				balonCollisions = GameObject.FindGameObjectWithTag ("Balon").GetComponent<BalonCollisiones> ();
				//Cargar Sonidos
				shake = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Shake> ();
				sonidosPatada = Resources.LoadAll<AudioClip> ("Sonido/Pateo");
				sonidosNoqueo = Resources.LoadAll<AudioClip> ("Sonido/Noqueo");
				SonidosGolpes = Resources.LoadAll<AudioClip> ("Sonido/Golpes");
				sPatada = gameObject.GetComponent<AudioSource> ();
				sGolpe = GameObject.FindGameObjectWithTag ("sGolpe").GetComponent<AudioSource> ();
				//Fin del cargado de sonidos.
				animator  = gameObject.GetComponent<Animator> ();
				// These base values and factors must be set before ObtenertEstadisticas, which
				// derives the speed and jump force from them.
				fuerzaSalto = 4790;
				factorFuerza = 115;
				factorVelocidad = 0.2f;
				ObtenertEstadisticas ();
				porteriaD = GameObject.Find ("PorteriaDer");
				porteriaI = GameObject.Find ("PorteriaIzq");
				puedeSaltar = false;
				bandera = true;
				levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();
				jTickets = GameObject.FindGameObjectWithTag ("Tickets").GetComponent<Tickets> ();
				// GolpesDone starts from 0 at the start of every match. Points is not reset here.
				PlayerPrefs.SetInt ("GolpesDone", 0);


				//Poderes
				poder1 = gameObject.AddComponent<KickShoot> ();
				poder2 = gameObject.AddComponent<HeadShoot> ();
				assingPowers ();

				//Tutorial
				tutorial = GameObject.FindGameObjectWithTag ("Tutorial").GetComponent<Tutorial> ();
				// A tutorial step 3 value of 0 arms the one-time knockout popup.
				if (tutorial.getPaso (3) == 0) {
						tuto = true;
				} 
		}

		public void randomPowers ()//This is used to know which power should the characters get
		{
				// The int range 0 to 10 excludes 10, so indices 0 to 9 are drawn.
				int rdm = UnityEngine.Random.Range (0, 10);
				print ("Poder sel " + rdm);
				if (poder3)
						Destroy (poder3);
				poder3 = null;
				switch (rdm) {
				case 0:			
						poder3 = gameObject.AddComponent<PhoenixShoot> ();
						break;
				case 1:
						poder3 = gameObject.AddComponent<MoleShoot> ();
						break;
				case 2:
						poder3 = gameObject.AddComponent<MeteorShoot> ();
						break;
				case 3:
						poder3 = gameObject.AddComponent<PortalShoot> ();
						break;
				case 4:
						poder3 = gameObject.AddComponent<TennisShoot> ();
						break;
				case 5:
						poder3 = gameObject.AddComponent<ShunGokuSatsu> ();
						break;
				case 6:
						poder3 = gameObject.AddComponent<OrochiPower> ();
						break;
				case 7:
						poder3 = gameObject.AddComponent<Haduken> ();
						break;
				case 8:
						poder3 = gameObject.AddComponent<TigerShoot> ();
						break;
				case 9:
						poder3 = gameObject.AddComponent<SuperPunch> ();
						break;
				case 10:
						poder3 = gameObject.AddComponent<SnakeShoot> ();
						break;
				case 11:
						poder3 = gameObject.AddComponent<DiscoShot> ();
						break;
				case 12:
						poder3 = gameObject.AddComponent<SuperCar> ();
						break;
				case 13:
						poder3 = gameObject.AddComponent<Piano> ();
						break;
				case 14:
						poder3 = gameObject.AddComponent<Pintura> ();
						break;
				case 15:
						poder3 = gameObject.AddComponent<Genkidama> ();//Genkidama
						break;
				}
		}

		public void assingPowers ()
		{	
				int rdm = 0;
				// Jugador1 uses the stored selection and every other tag uses the AI choice. On
				// the first run the player's choice is replaced by a random index from 0 to 9.
				if (gameObject.tag == "Jugador1") {
						rdm = PlayerPrefs.GetInt ("PowerSelected");
				} else {
						rdm = PlayerPrefs.GetInt ("powerAI");
				}
				if (!PlayerPrefs.HasKey ("FirstTime") && gameObject.tag == "Jugador1") {
						rdm = UnityEngine.Random.Range (0, 10);
				}

				// The previous third power is destroyed before a new one is added, so that
				// components do not pile up on the GameObject.
				if (poder3)
						Destroy (poder3);
				poder3 = null;
				// Computer 110 replaces all three powers. Range(1, 4) gives 1, 2 or 3, and the
				// kick and head powers added in Start are destroyed first.
				if (gameObject.tag == "Jugador2" && PlayerPrefs.GetInt ("idComputer") == 110) {
						if (poder1)
								Destroy (poder1);
						poder1 = null;
						if (poder2)
								Destroy (poder2);
						poder2 = null;
						int ran = UnityEngine.Random.Range (1, 4);
						switch (ran) {
						case 1:
								poder1 = gameObject.AddComponent<ShunGokuSatsu> ();
								poder2 = gameObject.AddComponent<Haduken> ();
								poder3 = gameObject.AddComponent<TennisShoot> ();
								break;
						case 2:
								poder1 = gameObject.AddComponent<Haduken> ();
								poder2 = gameObject.AddComponent<TennisShoot> ();
								poder3 = gameObject.AddComponent<ShunGokuSatsu> ();
								break;				
						case 3:
								
								poder1 = gameObject.AddComponent<Haduken> ();
								poder2 = gameObject.AddComponent<ShunGokuSatsu> ();
								
								poder3 = gameObject.AddComponent<ShunGokuSatsu> ();
								break;
						}
				} else {
						switch (rdm) {
						case 0:			
								poder3 = gameObject.AddComponent<PhoenixShoot> ();
								break;
						case 1:
								poder3 = gameObject.AddComponent<MoleShoot> ();
								break;
						case 2:
								poder3 = gameObject.AddComponent<MeteorShoot> ();
								break;
						case 3:
								poder3 = gameObject.AddComponent<PortalShoot> ();
								break;
						case 4:
								poder3 = gameObject.AddComponent<TennisShoot> ();
								break;
						case 5:
								poder3 = gameObject.AddComponent<ShunGokuSatsu> ();
								break;
						case 6:
								poder3 = gameObject.AddComponent<OrochiPower> ();
								break;
						case 7:
								poder3 = gameObject.AddComponent<Haduken> ();
								break;
						case 8:
								poder3 = gameObject.AddComponent<TigerShoot> ();
								break;
						case 9:
								poder3 = gameObject.AddComponent<SuperPunch> ();
								break;
						case 10:
								poder3 = gameObject.AddComponent<SnakeShoot> ();
								break;
						case 11:
								poder3 = gameObject.AddComponent<DiscoShot> ();
								break;
						case 12:
								poder3 = gameObject.AddComponent<SuperCar> ();
								break;
						case 13:
								poder3 = gameObject.AddComponent<Piano> ();
								break;
						case 14:
								poder3 = gameObject.AddComponent<Pintura> ();
								break;
						case 15:
								poder3 = gameObject.AddComponent<Genkidama> ();//Genkidama
								break;
						}
				}
		}
	
		/// <summary>
		/// This clears the knocked-out state and restores the head without refilling health. It
		/// does not cancel the Desnoqueado call already scheduled by noquear, which still runs
		/// later.
		/// </summary>
		public void DesnoqueadoByPower ()
		{
		
				noqueado = false;
				if (tag == "Jugador1") {
						personajes.CabezaSana (transform, 1);
				} else {
						personajes.CabezaSana (transform, 2);
				}
				transform.FindChild ("Noqueo").gameObject.SetActive (false);
		}

		public void Desnoqueado ()
		{
				// After the first knockout, blood comes less often. The threshold is drawn from 10
				// to 29, while at start it is drawn from 5 to 9.
				toGetKnockedOut = UnityEngine.Random.Range (10,30);
				print ("Desnoquear");
				// This is the fraction of the starting health cap lost to knockouts. With
				// KMaxHealth 200 and one knockout, maxHealth is 190, so 1 - 190/200 = 0.05. The
				// indicator then shows 0.05 and the energy bar shows 0.95.
				float vidaPerdida = 1 - maxHealth / KMaxHealth;
				bDamage = vidaPerdida; 
				bInd.transform.localScale = new Vector2 (vidaPerdida, 1);
				energyBar.BarProgress = 1 - vidaPerdida;
				health = maxHealth;
				transform.FindChild ("Noqueo").gameObject.SetActive (false);
				noqueado = false;
				if (tag == "Jugador1") {
						if (PlayerPrefs.GetInt ("idPlayer") != 0) {
								personajes.CabezaSana (transform, 1);
								morete.SetActive (false);
						} else {
								if (PlayerPrefs.GetInt ("Sexo") == 0) {
										morete.transform.localPosition = new Vector2 (0.19f, -0.525f);
								} 
								morete.SetActive (false);
						}

				} else {
						personajes.CabezaSana (transform, 2);
				}

				// A free rotation means the rigidbody had rotation released, for example by a
				// power. It is stood upright, given back matMono, pushed up with 1000, and
				// doingPower is cleared.
				if (!GetComponent<Rigidbody2D> ().fixedAngle) {
						GetComponent<Rigidbody2D> ().fixedAngle = true;
						transform.rotation = Quaternion.identity;
						gameObject.GetComponent<BoxCollider2D> ().sharedMaterial = matMono;
						GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 1000));
						doingPower = false;
				}
		}

		/// <summary>
		/// Callers pass extra seconds on top of duracionNoqueo. An immune character ignores the
		/// call completely.
		/// </summary>
		public void noquear (float extraKnockedTime)
		{
				if (inmune)
						return;
				print ("Lanzado");
				SoundManager.PlaySFX ("knockout", false, 0, float.MaxValue, float.MaxValue);
				// On a knockout, health, the indicator and the energy bar are all emptied.
				// Desnoqueado later restores them to the reduced cap.
				if (energyBar.BarProgress >= 0) {
						health = 0;
						bDamage = 0;
						energyBar.BarProgress = 0;
						bInd.transform.localScale = new Vector2 (1, 1);
						bInd.GetComponent<SpriteRenderer> ().enabled = true;
				}
				noqueado = true;

				// Each knockout lowers the health cap by 10, with a floor of 30. Desnoqueado
				// refills health only up to this reduced cap.
				maxHealth -= 10;
				if (maxHealth < 30) {
						maxHealth = 30;
				}
				transform.FindChild ("Noqueo").gameObject.SetActive (true);
				switch (prop.id) {
				case 10:
						SoundManager.PlaySFX ("Chavo", false, 0, float.MaxValue, float.MaxValue);
						break;
						
				case 62:
						SoundManager.PlaySFX ("Mario", false, 0, float.MaxValue, float.MaxValue);
						break;
						
				case 65:
						SoundManager.PlaySFX ("Mario", false, 0, float.MaxValue, float.MaxValue);
						break;
				default:
						// The last clip in sonidosNoqueo is the one reserved for a knockout. The
						// hit path in gotDamage never picks it.
						sPatada.clip = sonidosNoqueo [sonidosNoqueo.Length - 1];
						if (tag == "Jugador1") {
								if (PlayerPrefs.GetInt ("idPlayer") == 0) {
										if (PlayerPrefs.GetInt ("Sexo") == 0) {
												if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
														sPatada.Play ();
												}
										} else {
												if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
														SoundManager.PlaySFX (SoundManager.LoadFromGroup ("MujerGolpeada"), false, 0, float.MaxValue, float.MaxValue);
												}
						
										}
								} else {
										if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
												sPatada.Play ();
										}
								}
						}
						break;
				}
				SoundManager.PlaySFX ("Mareado", false, 0, float.MaxValue, float.MaxValue);
				// The knockout ends after duracionNoqueo plus the extra time. golpeaUpper passes
				// 5, so an uppercut knocks out for 10 seconds.
				Invoke ("Desnoqueado", duracionNoqueo + extraKnockedTime);
				if (tag == "Jugador1") {
						shake.TemblarGolpe ();
						if (PlayerPrefs.GetInt ("Vibrar") == 1) {
								Handheld.Vibrate ();
						}
			
						if (PlayerPrefs.GetInt ("idPlayer") != 0) {
								personajes.CabezaGolpeado (transform, PlayerPrefs.GetInt ("idPlayer"));					
						} else {
								if (PlayerPrefs.GetInt ("Sexo") == 0) {
										morete.transform.localPosition = new Vector2 (0.19f, -0.525f);
								} 
								morete.SetActive (true);
						}
						
						marcadorTiempo.quitarGoles (gameObject.transform.position.x, 1);
						marcadorTiempo.setgoles (1);
				} else {
						personajes.CabezaGolpeado (transform, PlayerPrefs.GetInt ("idComputer"));
						marcadorTiempo.quitarGoles (gameObject.transform.position.x, 2);
						marcadorTiempo.setgoles (2);
						// Knocking out computer 8 sets the powerStore preference.
						if (PlayerPrefs.GetInt ("idComputer") == 8) {//Mario Dinamita
								PlayerPrefs.SetInt ("powerStore", 1);
						}
						levelSystem.setLevel (3, 1, 2, 1);
						jTickets.setTicket (3, 1, 30);
						PlayerPrefs.SetInt ("GolpesDone", PlayerPrefs.GetInt ("GolpesDone") + 20);
						PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")+20);
						marcadorTiempo.KOs++;
				}

				Sangrar ();
				//Tutorial
				if (PlayerPrefs.GetInt ("TutorialFase") == 3) {
						Invoke ("Fase3Tuto", 4);
						PlayerPrefs.SetInt ("TutorialFase", 4);
						print ("CAmbio de fase");
				}

				//Barra barra
				if (!animHits) {
						bInd.GetComponent<SpriteRenderer> ().enabled = true;
						animBarra.SetTrigger ("danar");
						Invoke ("CountDamage", 2);
						animHits = true;
				}

				//Tutorial
				if (tuto && gameObject.tag == "Jugador2") {
						Invoke ("ShowTutorial", 0.5f);
						tuto = false;
				}
		}
			
		private void ShowTutorial ()
		{
				GameObject newTuto = (GameObject)Instantiate (Resources.Load ("Tutorial/TestTuto"));
				newTuto.transform.Find ("txtInstruccion").GetComponent<LetraPorLetra> ().RunAnimation ("wow! wow! wow! you really like to figth, knockouts take off a goal from your opponent, knock him out as many times as you can", 3);
				tutorial.setPaso (3);
				// A time scale of 0 freezes the match until something outside this class resumes
				// it.
				Time.timeScale = 0f;
		}

		private void Fase3Tuto ()
		{
				SMGameEnvironment.Instance.SceneManager.LoadScreen ("Game");
		}
	
		public void Sangrar ()//Efecto de sangre
		{
				sangre = (GameObject)Instantiate (Resources.Load ("Blood"));
				sangre.transform.position = new Vector2 (transform.position.x, transform.position.y + 0.3f);
		}
		
		public void animUpperCutBoxeador ()
		{
				manoUpperCut.gameObject.SetActive (true);
				boxeador = true;
				print ("Activar brazo");
		}

		public void animUpperBox ()
		{	 
				animator.Play ("upperCut");
				boxeador = false;
		}

		public void animUpper ()//Este metodo llama a la animacion del uppercut.
		{
				animator.Play ("upperCut");

		}

		public void punchBoxeador ()
		{
				Invoke ("upperCut", 0.5f);
		}

		public void animUpperCut (bool pascua)//Este método es el que ejecuta la animacion.
		{
				Invoke ("upperCut", 0.4f);

				print ("Valor bool " + pascua);
				if (!pascua) {
						PlayerPrefs.SetInt ("ActBoostKO", 0);
				} else {
						PlayerPrefs.SetInt ("ActBoostKO", 0);
				}
		}

		public void upperCut ()
		{
				Invoke ("golpeaUpper", 0.1f);
		}

		public void golpeaUpper ()
		{
				noquear (5);
				animator.Play ("recibeUpper");
				manoUpperCut.gameObject.SetActive (false);

				if (!animHits) {

						animBarra.SetTrigger ("danar");
			
						Invoke ("CountDamage", 2);
						animHits = true;
			
				}
		}

		public void Dracula (float damage)
		{
				// Immunity protects only Jugador1 here, unlike gotDamage. This path also plays no
				// sound and does not add to the hit count.
				if (inmune && gameObject.tag == "Jugador1")
						return;
				if (noqueado || marcadorTiempo.haflTimeFix)
						return;
				health -= damage;
				// The bar fills by damage as a share of the starting cap. For example, 20 damage
				// against a KMaxHealth of 200 adds 0.1.
				bDamage = bDamage + damage / KMaxHealth;
			
				if (health <= 0) {
						print ("debería noquear ");
						bDamage = 1;
						noquear (0);
				}
				bInd.transform.localScale = new Vector2 (bDamage, 1);
				if (energyBar.BarProgress > 0) {
						energyBar.BarProgress = 1 - bDamage;
				}

				if (!animHits) {
						bInd.GetComponent<SpriteRenderer> ().enabled = true;
						animBarra.SetTrigger ("danar");
			
						Invoke ("CountDamage", 2);
						animHits = true;
			
				}
		}

		public void SonidoGolpe (bool punch)
		{
				sGolpe.clip = SonidosGolpes [UnityEngine.Random.Range (0, SonidosGolpes.Length)];

				if (tag == "Jugador1") {
						if (PlayerPrefs.GetInt ("idPlayer") == 0) {
								if (PlayerPrefs.GetInt ("Sexo") == 0) {
										if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
												if (UnityEngine.Random.Range (0, 4) == 3) {		
														SoundManager.PlaySFX (SoundManager.LoadFromGroup ("Noqueo"), false, 0, float.MaxValue, float.MaxValue);
												} else {			
														sGolpe.Play ();
												}
										}
								} else {
										if (PlayerPrefs.GetInt ("SoundEffects") == 1) {			
												SoundManager.PlaySFX (SoundManager.LoadFromGroup ("MujerGolpeada"), false, 0, float.MaxValue, float.MaxValue);
										}
						
								}
						} else {
								if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
										if (UnityEngine.Random.Range (0, 4) == 3) {		
												SoundManager.PlaySFX (SoundManager.LoadFromGroup ("Noqueo"), false, 0, float.MaxValue, float.MaxValue);
										} else {			
												sGolpe.Play ();
										}
								}
						}
				} else if (tag == "Jugador2") {
						PlayerPrefs.SetInt ("GolpesDone", PlayerPrefs.GetInt ("GolpesDone") + 1);
						PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")+1);
						marcadorTiempo.hits++;
						levelSystem.setLevel (1, 1, 20, 1);
						jTickets.setTicket (2, 1, 1000);
						if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
								if (UnityEngine.Random.Range (0, 4) == 3) {		
										SoundManager.PlaySFX (SoundManager.LoadFromGroup ("Noqueo"), false, 0, float.MaxValue, float.MaxValue);
								} else {			
										sGolpe.Play ();
								}
						}
				}
		}
		//Método que resta tu salud y en caso de que le llegues a 0, te noquea llamando el método "noquear".
		public void gotDamage (float damage, bool punch)
		{
				if (inmune)
						return;
				// Hits do not count while either dance animation is playing on layer 0.
				if (gameObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("animCaballito")||gameObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("animMoonWalker")) {
						print ("Esta bailando ");
						return;
				}
	
				// While knocked out, holding a power, or during the half-time pause, a hit does
				// nothing at all: no sound, no damage and no count.
				if (noqueado || hasPower || marcadorTiempo.haflTimeFix)
						return;
		
				// During tutorial phase 3 every hit deals exactly 10, whatever the caller passed.
				if (PlayerPrefs.GetInt ("TutorialFase") == 3) {
						damage = 10; //Morte Tutorial
				}
		
				if (punch) {
						sGolpe.clip = SonidosGolpes [UnityEngine.Random.Range (0, SonidosGolpes.Length)];
			
						if (tag == "Jugador1") {
								if (PlayerPrefs.GetInt ("idPlayer") == 0) {
										if (PlayerPrefs.GetInt ("Sexo") == 0) {
												if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
														if (UnityEngine.Random.Range (0, 4) == 3) {		
																SoundManager.PlaySFX (SoundManager.LoadFromGroup ("Noqueo"), false, 0, float.MaxValue, float.MaxValue);
														} else {			
																sGolpe.Play ();
														}
												}
										} else {
												if (PlayerPrefs.GetInt ("SoundEffects") == 1) {			
														SoundManager.PlaySFX (SoundManager.LoadFromGroup ("MujerGolpeada"), false, 0, float.MaxValue, float.MaxValue);
												}
										}
								} else {
										if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
												if (UnityEngine.Random.Range (0, 4) == 3) {		
														SoundManager.PlaySFX (SoundManager.LoadFromGroup ("Noqueo"), false, 0, float.MaxValue, float.MaxValue);
												} else {			
														sGolpe.Play ();
												}
										}
								}
						} else if (tag == "Jugador2") {
								PlayerPrefs.SetInt ("GolpesDone", PlayerPrefs.GetInt ("GolpesDone") + 1);
								PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")+1);
								marcadorTiempo.hits++;
								levelSystem.setLevel (1, 1, 20, 1);
								jTickets.setTicket (2, 1, 1000);
								if (!sGolpe.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
										if (UnityEngine.Random.Range (0, 4) == 3) {		
												SoundManager.PlaySFX (SoundManager.LoadFromGroup ("Noqueo"), false, 0, float.MaxValue, float.MaxValue);
										} else {			
												sGolpe.Play ();
										}
								}
						}
			
				} else {
						// The range stops before the last clip, which is kept for the knockout
						// sound in noquear. Both this array and sonidosPatada need at least one
						// clip, because indexing an empty array throws.
						sPatada.clip = sonidosNoqueo [UnityEngine.Random.Range (0, sonidosNoqueo.Length - 1)];
						if (!sPatada.isPlaying) {
								if (tag == "Jugador1") {
										if (PlayerPrefs.GetInt ("idPlayer") != 0 || PlayerPrefs.GetInt ("Sexo") == 0) {
				
												if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
														sPatada.Play ();
												}
										} else {
												if (PlayerPrefs.GetInt ("SoundEffects") == 1) {			
														SoundManager.PlaySFX (SoundManager.LoadFromGroup ("MujerGolpeada"), false, 0, float.MaxValue, float.MaxValue);
												}
										}
								} else {
										if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
												sPatada.Play ();
										}
								}
						}
				}
		
				health -= damage;
				//Barra
				bDamage = bDamage + damage / KMaxHealth;
				if (health <= 0) {
						print ("debería noquear ");
						bDamage = 1;
						noquear (0);
				}
		
				shake.ShakeDamage (damage);
				bInd.transform.localScale = new Vector2 (bDamage, 1);
				// The energy bar is written only while it is above 0. After a knockout empties it,
				// it stays empty until Desnoqueado refills it.
				if (energyBar.BarProgress > 0) {
						energyBar.BarProgress = 1 - bDamage;
				}
		
				// The check runs before the increment, so with a threshold of 7 the first blood
				// appears on the 8th hit and then every 7th hit after that, because contador
				// restarts at 0 and is bumped to 1 on the same hit.
				if (contador >= toGetKnockedOut) {
						Sangrar ();
						contador = 0;
				}
				contador++;
				if (marcadorTiempo.validGol) {
						
						// Random.Range with ints excludes the upper bound, so this picks from
						// level to 10 and fires with chance 1/(11 - level). Level 10 always
						// answers back, level 7 has a 1 in 4 chance, and level 0 has a 1 in 11
						// chance.
						if (UnityEngine.Random.Range (level, 11) == level) {
								Patear2 ();
						}
						if (UnityEngine.Random.Range (level, 11) == level) {
								Punch ();
						}
				}
				// Coins are awarded only for hits on Jugador2 that deal less than 20 damage.
				if (gameObject.tag == "Jugador2" && damage < 20) {		
						marcadorTiempo.Monedas (1, true);	
				}
		
				contadorGolpes++;	
				animator.Play ("Golpeado");

				//Barra

				if (!animHits) {
						bInd.GetComponent<SpriteRenderer> ().enabled = true;
						animBarra.SetTrigger ("danar");
			
						Invoke ("CountDamage", 2);
						animHits = true;
			
				}
		}

		private void CountDamage ()
		{
				// This ends the indicator burst. It clears animHits so that the next hit can start
				// a new one.
				animBarra.SetTrigger ("stop");
				animHits = false;
				bInd.GetComponent<SpriteRenderer> ().enabled = false;
		}
		//metodos
		public void Boost (int index)
		{//Funcion boost
				switch (index) {
				case 1:
						// Index 1 restarts the power bar at 10. Indexes 3 and 4 add 10 x 0.2 = 2
						// to speed and 10 x 115 = 1150 to the jump force. Unlike Rebuff, these add
						// on top of what is already there.
						barra.inicio (10, true);
						break;
				case 2:
						barra.fullPower3Auto ();
						break;

				case 3: 
						velocidad = 10;
						baseVelocidad = baseVelocidad + velocidad * factorVelocidad;
						break;
				case 4:
						salto = 10;
						fuerzaSalto = fuerzaSalto + salto * factorFuerza;
						break;
				}
		}

		//Finciones de boost
		public void Rebuff (int xspeed, int xjump, int xpower, int xPunch, float scale)
		{
				// The base values are restored first so that repeated calls replace the earlier
				// buff instead of stacking on it. For example, xspeed 10 gives 2 + 10 x 0.2 = 4
				// every time this runs.
				baseVelocidad = 2;
				fuerzaSalto = 4790;

				velocidad = xspeed;
				baseVelocidad = baseVelocidad + velocidad * factorVelocidad;
				salto = xjump;
				fuerzaSalto = fuerzaSalto + salto * factorFuerza;
				barra.inicio (xpower, true);
				punch = xPunch;
				print ("Rebuff " + xpower);
				if (gameObject.tag == "Jugador1") {
						// Jugador1 adds scale to x. The other side subtracts it, which enlarges a
						// negative x.
						transform.localScale = new Vector2 (transform.localScale.x + scale, transform.localScale.y + scale);
				} else {
						transform.localScale = new Vector2 (transform.localScale.x - scale, transform.localScale.y + scale);
				}
		}

		//Operación para obtener las stats del personaje, apartir de el menú de selección

		private void ObtenertEstadisticas ()
		{
				if (gameObject.tag == "Jugador1") {

						// On the first run, the player gets 10 in every stat, and below that a
						// bonus of 2 to power and a full third power. Tutorial phase 6 also gets
						// the bonus.
						if (!PlayerPrefs.HasKey ("FirstTime")) {
								prop.speed = 10;
								prop.jump = 10;
								prop.kick = 10;
								prop.punch = 10;
								prop.health = 10;
								velocidad = prop.speed;
								salto = prop.jump;
								pateo = prop.kick;
								punch = prop.punch;
								resistence = prop.health;

						} else {
								// For computer 14, the player's speed stat is divided by 4.5, so 9
								// becomes 2.
								if (PlayerPrefs.GetInt ("idComputer") == 14) {
										velocidad = prop.speed / 4.5f;
								} else
										velocidad = prop.speed;
								salto = prop.jump;
								pateo = prop.kick;
								punch = prop.punch;
								resistence = prop.health;
						}
						maxHealth += resistence * 10;
						health = maxHealth;
						gameObject.AddComponent<BarraPower> ();
						barra = GetComponent<BarraPower> ();
						//Tuto

						if (!PlayerPrefs.HasKey ("FirstTime") || PlayerPrefs.GetInt ("TutorialFase") == 6) {
								barra.inicio (prop.power + 2, false);
								barra.fullPower3Auto ();
						} else {
								barra.inicio (prop.power, false);	
						}
						//Barra
						bHeal = GameObject.FindGameObjectWithTag ("b1Heal");
						energyBar = bHeal.GetComponent<_2dxFX_EnergyBar> ();
						bInd = GameObject.FindGameObjectWithTag ("bInd1");
						animBarra = bInd.GetComponent<Animator> ();
				} else {
						// Outside game mode 0, the AI level is drawn from 7 to 10. In mode 1,
						// arcade progress of at least 9 forces level 10.
						if (PlayerPrefs.GetInt ("GameMode") != 0) {
								level = UnityEngine.Random.Range (7, 11);
						} else {
				
								level = prop.level;
						}
						gameObject.AddComponent<BarraPower> ();
						barra = GetComponent<BarraPower> ();
						barra.inicio (prop.power, true);
						barra.carga = true;
						gameObject.AddComponent<AI_Noob> ();
						ai = GetComponent<AI_Noob> ();
						ai.ai = true;
						ai.start = true;
						personajes.ai = ai;
						if (PlayerPrefs.GetInt ("GameMode") == 1) {
								objArcade = GameObject.FindGameObjectWithTag ("Arcade");
								arcade = objArcade.GetComponent<ArcadeRol> ();
								if (arcade.avance >= 9) {
										level = 10;
								}
						}
						// The first run and tutorial phases 3 and 7 give the AI 1 in every stat
						// and no extra health, so maxHealth stays at 100.
						if (!PlayerPrefs.HasKey ("FirstTime") || PlayerPrefs.GetInt ("TutorialFase") == 3 || PlayerPrefs.GetInt ("TutorialFase") == 7) {
								prop.speed = 1;
								prop.jump = 1;
								prop.kick = 1;
								prop.punch = 1;
								prop.health = 0;
								prop.level = 0;
								velocidad = prop.speed;
								salto = prop.jump;
								pateo = prop.kick;
								punch = prop.punch;
								resistence = prop.health;
								
						} else {
								if(PlayerPrefs.GetInt("idComputer")==24){//Para el robot volador
									prop.speed=20;
								}
								velocidad = prop.speed;
								salto = prop.jump;
								pateo = prop.kick;
								punch = prop.punch;
								resistence = prop.health;
						}
						maxHealth += resistence * 10;
						health = maxHealth;
						aiPlayer = true;
						//Barra
						bHeal = GameObject.FindGameObjectWithTag ("b2Heal");
						energyBar = bHeal.GetComponent<_2dxFX_EnergyBar> ();
						bInd = GameObject.FindGameObjectWithTag ("bInd2");
						animBarra = bInd.GetComponent<Animator> ();
						//Caja sorpresa
						if(prop.id==65){//Mario Pro (Muchas bolitas)
							gameObject.AddComponent<Bullet>();
						}
						// These boxers raise the uppercut arm twice: first after 7 to 13 seconds,
						// then 5 to 9 seconds after that.
						if (prop.id == 76 || prop.id == 115 || prop.id == 116 || prop.id == 8) {
								randomBox = UnityEngine.Random.Range (7, 14);
								Invoke ("animUpperCutBoxeador", randomBox);
								Invoke ("animUpperCutBoxeador", randomBox + UnityEngine.Random.Range (5, 10));
						}
				}
				// KMaxHealth is captured only once the resistance bonus is in, for example 100 +
				// 10 x 10 = 200. Every damage fraction and the refill after a knockout are
				// measured against it, so it has to be set before any damage arrives.
				KMaxHealth = maxHealth;
				// factorFuerza and factorVelocidad must already be set, which Start does before
				// this call. A jump stat of 10 gives 4790 + 10 x 115 = 5940, and a speed of 10
				// gives 2 + 10 x 0.2 = 4.
				fuerzaSalto = fuerzaSalto + salto * factorFuerza;
		
				baseVelocidad = baseVelocidad + velocidad * factorVelocidad;
				// testVel keeps the speed from setup so that deBuff can restore it.
				testVel = baseVelocidad;
				print ("Base velocidad  " + fuerzaSalto);
				if (gameObject.tag == "Jugador1") {
						loadAvatar.enabled=true;
						if(loadAvatar){
							loadAvatar.ChangePlayer(prop.id);
						}
				}else{
						loadAvatar.enabled=false;
						
				}
				
		}
		//Metodo de movimiento de personajes
		public void Mover (int direccion)
		{
				// When play is blocked, only the AI has its moving flag cleared. The player's flag
				// is left as it is.
				if (!marcadorTiempo.canPlayPlayer) {
						if (aiPlayer)
								movingPlayerP2 = false;
						return;
				}
		
				if(doingPower)
					return;
				if (aiPlayer) {
						movingPlayerP2 = true;
				} else {
						movingPlayerP1 = true;
				}
		
		
				// During the kick effect, speed is divided by 4 whether or not the character is
				// knocked out. Otherwise a knocked-out character moves at a third of normal speed.
				if (!kikeEffect) {
						// A direction of 1 moves left. Any other value moves right. The movement
						// is measured along the main camera's axes.
						if (direccion == 1) {
								transform.Translate (-Vector3.right * baseVelocidad * Time.deltaTime / (noqueado ? 3 : 1), Camera.main.transform);
						} else {
								transform.Translate (Vector3.right * baseVelocidad * Time.deltaTime / (noqueado ? 3 : 1), Camera.main.transform);
						}
				} else {
						if (direccion == 1) {
								transform.Translate (-Vector3.right * baseVelocidad * Time.deltaTime / 4, Camera.main.transform);
						} else {
								transform.Translate (Vector3.right * baseVelocidad * Time.deltaTime / 4, Camera.main.transform);
						}
				}
				if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("caminar")) {
						animator.SetBool ("caminando", true);
				}
		}

		//Método y animación para saltar//
		public void Saltar ()
		{
				if(doingPower)
					return;
				// puedeSaltar is set again only by touching a "plataforma" collider. bandera
				// returns 0.2 seconds later through actSaltar. Together they stop a second jump in
				// the air.
				if (!puedeSaltar || !bandera) {
						return;
				}
		
				// A jump is only allowed while the gravity scale is exactly 1. Any other value
				// blocks it.
				if (GetComponent<Rigidbody2D> ().gravityScale != 1) {//Bloquea si no esta en Z 
						return;
				}
				bandera = false;
				puedeSaltar = false;
				// cansancio is 1 normally, 2 while knocked out and 3 during the kick effect. A
				// force of 5940 becomes 2970 or 1980.
				gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, fuerzaSalto / cansancio));
				barra.AumentarPower (1);
				animator.Play ("Brincar");
				Invoke ("actSaltar", 0.2f);
		}

		private void actSaltar ()
		{
				bandera = true;
		}

		private void vidaCombo ()
		{
				countCombo = 0;
		}

		private void cancelCombo ()
		{
				vidaCombo ();
		}
		
		//Metodo que se encarga de hacer los ataques (combos) dependiendo de si el jugador 
		//tiene arma o no
	
		public void Punch ()
		{
				if (doingPower)
						return;
				if (golpeando)
						return;
				// With the iron pack, each step needs layer 1 to be in the "Vacio" state. A press
				// made too early is dropped, but the character is still marked as punching.
				if (arma) {
						if (countCombo == 0) {
								// The combo count returns to 0 one second after the first blow
								// with the pack, or 0.7 seconds without it. Later steps must land
								// inside that window.
								Invoke ("vidaCombo", 1);
								if (animator.GetCurrentAnimatorStateInfo (1).IsName ("Vacio")) {
										animator.SetTrigger ("combo1");
										countCombo = 1;
								}
						} else if (countCombo == 1) {
								if (animator.GetCurrentAnimatorStateInfo (1).IsName ("Vacio")) {
										animator.SetTrigger ("combo2");
										countCombo = 2;
								}
						} else if (countCombo == 2) {
								if (animator.GetCurrentAnimatorStateInfo (1).IsName ("Vacio")) {
										animator.SetTrigger ("combo3");
										countCombo = 3;
										countCombo = 0;
								}
						}
				} else {
						if (countCombo == 0) {
								Invoke ("vidaCombo", 0.7f);
								countCombo = 1;
								animator.Play ("golpeRapido");				
						} else if (countCombo == 1) {
								countCombo = 2;
								animator.Play ("golpeRapido2");
						} else if (countCombo == 2) {
								countCombo = 3;
								animator.Play ("upperCutSmall");
						}
				}
				golpeando = true;
		 
				if (gameObject.tag == "Jugador1") {
						// The Punch component on child "bd1" is looked up on first use and cached.
						if (!punchPlayer) {
								punchPlayer = transform.FindChild ("bd1").GetComponent<Punch> ();
						}
						punchPlayer.checkCombo ();
				}
				// golpeando blocks new punches until this runs.
				Invoke ("resetPunch", 0.1f); //El personaje queda libre para seguir golpeando despues de 0.1 seg.
				SonidosPateo ();
		}

		public void resetPunch ()
		{
				golpeando = false;
		}
		
		//Patear
		//Metodo que se encarga de hacer la animación cuando el jugador 1 patea.
		public void dPatear ()
		{
				if (doingPower || noqueado)
						return;
				// countDownP1 on the shared ball component is the kick cooldown. It is cleared
				// 0.25 seconds later by ActPateoP1.
				if (balonCollisions.countDownP1) {
						return;
				}
				pateaP1 = true; 
				balonCollisions.countDownP1 = true;
				Invoke ("ActPateoP1", 0.25f); //Pasado 0.25 segundos se recupera la tecla de pateo
				gameObject.GetComponent<Animator> ().Play ("Patear");
				barra.AumentarPower (1);
				SonidosPateo ();
		}

		private void SonidosPateo ()
		{
				sPatada.clip = sonidosPatada [UnityEngine.Random.Range (0, sonidosPatada.Length)];
				if (!sPatada.isPlaying && PlayerPrefs.GetInt ("SoundEffects") == 1) {
						sPatada.Play ();
				}
		}

		//Recupera la tecla de pateo
		private void ActPateoP1 ()
		{
				pateaP1 = false;
				balonCollisions.countDownP1 = false;
		}
		/// <summary>
		/// Patea para el jugador dos.
		/// </summary>
		public void Patear2 ()
		{
				if (doingPower || noqueado)
						return;
				pateaP2 = true;
				if (balonCollisions.countDownP2) {
						return;
				}
				balonCollisions.countDownP2 = true;
				Invoke ("ActPateoP2", 0.25f); //Pasado 0.25 segundos se recupera la tecla de pateo
				gameObject.GetComponent<Animator> ().Play ("Patear");
				barra.AumentarPower (1);
				SonidosPateo ();

		 
		}

		private void ActPateoP2 ()
		{
				pateaP2 = false;
				balonCollisions.countDownP2 = false;
		}

		/// <summary>
		/// Se manda a llamar poniendolo en la animación para que se aplica el bonus al mover al balon 
		/// </summary>
		public void OndasEffect ()
		{
				kikeEffect = true;
				cansancio = 3;
		}

		public void Recuperacion ()
		{
				if (noqueado) {
						cansancio = 2;
				} else {
						cansancio = 1;
				}
				kikeEffect = false;
		}

		void Update ()
		{	
				// cansancio is recomputed every frame except while the kick effect is on. Without
				// that exception, the 3 set in OndasEffect would be overwritten before the next
				// jump. Recuperacion ends the effect.
				if (!kikeEffect) {
						if (noqueado) {
								cansancio = 2;
						} else {
								cansancio = 1;
						}
				}
				if (gameObject.tag == "Jugador1") {
						if (PlayerPrefs.GetInt ("ActBoostKO") == 1) {
								manoUpperCut.gameObject.SetActive (true);
						}else{
								manoUpperCut.gameObject.SetActive (false);
							
						}
						if(barra){
							
								// A power number of 0 or less shows sprite 4.
								if (barra.numPower > 0) {
										control.setPowerSprite (barra.numPower);
								} else {
										control.setPowerSprite (4);
								}
						}
						 }
		}

		public void activaPoder3 ()
		{
				// power3Auto makes this take effect once per character.
				if(power3Auto)
						return;
				power3Auto=true;
				// With the aura showing, the bar is filled instead. Otherwise the third power
				// fires at once and is flagged as the direct trigger.
				if (aura.activeInHierarchy) {
						barra.fullPower3Auto ();
						esHuevoPascua = false;
				} else {
						esHuevoPascua = true;
						poder3.triggerPower ();
						nPoder=3;
				}
		}

		private void Buff ()
		{
				baseVelocidad += 1.5f;
				fuerzaSalto += 1000;
				pateo = pateo + 8;
				punch = punch + 8;
				if (gameObject.tag == "Jugador1") {
						// The opponent loses 3 kick while the buff lasts. deBuff gives it back
						// after 10 seconds.
						personajes.p2.pateo -= 3;
				} else {
						personajes.p1.pateo -= 3;
				}
				SoundManager.PlaySFX ("PowerUp", false, 0, float.MaxValue, float.MaxValue, new Vector3 ());
				StartCoroutine ("deBuff");
				Metamorfosis ();
		}

		private void Metamorfosis ()
		{	
				int cicle = 4;
				// This runs four growth steps in total. On the fourth call metamorphTime reaches
				// 4, and the CancelInvoke below drops the call that was just scheduled. The total
				// growth is 4 x 0.1 = 0.4, which is the amount deBuff later takes back.
				if (metamorphTime <= cicle) {
						// An x of at least 1 is grown by adding. Any smaller x is grown by
						// subtracting, which widens it when it is negative. Both branches grow y.
						if (transform.localScale.x >= 1) {
								transform.localScale = new Vector3 (transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, transform.localScale.z);
						} else {
								transform.localScale = new Vector3 (transform.localScale.x - 0.1f, transform.localScale.y + 0.1f, transform.localScale.z);
						}
						Invoke ("Metamorfosis", 0.15f);
						metamorphTime++;
				}
				if (metamorphTime >= cicle) {
						CancelInvoke ("Metamorfosis");
						metamorphTime = 0;
				}
		
		
		}

		private IEnumerator deBuff ()
		{
				yield return new WaitForSeconds (10);
				// Speed returns to the value from setup instead of being lowered by 1.5. Any other
				// speed change made during the 10 seconds is therefore undone too. Kick and punch
				// likewise return to the prop values.
				baseVelocidad = testVel;
				fuerzaSalto -= 1000;
				pateo = prop.kick;
				punch = prop.punch;
				if (gameObject.tag == "Jugador1") {
						personajes.p2.pateo += 3;
				} else {
						personajes.p1.pateo += 3;
				}
				if (transform.localScale.x >= 1) {
						transform.localScale = new Vector3 (transform.localScale.x - 0.4f, transform.localScale.y - 0.4f, transform.localScale.z);
				} else {
						transform.localScale = new Vector3 (transform.localScale.x + 0.4f, transform.localScale.y - 0.4f, transform.localScale.z);
				}
		}

		private void actBuff ()
		{
				upBuff = false;
		}
		//Detector de colisiones
		void OnCollisionEnter2D (Collision2D coll)
		{
				if (coll.gameObject.tag == "plataforma") {
						puedeSaltar = true;
				}
				// upBuff blocks repeat contacts with the same mushroom for 0.1 seconds, so that it
				// grants one Buff.
				if (coll.gameObject.tag == "Hongo" && !upBuff) {
						Destroy (coll.gameObject);
						upBuff = true;
						Invoke ("actBuff", 0.1f);
						Buff ();
				}	
		
				// hongo is only ever set to 1 here, so the yellow block responds once for each
				// character.
				if (coll.gameObject.tag == "bloqueAmarillo" && hongo == 0) {
						coll.gameObject.GetComponent<Animator> ().SetTrigger ("BloqueOff");
						personajes.unicos.Hongo ();
						hongo = 1;
				}
		}//OnCollision
}
