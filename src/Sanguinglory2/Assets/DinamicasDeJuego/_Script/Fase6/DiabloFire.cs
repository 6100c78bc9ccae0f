/*
 * Holds an Animator reference assigned from outside; Start does nothing.
 */
using UnityEngine;

public class DiabloFire : MonoBehaviour {

    public Animator anim;
    GameObject jugador2;

    void Start()
    {

    }
}
