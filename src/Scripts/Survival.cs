/*
 * Keeps a random order of player ids across scene loads. Start and reordenar size indices to
 * TotalJugadores, minus 11 unless Desarrolladores is set, and fill it through reshuffle; Start
 * then saves the first id as the computer opponent with a random power.
 */
using UnityEngine;

public class Survival : MonoBehaviour {

    private bool added;

    public int[] indices;

    // Use this for initialization
    void Start() {

        indices = new int[PlayerPrefs.GetInt("TotalJugadores") - (PlayerPrefs.GetInt("Desarrolladores") == 0 ? 11:0)];
        reshuffle();

        DontDestroyOnLoad(gameObject);
        PlayerPrefs.SetInt("idComputer", indices[0]);
        PlayerPrefs.SetInt("powerAI", UnityEngine.Random.Range(0, PlayerPrefs.GetInt("PowersTotales")));
    }

    public void reordenar() {
        added = false;
        indices = new int[PlayerPrefs.GetInt("TotalJugadores") - (PlayerPrefs.GetInt("Desarrolladores") == 0 ? 11 : 0)];
        reshuffle();
    }

    private void reshuffle() {

        for (int i = 0; i < indices.Length; i++) {

            int random = 0;

            added = false;
            // Draws 1 to TotalJugadores inclusive, rerolling 88 to 98 (eleven ids) unless
            // Desarrolladores is set, and accepts a value missing from slots 0 to i; slot i still
            // holds 0, which no draw equals.
            while (!added) {
                random = UnityEngine.Random.Range(1, PlayerPrefs.GetInt("TotalJugadores") + 1);

                if (PlayerPrefs.GetInt("Desarrolladores") == 0) {
                    while (random >= 88 && random <= 98) {
                        random = UnityEngine.Random.Range(1, PlayerPrefs.GetInt("TotalJugadores") + 1);
                    }
                }

                for (int j = 0; j <= i; j++) {
                    if (indices[j] == random) {
                        j = i + 1;
                    }
                    else if (j == i) {
                        added = true;
                    }
                }
            }
            indices[i] = random;
        }
    }
}
