/*
 * Scales a bar's width every frame by how far Master has moved between the two thresholds in
 * levels around it; from 1000 up the bar is empty.
 */
using UnityEngine;

public class Rango : MonoBehaviour {
	public Transform barra;
	private float[] levels = {1,2,6,12,20,30,45,65,90,120,155,195,240,290,350,420,500,600,750,1000};

	// Use this for initialization
	void Start () {
		actualizar();
	}
	
	// Update is called once per frame
	void Update () {
		actualizar();
	}

	private void actualizar(){
		float min=levels[0], max=levels[1];
		// Scans from the top, so the first match is the highest threshold reached; min becomes the
		// next threshold, max the reached one, and setting i to -1 ends the loop.
		for(int i = levels.Length-1; i>=0; i--){
			if(PlayerPrefs.GetInt("Master") >= levels[i]){
				if(i!=levels.Length-1){
					min=levels[i+1];
					max=levels[i];
					i=-1;
				}
			}
		}
		if(PlayerPrefs.GetInt("Master") < levels[levels.Length-1]){
			// Example: Master 8 gives max 6 and min 12, so x is 1 - (8-6)/(12-6), about 0.67,
			// shrinking toward 0 as Master nears the next threshold.
			barra.localScale = new Vector2(1-((PlayerPrefs.GetInt("Master")-max)/(min-max)), 1.461485f);
		}
		else{
			barra.localScale = new Vector2(0f, 1.461485f);
		}
	}
}
