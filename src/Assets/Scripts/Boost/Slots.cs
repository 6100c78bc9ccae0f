/*
 * A loadout slot that responds only once the tutorial's step 6 is done. A press plays a sound, and
 * a release empties its image and calls store.useStock with its id, 1 and the ItemInfo.
 */
using UnityEngine;

public class Slots : MonoBehaviour {

	public int id;
	public bool added;
	public SpriteRenderer image;
	public StoreBoost store;
	public ItemInfo item;
	Tutorial tutorial;
	GameObject objTuto;
	bool tuto = true;

	public bool locked = true;
	
	void Start () {
		objTuto = GameObject.FindGameObjectWithTag("Tutorial");

		if(objTuto)
		{
			tutorial = objTuto.GetComponent<Tutorial>();
			// Without a Tutorial object, tuto stays true, so the slot never responds.
			if(tutorial.getPaso(6) == 1)
				tuto = false;
		}
	}

	public void dPress()
	{
		if (tuto) return;

		if(this.added)
		{
			SoundManager.PlaySFX ("playerline", false, 0f, float.MaxValue, float.MaxValue, new Vector3 (), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		}	
	}

	public void uPress()
	{
		print(tuto);
		if (tuto) return;

		if(this.added)
		{
			this.image.sprite = null;
			this.added = false;
			store.useStock(this.id,1, item);
		}
		
	}	
}
