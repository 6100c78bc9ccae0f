// Toti's tower (opponent 80): each tap on the tower (ForceTower) pushes it until it falls on the pitch (CollTorre).
using UnityEngine;

public class DynamicToti : MonoBehaviour {

	public Rigidbody torre;
	public Vector3 fuerza;

	public void ApplyForce(){
		if (torre == null) {
			torre = GetComponent<Rigidbody> ();
		}
		torre.AddForce (fuerza);
	}
}
