using UnityEngine;

// The type of jLevelSystem's unused field sTop: nothing calls it.
public class top : MonoBehaviour {
}
