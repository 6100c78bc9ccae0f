/*
 * Chooses the beard style shown on the avatar, with separate sprite folders and a separate saved
 * slot for each sex in the "Barba" int array. Start reads the slot for the current sex and routes
 * it through setTipo, which saves it and then calls setBarba to swap the sprite. The arrow
 * handlers step the private index with wrap-around, add 0.1 back to the pressed button's scale,
 * play the "playerline" sound and call ContarMovimiento on Avatar2.
 */
using UnityEngine;

public class TiposBarba : MonoBehaviour {

	public SpriteRenderer barba;
	public GameObject flechaIzq, flechaDer;
	
	Avatar2 avatar;
	
	/// <summary>
	/// Current beard index for the active sex; it is read in Start, and after that only the arrow
	/// handlers change it.
	/// </summary>
	private int index;
	private int cantidadH, cantidadM;
	
	public GameObject pickerPiel, pickerCabello, pickerOjos;
	
	// Use this for initialization
	void Start () {
		cantidadH = Resources.LoadAll<Sprite>("Avatar/Hombre/Barba").Length;
		cantidadM = Resources.LoadAll<Sprite>("Avatar/Mujer/Barba").Length;
		avatar = GameObject.Find("Avatar2").GetComponent<Avatar2>();
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE) {
			index =PlayerPrefsX.GetIntArray("Barba")[0];
		} else
		{
			index = PlayerPrefsX.GetIntArray("Barba")[1];
		}
		setTipo(index);
	
	}
	
	public void setTipo(int id) {
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
		{
			PlayerPrefsX.SetIntArray("Barba",new int[]{id,PlayerPrefsX.GetIntArray("Barba")[1]});
		
		} else
		{
			PlayerPrefsX.SetIntArray("Barba",new int[]{PlayerPrefsX.GetIntArray("Barba")[0],id});
		}
		setBarba();
	}

	public void setBarba() {
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
		{
			// If no sprite has the padded name, Resources.Load returns null and the beard renderer
			// is left without a sprite.
			barba.sprite = Resources.Load<Sprite>("Avatar/Hombre/Barba/"+string.Format("{0:00}", PlayerPrefsX.GetIntArray("Barba")[0]));
		} else
		{
			barba.sprite = Resources.Load<Sprite>("Avatar/Mujer/Barba/"+string.Format("{0:00}", PlayerPrefsX.GetIntArray("Barba")[1]));
		}
	}
	public void minScale(tk2dUIItem boton) {
		boton.gameObject.transform.localScale = 
			new Vector3(boton.gameObject.transform.localScale.x-.1f,boton.gameObject.transform.localScale.y-.1f,boton.gameObject.transform.localScale.z);
	}
	
	public void IzuierdaCabello(tk2dUIItem boton) {
		if (pickerPiel.activeInHierarchy || pickerCabello.activeInHierarchy || pickerOjos.activeInHierarchy)
			return;
		if (index == 0) {
			if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
			{
				this.index = cantidadH;
			} else
			{
				this.index = cantidadM;
			}
		}
		// With no beard sprites for this sex the count is 0, so the index stays 0 and setTipo is
		// skipped.
		if (this.index >= 1)
		{
			this.index -= 1;
			this.setTipo(this.index);
		}
			
		boton.gameObject.transform.localScale = 
			new Vector3(boton.gameObject.transform.localScale.x+.1f,boton.gameObject.transform.localScale.y+.1f,boton.gameObject.transform.localScale.z);
		SoundManager.PlaySFX("playerline");
		avatar.ContarMovimiento();
	}
	
	public void DerechaCabello(tk2dUIItem boton) {
		if (pickerPiel.activeInHierarchy || pickerCabello.activeInHierarchy || pickerOjos.activeInHierarchy)
			return;
		if (this.index >= (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE?cantidadH-1:cantidadM-1))
		{
			index = -1;
		}
		if (this.index < (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE?cantidadH-1:cantidadM-1))
		{
			// The index is below count - 1 before this increment, so the saved value never passes
			// the last sprite.
			index += 1;
			setTipo(index);
		}	
		
		boton.gameObject.transform.localScale = 
			new Vector3(boton.gameObject.transform.localScale.x+.1f,boton.gameObject.transform.localScale.y+.1f,boton.gameObject.transform.localScale.z);
		SoundManager.PlaySFX("playerline");
		avatar.ContarMovimiento();
	}
	
}
