/*
 * Stretches this object horizontally by the share of three lives lost, rereading the saved "vida"
 * count each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Life_barra : MonoBehaviour 
{
	private float scale;
	private float factor;
	private int lifes;
	private float limiteLife;
	
	void Start()
	{
		lifes = PlayerPrefs.GetInt("vida");
		limiteLife = 3;
		// Because limiteLife is a float, fractions are kept: 1 life gives 1/3, so the scale
		// becomes about 0.667.
		scale = lifes / limiteLife;
		scale = 1 - scale;
	}
	
	void Update() 
	{
		if (lifes != PlayerPrefs.GetInt("vida")) 
		{
			lifes = PlayerPrefs.GetInt("vida");
			scale = lifes / limiteLife;
			scale = 1 - scale;
		}
		// Only x changes; y is kept.
		transform.localScale = new Vector2 (scale,transform.localScale.y);
	}
}
