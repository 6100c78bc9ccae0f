/*
 * Persists across scene loads and holds the arcade progress, the win flag and the opponent ids
 * drawn when it wakes. The draw gives three distinct ids from 1–39, three from 40–59 and four from
 * 60 to TotalJugadores.
 */
using UnityEngine;

public class ArcadeRol : MonoBehaviour {

	private bool added1;
	private bool added2;
	private bool added3;
	public int avance;
	public bool arcadeWin;

	public int[] rondaL1 =  new int[3];
	public int[] rondaL2 =  new int[3];
	public int[] rondaL3 =  new int[4];

	void Awake () {
		DontDestroyOnLoad (gameObject);
		IniciarSorteo();
	}

	public void IniciarSorteo() {
		shuffleRonda1 ();
		shuffleRonda2 ();
		shuffleRonda3 ();
	}

	//Ronda 1
	void shuffleRonda1 () {
		for (var i=0;i<3;i++) {
			int randomId = 0; 
			added1 = false; 
			while (!added1) {
				randomId = Random.Range (1, 40);
				// Scans slots 0 through i. A match sets j past i, which leaves the scan with
				// added1 still false and forces a redraw.
				for (int j = 0; j <= i; j++) {
					if (rondaL1 [j] == randomId) {
						j = i + 1;
					} else if (j == i) {
						added1 = true;
					}
				}
			} 
			rondaL1[i] = randomId; 
		}
	}

	//Ronda 2
	void shuffleRonda2 () {
		for (var i=0;i<3;i++) {
			int randomId = 0; 
			added2 = false; 
			while (!added2) {
				randomId = Random.Range (40, 60);
				for (int j = 0; j <= i; j++) {
					if (rondaL2 [j] == randomId) {
						j = i + 1;
					} else if (j == i) {
						added2 = true;
					}
				}
			} 
			rondaL2[i] = randomId; 
		}
	}

	//Ronda3
	void shuffleRonda3() {
		for (var i=0;i<4;i++) { 
			int randomId = 0; 
			added3 = false; 
			while (!added3) {
				// The upper bound is exclusive, hence the +1 to include TotalJugadores. Unless
				// Desarrolladores is set, ids 88–98 are redrawn, so at least four other ids must
				// exist.
				randomId = Random.Range (60, PlayerPrefs.GetInt ("TotalJugadores")+1);
				if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
					while (randomId>=88 && randomId<=98) {
						randomId = Random.Range (60, PlayerPrefs.GetInt ("TotalJugadores")+1);
					}
				}

				for (int j = 0; j <= i; j++) {
					if (rondaL3[j] == randomId) {
						j = i + 1;
					} else if (j == i) {
						added3 = true;
					}
				}
			} 
			rondaL3[i] = randomId; 
		}
	}
	 
}
