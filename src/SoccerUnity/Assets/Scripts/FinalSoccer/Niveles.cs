/*
 * Slides a strip of level pages sideways by touch swipes, one page of 12.8 units per index. The
 * page is stored in PlayerPrefs "Fase". Start snaps straight to it, and Update then eases toward
 * dest at 20 units per second. A left swipe moves to the next page and a right swipe to the
 * previous one, with index kept between 0 and cantidad.
 */
using UnityEngine;

public class Niveles : MonoBehaviour {

	private int index = 0;
	private Vector3 dest;
	private int cantidad = 1;
	private float velocity = 20;
	public float minSwipeDistY;
	public float minSwipeDistX;
	private Vector2 startPos;
	
	public GameObject niveles;
	// Use this for initialization
	void Start () {
		index = PlayerPrefs.GetInt("Fase");
		// Page 1, for example, puts the strip at x = -12.8.
		niveles.transform.position = new Vector2(-12.8f*index,niveles.transform.position.y);
		dest = new Vector2(-12.8f*index,niveles.transform.position.y);

        if (PlayerPrefs.GetInt("ConquistaSiguienteV1") == 10 && !PlayerPrefs.HasKey("Fase1"))
        {
        }
	}
    /// <summary>
    /// Snaps one page past the saved Fase; it changes neither dest nor the saved value.
    /// </summary>
    void AutoAvance()
    {
        index = PlayerPrefs.GetInt("Fase")+1;
        niveles.transform.position = new Vector2(-12.8f * index, niveles.transform.position.y);
    }
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;
                case TouchPhase.Ended:
                    // Only x differences count, so this is the absolute horizontal travel between
                    // touch start and end.
                    float swipeDistHorizontal = (new Vector3(touch.position.x, 0,0) - new Vector3(startPos.x, 0,0)).magnitude;
                    if (swipeDistHorizontal > minSwipeDistX)
                    {
                        float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
                        if (swipeValue > 0)
                        {
							print("Right");
							Derecha();
                        }
                        else if (swipeValue < 0)
                        {
							print("Left");
							Izquierda();
                        }
                    }
                break;
            }
        }
		niveles.transform.position = Vector3.MoveTowards(niveles.transform.position, dest,velocity*Time.deltaTime);
	}

	void Derecha(){

		if(index>0){
			index--;
			LocationMap();
		}
	}
	void Izquierda(){
		
		// With cantidad at 1, index can only reach 1, giving two pages.
		if(index < cantidad ){
			index++;
			LocationMap();
		}
	}
	/// <summary>
	/// Saving here makes Start reopen the last page viewed.
	/// </summary>
	void LocationMap(){
		PlayerPrefs.SetInt("Fase",index);
		dest = new Vector2(-12.8f*index,niveles.transform.position.y);
	}
}
