/*
 * Displays a level number, zero-padded to two digits, on an assigned text mesh.
 */
using UnityEngine;

public class Candado : MonoBehaviour {

	public tk2dTextMesh txtLvlUnlock;

	public void setlevelCandado(int level){
		// Level 5 shows "05"; 123 keeps all three digits.
		this.txtLvlUnlock.text = string.Format("{0:00}", level);
	}
}
