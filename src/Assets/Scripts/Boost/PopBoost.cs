/*
 * Runs the purchase popup for one boost. It hides the store's scroller while open and shows the
 * item's image and three prices from StoreBoost. When one of three buttons is released, it spends
 * PlayerPrefs "Points". A successful purchase passes that tier's quantity to store.setStock,
 * reports the sale to Metricas, Unity Analytics and Flurry, and closes the popup; too few points
 * opens a dialog offering the coin store. CargarImagenes must run before the buttons are used so
 * that index and the prices are set.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class PopBoost : MonoBehaviour
{
		public SpriteRenderer sp1;
		public tk2dTextMesh txt1, txt2, txt3, txtMidinero;

		/// <summary>
		/// index is the boost id from CargarImagenes; precio1, precio2 and precio3 are its prices
		/// for tiers 0, 1 and 2.
		/// </summary>
		int index, precio1, precio2, precio3;
		public StoreBoost store;
		public GameObject item;

		GameObject objMetricas;
		Metricas metricas;

		void Start ()
		{
				store.scroller.SetActive (false);
				SetPoints ();

				objMetricas = GameObject.FindGameObjectWithTag ("Metricas");

				// Metricas is optional; without a tagged object, purchases skip its report.
				if (objMetricas) {
						metricas = objMetricas.GetComponent<Metricas> ();
				}
		}

		public void CargarImagenes (int id)
		{
				sp1.sprite = Resources.Load<Sprite> ("Boost/Items/" + id);
				precio1 = store.getPrecio (id, 0);
				precio2 = store.getPrecio (id, 1);
				precio3 = store.getPrecio (id, 2);
				txt1.text = precio1.ToString ();
				txt2.text = precio2.ToString ();
				txt3.text = precio3.ToString ();
				this.index = id;
		}

		/// <summary>
		/// dPress and uPress are a pair: a press shrinks the button by 0.1 on x and y, and a
		/// release grows it back by the same amount, so a press without a release leaves it
		/// smaller.
		/// </summary>
		public void dPress (tk2dUIItem boton)
		{
				SoundManager.PlaySFX ("playerline", false, 0f, float.MaxValue, float.MaxValue, new Vector3 (), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
				boton.gameObject.transform.localScale = new Vector3 (boton.gameObject.transform.localScale.x - 0.1f, boton.gameObject.transform.localScale.y - 0.1f, boton.gameObject.transform.localScale.z);
		}

		public void uPress (tk2dUIItem boton)
		{
				switch (boton.name) {
				case "btn1":
						// A purchase is allowed when points equal the price, e.g. 100 points buys
						// a 100-point tier and leaves 0.
						if (PlayerPrefs.GetInt ("Points") >= precio1) {
								PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") - precio1);
								SetPoints ();
								// The quantity comes from getCantidad with the same tier number
								// that was used for the price.
								store.setStock (index, store.getCantidad (index, 0));
								print ("el nombre es " + store.getNombre (index));

								if (metricas) {
										StartCoroutine (metricas.Store_Purchase (store.getNombre (index), precio1.ToString ()));
								}

								//unity
								Analytics.CustomEvent ("Boost" , new Dictionary<string, object> {
								{ "Nombre ", store.getNombre(index)},
								});

								//flurry boost comprados(nombre del boost comprado)
								Hashtable parameter = new Hashtable ();
								parameter.Add ("Nombre", store.getNombre (index));
								FlurryManager.logEvent ("Boost", parameter);
								Cerrar ();
						}
						else {
								alertaPoints ();
						}

						break;

				case "btn2":
						if (PlayerPrefs.GetInt ("Points") >= precio2) {
								PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") - precio2);
								SetPoints ();
								store.setStock (index, store.getCantidad (index, 1));

								if (metricas) {
										StartCoroutine (metricas.Store_Purchase (store.getNombre (index), precio2.ToString ()));
								}

								//unity
								Analytics.CustomEvent ("Boost" , new Dictionary<string, object> {
								{ "Nombre ", store.getNombre(index)},
								});
								//flurry boost comprados(nombre del boost comprado)
								Hashtable parameter = new Hashtable ();
								parameter.Add ("Nombre", store.getNombre (index));
								FlurryManager.logEvent ("Boost", parameter);
								Cerrar ();
						}
						else {
								alertaPoints ();
						}
		
						break;
	
				case "btn3":
						if (PlayerPrefs.GetInt ("Points") >= precio3) {
								PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") - precio3);
								SetPoints ();
								store.setStock (index, store.getCantidad (index, 2));

								if (metricas) {
										StartCoroutine (metricas.Store_Purchase (store.getNombre (index), precio3.ToString ()));
								}

								//unity
								Analytics.CustomEvent ("Boost" , new Dictionary<string, object> {
								{ "Nombre ", store.getNombre(index)},
								});

								//flurry boost comprados(nombre del boost comprado)
								Hashtable parameter = new Hashtable ();
								parameter.Add ("Nombre", store.getNombre (index));
								FlurryManager.logEvent ("Boost", parameter);
								Cerrar ();
						}
						else {
								alertaPoints ();
						}

						break;
				}

				// Runs for every button name, even after a failed purchase or after Cerrar, to
				// refresh the item's quantity label.
				SetStock ();
				boton.gameObject.transform.localScale = new Vector3 (boton.gameObject.transform.localScale.x + 0.1f, boton.gameObject.transform.localScale.y + 0.1f, boton.gameObject.transform.localScale.z);
		}

		void SetPoints ()
		{
				txtMidinero.text = PlayerPrefs.GetInt ("Points").ToString ();
		}

		/// <summary>
		/// Copies the store's stock for index into the linked ItemInfo's label and cantidad field.
		/// </summary>
		void SetStock ()
		{
				ItemInfo iteminfo = item.gameObject.GetComponent<ItemInfo> ();
				iteminfo.txtCantidad.text = store.getStock (index).ToString ();
				iteminfo.cantidad = store.getStock (index);
		}

		void alertaPoints ()
		{
				// Confirming instantiates the coin store and sets its screen name; declining only
				// logs the refusal to Flurry and Analytics.
				DialogManager.Instance.ShowSelectDialog (
		                           (string)Idioma.instance.idioma ["alerts"] ["attention"],
								   (string)Idioma.instance.idioma ["alerts"] ["coins"],
		                           (bool result) => {
						if (result) {
								GameObject objCoinStore = (GameObject)Instantiate (Resources.Load ("Prefabs/CoinsStore"));
								objCoinStore.GetComponent<LogScreen> ().screenName = "Balls Store";
								FlurryManager.logEvent ("Entra a tienda de monedas");
						} else {
								FlurryManager.logEvent ("Cancela intento de compra");
								Analytics.CustomEvent ("Denego_entrada_a_a_tienda_de_monedas", new Dictionary<string, object>());
						}
				});
		}

		/// <summary>
		/// Re-shows the store scroller hidden in Start and removes the popup.
		/// </summary>
		public void Cerrar ()
		{
				store.scroller.SetActive (true);
				DestroyObject (this.gameObject);
		}
}
