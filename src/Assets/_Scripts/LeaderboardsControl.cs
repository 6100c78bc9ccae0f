/*
 * Switches between the leaderboards and stats panels, swapping their title sprites. It also
 * handles the back button: from the leaderboard general view it loads the Home scene, and from the
 * products view it returns to the general view. Update refreshes the back and log-out labels from
 * the language table.
 */
using UnityEngine;

public class LeaderboardsControl : MonoBehaviour {

	public GameObject tiendaAtras;
	public GameObject leaderboards;
	public GameObject stats;
	public GameObject general;
	public GameObject productos;
	public SpriteRenderer butLeader;
	public SpriteRenderer butStat;
	public tk2dTextMesh back;
	public tk2dTextMesh logO;
	private GameObject sonidoBack;

	/// <summary>
	/// Acts only when leaderboards is hidden: it shows it, hides stats and swaps the highlighted
	/// title sprite.
	/// </summary>
	public void leaderUp(){
		print ("leaderboards");
		if(!leaderboards.activeInHierarchy){
			leaderboards.SetActive(true);
			if(stats.activeInHierarchy){
				stats.SetActive(false);
			}
			//cambiar imagenes de los titulos de leaderboards y stats
			butLeader.sprite = Resources.Load<Sprite>("Leaderboards/title1");
			butStat.sprite = Resources.Load<Sprite>("Leaderboards/title2");
		}
	}



	public void statsUp(){
		print ("stats");
		if(!stats.activeInHierarchy){
			stats.SetActive(true);
			if(leaderboards.activeInHierarchy){
				leaderboards.SetActive(false);
			}
			//Cambiar imagenes de leaderboards y stats
			butLeader.sprite = Resources.Load<Sprite>("Leaderboards/title2");
			butStat.sprite = Resources.Load<Sprite>("Leaderboards/title1");
		}
	}

	// Use this for initialization
	void Start () {
	}



	void playSound()
	{
		SoundManager.PlaySFX("back", false, 0f, float.MaxValue, float.MaxValue, Vector3.zero,
		                         null, SoundDuckingSetting.DoNotDuck, 0f);
	}
	/// <summary>
	/// Press feedback; the sound depends on the SoundEffects setting.
	/// </summary>
	public void dAtras(){
		tiendaAtras.transform.localScale = new Vector3 (0.9f,0.9f,0.0f);
		if(PlayerPrefs.GetInt("SoundEffects") == 1){
			playSound();
		}
	}
	/// <summary>
	/// Does nothing while the stats panel is showing; general is checked before productos.
	/// </summary>
	public void uAtras(){
		tiendaAtras.transform.localScale = new Vector3 (1.0f,1.0f,0.0f);
		if(leaderboards.activeInHierarchy){
			if(general.activeInHierarchy){
				Application.LoadLevel("Home");
			}else if(productos.activeInHierarchy){
				general.SetActive(true);
				productos.SetActive(false);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		logO.text = (string)Idioma.instance.idioma["buttons"]["logOut"];
		back.text = (string)Idioma.instance.idioma["buttons"]["back"];
	}
}
