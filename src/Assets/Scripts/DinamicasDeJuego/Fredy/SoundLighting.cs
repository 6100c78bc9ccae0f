using UnityEngine;

public class SoundLighting : MonoBehaviour {

	/// <summary>
	/// Truenos this instance.
	/// </summary>
	public void trueno1(){
		// Picks "trueno1" to "trueno5"; the integer max of 6 is excluded.
		int n = Random.Range (1, 6);
		SoundManager.PlaySFX ("trueno"+n);
	}
}
