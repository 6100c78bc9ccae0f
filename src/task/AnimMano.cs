/*
 * Runs an endless bobbing loop on this object's sprite. StartAnimation launches AnimarPiojo, which
 * moves the object from local (0,0) up to (0,0.8), makes it transparent, sinks it back and makes
 * it opaque again, over and over. The fields alfa and dest carry the phase from one frame to the
 * next.
 */
using UnityEngine;
using System.Collections;

public class AnimMano : MonoBehaviour {

	Vector2 origen;
	Vector2 dest;
	bool alfa;
	float velocity = 0.5f;
	int ciclo=20;

	void Start () {

	}


	public void StartAnimation()
	{
		origen = new Vector2 (0, 0);
		dest = new Vector2 (0, 0.8f);
		StartCoroutine ("AnimarPiojo");
	}

	void Anim1()
	{
	}

	void Anim2()
	{
		dest = origen;
	}

	void Anim3()
	{
		dest = new Vector2 (0, 0.8f);
		gameObject.GetComponent<SpriteRenderer>().color = new Color (1f, 1f, 1f, 1f);
	}


	IEnumerator AnimarPiojo()
	{
		// The counter is set back to 0 on its last value, so the loop never finishes by itself.
		for (int i = 0; i < ciclo; i++) {
			
			if (i+1==ciclo){
				i = 0;
			}

			// The object moves 0.05 units per pass, so each 0.8 leg takes 16 passes.
			gameObject.transform.localPosition = Vector3.MoveTowards (gameObject.transform.localPosition, dest, velocity*0.1f);
			if (Vector3.Distance(gameObject.transform.localPosition, dest) <= 0)
			{
				if (!alfa)
				{
					gameObject.GetComponent<SpriteRenderer>().color = new Color (1f, 1f, 1f, 0f);
					alfa = true;
					dest = origen;
				}
				else if (alfa)
				{
					dest = new Vector2 (0, 0.8f);
					gameObject.GetComponent<SpriteRenderer>().color = new Color (1f, 1f, 1f, 1f);
					alfa = false;
				}
			}

			yield return 0;


			yield return StartCoroutine(WaitForRealTimePiojo(0.00001f));

		}
	}



	public static IEnumerator WaitForRealTimePiojo(float delay)
	{
		// The wait uses unscaled real time, so it still runs when Time.timeScale is 0. The outer
		// loop runs only once because of the break.
		while(true)
		{
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while(Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}

}
