/*
 * Builds a horizontally scrolling conquest map from the jConquista component: one road segment per
 * seven stages and one hexagon per stage, with lock state from MyPlayers and PlayerPrefs and a
 * star count per stage. Every piece is parented to papa, which Update slides with one-finger drags
 * over fondo and correctPosition clamps between -padingX and 0. testClick records the chosen
 * stage, hands it to the Conquista component and destroys the map.
 */
using UnityEngine;
using SimpleJSON;

public class Mapa : MonoBehaviour {
    /// <summary>
    /// padingX ends as the scroll limit; hexPadingX is the running hex x offset.
    /// </summary>
    private float padingX, hexPadingX, hexPadingY;
	public jConquista jsonConquista;
	private MyPlayers jPlayers;
	private int tramos;
	/// <summary>
	/// World units moved per pixel of horizontal drag.
	/// </summary>
	private float speed = 0.03f;
	public SpriteRenderer imgsHexa;
	public Sprite[] imgsHexagonos;
	private Hex scriptHex;
	public GameObject papa;
	public GameObject fondo;
	/// <summary>
	/// Stage ids in map order, from jsonConquista.getId.
	/// </summary>
	private int[] idsComp;
	private Conquista conquista;
	public tk2dTextMesh txtTitulo;
	private GameObject objFbConquista;
	public fbConquista fbConq;

    // Use this for initialization
    void Start () {
		jsonConquista = GameObject.FindGameObjectWithTag ("jConquista").GetComponent<jConquista> ();
		jPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers").GetComponent<MyPlayers> ();
		imgsHexagonos = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/Jugadores/bHexagonales");
		conquista = GameObject.FindGameObjectWithTag("Jugador2").GetComponent<Conquista>();
        padingX = -4.74f;
        hexPadingX = 0f;
		
		idsComp = new int[jsonConquista.jsonConq.Count];
        // Places ceil(count / 7) road segments 9.46 apart from -4.74; with 15 stages that is
        // three, at -4.74, 4.72 and 14.18, leaving padingX at 23.64.
        while (tramos < (jsonConquista.jsonConq.Count % 7 > 0 ? jsonConquista.jsonConq.Count / 7 + 1 : jsonConquista.jsonConq.Count / 7)) {
            GameObject instance = (GameObject)Instantiate(Resources.Load("Prefabs/Camino/camino"));
            instance.transform.position = new Vector2(padingX, instance.transform.position.y);
            instance.transform.parent = papa.transform;
            padingX += 9.46f;
            tramos++;
        }
        // Trimmed to the scroll limit, 18.9 for 15 stages, so papa can slide from 0 to -18.9.
        padingX -= 4.74f;
		print("Valor pading "+padingX);
        for (int i = 0; i < jsonConquista.jsonConq.Count; i++) {
            // Seven-step vertical zigzag that repeats for each road segment.
            switch (i % 7) {
                case 0:
                hexPadingY = 0.5f;
                break;
                case 1:
                hexPadingY = -0.08f;
                break;
                case 2:
                hexPadingY = 0.86f;
                break;
                case 3:
                hexPadingY = 0.076f;
                break;
                case 4:
                hexPadingY = 0.733f;
                break;
                case 5:
                hexPadingY = -0.028f;
                break;
                case 6:
                hexPadingY = 0.47f;
                break;
            }
			
			idsComp[i] = jsonConquista.getId(i);
			
			GameObject instance = (GameObject)Instantiate(Resources.Load("Prefabs/Camino/hex"));
            // Hexes step 1.35 apart along x from the prefab's own x, with z fixed at -11.
            instance.transform.position = new Vector3(instance.transform.position.x + hexPadingX, hexPadingY, -11f);
            instance.transform.parent = papa.transform;
            hexPadingX += 1.35f;
            scriptHex = instance.GetComponent<Hex>();
			
			scriptHex.sHex.sprite = imgsHexagonos[idsComp[i]];
			// Label is the 1-based stage number in three digits, so i 4 shows 005; id keeps the
			// 0-based index testClick later receives.
			scriptHex.txtNumero.text = string.Format("{0:000}",(i+1));
			scriptHex.id = i;
			
			
			// A stage whose player needs a higher Master level shows a padlock with that level,
			// and one past ConquistaSiguienteV1 is faded without a padlock; both drop to 40%
			// alpha.
			if(PlayerPrefs.GetInt("Master") < jPlayers.getLevelToUnlock(idsComp[i]) ){
				scriptHex.candado.gameObject.SetActive(true);
				scriptHex.candado.txtLvlUnlock.text = jPlayers.getLevelToUnlock(idsComp[i]).ToString();
				scriptHex.sHex.color = new Color(1f,1f,1f,0.4f);
			}else if(PlayerPrefs.GetInt("ConquistaSiguienteV1") < i){
				scriptHex.candado.gameObject.SetActive(false);
				scriptHex.sHex.color = new Color(1f,1f,1f,0.4f);
			}
			// A star count of 3, 2 or 1 lights that many stars; any other value leaves all three
			// off.
			if(jsonConquista.getStars(idsComp[i])==3){
				scriptHex.star1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
				scriptHex.star2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
				scriptHex.star3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
			}else if(jsonConquista.getStars(idsComp[i])==2){
				scriptHex.star1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
				scriptHex.star2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
				scriptHex.star3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
			}else if(jsonConquista.getStars(idsComp[i])==1){
				scriptHex.star1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOn");
				scriptHex.star2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
				scriptHex.star3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
			}else{
				scriptHex.star1.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
				scriptHex.star2.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
				scriptHex.star3.sprite = Resources.Load<Sprite>("Estrellas/estrellaOff");
			}
			if(i == PlayerPrefs.GetInt("ConquistaSelected") ){
				scriptHex.brillo.SetActive(true);
			}
        }
		
		// Centres on the selected stage: index 10 gives 10 × -1.35 + 4.74 = -8.76, and since
		// correctPosition then clamps, index 0 at 4.74 snaps to 0.
		papa.transform.position = new Vector3((PlayerPrefs.GetInt("ConquistaSelected")* -1.35f) + 4.74f, 0.6f, papa.transform.position.z);
        correctPosition();
		
		txtTitulo.text = (string) Idioma.instance.idioma["titles"]["conquest"];
    }

    // Update is called once per frame
    void Update() {
        //Movimiento derecha izquierda
		if(Input.touchCount > 0){
			// A moving first touch scrolls only while it lies over fondo's collider, by its x
			// delta times speed, so a 100-pixel drag moves 3 units.
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				Touch touch = Input.touches [0];
				Vector3 touchPosition = Camera.main.ScreenToWorldPoint (touch.position);
				Vector2 touchPosition2D = new Vector2 (touchPosition.x, touchPosition.y);
				
				if(fondo.GetComponent<Collider2D>() == Physics2D.OverlapPoint (touchPosition2D)){
					Vector2 diferencia = Input.GetTouch(0).deltaPosition;
					Vector2 direccion = Vector2.right * diferencia.x * speed;
					
					papa.transform.Translate(direccion);
					correctPosition();
				}
        	}
		}
		
		// The fbConquest object is found on one frame and its fbConquista component fetched on a
		// later one; after that nothing more is looked up.
		if(objFbConquista == null){
			objFbConquista = GameObject.Find("fbConquest");
		}else if(fbConq == null){
			fbConq = objFbConquista.GetComponent<fbConquista>();
		}
		
    }

    /// <summary>
    /// Keeps papa's x between -padingX and 0, resetting y to 0.6.
    /// </summary>
    private void correctPosition() {
        if (papa.transform.position.x >= 0){
            papa.transform.position = new Vector3(0f, 0.6f, papa.transform.position.z);
		}else if (papa.transform.position.x <= -padingX) {
			papa.transform.position = new Vector3(-padingX, 0.6f, papa.transform.position.z);
        }
    }

    /// <summary>
    /// Stores the 0-based hex index and passes it to Conquista before the map removes itself.
    /// </summary>
    public void testClick(int id) {
		PlayerPrefs.SetInt("ConquistaActualV1",id );
		conquista.setIndex(id);
		DestroyObject(gameObject);
		print("ID tocado "+id);
    }
}
