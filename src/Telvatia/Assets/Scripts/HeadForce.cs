/*
 * Pushes the ball away from the head on contact, never downward, with force 110 applied at the
 * last point in coll.contacts.
 */
using UnityEngine;

public class HeadForce : MonoBehaviour
{
    Vector3 headDir;
    ContactPoint2D contact;
    float fuerza = 110f;

    // Use this for initialization
    void Start()
    {
        headDir = Vector3.zero;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Balon"){

            foreach (ContactPoint2D point in coll.contacts) {
                contact = point;
            }

            headDir = coll.transform.position - transform.position;
            headDir.Normalize();

            // Flipping y keeps the push upward: direction (0.6, -0.8) becomes (0.6, 0.8), giving
            // force (66, 88).
            if (headDir.y < 0){
                headDir.y *= -1;
            }

            coll.gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(headDir * fuerza, contact.point);
        }
    }
}
