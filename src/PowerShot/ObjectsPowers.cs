/*
 * Handles a thrown power object that bursts on impact. Each collision spawns a short-lived hit
 * effect at the object, mirrored when the object faces left. It deals 10 damage to a player it
 * hits, and the object is destroyed either way. Touching a trigger removes it after 0.1 s.
 */
using UnityEngine;

public class ObjectsPowers : MonoBehaviour {

    float damage = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter2D(Collision2D coll)
    {
        GameObject explosion=(GameObject)Instantiate(Resources.Load("Powers/TennisChoque"));
        explosion.transform.parent = coll.transform;
        explosion.transform.position = new Vector2(transform.position.x, transform.position.y);
        if (transform.localScale.x == -1)
            explosion.transform.localScale = new Vector2(-1, 1);
		Destroy (explosion,.33f);

        if (coll.gameObject.tag == "Jugador1" || coll.gameObject.tag == "Jugador2")
        {
            coll.gameObject.GetComponent<Jugador>().gotDamage(damage, true);
			Destroy (gameObject);
        }

        else
            Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        Destroy(gameObject,0.1f);
    }
}
