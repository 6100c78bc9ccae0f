/*
 * Types a message into a tk2dTextMesh one letter at a time while swapping between two sprites of a
 * character, and steers a tutorial pointer prefab through numbered steps. RunAnimation restarts
 * both coroutines and, depending on pasoActual and the shared steps counter, schedules indicador,
 * which creates the pointer once and places it. uPress, paired with dPress on the same button,
 * moves the tutorial forward through TutorialSteps, hands control to StoreBoost in the Game scene,
 * or closes the dialog. All waits use real time, so typing and the sprite swap keep running
 * whatever Time.timeScale is.
 */
using UnityEngine;
using System.Collections;

public class LetraPorLetra : MonoBehaviour {

	/// <summary>
	/// Seconds of real time between typed letters.
	/// </summary>
	public float letterPause = 0.2f;
    public tk2dTextMesh txtText;
    string texto;
    int count;
    int pasoActual;
    /// <summary>
    /// Sub-step counter shared by RunAnimation, indicador, TutorialSteps and uPress; the same
    /// pasoActual behaves differently for each value.
    /// </summary>
    public int steps;
    /// <summary>
    /// Pointer instance, created lazily by indicador and reused; uPress at step 9 replaces it with
    /// whatever object is tagged "mano".
    /// </summary>
    GameObject mano;
    public Animator animPiojo;
    public SpriteRenderer piojo;
    /// <summary>
    /// AnimarPiojo reads indices 0 and 1, so the folder must hold at least two sprites.
    /// </summary>
    Sprite[] arraySprite;
    int toggle;
    bool stop;
    public StoreBoost sBoost;
    bool pauseAnimation;
    /// <summary>
    /// Once true, steps 4, 8 and 9 no longer advance through TutorialSteps or uPress.
    /// </summary>
    bool finished;
    public GameObject boton;
    void Awake()
    {
        // Loaded once here because both coroutines read this array on every frame they run.
        arraySprite = Resources.LoadAll<Sprite>("tutorial/PiojoSec");

        if (Application.loadedLevelName == "Game")
        {
            ajustarAltura();
        }
    }
    public void RunAnimation(string newText, int paso)
    {       
        // The by-name stops match the by-name starts below, so calling again during typing cancels
        // the old message and its sprite swap before the new one begins.
        StopCoroutine("TypeText");
        StopCoroutine("AnimarPiojo");
        stop = false;
        texto = string.Empty;
        texto = newText;
        txtText.text = string.Empty;
        StartCoroutine("TypeText");        
        pasoActual = paso;
        // Drops any pointer placement still pending from an earlier call, so only the delay set
        // below takes effect.
        CancelInvoke("indicador");      
        switch (pasoActual)
        {
            case 0:
                if (steps == 0)
                {
                    Invoke("indicador", 1.5f);

                }
                else if (steps == 1)
                {
                    Invoke("indicador", 1.1f);
                }
                break;

            // The first pass through step 4 bumps steps from 0 to 1, so the next uPress runs the
            // coin message in TutorialSteps.
            case 4:
                if (steps == 0 && !finished)
                {
                    Invoke("indicador", 1.5f);
                    steps++;
                }
                else
                {
                    Invoke("indicador", 1.0f);
                }
                break;
            case 7:
                // Each step 7 call advances steps; the pointer is shown only when it reaches 2 or
                // 5.
                steps++;
                if (steps == 2)
                {
                    Invoke("indicador", 1.5f);
                }
                else if (steps == 5)
                {
                    Invoke("indicador", 1.5f);
                }
                break;
            case 8:                
                indicador();
                break;

            case 9:
                indicador();
                break;

            case 11:
                indicador();
                break;
        }
        pauseAnimation = false;
        StartCoroutine("AnimarPiojo");
    }

    void indicador()
    {
        // Unity's null check also covers a destroyed pointer, so a new one is made after uPress
        // destroys it at step 9.
        if (!mano)
        {
            mano = (GameObject)Instantiate(Resources.Load<GameObject>("Tutorial/mano"));
        }

        switch (pasoActual)
        {
            case 0:
                if (steps == 2)
                {
                    // Only x changes here; the pointer keeps the height it was spawned at.
                    mano.transform.position = new Vector3(-4.56f, mano.transform.position.y);
                }
                break;

            case 4:
				print("numero de pasos "+steps);
                if (steps == 2)
                {
                    mano.transform.position = new Vector3(-1.35f, mano.transform.position.y);
                }
                else if(steps == 3)
                {
                    if (mano)
                    {
                        mano.SetActive(true);
                    }                    
                    // At steps 3 the pointer may have been hidden by TutorialSteps, so it is
                    // reactivated before moving.
                    mano.transform.position = new Vector3(5.4f, 1.2f);
                }
                break;
            case 7:
                if (steps == 2)
                {
                    mano.transform.position = new Vector3(-3.19f, -1.24f);
                    // A 269 degree z rotation turns the pointer to face sideways at the two step 7
                    // targets.
                    mano.transform.rotation = Quaternion.Euler(0, 0, 269);
                }
                else if (steps == 5)
                {
                    mano.SetActive(true);
                    mano.transform.position = new Vector3(-1.74f, -1.24f);
                    mano.transform.rotation = Quaternion.Euler(0, 0, 269);
                }
                break;
            case 8:
                mano.SetActive(true);
                mano.transform.position = new Vector3(0f, -1.88f);

                TutorialSteps();
                break;

            case 9:
                mano.SetActive(true);
                mano.transform.position = new Vector3(0.63f, -0.98f);

                TutorialSteps();

                break;

            case 11:
                mano.SetActive(true);
                mano.transform.position = new Vector3(2.53f, -1);
                // Turning off the child's Animator lets AnimMano drive the pointer instead of its
                // default clip.
                mano.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = false;
                mano.transform.GetChild(0).gameObject.GetComponent<AnimMano>().StartAnimation();
                boton.SetActive(false);
				print("Es Este paso de la mano ");
                break;
        }
    }
    public void QuitHand()
    {
        if (mano)
        {
            mano.SetActive(false);
        }
    }
    void ajustarAltura()
    {
            //Ajustar a Dispositivo
        float width = Screen.width;
        float height = Screen.height;
        // Scales the 4.8 base by how far the screen is from 4:3. For 16:9, 4/3 ÷ 1.778 = 0.75,
        // newHeight = 3.6 and newPosition = -1.2; at 4:3, newHeight is 4.8 and the position is 0.
        float newHeight = (4.8f * (4f / 3f / (width / height))) / 1;
        float newPosition = newHeight - 4.8f;
        // Moves the parent, but takes x and z from this object's own position.
        transform.parent.transform.position = new Vector3(transform.position.x, newPosition, transform.position.z);
    }

    /// <summary>
    /// Appends one letter per pass and plays a sound for every letter after the first. When count
    /// reaches the text length, it freezes the character on its first sprite.
    /// </summary>
    IEnumerator TypeText()
    {
        count = 0;
        foreach (char letter in texto.ToCharArray())
        {
            // The foreach walks a copied char array, so clearing texto does not end the loop; the
            // !stop check below skips every remaining letter.
            if (stop == true)
            {
                texto = string.Empty;
                txtText.text = string.Empty;
                StopCoroutine(TypeText());
            }
            if (!stop)
            {
                txtText.text += letter;
                if (count > 0)
                {
                    SoundManager.PlaySFX("CharT");
                }
                count++;

                if (count == texto.Length)
                {
                    pauseAnimation = true;
                    StopCoroutine("AnimarPiojo");
                }
                // Waits one frame, then letterPause seconds of real time, before the next letter.
                yield return 0;
                yield return StartCoroutine(WaitForRealTime(letterPause));
            }
        }
    }
    /// <summary>
    /// Yields frames until delay seconds of realtimeSinceStartup have passed; the outer loop runs
    /// only once.
    /// </summary>
    public static IEnumerator WaitForRealTime(float delay)
    {
        while (true)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            break;
        }
    }
    /// <summary>
    /// Runs the action for the current step and sub-step; uPress increments steps after calling it,
    /// so each tap advances one stage.
    /// </summary>
    void TutorialSteps()
    {
		print ("Auxiliar "+pasoActual+" variable finish "+finished);
        if (pasoActual == 0)
        {
            if (steps == 1)
            {
                RunAnimation("increasing your\nmaster level (my hand!)\nwill take you to have\nthe highest rank",0);              
            }
            else if (steps == 2)
            {
                if (mano)
                {
                    mano.SetActive(false);
                }

                RunAnimation("let me check your abilities\nlet's play a match",0);

            }           
            else if (steps == 3)
            {
                // LoadCharacter reads idComputer when the Game scene starts, so this picks the
                // practice opponent before loading.
                PlayerPrefs.SetInt("idComputer", 7);
                SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");
            }
        }
        else if (pasoActual == 4 && !finished)
        {
			print ("steps totorial "+steps);
            if (steps == 1)
            {

                RunAnimation("these are the coins you have collected, Use them to buy items, improve your skills and beat your opponents", 4);               
            }
            else if (steps == 2)
            {              
                RunAnimation("you got some money, let's spend it by improving your skills, touch here", 4);
                boton.SetActive(false);
            }
            else if (steps == 3)
            {
                if (mano)
                {
                    mano.SetActive(false);
                }
                // Ends the step 4 sequence: steps resets, finished blocks any further step 4
                // actions, and time resumes.
                steps = 0;
                finished = true;
                Time.timeScale = 1;
            }
            else if (steps == 4)
            {
            }
        }
        else if (pasoActual == 8 && !finished)
        {
			print ("Desactiva boton");
            boton.SetActive(false);
        }
        else if (pasoActual == 9 && !finished)
        {
			print ("Desactiva boton");
        }
    }
    /// <summary>
    /// Button press: sets stop so TypeText clears the text, and shrinks the button by 0.1 on each
    /// axis; uPress restores that size.
    /// </summary>
    public void dPress(tk2dUIItem btn)
    {
        stop = true;
        StopCoroutine(TypeText());
        btn.transform.localScale = new Vector2(btn.transform.localScale.x - 0.1f, btn.transform.localScale.y - 0.1f);
        SoundManager.PlaySFX("playerline");
    }
    /// <summary>
    /// Only in the Home scene does this show the last message and set step 10, so the next uPress
    /// loads Home.
    /// </summary>
    public void FinishStep()
    {
        if (Application.loadedLevelName == "Home")
        {           
            RunAnimation("the next opponent has challenged you, go for it, good luck!", 10);
            pasoActual = 10;
        }
    }
    /// <summary>
    /// Steps 10 and 9 are handled before the scene checks. Otherwise, outside the Game scene, an
    /// active, unfinished tutorial advances; in the Game scene, StoreBoost takes over while its
    /// steps is positive. If neither applies, the dialog's parent is destroyed and time resumes.
    /// </summary>
    public void uPress(tk2dUIItem btn)
    {
        btn.transform.localScale = new Vector2(btn.transform.localScale.x + 0.1f, btn.transform.localScale.y + 0.1f);
        if (pasoActual == 10)
        {
            Application.LoadLevel("Home");
            DestroyObject(transform.parent.gameObject);
            Time.timeScale = 1;
            return;
        }
        else if (pasoActual == 9)
        {

            mano = GameObject.FindGameObjectWithTag("mano");
            if (mano)
            {
                DestroyObject(mano);
            }
            FinishStep();
            return;
        }
        
        if (Application.loadedLevelName != "Game")
        {

            if (steps > 0 && !finished)
            {
                TutorialSteps();
                steps++;
                return;
            }
        }
        else if (sBoost)
        {
            if (sBoost.steps > 0)
            {
                print("Pasos " + sBoost.steps);
                if (sBoost.steps == 5)
                {
                    boton.SetActive(false);
                }
                sBoost.SendTuto();
                return;
            }
        }

        DestroyObject(transform.parent.gameObject);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Alternates sprites 0 and 1 every 0.08 s of real time. Resetting i to 0 before the end keeps
    /// the loop running until StopCoroutine ends it. While pauseAnimation is set, it holds sprite
    /// 0.
    /// </summary>
    IEnumerator AnimarPiojo()
    {
        print("start animation");
        for (int i = 0; i < arraySprite.Length; i++)
        {
            if (i + 1 == arraySprite.Length)
            {
                i = 0;
            }
            if (!pauseAnimation)
            {
                if (toggle == 0)
                {
                    toggle = 1;
                    piojo.sprite = arraySprite[0];

                }
                else
                {
                    piojo.sprite = arraySprite[1];
                    toggle = 0;

                }
            }
            else
            {
                piojo.sprite = arraySprite[0];

            }
            yield return 0;
            yield return StartCoroutine(WaitForRealTimePiojo(0.08f));
        }
    }
    public static IEnumerator WaitForRealTimePiojo(float delay)
    {
        while (true)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            break;
        }
    }
}
