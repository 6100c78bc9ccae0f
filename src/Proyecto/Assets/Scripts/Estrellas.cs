using UnityEngine;

public class Estrellas : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		print("HIt");
	}

	/// <summary>
	/// Plays the star-hit effect; Start only logs.
	/// </summary>
	public void PlaySound()
	{
		SoundManager.PlaySFX("estrellaHit", false, 0);
	}
}
