/*
 * Turns this object into a tk2d UI button whose release calls toti.ApplyForce; the press-down
 * message goes to uPress, which does nothing.
 */
using UnityEngine;

public class ForceTower : MonoBehaviour {

	public DynamicToti toti;
	private tk2dUIItem uiItem;

	void Start () {
		this.gameObject.AddComponent<tk2dUIItem>();
		uiItem = GetComponent<tk2dUIItem>();
		uiItem.sendMessageTarget = this.gameObject;
		uiItem.SendMessageOnUpMethodName = "dPress";
		uiItem.SendMessageOnDownMethodName = "uPress";
		this.gameObject.AddComponent<BoxCollider>();
	}

	void uPress(){
	}

	void dPress(){
		toti.ApplyForce();
	}
}
