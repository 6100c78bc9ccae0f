/*
 * Drives a two-character selection screen. Start fills the title and subtitle from the Idioma
 * language table. The d-prefixed methods give feedback through sprite swaps and sounds. Messias
 * and Ronaldo record the choice and show the play button. Play writes the player and computer ids
 * to PlayerPrefs and loads the "Versus" screen.
 */
using UnityEngine;

public class FirstGame : MonoBehaviour {


	public tk2dTextMesh txtTitulo;
	public tk2dTextMesh txtSubtitulo;
	public SpriteRenderer sMess;
	public SpriteRenderer sRonal;

	//0 = nadie, 1 = messi, 2 = ronaldo
	int select = 0;

	public GameObject btnPlay;

	// Use this for initialization
	void Start () {
		txtTitulo.text = (string)Idioma.instance.idioma ["titles"] ["welcome"] + " final match";
		txtSubtitulo.text = (string)Idioma.instance.idioma ["titles"] ["selChar"];
	}

	public void dMessias(){
		sMess.sprite = Resources.Load<Sprite>("FirstGame/messi02");
		sRonal.sprite = Resources.Load<Sprite>("FirstGame/ronaldo01");
		SoundManager.PlaySFX("playerline");
	}

	public void Messias(){
		select = 1;
		btnPlay.SetActive (true);
	}

	public void dRonaldo(){
		sMess.sprite = Resources.Load<Sprite>("FirstGame/messi01");
		sRonal.sprite = Resources.Load<Sprite>("FirstGame/ronaldo02");
		SoundManager.PlaySFX("playerline");
	}

	public void Ronaldo(){
		select = 2;
		btnPlay.SetActive (true);
	}

	/// <summary>
	/// With nothing selected, the subtitle grows by 0.5 and an error sound plays. Play's final
	/// branch removes the same 0.5 again.
	/// </summary>
	public void dPlay(){
		if (select == 0) {
			txtSubtitulo.transform.localScale = new Vector2 (txtSubtitulo.transform.localScale.x + 0.5f, txtSubtitulo.transform.localScale.y + 0.5f);
			SoundManager.PlaySFX ("error");
		} else {
			SoundManager.PlaySFX ("Play");
		}
	}

	public void Play(){
		if (select == 1) {
			// The two choices swap the ids. Choice 1 stores player 56 and computer 78, and choice
			// 2 stores the reverse.
			PlayerPrefs.SetInt("idPlayer", 56);
			PlayerPrefs.SetInt("idComputer", 78);
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Versus");
		} else if (select == 2){
			PlayerPrefs.SetInt("idPlayer", 78);
			PlayerPrefs.SetInt("idComputer", 56);
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Versus");
		} else {
			// Shrinks the subtitle by the 0.5 that dPlay added when no character was selected.
			txtSubtitulo.transform.localScale = new Vector2 (txtSubtitulo.transform.localScale.x - 0.5f, txtSubtitulo.transform.localScale.y - 0.5f);
		}
	}
}
