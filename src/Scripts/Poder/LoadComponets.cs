using UnityEngine;

public class LoadComponets : MonoBehaviour {
	/// <summary>
	/// The flag is only stored, since Start and Update do nothing.
	/// </summary>
	public bool isJailbreak;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
