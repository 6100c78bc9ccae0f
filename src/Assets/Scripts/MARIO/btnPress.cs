/*
 * Press feedback: shrinks the object by 0.1 on mouse down, restores it on mouse up, and plays the
 * error sound for an object named "candado".
 */
using UnityEngine;

public class btnPress : MonoBehaviour {

	void OnMouseDown()
	{
		this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x - .1f,this.gameObject.transform.localScale.y - .1f,this.gameObject.transform.localScale.z);
		if(this.gameObject.name == "candado")
		{
			SoundManager.PlaySFX ("error");
		}
	}
	void OnMouseUp()
	{
		// Adds back exactly what OnMouseDown removed, so the two must fire in pairs to keep the
		// starting scale.
		this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x + .1f,this.gameObject.transform.localScale.y + .1f,this.gameObject.transform.localScale.z);

	}
}
