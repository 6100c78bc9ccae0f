using UnityEngine;

public class btnTutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
