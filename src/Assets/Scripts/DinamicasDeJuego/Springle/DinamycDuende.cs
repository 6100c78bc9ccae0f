using UnityEngine;

/// <summary>
/// CLass para administrar la caida laberinto del duende
/// </summary>
public class DinamycDuende : MonoBehaviour {
	/// <summary>
	/// The anim.
	/// </summary>
	public Animator anim,
	/// <summary>
	/// The animator boton.
	/// </summary>
	animBoton;

	/// <summary>
	/// The collisiono.
	/// </summary>
	private bool collisiono;

	/// <summary>
	/// The button.
	/// </summary>
	public SpriteRenderer rBoton; 

	/// <summary>
	/// The button pressd.
	/// </summary>
	public Sprite sPresionado,

	/// <summary>
	/// The button normal.
	/// </summary>
	sNormal;


	void Start(){
		animBoton.Play ("EncederBoton");
	}


	/// <summary>
	/// Inicia la animacion del duende y del boton.
	/// </summary>
	void animacion(){
		anim.Play ("animDuende");
		// The goblin closes 15 s after the ball triggers it.
		Invoke ("Cerrar", 15);
		animBoton.Play("animPress");
	}
	/// <summary>
	/// Efecto de reajuste al estado inicial de las instancias
	/// </summary>
	void RestoreButton(){
		rBoton.sprite = sNormal;
	}
	/// <summary>
	/// Efecto de cerradura del duende
	/// </summary>
	void Cerrar(){
		anim.Play ("animDuendeCerrar");
		// Clearing collisiono here lets the ball trigger again; until now further hits are
		// ignored.
		collisiono = false;
		animBoton.Play("EncederBoton");
		// The button sprite returns to normal 3 s after closing.
		Invoke ("RestoreButton", 3f);

	}




	/// <summary>
	/// Raises the collision enter2 d event.
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnCollisionEnter2D(Collision2D coll) {
		// Both solid and trigger contacts are handled, so either kind of ball collider works.
		// collisiono stops a double start.
		if (coll.gameObject.tag == "Balon" && !collisiono) {
			animacion ();
			collisiono = true;
			print ("Coll");
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Balon" && !collisiono) {
			animacion ();
			collisiono=true;
			print ("Coll");
		}
	}


}
