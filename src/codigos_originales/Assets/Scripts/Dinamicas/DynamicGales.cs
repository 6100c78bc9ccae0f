using UnityEngine;

/// <summary>
/// Has no behaviour; both Unity callbacks are empty.
/// </summary>
public class DynamicGales : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	void Update () {
		
	}
}
