/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class RandomKickOff : MonoBehaviour {
	void Start () {
		
	}
	void Update () {
	}
}
