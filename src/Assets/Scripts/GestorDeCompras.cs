// The in-app purchases manager (on the object tagged "Compras"): asks the in-app store for a pack and, once paid, delivers it.
using UnityEngine;

public class GestorDeCompras : MonoBehaviour {

	//productos de la tienda por numero de paquete: 1 a 5 monedas, 6 vidas, 8 a 13 los bloques de la conquista
	string[] productos = {"", "coins1", "coins2", "coins3", "coins4", "coins5", "lives", "", "bloque2", "bloque3", "bloque4", "bloque5", "bloque6", "bloque7"};
	float[] preciosBase = {0f, 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 0.99f, 0f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f};
	//monedas de cada paquete como las muestra la tienda de monedas
	int[] monedas = {0, 500, 1200, 3500, 8000, 18000};

	void Start () {
		DontDestroyOnLoad (gameObject);
		InAppStore.Initialize (productos, preciosBase);
		//guardamos los precios de los paquetes de monedas para la tienda de monedas
		string precios = InAppStore.GetPrice (productos [1]);
		for (int i = 2; i <= 5; i++) {
			precios += "-" + InAppStore.GetPrice (productos [i]);
		}
		PlayerPrefs.SetString ("Precios", precios);
	}

	public void ComprarPaquete (int paquete) {
		if (paquete < 1 || paquete >= productos.Length || productos [paquete] == "")
			return;
		InAppStore.Purchase (productos [paquete], delegate(bool pagado) {
			if (pagado) {
				Entregar (paquete);
			}
		});
	}

	void Entregar (int paquete) {
		if (paquete <= 5) {
			PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") + monedas [paquete]);
		} else if (paquete == 6) {
			PlayerPrefs.SetInt ("vida", PlayerPrefs.GetInt ("limite_vida"));
		} else {
			PlayerPrefs.SetInt ("bloque" + (paquete - 6), 1);
		}
		FlurryManager.logEvent ("Compro paquete " + paquete);
	}
}
