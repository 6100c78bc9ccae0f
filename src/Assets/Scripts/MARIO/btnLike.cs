/*
 * Like button: Update shows the localized "liked" or "like" label from the Like pref, and uButton
 * starts the Facebook flow when no FacebookID is stored or opens the page otherwise, then grants a
 * one-time points bonus. Resuming the app runs InitFace(6) again once a FacebookID exists.
 */
using UnityEngine;

public class btnLike : MonoBehaviour {
	public NuestroFacebook face;
	public tk2dTextMesh txtMegusta;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("Like") == 1) {
			txtMegusta.text = (string)Idioma.instance.idioma ["titles"] ["liked"];
		}else{
			txtMegusta.text = (string)Idioma.instance.idioma ["titles"] ["like"];
		}
	}

	public void uButton()
	{

		if (PlayerPrefs.HasKey ("FacebookID") == false) {
			face.InitFace (7);

		} else {
				float inicio= Time.timeSinceLevelLoad;
				Application.OpenURL ("fb://profile/000000000000000");
				if ((Time.timeSinceLevelLoad - inicio) <= 1.0f)
				{
					Application.OpenURL ("https://www.facebook.com/ExampleGamePage");
				}
		}

		if (PlayerPrefs.HasKey ("ClickLike") == false) {
			// The ClickLike flag limits the 2000-point bonus to the first press, whichever branch
			// ran above.
			PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points") + 2000);
			PlayerPrefs.SetInt("ClickLike",1);		
		}
		SoundManager.PlaySFX ("playerline");
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)
		{
			if(PlayerPrefs.HasKey("FacebookID"))
			{
				face.InitFace(6);
			}
		}
	}


}
