using UnityEngine;

public class VidaMenos : MonoBehaviour {

	public Collider2D boton;
	public bool press;
	private int status;
	void Start () {
		if (!PlayerPrefs.HasKey ("vida")) {
			PlayerPrefs.SetInt ("vida", 5);
		}
		status = PlayerPrefs.GetInt ("vida");
	}
	void Update(){
		foreach (Touch touch in Input.touches) {
			Vector3 x = Camera.main.ScreenToWorldPoint (touch.position);
			Vector2 m = new Vector2(x.x,x.y);
			if (touch.phase == TouchPhase.Began && boton == Physics2D.OverlapPoint(m)) {
				press = true;
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if(press)
					accion();
				press = false;
			}
		}
	}

	private void accion(){
		status = PlayerPrefs.GetInt ("vida");
		if (status >= 1) {
			status--;
		}
		PlayerPrefs.SetInt ("vida", status);
		status = PlayerPrefs.GetInt ("vida");
		print ("reset time: "+PlayerPrefs.GetString("timepoPerdio"));

	}
}
