/*
 * Plays AdColony video ads in exchange for coins. Start configures the SDK with the zone and
 * registers OnVideoFinished. released calls PlayAVideo with that zone, and PlayAVideo mutes game
 * audio before showing the ad. When the video ends, OnVideoFinished restores audio and, on
 * success, spawns a coin reward and sets the CheckAd preference to 1. availableChangedColony shows
 * or hides the ad button from availability reports.
 */
using System;
using UnityEngine;

public class SocialScript : MonoBehaviour
{
	public GameObject buton;
	int aux=0;
	public tk2dTextMesh instruction;
	#region members

	// client facing 
	public string appVersion = "2.2.3";
	public string appId=string.Empty;
	public string zoneString=string.Empty;

	private static Action<bool> iz;

	#endregion

	public	void Start ()
	{
		// Must run before Configure, which receives the appId and zoneString set here.
		ConfigureZoneString();
		AdColony.Configure(appVersion, appId, zoneString);//<- Use this one for video ads

		// add our video finished delegate
		AdColony.OnVideoFinished = new AdColony.VideoFinishedDelegate(OnVideoFinished);
		// CheckAd is created as 0 only when absent, so a stored 1 survives restarts.
		if(!PlayerPrefs.HasKey("CheckAd")){
			PlayerPrefs.SetInt("CheckAd",0);
		}
	} 

	private void availableChangedColony(bool status, string msg){
		print("Status "+status+" message:    "+ msg +"zone "+zoneString);
		// Only an available status naming this exact zone shows the button; any other status or
		// zone hides it.
		if(status && msg.CompareTo(zoneString)==0){
			if(!buton.activeInHierarchy || PlayerPrefs.GetInt("GameMode") != 0 ){
				buton.SetActive(true);
			}
			
		}else{
			if(buton.activeInHierarchy){
				
				buton.SetActive(false);
			}
		}
	}
	
	
	public void ConfigureZoneString()
	{
		// zone strings are defined in the Admin Settings screen in the AdColony developer portal
		
		appId = "YOUR_ADCOLONY_APP_ID";
		zoneString = "YOUR_ADCOLONY_ZONE_ID";
	}	

	// Video Finished Delegate
	private void OnVideoFinished(bool succes)
	{
		// Undoes the muting done in PlayAVideo whether or not the video succeeded.
		AudioListener.volume = 1;
		SoundManager.SetVolume(0.7f);
		print("succes: "+succes);
		Debug.Log("video Finished");
		if(succes){
			int numCoins =100;
			switch(UnityEngine.Random.Range(1,4)){
			case 1:
				numCoins = 100;
				break;
			case 2:
				numCoins = 150;
				break;
			case 3:
				numCoins = 200;
				break;
				}
			numCoins = 300;
			
			// The prefab is loaded by path, so it must exist under a Resources folder as
			// Prefabs/coinReward.
			GameObject coinsReward = (GameObject)Instantiate(Resources.Load("Prefabs/coinReward"));
			coinsReward.GetComponent<CoinsReward>().iniciar(numCoins);
			PlayerPrefs.SetInt("CheckAd",1);
		}
	}

	// Play a video
	public void PlayAVideo(string zoneID)
	{	
		if(AdColony.IsVideoAvailable(zoneID))
		{
			Debug.Log("Play AdColony Video");
			AudioListener.volume = 0;
			SoundManager.SetVolume(0);
			AdColony.ShowVideoAd(zoneID);
		}
		else
		{
			// Shows a localized notice; the empty callback ignores the dialog's result.
			DialogManager.Instance.ShowSubmitDialog((string)Idioma.instance.idioma["alerts"]["sorry"],(string)Idioma.instance.idioma["alerts"]["noFreeCoins"], result=>{});
			Debug.Log("Video Not Available");
		}
	}

	public void pressed(){
		
	}
	public void released(){
		PlayAVideo(zoneString);
	}
}
