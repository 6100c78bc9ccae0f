/*
 * Drives a store panel: on start it counts owned items per category from comma-separated
 * PlayerPrefs strings, and outside the Game scene it plays the opening animation and may show a
 * tutorial prompt, while inside it attaches a FastStats prefab. Every frame Update rewrites the
 * owned/total counters and localized captions from Idioma and reloads the preview sprites for the
 * selected ball, boots, costume and power.
 */
using UnityEngine;
using SimpleJSON;

public class Locker : MonoBehaviour {

	public tk2dTextMesh txtBoots, txtCostumes, txtPlayers, txtPowers, txtBalls,tiCos,tiBoo,tiSho,tiBa,tiPla,tiCoi,tiLiv,back;
	public Animator anim;
	public SpriteRenderer sBall,sCustome,sPower,sBoots1,sBoots2;

	private Sprite[] spritesPower;
	private GameObject objTuto,alerta;
	private Tutorial tuto;

	void Start () {
		// In the Game scene a FastStats prefab is parented to this panel, just above its origin.
		if(Application.loadedLevelName=="Game"){
			GameObject fastStats = (GameObject) Instantiate(Resources.Load("Prefabs/FastStats"));
			fastStats.name = "FastStats";
			fastStats.transform.parent = transform;
			fastStats.transform.localPosition = new Vector3(0,0.033f,fastStats.transform.position.z);
		}
		
		// Split always returns at least one element, so an empty string counts as 1 owned item,
		// the same as a single id, while a,b,c counts 3.
		string[] powers = PlayerPrefs.GetString("PowersAvance").Split(',');
		print ("Cuantos tiene powers "+powers.Length);
		if (powers.Length > 0)
			PlayerPrefs.SetInt("PowersCompradas",powers.Length);
		else
			PlayerPrefs.SetInt("PowersCompradas",1);//El default de powers
		
		string[] costumes = PlayerPrefs.GetString("CostumesAvance").Split(',');
		if(costumes.Length > 0)
			PlayerPrefs.SetInt("CostumesCompradas",costumes.Length);
		else
			PlayerPrefs.SetInt("CostumesCompradas",1);//El default de costumes
		
		string[] boots = PlayerPrefs.GetString("BootsAvance").Split(',');
		if(boots.Length > 0)
			PlayerPrefs.SetInt("BootsCompradas",boots.Length);
		else
			PlayerPrefs.SetInt("BootsCompradas",1);//El default de BOOTS
		
		string[] balls = PlayerPrefs.GetString("BallsAvance").Split(',');
		if(balls.Length > 0)
			PlayerPrefs.SetInt("BallsCompradas",balls.Length);
		else
			PlayerPrefs.SetInt("BallsCompradas",1);

		if(Application.loadedLevelName!="Game")
			IniciaAnimacion();

		// Must load before UpdateSortes, which indexes this array by PowerSelected.
		spritesPower = Resources.LoadAll<Sprite>("Home/Poderes");
		UpdateSortes();

		if(Application.loadedLevelName!="Game"){
			objTuto = GameObject.FindGameObjectWithTag("Tutorial");
			if(objTuto)
				tuto = objTuto.GetComponent<Tutorial>();
			// The store hint appears only when a Tutorial object exists and its step 8 reads 0;
			// setPaso(8) is then called.
			if(tuto && tuto.getPaso(8)==0){
				alerta = Instantiate(Resources.Load<GameObject> ("Tutorial/TestTutoVs")) as GameObject;
				alerta.GetComponent<BoxCollider>().enabled = true;
				alerta.transform.Find("txtInstruccion").GetComponent<LetraPorLetra>().RunAnimation("touch here to enter to the skills and players store",8);
				tuto.setPaso(8);
			}
		}

	}

	private void IniciaAnimacion(){
		anim.Play("anim_store");
	}

	void Update () {
		// Counts are zero-padded to two digits, so 3 owned of 12 shows 03/12; refreshing every
		// frame shows changes made elsewhere without reopening the panel.
		txtBoots.text = string.Format("{0:00}",PlayerPrefs.GetInt("BootsCompradas"))+"/"+string.Format("{0:00}",PlayerPrefs.GetInt("BootsTotales"));
		txtCostumes.text = string.Format("{0:00}",PlayerPrefs.GetInt("CostumesCompradas"))+"/"+string.Format("{0:00}",PlayerPrefs.GetInt("CostumesTotales"));
		txtPowers.text = string.Format("{0:00}",PlayerPrefs.GetInt("PowersCompradas"))+"/"+string.Format("{0:00}",PlayerPrefs.GetInt("PowersTotales"));
		txtBalls.text = string.Format("{0:00}",PlayerPrefs.GetInt("BallsCompradas"))+"/"+string.Format("{0:00}",PlayerPrefs.GetInt("BallsTotales"));
		txtPlayers.text = string.Format("{0:00}",PlayerPrefs.GetInt("PlayersCompradas"))+"/"+string.Format("{0:00}",PlayerPrefs.GetInt("TotalJugadores"));
		
		// Captions are re-read each frame from Idioma's store and buttons sections, so a language
		// change shows at once.
		tiBa.text = (string) Idioma.instance.idioma["store"]["balls"];
		tiBoo.text = (string) Idioma.instance.idioma["store"]["boots"];
		tiCoi.text = (string) Idioma.instance.idioma["store"]["coinsShop"];
		tiCos.text = (string) Idioma.instance.idioma["store"]["costumes"];
		tiLiv.text = (string) Idioma.instance.idioma["store"]["lives"];
		tiPla.text = (string) Idioma.instance.idioma["store"]["players"];
		tiSho.text = (string) Idioma.instance.idioma["store"]["shots"];

		back.text =  (string) Idioma.instance.idioma["buttons"]["back"];

		UpdateSortes();
	}

	/// <summary>
	/// Ball and costume paths use two-digit names, so 7 becomes Balones/07, while boots use the
	/// bare number, TachonesMedianos/7; both boot renderers share one sprite.
	/// </summary>
	private void UpdateSortes(){
		sBall.sprite = Resources.Load<Sprite>("Balones/"+string.Format("{0:00}",PlayerPrefs.GetInt("BallsSelected")));
		sBoots1.sprite = Resources.Load<Sprite>("TachonesMedianos/"+PlayerPrefs.GetInt("BootsSelected"));
		sBoots2.sprite = sBoots1.sprite;
		sCustome.sprite = Resources.Load<Sprite>("UniformesTienda/"+string.Format("{0:00}",PlayerPrefs.GetInt("CostumeSelected")));
		// PowerSelected must be a valid index into spritesPower.
		sPower.sprite = spritesPower[PlayerPrefs.GetInt("PowerSelected")];
		// Per-power offsets exist for indices 0, 1, 4, 5, 7, 10 and 11; every other power sits at
		// (0, 0.17).
		if(PlayerPrefs.GetInt("PowerSelected")==0)
			sPower.transform.localPosition = new Vector2(0f,0.78f);
		else if(PlayerPrefs.GetInt("PowerSelected")==1)
			sPower.transform.localPosition = new Vector2(-0.03f,0.13f);
		else if(PlayerPrefs.GetInt("PowerSelected")==4)
			sPower.transform.localPosition = new Vector2(-0.12f,0.1f);
		else if(PlayerPrefs.GetInt("PowerSelected")==5)
			sPower.transform.localPosition = new Vector2(-0.18f,0.08f);
		else if(PlayerPrefs.GetInt("PowerSelected")==7)
			sPower.transform.localPosition = new Vector2(0.16f,0.07f);
		else if(PlayerPrefs.GetInt("PowerSelected")==10)
			sPower.transform.localPosition = new Vector2(0f,-0.16f);
		else if(PlayerPrefs.GetInt("PowerSelected")==11)
			sPower.transform.localPosition = new Vector2(0f,0.36f);
		else
			sPower.transform.localPosition = new Vector2(0f,0.17f);
	}
	
}
