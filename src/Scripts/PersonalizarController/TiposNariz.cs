// The nose selector of the avatar screen: arrows through the noses of each sex, kept in the PlayerPrefsX array "Nariz" (men, women).
using UnityEngine;

/// <summary>
/// Steps through the nose sprites for the current sex, saving the pick in PlayerPrefsX "Nariz"
/// through setTipo and drawing it with setNariz. Start counts each sex's sprites, loads the saved
/// index and redraws it. The two arrows wrap past either end.
/// </summary>
public class TiposNariz : MonoBehaviour {

	public SpriteRenderer nariz;
	
	Avatar2 avatar;
	
	private int index;
	private int cantidadH, cantidadM;
	
	public GameObject pickerPiel, pickerCabello, pickerOjos;
	
	// Use this for initialization
	void Start () {
		cantidadH = Resources.LoadAll<Sprite>("Avatar/Hombre/Nariz").Length;
		cantidadM = Resources.LoadAll<Sprite>("Avatar/Mujer/Nariz").Length;
		avatar = GameObject.Find("Avatar2").GetComponent<Avatar2>();
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE) {
			// Reading slot 0 or 1 requires the saved array to have two entries already.
			index = PlayerPrefsX.GetIntArray("Nariz")[0];
		} else
		{
			index = PlayerPrefsX.GetIntArray("Nariz")[1];
		}
		setTipo(index);
	
	}
	
	public void setTipo(int id) {
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
		{
			// Writes both slots each time, re-reading the other sex's value so only the current
			// slot changes.
			PlayerPrefsX.SetIntArray("Nariz",new int[]{id,PlayerPrefsX.GetIntArray("Nariz")[1]});
		
		} else
		{
			PlayerPrefsX.SetIntArray("Nariz",new int[]{PlayerPrefsX.GetIntArray("Nariz")[0],id});
		}
		setNariz();
	}

	public void setNariz() {
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
		{
			// {0:00} pads the index, so index 7 loads sprite 07.
			nariz.sprite = Resources.Load<Sprite>("Avatar/Hombre/Nariz/"+string.Format("{0:00}", PlayerPrefsX.GetIntArray("Nariz")[0]));
		} else
		{
			nariz.sprite = Resources.Load<Sprite>("Avatar/Mujer/Nariz/"+string.Format("{0:00}", PlayerPrefsX.GetIntArray("Nariz")[1]));
		}
	}
	/// <summary>
	/// Shrinks the button by 0.1 in x and y; the arrow handlers grow it by the same step.
	/// </summary>
	public void minScale(tk2dUIItem boton) {
		boton.gameObject.transform.localScale = 
			new Vector3(boton.gameObject.transform.localScale.x-.1f,boton.gameObject.transform.localScale.y-.1f,boton.gameObject.transform.localScale.z);
	}
	
	public void IzuierdaCabello(tk2dUIItem boton) {
		// Arrow taps are ignored while the skin, hair or eye picker is shown.
		if (pickerPiel.activeInHierarchy || pickerCabello.activeInHierarchy || pickerOjos.activeInHierarchy)
			return;
		// From the first nose, with 4 women's noses, index goes to 4 and then 3, the last one.
		if (index == 0) {
			if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
			{
				this.index = cantidadH;
			} else
			{
				this.index = cantidadM;
			}
		}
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
			// At the last nose, index becomes -1, so the next step shows nose 0.
			index = -1;
		}
		if (this.index < (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE?cantidadH-1:cantidadM-1))
		{
			index += 1;
			setTipo(index);
		}	
		
		boton.gameObject.transform.localScale = 
			new Vector3(boton.gameObject.transform.localScale.x+.1f,boton.gameObject.transform.localScale.y+.1f,boton.gameObject.transform.localScale.z);
		SoundManager.PlaySFX("playerline");
		avatar.ContarMovimiento();
	}
	
}
