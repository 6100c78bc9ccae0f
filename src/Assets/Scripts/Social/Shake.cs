/*
 * Shakes the attached object's transform for a short time. Each public entry point records the
 * current position and rotation as the origin, then sets a starting intensity and a per-frame
 * decay. Update jitters position and rotation around that origin and lowers the intensity by the
 * decay each frame until it reaches zero. Calling another entry point during a shake takes the
 * already displaced transform as the new origin.
 */
using System;
using UnityEngine;

public class Shake : MonoBehaviour
{
	Vector3 originPosition;
	Vector3 shakePosition;
	Quaternion originRotation;
	float shake_decay;
	float shake_intensity;
	float factorScala=10f;
	public void Temblar(){
		Shaker ();	
	}

	public void TemblarGolpe(){
		ShakerGolpe();
	}

	public void Minshake(){
		// Invoke finds the method by its name, so renaming Minimoshake makes this delayed shake
		// stop working.
		Invoke("Minimoshake",0.6f);
	}
	void Update ()
	{
		if (this.shake_intensity > 0)
		{ 
			shakePosition = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
			// Only x and y follow the shake; z is forced to -20 on every shaking frame.
			this.transform.position = new Vector3 (shakePosition.x, shakePosition.y, -20);
			this.transform.rotation = new Quaternion(originRotation.x + UnityEngine.Random.Range(-this.shake_intensity, this.shake_intensity)*.2f, originRotation.y + UnityEngine.Random.Range(-this.shake_intensity, this.shake_intensity)*.2f, originRotation.z + UnityEngine.Random.Range(-this.shake_intensity, this.shake_intensity)*.2f, originRotation.w + UnityEngine.Random.Range(-this.shake_intensity, this.shake_intensity)*.2f);
			// With a decay of 0.001, Shaker's starting intensity of 0.05 lasts about 50 frames.
			shake_intensity -= shake_decay;
		}
		else
		{
			// The shake ends at the identity rotation, not at the saved originRotation.
			this.transform.rotation=Quaternion.identity;
		}
	}

	private void ShakerGolpe(){
		originPosition = this.transform.position;
		originRotation = this.transform.rotation;
		shake_intensity= .025f;
		shake_decay = 0.001f;
	}

	public void Minimoshake(){
		originPosition = this.transform.position;
		originRotation = this.transform.rotation;
		shake_intensity = 0.005f;
		shake_decay = 0.001f;
	}

	public void ShakeHits(){
		originPosition = this.transform.position;
		originRotation = this.transform.rotation;
		shake_intensity = 0.009f;
		shake_decay = 0.001f;
	}

	private void Shaker()
	{
		originPosition = this.transform.position;
		originRotation = this.transform.rotation;
		shake_intensity = 0.05f;
		shake_decay = 0.001f;
	}

	public void ShakeDamage(float damage){
		originPosition = this.transform.position;
		originRotation = this.transform.rotation;
		if(damage>30){
			// For example, damage 50 gives 0.02 and damage 10 gives 0.0125. Damage 1 fails the
			// second test and falls to the last branch, giving 0.01.
			shake_intensity =damage/2500f;
		}else if(damage>1){
			shake_intensity =damage/800f;
		}else{
			shake_intensity =damage/100f;
		}
		
		shake_decay = 0.001f;
	}
}
