/*
 * A tap target that is built at start by adding a tk2dUIItem and a BoxCollider. Pressing down
 * calls uPress, which forwards to psy.ButtonPress and bonovan.dButton when each is set, while
 * releasing calls the empty dPress. While psy is set, Update pulses the scale.
 */
using UnityEngine;

public class PsyBoton : MonoBehaviour {

    public DynamicPsy psy;
	public DynamicDonovan bonovan;
	float velocity = 0.8f;

	void Start(){
		gameObject.AddComponent<tk2dUIItem>();
		tk2dUIItem uiItem = GetComponent<tk2dUIItem>();
		uiItem.sendMessageTarget = gameObject;
		uiItem.SendMessageOnUpMethodName = "dPress";
		uiItem.SendMessageOnDownMethodName = "uPress";
		
		gameObject.AddComponent<BoxCollider>();

	}

    public void dPress()
    {

    }
    public void uPress()
    {
		if (psy)
		{
			psy.ButtonPress();
		}

		if (bonovan)
		{
			bonovan.dButton();
		}
        
    }
	void Update()
	{
		if (psy)
		{
			// At 0.8 per second, a scale of 1.0 passes 1.1 in about 0.125 s, then drops by 0.25 to
			// about 0.85 and grows again.
			if (transform.localScale.x <= 1.1f)
			{
				transform.localScale = new Vector2
					(transform.localScale.x + velocity * Time.deltaTime, transform.localScale.y + velocity * Time.deltaTime);
			}
			else if (transform.localScale.x >= 1.1f)
			{

				transform.localScale = new Vector2
					(transform.localScale.x - 0.25f, transform.localScale.y - 0.25f);
			}
		}

	}

}
