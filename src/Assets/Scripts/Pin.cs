/*
 * Makes a photo pin tappable and fills in its picture. Start attaches a tk2dUIItem and a
 * BoxCollider, sending press and release to dBtnBack and uBtnBack. It also hands this pin to the
 * NuestroFacebook and requests info for faceId, which is expected to lead back to setearInfo and
 * the picture download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public class Pin : MonoBehaviour {

	public Hex hex;
	tk2dUIItem uiItem;
	public string faceId;
	public SpriteRenderer foto;
	public NuestroFacebook face;
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<tk2dUIItem> ();
		uiItem = GetComponent<tk2dUIItem> ();
		uiItem.sendMessageTarget = gameObject;
		uiItem.SendMessageOnUpMethodName = "uBtnBack";
		uiItem.SendMessageOnDownMethodName = "dBtnBack";
		gameObject.AddComponent<BoxCollider> ();
		face.pin = this;
		face.getInfoFromUserCategoria (faceId);
	}
	void dBtnBack(){
	}
	/// <summary>
	/// While hex.showPerfil is set, release opens an avatar popup bound to this pin and its faceId
	/// and cancels Hex's pending timer. Otherwise it asks Hex to expand.
	/// </summary>
	void uBtnBack(){
		if (hex.showPerfil) {
			GameObject avatarFacebook= (GameObject)Instantiate(Resources.Load("AvatarFace/PopAvatarFacebook"));
			avatarFacebook.name = "PopAvatar";
			avatarFacebook.GetComponent<AvatarFacebook>().pin = this;
			avatarFacebook.GetComponent<AvatarFacebook>().friendId = faceId;
			hex.CancelTimeDesgloazar();
		} else {
			hex.Desglozar ();
		}
	}
	public void setearInfo(string id,string url){
		print ("URl " + url);
		StartCoroutine (getPicture (url, foto));
	}
	/// <summary>
	/// Waits for the download to finish and stops on error, leaving foto unchanged. On success it
	/// builds a sprite from the 50x50 region at the texture's origin, pivoted at its centre,
	/// assigns it, then loads the image into that sprite's texture.
	/// </summary>
	IEnumerator getPicture(string url,SpriteRenderer spritex){
		WWW www = new WWW(url);
		// Wait until it has finished downloading.
		yield return www;
		if (www.error != null)
			yield break;

		Sprite sprite = new Sprite ();
		sprite = Sprite.Create (www.texture,new Rect(0,0,50,50),new Vector2(.5f,.5f));
		spritex.sprite = sprite;
		www.LoadImageIntoTexture(spritex.sprite.texture);
	}
	public void CerroPopUp(){
	}
}
