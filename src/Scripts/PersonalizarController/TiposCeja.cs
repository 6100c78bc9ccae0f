// The brow selector of the avatar screen: arrows through the brows of each sex, kept in the PlayerPrefsX array "Cejas" (men, women).
using UnityEngine;

/// <summary>
/// Steps through the brow sprites for the current sex and saves the choice in the two-slot
/// PlayerPrefsX array. Start counts each sex's sprites and shows the saved brow. Each arrow moves
/// the index with wrap-around, saves it through setTipo and redraws it through setCejas.
/// </summary>
public class TiposCeja : MonoBehaviour {

	public SpriteRenderer cejas;
	
	Avatar2 avatar;
	
	private int index;
	private int cantidadH, cantidadM;
	
	public GameObject pickerPiel, pickerCabello, pickerOjos;
	
	// Use this for initialization
	void Start () {
		cantidadH = Resources.LoadAll<Sprite>("Avatar/Hombre/Cejas").Length;
		cantidadM = Resources.LoadAll<Sprite>("Avatar/Mujer/Cejas").Length;
		avatar = GameObject.Find("Avatar2").GetComponent<Avatar2>();
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE) {
			// Start reads entry 0 or 1 of the array, so the array must already hold two entries.
			index = PlayerPrefsX.GetIntArray("Cejas")[0];
		} else
		{
			index = PlayerPrefsX.GetIntArray("Cejas")[1];
		}
		setTipo(index);
	
	}
	
	public void setTipo(int id) {
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
		{
			// Rewrites both slots, copying the other sex's saved value so it survives.
			PlayerPrefsX.SetIntArray("Cejas",new int[]{id,PlayerPrefsX.GetIntArray("Cejas")[1]});
		
		} else
		{
			PlayerPrefsX.SetIntArray("Cejas",new int[]{PlayerPrefsX.GetIntArray("Cejas")[0],id});
		}
		setCejas();
	}

	public void setCejas() {
		if (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE)
		{
			// The index is padded to two digits, so 3 loads sprite 03.
			cejas.sprite = Resources.Load<Sprite>("Avatar/Hombre/Cejas/"+string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cejas")[0]));
		} else
		{
			cejas.sprite = Resources.Load<Sprite>("Avatar/Mujer/Cejas/"+string.Format("{0:00}", PlayerPrefsX.GetIntArray("Cejas")[1]));
		}
	}
	/// <summary>
	/// Takes 0.1 off the button's x and y scale; each arrow handler adds it back.
	/// </summary>
	public void minScale(tk2dUIItem boton) {
		boton.gameObject.transform.localScale = 
			new Vector3(boton.gameObject.transform.localScale.x-.1f,boton.gameObject.transform.localScale.y-.1f,boton.gameObject.transform.localScale.z);
	}
	
	public void IzuierdaCabello(tk2dUIItem boton) {
		// While any colour picker is open, the arrows do nothing.
		if (pickerPiel.activeInHierarchy || pickerCabello.activeInHierarchy || pickerOjos.activeInHierarchy)
			return;
		// Left wrap: with 5 men's brows, index 0 becomes 5 and then 4, the last sprite.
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
		// Right wrap: at the last index it drops to -1, so the increment lands on 0.
		if (this.index >= (PlayerPrefs.GetInt("Sexo") == (int)eSexo.HOMBRE?cantidadH-1:cantidadM-1))
		{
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
