/*
 * Tracks mouse movement every frame and prints "Inactividad" once the mouse has been still for
 * more than 20 seconds; starSession stops repeats until the mouse moves again.
 */
using UnityEngine;

public class Inactividad : MonoBehaviour 
{
	
	private float last_move = 0f;
	private Vector3 _lastMousePosition;		
    bool starSession = true;

	// Use this for initialization
	void Start ()
	{
		

	}
		
	
	// Update is called once per frame
	void Update ()
	{
		if (Vector3.Magnitude(Input.mousePosition - _lastMousePosition) > 0)
        {
            last_move = Time.time;

            if(starSession == false)
            {
                starSession = true;
            }
        }

		_lastMousePosition = Input.mousePosition;

		if(Mathf.Abs(Time.time - last_move) > 20 && starSession == true)
		{
            last_move = 0;
            print("Inactividad");
            starSession = false;
        }	
	}

  

}
