/*
 * Scatters a spawned body: random horizontal shift, random gravity scale and a clockwise spin.
 */
using UnityEngine;

public class FirePos : MonoBehaviour {

	void Start ()
	{
		this.transform.position = new Vector2(this.transform.position.x+Random.Range(-1.0f, 1.1f),this.transform.position.y);
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = Random.Range(0.4f,0.9f);
		this.gameObject.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-100.0f,-50.0f) );
	}
}
