/*
 * On wake, pins this object's RectTransform anchored position to the anchor origin.
 */
using UnityEngine;

public class Punto2 : MonoBehaviour {
	
	RectTransform punto;

	void Awake(){
		punto = gameObject.GetComponent<RectTransform>();
		punto.anchoredPosition = new Vector2(0, 0);
	}
}
