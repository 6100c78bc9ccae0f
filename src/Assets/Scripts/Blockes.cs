/*
 * Controls a phase tile that may be locked. On Start it hides the block overlay when the
 * PlayerPrefs flag for its phase is 1. Pressing the tile shrinks the lock icon by 0.1, and
 * releasing it through Bloque restores the size. Bloque then toggles the popup unless the scroll
 * list is being dragged.
 */
using UnityEngine;

public class Blockes : MonoBehaviour {
	private GestorDeCompras compras;
	public GameObject bloque;
	public GameObject candado;
	public GameObject popup;
	public PurchaseBloques pBloques;
	private Scroll scroll;

	void Start () {
		// Verificar uses neither compras nor scroll, so it can run before they are looked up.
		Verificar ();
		compras = GameObject.FindGameObjectWithTag("Compras").GetComponent<GestorDeCompras>();
		scroll = GameObject.FindGameObjectWithTag("Scroll").GetComponent<Scroll>();
	}

	public void dBloque()//sonido
	{
		SoundManager.PlaySFX ("playerline", false, 0f, float.MaxValue, float.MaxValue, new Vector3() ,null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		candado.transform.localScale = new Vector2(candado.transform.localScale.x - 0.1f,candado.transform.localScale.y - 0.1f);
	}
	public void Bloque (tk2dUIItem boton){
		candado.transform.localScale = new Vector2(candado.transform.localScale.x + 0.1f,candado.transform.localScale.y + 0.1f);
		// The scale is restored before this check, so a drag still undoes the press shrink while
		// leaving the popup unchanged.
		if (scroll.scrollDrag) {
			return;
		}
		if (popup.activeInHierarchy) {
			popup.SetActive(false);
		} else {
			popup.SetActive (true);
		}
	}
	public void Verificar(){
		// An object named "FaseN" reads the flag "bloqueN", for N from 2 to 7. Other names, or a
		// missing key (GetInt returns 0), leave the block shown.
		if (gameObject.name == "Fase2")
		{
			if (PlayerPrefs.GetInt("bloque2") == 1)
			{
				bloque.SetActive(false);
			}
		}else if (gameObject.name == "Fase3")
		{
			if (PlayerPrefs.GetInt("bloque3") == 1)
			{
				bloque.SetActive(false);
			}
		}else if (gameObject.name == "Fase4")
		{
			if (PlayerPrefs.GetInt("bloque4") == 1)
			{
				bloque.SetActive(false);
			}
		}else if (gameObject.name == "Fase5")
		{
			if (PlayerPrefs.GetInt("bloque5") == 1)
			{
				bloque.SetActive(false);
			}
		}else if (gameObject.name == "Fase6")
		{
			if (PlayerPrefs.GetInt("bloque6") == 1)
			{
				bloque.SetActive(false);
			}
		}else if (gameObject.name == "Fase7")
		{
			if (PlayerPrefs.GetInt("bloque7") == 1)
			{
				bloque.SetActive(false);
			}
		}
	}
}
