/*
 * Turns touch and keyboard input into actions of player one's Jugador and keeps the on-screen
 * button sprites and label colours in step with it. Each frame, Update hit-tests every touch
 * against the left and right buttons, then walks or dashes the player, and turns those buttons off
 * when nothing presses them; the other buttons call the public d… and Up… methods. Two hidden
 * input sequences run alongside, counted by sumaToque and combo. When one completes, it spawns an
 * egg effect and grants a power or sets PlayerPrefs flags. Tutorial progress, read from
 * PlayerPrefs and the Tutorial object, decides at Start which buttons show and is advanced through
 * nextStep.
 */
using UnityEngine;



public class ControlPlayer : MonoBehaviour
{

    public Collider2D boton;
    private SpriteRenderer botRender;
    public Sprite botOff;
    public Sprite botOn;
    private int idbot;
    float timeToFade;
    private float timeLatido = .2f;
    private int beats = 2;
    private float timeBetweenBeats = .8f;
    private bool latiendo = true;
    private int latidos;
    /// <summary>
    /// Progress through the Pascua2 sequence (left tap, left tap, right tap, punch, kick), counting
    /// 1 to 5; any out-of-order step sets it back to 0.
    /// </summary>
    private int sumaToque;
    /// <summary>
    /// Set to 1 once the Pascua2 sequence has fired, so it fires at most once per instance of this
    /// component.
    /// </summary>
    private int activaPoder3;

    public bool press;
    public bool useKick;
    public bool usePower;
    public bool useDash;
    public bool usePunch;
    public Camera camara;
    public SpriteRenderer btnAtras;
    public SpriteRenderer btnAdelante;
    public SpriteRenderer btnSaltar;
    public SpriteRenderer btnPower;
    public SpriteRenderer btnPatear;
    public SpriteRenderer btnPunch;
    private int stateCaminar; //verifica si esta activo boton de caminar
    private int tapCount;

    private Sprite[] CargarBotonesOn;
    private Sprite[] CargarBotonesOff;

    public CrearPersonajes personajes;
    private Jugador control;

    private int dirAnterior;
    public bool pressPower;

    private GameObject actualBoton;
    bool doubleTapD;			// Boolean to consider a double tap
    int direccionTap;			//1: left   2: right
    public bool start;
    private GameObject huevoPascua;
    /// <summary>
    /// Time at which a lone left touch began while combo was 0; 0 means no press is being timed.
    /// </summary>
    private float startTime;
    private float timePressed;
    /// <summary>
    /// Progress through the Pascua3 sequence: 1 after holding left for 1.5 s, 2 after a right tap,
    /// then one more per punch until 5.
    /// </summary>
    private int combo;
    private int actPascua3;

    private GameObject piojo;
    private Animator piojoAnimator;
    private bool jumping;
    private bool kicking;
    private bool cheater;

    [Header("Idioma")]
    public tk2dTextMesh txtLeft;
    [Header("Idioma")]
    public tk2dTextMesh txtRight;
    [Header("Idioma")]
    public tk2dTextMesh txtPower;
    [Header("Idioma")]
    public tk2dTextMesh txtPunch;
    [Header("Idioma")]
    public tk2dTextMesh txtKick;
    [Header("Idioma")]
    public tk2dTextMesh txtJump;
    [Header("Idioma")]
    public tk2dTextMesh txtTutoText;

    /// <summary>
    /// True during the one-second gap after a tutorial step while the hint is hidden; auxTutorial
    /// ignores presses then.
    /// </summary>
    bool activeButtons;
    bool threeSteps;

    private Animator animPlayer1;

    public MarcadorTiempo marcadorTiempo;

    private Tutorial tutorial;
    /// <summary>
    /// True while tutorial step 1 is pending; lets setPowerSprite show the power alert once.
    /// </summary>
    bool tuto;
    //variables para verificar los controles durante el tutorial
    bool canDash = true;
    GameObject alerta;
    GameObject mano;
    bool auxPowerTuto;
    /// <summary>
    /// Next tutorial step that nextStep will accept; -1 until the first call.
    /// </summary>
    private int tutorialStep = -1;

    void Start()
    {
        sumaToque = 0;
        // Later code picks sprites by index: On 0 right, 1 left, 2 kick, 3 to 5 power states, 6
        // jump; Off 0 right, 1 left, 2 kick, 3 jump, 4 power.
        CargarBotonesOn = Resources.LoadAll<Sprite>("FinalSoccer/Juego/Controles/On");
        CargarBotonesOff = Resources.LoadAll<Sprite>("FinalSoccer/Juego/Controles/Off");
        btnPunch = GameObject.FindGameObjectWithTag("btnPunch").GetComponent<SpriteRenderer>();
        control = personajes.jugador1.GetComponent<Jugador>();
        animPlayer1 = control.GetComponent<Animator>();
        useKick = true;
        usePower=false;
        //checamos en que fase del tutorial vamos para desactivar y/o activar los botones necesarios
        switch (PlayerPrefs.GetInt("TutorialFase"))
        {
            case 0:
                personajes.p2.gameObject.SetActive(false);
                btnSaltar.gameObject.SetActive(false);
                btnPower.gameObject.SetActive(false);
                btnPatear.gameObject.SetActive(false);
                        btnPunch.gameObject.SetActive(false);
                break;
            case 1:
                personajes.p2.gameObject.SetActive(false);
                btnPower.gameObject.SetActive(false);
                btnPunch.gameObject.SetActive(false);
                btnPatear.gameObject.SetActive(false);
                break;
            case 2:
                personajes.p2.gameObject.SetActive(false);
                btnPunch.gameObject.SetActive(false);
                btnPower.gameObject.SetActive(false);
                break;
            case 3:
                personajes.p2.doingPower = true;
                btnPower.gameObject.SetActive(false);
                btnSaltar.gameObject.SetActive(false);

                marcadorTiempo.balon.GetComponent<Rigidbody2D>().isKinematic = true;

                break;
            case 4:
                personajes.p2.gameObject.SetActive(false);
                personajes.p2.doingPower = true;
                btnSaltar.gameObject.SetActive(false);
                btnPatear.gameObject.SetActive(false);
                btnPunch.gameObject.SetActive(false);
                marcadorTiempo.balon.GetComponent<Rigidbody2D>().isKinematic = true;
                break;
            case 5:
                personajes.p2.gameObject.SetActive(false);
                personajes.p2.doingPower = true;
                btnSaltar.gameObject.SetActive(false);
                btnPatear.gameObject.SetActive(false);
                btnPunch.gameObject.SetActive(false);
                marcadorTiempo.balon.GetComponent<Rigidbody2D>().isKinematic = true;
                break;
            case 6:
                personajes.p2.doingPower = true;
                btnSaltar.gameObject.SetActive(false);
                btnPatear.gameObject.SetActive(false);
                btnPunch.gameObject.SetActive(false);
                marcadorTiempo.balon.GetComponent<Rigidbody2D>().isKinematic = true;
                break;
        }
        
        tutorial = GameObject.FindGameObjectWithTag("Tutorial").GetComponent<Tutorial>();
        // A getPaso(1) of 0 means the power step is still pending, which arms the one-time power
        // alert.
        if (tutorial.getPaso(1) == 0)
        {
            tuto = true;
        }

        text = (string)Idioma.instance.idioma["buttons"]["left"];
    }

    void dash(int dir)
    {
        // Skipped while control.doingPower is set.
        if (control.doingPower)
            return;
        SoundManager.PlaySFX("vdashfx", false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck, 0, 1f);

		// Moves in the main camera's frame at velocidad*5*dir units per second, for this one frame
		// only. With velocidad 4 and dir -1 that is 20 units per second to the left, about 0.33
		// units at 60 frames per second.
		control.gameObject.transform.Translate(Vector3.right * ((control.velocidad * 50f / 10f) * dir) * Time.deltaTime, Camera.main.transform);
    }
    void RecuperarDash()
    {
        canDash = true;
    }

    /// <summary>
    /// Needs repeated taps in one direction. A tap in a new direction only records it, the next tap
    /// only stamps the time, and a further tap within 0.5 s of that stamp sets doubleTapD. For
    /// example, right taps at 3.0, 3.3 and 3.6 s dash on the third.
    /// </summary>
    void CheckDobleTap(int direccion)		//Verifies if double tap has been made
    {
        // Taps during the 0.3 s dash cooldown are dropped entirely, not even stamped.
        if (!canDash)
            return;
        if (dirAnterior != direccion)
        {
            dirAnterior = direccion;
            return;
        }

        if (Time.time < _doubleTapTimeD + 0.5f)
        {

            doubleTapD = true;

        }
        _doubleTapTimeD = Time.time;
        direccionTap = direccion;

    }
    void latir()
    {
        timeToFade = timeLatido;
        latiendo = true;
    }

    /// <summary>
    /// oldtext caches the last left label so the button texts are rewritten only when the language
    /// changes.
    /// </summary>
    string text = string.Empty, oldtext = string.Empty;

    void Update()
    {
        text = (string)Idioma.instance.idioma["buttons"]["left"];
        if (text != oldtext)
        {
            oldtext = text;
            txtLeft.text = text;
            txtRight.text = (string)Idioma.instance.idioma["buttons"]["right"];
            txtPower.text = (string)Idioma.instance.idioma["buttons"]["power"];
            txtKick.text = (string)Idioma.instance.idioma["buttons"]["kick"];
            txtJump.text = (string)Idioma.instance.idioma["buttons"]["jump"];
            txtPunch.text = (string)Idioma.instance.idioma["buttons"]["punch"];
        }
        // Button labels still update, but input is ignored before start is set and while the game
        // is paused, including the tutorial power alert that sets timeScale to 0.
        if (!start || Time.timeScale == 0)
            return;
        // doubleTapD and stateCaminar describe only this frame; stateCaminar 1 means some touch is
        // on a walk button.
        doubleTapD = false;
        stateCaminar = 0;
        //dpad derecho
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch tap = Input.touches [i];
            Vector3 nueva = camara.ScreenToWorldPoint(tap.position);
            Vector2 point = new Vector2(nueva.x, nueva.y);
            // atras
            if (btnAtras.gameObject.GetComponent<Collider2D>() == Physics2D.OverlapPoint(point))
            {
                stateCaminar = 1;

                if (btnAtras.sprite.name != "btnAtrasOn")
                {
                    btnAtras.sprite = CargarBotonesOn[1];
                    txtLeft.color = Color.white;
                }



                if (btnAdelante.sprite.name == "btnAdelanteOn")
                {
                    btnAdelante.sprite = CargarBotonesOff[0];
                    txtRight.color = Color.black;
                }
                if (Input.GetTouch(i).phase == TouchPhase.Began && tapCount == 0)
                {
                    tapCount = 1;
                }

                control.Mover(1);
                // Sequence steps only count on the frame a lone touch begins, so a held finger or
                // a second finger does not advance them.
                if (Input.touchCount == 1 && tap.phase == TouchPhase.Began)
                {
                    CheckDobleTap(1);
                    if (combo == 0)
                    {
                        startTime = Time.time;
                    }
                    else
                    {
                        resetPascua3();
                    }
                    // A left tap is step one or two of Pascua2. The first one schedules a reset in
                    // 2 s, so the whole sequence must finish within that window.
                    if (sumaToque == 0)
                    {
                        Pascua2();
                        Invoke("resetPascua2", 2);
                    }
                    else if (sumaToque == 1)
                    {
                        Pascua2();
                    }
                    else
                    {
                        resetPascua2();
                    }
                }
            }
            // adelante
            else if (btnAdelante.gameObject.GetComponent<Collider2D>() == Physics2D.OverlapPoint(point))
            {

                stateCaminar = 1;


                if (btnAdelante.sprite.name != "btnAdelanteOn")
                {
                    btnAdelante.sprite = CargarBotonesOn[0];
                    txtRight.color = Color.white;
                }
                if (btnAtras.sprite.name == "btnAtrasOn")
                {
                    btnAtras.sprite = CargarBotonesOff[1];
                    txtLeft.color = Color.black;
                }
                if (Input.GetTouch(i).phase == TouchPhase.Began && tapCount == 0)
                {
                    tapCount = 1;
                }

                control.Mover(2);
                if (Input.touchCount == 1 && tap.phase == TouchPhase.Began)
                {
                    CheckDobleTap(2);
                    // A right tap is step three of Pascua2 and moves combo from 1 to 2; anything
                    // else resets the matching sequence.
                    if (sumaToque == 2)
                    {
                        Pascua2();
                        print("paso3");
                    }
                    else
                    {
                        resetPascua2();
                    }
                    if (combo == 1)
                    {
                        combo = 2;
                        print("Paso 3");
                    }
                    else
                    {
                        resetPascua3();
                    }
                }
            }
            else if (Input.touchCount >= 1 && stateCaminar != 1)
            {
                if (btnAtras.sprite.name == "btnAtrasOn")
                {
                    stateCaminar = 0;
                    btnAtras.sprite = CargarBotonesOff[1];
                    txtLeft.color = Color.black;

                }
                if (btnAdelante.sprite.name == "btnAdelanteOn")
                {
                    stateCaminar = 0;
                    btnAdelante.sprite = CargarBotonesOff[0];
                    txtRight.color = Color.black;
                }
                control.movingPlayerP1 = false;

            }
            // Releasing on the left button at least 1.5 s after a combo-0 start sets combo to 1. A
            // reset is scheduled 2 s later either way, so the right tap must follow quickly.
            if (tap.phase == TouchPhase.Ended || tap.phase == TouchPhase.Canceled)
            {
                if (btnAtras.gameObject.GetComponent<Collider2D>() == Physics2D.OverlapPoint(point) && startTime > 0)
                {
                    timePressed = Time.time - startTime;
                    if (timePressed >= 1.5f)
                    {
                        timePressed = 0;
                        startTime = 0;
                        combo = 1;
                        print("Paso 2");
                    }
                    else
                    {
                        timePressed = 0;
                        startTime = 0;
                    }
                    Invoke("resetPascua3", 2);

                }
            }
        }
        // With no touches, lit walk buttons are turned off and movement stops; caminando is
        // cleared only when the animator's current state is not caminar.
        if (Input.touchCount == 0)
        {
            bool botonApagado = false;
            if (btnAtras.sprite.name == "btnAtrasOn")
            {

                btnAtras.sprite = CargarBotonesOff[1];
                txtLeft.color = Color.black;
                stateCaminar = 0;
                botonApagado = true;
            }
            if (btnAdelante.sprite.name == "btnAdelanteOn")
            {
                btnAdelante.sprite = CargarBotonesOff[0];
                txtRight.color = Color.black;
                stateCaminar = 0;
                botonApagado = true;
            }
            if (botonApagado)
            {
                control.movingPlayerP1 = false;
                if (!animPlayer1.GetCurrentAnimatorStateInfo(0).IsName("caminar"))
                {
                    animPlayer1.SetBool("caminando", false);
                }
            }
        }
        // direccionTap 1 is left, so it dashes with dir -1. useKick is turned off and the next
        // dash waits 0.3 s for RecuperarDash.
        if (this.doubleTapD)
        {
            if (direccionTap == 1)
            {

                dash(-1);
            }
            else
            {
                dash(1);

            }
            useKick = false;
            canDash = false;
            Invoke("RecuperarDash", .3f);
        }

        // Keyboard fallbacks use GetKey, so each fires every frame while the key is held,
        // including punch and UpPower.
        if (Input.GetKey("a"))
        {
            control.Mover(1);
        }
        if (Input.GetKey("d"))
        {
            control.Mover(2);
        }
        if (Input.GetKey("h") || Input.GetKey("s"))
        {
            UpPower();
        }
        if (Input.GetKey("j"))
        {
            accion();
        }
        if (Input.GetKey("k"))
        {
            control.dPatear();
        }
        if (Input.GetKey("space") || Input.GetKey("w"))
        {
            control.Saltar();
        }
    }

    /// <summary>
    /// CancelInvoke drops a pending 2 s reset so it cannot cut into a sequence started later.
    /// </summary>
    void resetPascua2()
    {
        sumaToque = 0;
        CancelInvoke("resetPascua2");
    }
    void Pascua2()
    {
        sumaToque++;
        // Fires on the fifth correct step, once, calling control.activaPoder3 and spawning the
        // egg.
        if (sumaToque == 5 && activaPoder3 == 0)
        {
            print("Activar KO");
            activaPoder3 = 1;
            control.activaPoder3();
            huevo();
        }
    }
    /// <summary>
    /// Also clears the held-left timing, so a press in progress no longer counts toward combo 1.
    /// </summary>
    void resetPascua3()
    {
        combo = 0;
        startTime = 0;
        timePressed = 0;
        CancelInvoke("resetPascua3");
    }
    void Pascua3()
    {
        combo++;
        print("Combo " + combo);
        // Reaching 5 takes three punches after combo 2. The two PlayerPrefs flags are what
        // CollisionKO checks on its next hit, and nothing happens if ActBoostKO is already 1.
        if (combo == 5 && actPascua3 == 0 && PlayerPrefs.GetInt("ActBoostKO") == 0)
        {
            print("Activar KO");
            actPascua3 = 1;
            PlayerPrefs.SetInt("ActBoostKO", 1);
            PlayerPrefs.SetInt("Pascua3", 1);
            huevo();
        }
    }
    public void DbtnPunch()
    {
        if (!start)
            return;

        btnPunch.sprite = Resources.Load<Sprite>("FinalSoccer/Juego/Controles/Punch/punch_on");
        txtPunch.color = Color.white;
        accion();
        // A punch advances combo only from 2, 3 or 4 and Pascua2 only from step 3; otherwise it
        // resets them.
        if (combo == 2 || combo == 3 || combo == 4)
        {
            Pascua3();
            print("Combo " + combo);
        }
        else
            resetPascua3();
        if (sumaToque == 3)
        {
            Pascua2();
            print("paso 4");
        }
        else
            resetPascua2();
    }
    public void UpbtnPunch()
    {
        if (!start)
            return;

        btnPunch.sprite = Resources.Load<Sprite>("FinalSoccer/Juego/Controles/Punch/punch");
        txtPunch.color = Color.black;
        jumping = true;
        kicking = true;
    }

    void accion()
    {
        control.Punch();
    }
    public void dSaltar()
    {
        if (!start)
            return;

        btnSaltar.sprite = CargarBotonesOn[6];
        txtJump.color = Color.white;
        control.Saltar();
        // A jump breaks both sequences.
        resetPascua3();
        resetPascua2();
    }
    public void UpSaltar()
    {
        if (!start)
            return;

        btnSaltar.sprite = CargarBotonesOff[3];		//Sets to default X sprite when released
        txtJump.color = Color.black;
        kicking = true;
    }
    public void dPatear()
    {
        if (!start)
            return;

        btnPatear.sprite = CargarBotonesOn[2];
        
        txtKick.color = Color.white;
        control.dPatear();
        // The kick is the final Pascua2 step and counts only at step 4.
        if (sumaToque == 4)
        {
            Pascua2();
            print("paso5");
        }
        else
            resetPascua2();
    }
    public void UpPatear()
    {
        if (!start)
            return;

        btnPatear.sprite = CargarBotonesOff[2];		//Sets to default X sprite when released
        txtKick.color = Color.black;
        // Releasing kick resets the combo sequence, though pressing it does not.
        resetPascua3();
        jumping = true;
    }

    /// <summary>
    /// estado 1 to 3 show the three lit power sprites and 4 the unlit one; other values change
    /// nothing.
    /// </summary>
    public void setPowerSprite(int estado)
    {
        if (estado == 1)
        {
            btnPower.sprite = CargarBotonesOn[3];

            // On the first lit power sprite while tutorial step 1 is pending, this shows the alert
            // without its button, disables its collider, pauses the game and places a pointing
            // hand. UpPower lifts the pause, and auxPowerTuto stops the alert once UpPower has
            // run.
            if (tuto && !auxPowerTuto)
            {

                alerta = Instantiate(Resources.Load<GameObject>("Tutorial/TestTuto"));
                alerta.transform.Find("txtInstruccion").GetComponent<LetraPorLetra>().RunAnimation("did you notice the power button? use it to do powerfull shots", 2);
                alerta.transform.Find("boton").gameObject.SetActive(false);
                
				alerta.GetComponent<BoxCollider>().enabled = false;

                Time.timeScale = 0;

                tuto = false;
                mano = Instantiate(Resources.Load<GameObject>("Tutorial/mano"));
                Destroy(mano.transform.GetChild(0).gameObject.GetComponent<Animator>());
                mano.transform.GetChild(0).gameObject.GetComponent<AnimMano>().StartAnimation();
                mano.transform.position = new Vector3(.28f, -2.36f);
                mano.transform.rotation = Quaternion.Euler(0, 0, 180);
                print("1");
            }
            txtPower.color = Color.white;
        }else if (estado == 2)
        {
            btnPower.sprite = CargarBotonesOn[4];
        }
        else if (estado == 3)
        {
            btnPower.sprite = CargarBotonesOn[5];
            txtPower.color = Color.white;
        }
        else if (estado == 4)
        {
            btnPower.sprite = CargarBotonesOff[4];
            txtPower.color = Color.black;
        }
    }

    /// <summary>
    /// apaga el boton de poder, por si se celebra el gol mientras se esta apretando
    /// </summary>
    public void btnPowerDisable()
    {
        btnPower.sprite = CargarBotonesOff[4];
        txtPower.color = Color.black;
    }

    /// <summary>
    /// Starts at 0.5 so the first stamped tap cannot pair with it once 1 s of play has passed.
    /// </summary>
    private float _doubleTapTimeD = 0.5f;
    public void dPower()//presiona
    {
        if (!start)
            return;

        // Pressing power only breaks the sequences; the power itself fires from UpPower on
        // release.
        resetPascua3();
        resetPascua2();
    }
    public void UpPower()
    {        
        if (!start)
            return;
        if(control.aura.activeInHierarchy)
            return;
        auxPowerTuto = true;

        // Completing tutorial step 1 resumes the time paused by setPowerSprite and removes the
        // alert and hand.
        if (tutorial.getPaso(1) == 0)
        {
            tutorial.setPaso(1);         
            Time.timeScale = 1;
            if (alerta)
            {
                DestroyObject(alerta);
                DestroyObject(mano);
            }
        }
        // A power fires only when the bar holds one and the player has none active. numPower picks
        // poder1, poder2 or poder3, and that number is stored in nPoder.
        if (control.barra.hasPower && !control.hasPower)
        {
            switch (control.barra.numPower)
            {
                case 1:
                    control.poder1.triggerPower();
                    control.nPoder = 1;
                    break;
                case 2:
                    control.poder2.triggerPower();
                    control.nPoder = 2;
                    break;
                case 3:
                    // randomPowers runs before the third power only while the FirstTime key is
                    // absent.
                    if (!PlayerPrefs.HasKey("FirstTime"))
                    {
                        control.randomPowers();
                    }
                    control.poder3.triggerPower();
                    control.nPoder = 3;
                    break;
            }
            control.hasPower = true;
            // Step 6 is past the last named tutorial case, so this reaches nextStep's default
            // branch when the tutorial is at that step.
            auxTutorial(6);
        }
    }

    public void huevo()
    {
        SoundManager.PlaySFX("eggHitEnemy", false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck, 0, 1f);
        huevoPascua = (GameObject)Instantiate(Resources.Load("HuevoAnim"));
        // The egg appears one unit above player one's position.
        huevoPascua.transform.position = new Vector2(control.gameObject.transform.position.x, control.gameObject.transform.position.y + 1);
    }
    public void startTutorial()
    {
        nextStep(0);        
    }

    void actButtons()
    {
       
        activeButtons = false;
        if (piojo)
        {
            piojoAnimator.Play("showPiojo");
            
        }
    }
    /// <summary>
    /// auxilar para el tutorial, cada boton que se presiona llamo esta funcion con el numero del paso del tutorial
    /// </summary>
    /// <param name="nPaso">numero del paso del tutorial.</param>
    public void auxTutorial(int nPaso)
    {
        if (activeButtons)
        {
            
            return;        
        }
        nextStep(nPaso);        
    }

    public void nextStep(int step)
    {
        // The first call seeds the counter, so nextStep(0) from startTutorial matches. Later calls
        // act only when step equals the expected step, so out-of-order presses are ignored.
        if (tutorialStep == -1)
            tutorialStep = 0;
        if (tutorialStep != step)
        {
            return;
        }
        else
        {
            // For steps after 0, the piojo hint plays hidePiojo and actButtons shows it again
            // after 1 s, blocking auxTutorial meanwhile.
            if (step != 0)
            {
                activeButtons = true;
                piojoAnimator.Play("hidePiojo");
                Invoke("actButtons", 1);
            }
        }
        // Cases 0 to 5 show the localized label of the next button to press and remember that
        // button in actualBoton; later steps clear it and destroy piojo if it is shown.
        switch (tutorialStep)
        {
            case 0:
                txtTutoText.text = (string)Idioma.instance.idioma["buttons"]["right"];
                actualBoton = btnAdelante.gameObject;
                break;
            case 1:
                txtTutoText.text = (string)Idioma.instance.idioma["buttons"]["left"];
                actualBoton = btnAtras.gameObject;
                break;
            case 2:
                txtTutoText.text = (string)Idioma.instance.idioma["buttons"]["jump"];
                actualBoton = btnSaltar.gameObject;
                break;
            case 3:
                txtTutoText.text = (string)Idioma.instance.idioma["buttons"]["kick"];
                actualBoton = btnPatear.gameObject;
                break;
            case 4:
                txtTutoText.text = (string)Idioma.instance.idioma["buttons"]["punch"];
                actualBoton = btnPunch.gameObject;
                break;
            case 5:
                txtTutoText.text = (string)Idioma.instance.idioma["buttons"]["power"];
                actualBoton = btnPower.gameObject;
                break;
                default:
                    actualBoton = null;
                if (piojo && piojo.activeInHierarchy)
                    Destroy(piojo);
                break;
        }

        // Advanced after the switch, so the next accepted call is step + 1.
        tutorialStep++;

        btnAdelante.transform.localScale = new Vector2(1, 1);
        btnAtras.transform.localScale = new Vector2(1, 1);
        btnSaltar.transform.localScale = new Vector2(1, 1);
        btnPower.transform.localScale = new Vector2(1, 1);
        btnPatear.transform.localScale = new Vector2(1, 1);
        btnPunch.transform.localScale = new Vector2(1, 1);

    }
}
