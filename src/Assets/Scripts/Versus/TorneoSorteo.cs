/*
 * Holds one tournament draw that survives scene loads: seven distinct opponent ids, the random
 * winners of the matches the player is not in, and a score string for each. Awake zeroes the
 * progress flags read by Torneo, marks the object DontDestroyOnLoad and draws at once. The winner
 * fields hold indexes into indices, so reshuffle runs before any of them is set.
 */
using System;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TorneoSorteo : MonoBehaviour {
	JSONNode miJson, jTorneo;
	/// <summary>
	/// Slot k holds the player id that Torneo shows in first-round slot o(k+2).
	/// </summary>
	public int[] indices = new int[7];
	/// <summary>
	/// winCuartos2/3/4 are indexes into indices of each quarter winner (1–2, 3–4, 5–6), and
	/// winSemiFinal2 copies one of the last two. winC and winF are 1 or 2 and choose the winning
	/// side in the player's half when the player is out.
	/// </summary>
	public int winOctabos, winCuartos, winCuartos2, winCuartos3, winCuartos4, winSemiFinal, winSemiFinal2, loseTorneo, randomC2, randomC3, randomC4, randomS2, winC, winF, randomLc, randomLcF;
	public string mC1="0",mC2="0",mC3="0",mC4="0",mS1="0",mS2="0",mF="0",mLoseC="0",mLoseF="0";
	bool added;
	string jSonString;

	void Awake(){
		loseTorneo = 0;
		winOctabos = 0;
		winCuartos = 0;
		winCuartos2 = 0;
		winCuartos3 = 0;
		winCuartos4 = 0;
		winSemiFinal = 0;
		winSemiFinal2 = 0;
		mC1 = "0";
		mS1 = "0";
		mF = "0";
		DontDestroyOnLoad(gameObject);
		IniciarSorteo();
	}

	/// <summary>
	/// Range with int bounds excludes the upper one. Each score takes a base from 0 to 7, and the
	/// winner adds 1 to 4 to it. For example, base 3, an added 2 and the upper side winning give
	/// 5-3; the left number belongs to the upper slot.
	/// </summary>
	public void IniciarSorteo(){
		print("CAntidad vencidos " + PlayerPrefs.GetInt("Siguiente"));
		reshuffle ();
		winCuartos2 = UnityEngine.Random.Range (1,3);
		winCuartos3 = UnityEngine.Random.Range (3,5);
		winCuartos4 = UnityEngine.Random.Range (5,7);
		randomLcF = UnityEngine.Random.Range (0,8);
		if (UnityEngine.Random.Range (0, 2) == 1) {
			winF = 1;
			mLoseF = string.Format ("{0:00}", string.Empty + (randomLcF + UnityEngine.Random.Range (1, 5)) + "-" + randomLcF);
		} else {
			winF = 2;
			mLoseF = string.Format ("{0:00}", string.Empty + (randomLcF) + "-" + (randomLcF + UnityEngine.Random.Range (1, 5)));
		}
		//semifinal
		randomLc = UnityEngine.Random.Range (0,8);
		if (UnityEngine.Random.Range (0, 2) == 1) {
			winC = 1;
			mLoseC = string.Format ("{0:00}", string.Empty + (randomLc + UnityEngine.Random.Range (1, 5)) +"-"+ randomLc);
		} else {
			winC = 2;
			mLoseC = string.Format ("{0:00}", string.Empty + (randomLc) +"-"+ (randomLc + UnityEngine.Random.Range (1, 5)));
		}

		//semifinal 2
		if (UnityEngine.Random.Range (0, 2) == 1) {
			winSemiFinal2 = winCuartos3;
		} else {
			winSemiFinal2 = winCuartos4;
		}
		//cuartos
		randomC2 = UnityEngine.Random.Range (0,8);
		if (winCuartos2 == 1) {
			mC2 = string.Format ("{0:00}", string.Empty + (randomC2 + UnityEngine.Random.Range (1, 5)) + "-" + randomC2);
		} else {
			mC2 = string.Format ("{0:00}", string.Empty + randomC2 + "-" + (randomC2 + UnityEngine.Random.Range (1, 5)));
		}
		randomC3 = UnityEngine.Random.Range (0,8);
		if (winCuartos3 == 3) {
			mC3 = string.Format ("{0:00}", string.Empty + (randomC3 + UnityEngine.Random.Range (1, 5)) + "-" + randomC3);
		} else {
			mC3 = string.Format ("{0:00}", string.Empty + randomC3 + "-" + (randomC3 + UnityEngine.Random.Range (1, 5)));
		}
		randomC4 = UnityEngine.Random.Range (0,8);
		if (winCuartos4 == 5) {
			mC4 = string.Format ("{0:00}", string.Empty + (randomC4 + UnityEngine.Random.Range (1, 5)) + "-" + randomC4);
		} else {
			mC4 = string.Format ("{0:00}", string.Empty + randomC4 + "-" + (randomC4 + UnityEngine.Random.Range (1, 5)));
		}
		//semifinal
		randomS2 = UnityEngine.Random.Range (0,8);
		if (winSemiFinal2 == winCuartos3) {
			mS2 = string.Format ("{0:00}", string.Empty + (randomS2 + UnityEngine.Random.Range (1, 5)) + "-" + randomS2);
		} else {
			mS2 = string.Format ("{0:00}", string.Empty + randomS2 + "-" + (randomS2 + UnityEngine.Random.Range (1, 5)));
		}
	}

	void llenarDatos () {
		winCuartos2 = jTorneo ["winCuartos2"].AsInt;
		winCuartos3 = jTorneo ["winCuartos3"].AsInt;
		winCuartos4 = jTorneo ["winCuartos4"].AsInt;
		winSemiFinal2 = jTorneo ["winSemiFinal2"].AsInt;
		mC1 = jTorneo ["mC1"];
		mC2 = jTorneo ["mC2"];
		mC3 = jTorneo ["mC3"];
		mC4 = jTorneo ["mC4"];
		mS1 = jTorneo ["mS1"];
		mS2 = jTorneo ["mS2"];
		// More than seven values would overrun indices, and a non-numeric value makes int.Parse
		// throw.
		string[] values = PlayerPrefs.GetString ("TorneoRol").Split (new char[]{ ',' });
		for (int i = 0; i < values.Length; i++) {
			indices [i] = int.Parse (values [i]);	
		}
	}

	/// <summary>
	/// Draws seven distinct ids from 1 to TotalJugadores, skipping 88–98 unless Desarrolladores is
	/// nonzero. The check includes slot x itself, which still holds its old value. Example: with x
	/// = 2 and indices {5,9,0}, a draw of 9 matches at i = 1 and is redrawn, while 4 passes all
	/// three and is added. It needs at least seven allowed ids to finish.
	/// </summary>
	void reshuffle(){
		int randomId;
		for (int x = 0; x < 7; x++) {
			randomId = 0;
			added = false;
			while (added == false) {
				randomId = UnityEngine.Random.Range (1, PlayerPrefs.GetInt ("TotalJugadores") + 1);
				if (PlayerPrefs.GetInt ("Desarrolladores") == 0) {
					while (randomId >= 88 && randomId <= 98) {
						randomId = UnityEngine.Random.Range (1, PlayerPrefs.GetInt ("TotalJugadores") + 1);
					}
				}
				for (int i = 0; i <= x; i++) {
					if (indices [i] == randomId) {
						i = (x + 1);
					} else if (i == x) {
						added = true;
					}
				}	
			}
			indices [x] = randomId;
		}
	}
}
