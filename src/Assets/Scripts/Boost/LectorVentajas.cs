/*
 * Reads the chosen boosts from the scene's Ventajas object at start and queues the ones it
 * handles. Each ItemsEnCola call activates only the first queued boost it recognises, either
 * adding DynamicBrody or spawning the wall prefab, then removes that value from the queue. Boost 6
 * is never queued; it only sets the inmune flag.
 */
using UnityEngine;
using System.Collections;

//lector de ventajas, se controla con las banderas 
public class LectorVentajas : MonoBehaviour
{
		GameObject objVentaja;
		Ventajas ventajas;
		int ventajaActivada;
		public bool inmune;
		ArrayList cola = new ArrayList ();

		void Start ()
		{
				objVentaja = GameObject.Find ("Ventajas");

				if (objVentaja != null) {
						ventajas = objVentaja.GetComponent<Ventajas> ();
				}

				if (ventajas != null) {
						foreach (int item in ventajas.lista) {
								switch (item) {

								case 0:
										cola.Add (0);
										break;


								case 5: //pared que protege la porteria
										cola.Add (5);
										break;

								case 6:
										inmune = true;
										break;
								}
						}
				}

				ItemsEnCola ();
		}

		//controla el orden en el que se activan las ventajas
		public void ItemsEnCola ()
		{
				if (cola.Count > 0) {
						for (int i = 0; i < cola.Count; i++) {
								switch ((int)cola [i]) {

								case 0:
										ventajaActivada = 0;
										// Setting i to the count ends the loop after the first
										// match, so one boost activates per call.
										i = cola.Count;
										this.gameObject.AddComponent<DynamicBrody> ();
										break;

								case 5:
										ventajaActivada = 5;
										i = cola.Count;
										GameObject muroBoost = (GameObject)Instantiate (Resources.Load ("Boost/Prefabs/Pared/objPared"));
										break;
								}
						}

						print ("Envie el ejemplo remover " + ventajaActivada);

						cola.Remove (ventajaActivada);
				}
		}
}
