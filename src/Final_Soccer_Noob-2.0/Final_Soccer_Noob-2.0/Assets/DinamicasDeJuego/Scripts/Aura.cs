/*
 * Fires the Animator trigger "Aura_" plus a number and spawns a dust prefab at the parent's x on a
 * fixed ground height; Start also stores the "aura" preference flag.
 */
using UnityEngine;

public class Aura : MonoBehaviour
{  
   // Use this for initialization
   void Start()
   {
        anim = GetComponent<Animator>();
        PlayerPrefs.SetInt("aura",1);
    }

   public void runAnimacion(int num)
   {

		if (anim == null) {
			anim = GetComponent<Animator> ();
		}
        anim.SetTrigger("Aura_" + num);


            polvo = ((GameObject)Instantiate(Resources.Load("Prefabs/Polvo/Polvo")));
            polvo.transform.position = new Vector2(anim.transform.parent.transform.position.x,-2.14f);
        

    }
    public Animator anim;
    GameObject polvo;
}
