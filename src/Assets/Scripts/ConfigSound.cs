using UnityEngine;

public class ConfigSound : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Volume is reset to full every time this object starts.
		SoundManager.SetVolume (1);
	}
}
