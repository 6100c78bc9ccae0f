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
			int dos = 0; 
			added1 = false; 
			while (!added1) {
				dos = Random.Range (1, 40);
				for (int j = 0; j <= i; j++) {
					if (rondaL1 [j] == dos) {
						j = i + 1;
					} else if (j == i) {
						added1 = true;
					}
				}
			} 
			rondaL1[i] = dos; 
		}
	}

	//Ronda 2
	void shuffleRonda2 () {
		for (var i=0;i<3;i++) {
			int dos = 0; 
			added2 = false; 
			while (!added2) {
				dos = Random.Range (40, 60);
				for (int j = 0; j <= i; j++) {
					if (rondaL2 [j] == dos) {
						j = i + 1;
					} else if (j == i) {
						added2 = true;
					}
				}
			} 
			rondaL2[i] = dos; 
		}
	}

	//Ronda3
	void shuffleRonda3() {
		for (var i=0;i<4;i++) { 
			int dos = 0; 
			added3 = false; 
			while (!added3) {
				dos = Random.Range (60, PlayerPrefs.GetInt ("TotalJugadores")+1);
				if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
					while (dos>=88 && dos<=98) {
						dos = Random.Range (60, PlayerPrefs.GetInt ("TotalJugadores")+1);
					}
				}

				for (int j = 0; j <= i; j++) {
					if (rondaL3[j] == dos) {
						j = i + 1;
					} else if (j == i) {
						added3 = true;
					}
				}
			} 
			rondaL3[i] = dos; 
		}
	}
	 
}
