/*
 * Holds the tutorial screen's sprite renderer, which other code can assign and use.
 */
using UnityEngine;

public class TutorialGame : MonoBehaviour {

	public SpriteRenderer sTuto;

}
