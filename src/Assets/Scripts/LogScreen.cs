/*
 * A component holding a screenName string and a sendScreen method with an empty body.
 */
using UnityEngine;


public class LogScreen : MonoBehaviour {
	public string screenName = string.Empty ;
		
	public void sendScreen(){
	}
}
