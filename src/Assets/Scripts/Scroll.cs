/*
 * Keeps a horizontal ScrollRect's content position across loads through the ScrollPos preference,
 * and flags when the list moves fast enough to count as a drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scroll : MonoBehaviour {
	public bool scrollDrag;
	private ScrollRect scroller;
	private float velocidad;
	void Start(){	
		scroller = gameObject.GetComponent<ScrollRect>();
		// On the first load with ConquistaSiguienteV1 at 10, the saved position jumps once; the
		// SugerenciaRonda1 key marks that the jump is done.
		if(PlayerPrefs.GetInt("ConquistaSiguienteV1") == 10 && !PlayerPrefs.HasKey("SugerenciaRonda1")){
			PlayerPrefs.SetFloat("ScrollPos",-411.3716f);

			PlayerPrefs.SetFloat("SugerenciaRonda1",0);
			print("Segunda Etapa");
		}
		scroller.content.localPosition = new Vector3(PlayerPrefs.GetFloat("ScrollPos"),scroller.content.localPosition.y,scroller.content.localPosition.z);
	}

	public void ScrollMoved(Vector2 pos){
		PlayerPrefs.SetFloat("ScrollPos",scroller.content.localPosition.x);
	}

	void Update(){
		velocidad = scroller.velocity.x;
		// Velocity is turned into an absolute value, so a fast scroll in either direction above
		// 1.5 sets scrollDrag.
		if(velocidad <= 0){
			velocidad *= -1;
		}

		if(velocidad > 1.5f){
			scrollDrag = true;
		}else{
			scrollDrag = false;
		}
	}
}
