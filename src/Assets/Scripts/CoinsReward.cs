using UnityEngine;

public class CoinsReward : MonoBehaviour
{
	//pra mostrar la cantidad que se gana
	public tk2dTextMesh label;
	/// <summary>
	/// Credited to "Points" only when Eliminar runs, 1.233 s after iniciar. If the object is
	/// destroyed before then, the coins are never added.
	/// </summary>
	private int recompensa;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	//iniciamos el texto que nos dira cuanto ganamos
	public void iniciar(int mone)
	{
		//guardamos el valor del parametro
		recompensa = mone;
		//le colocamos el texto correspondiente
		label.text = "+" + recompensa;
		//reproducimos la animacion
		gameObject.GetComponent<Animator>().Play("reward");
		//invocamos el metodo llamado Eliminar
		Invoke ("Eliminar", 1.233f);
	}
	
	//este metodo le sumaremos las monedas al usuario y destruimos el objeto
	void Eliminar()
	{
		//le sumamos las monedas a el usuario
		PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt("Points") + recompensa);
		//destruimos el objeto
		Destroy (this.gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
