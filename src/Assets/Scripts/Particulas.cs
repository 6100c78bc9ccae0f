/*
 * Moves this renderer to the FastStats sorting layer at order 11.
 */
using UnityEngine;

public class Particulas : MonoBehaviour {

	Renderer particle;

	void Start () {
		particle = gameObject.GetComponent<Renderer> ();
		particle.sortingLayerName = "FastStats";
		particle.sortingOrder = 11;
	}
}
