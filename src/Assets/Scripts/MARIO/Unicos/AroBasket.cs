// Jordan's hoop (opponent 48): at the change of ends its scoring parts become the other side's goal.
using UnityEngine;

public class AroBasket : MonoBehaviour {

	public void SetPorteriar(){
		foreach (Transform t in GetComponentsInChildren<Transform> (true)) {
			if (t.tag == "port2") {
				t.tag = "port1";
			}
		}
	}
}
