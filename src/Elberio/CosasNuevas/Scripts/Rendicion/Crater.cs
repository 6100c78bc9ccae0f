using UnityEngine;

public class Crater : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        // Removes the crater 0.3 seconds after it starts.
        Destroy(this.gameObject,0.3f);
    }
}
