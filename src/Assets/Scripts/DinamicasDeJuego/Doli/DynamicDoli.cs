using UnityEngine;

public class DynamicDoli : MonoBehaviour {


	/// <summary>
	/// The pintura.
	/// </summary>
	private GameObject pintura;
	// Use this for initialization
	void Start () {
		// The first paint comes after 7 to 9 s, since the integer max is excluded.
		Invoke ("CrearPintura", Random.Range (7, 10));
	}

	/// <summary>
	/// Crears the pintura.
	/// </summary>
	void CrearPintura(){
		pintura = Instantiate (Resources.Load<GameObject> ("Powers/Pintura"));
		pintura.GetComponent<PinturaEffect>().dDoli = this;
		SoundManager.PlaySFX("Painting");
	}

	/// <summary>
	/// The next paint is scheduled only from here, 5 to 8 s after the current one reports its
	/// destruction.
	/// </summary>
	public void PinturaDestruida(){
		Invoke ("CrearPintura", Random.Range (5, 9));
	}


}
