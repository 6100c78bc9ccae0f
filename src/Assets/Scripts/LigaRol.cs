/*
 * Runs a ten-team round-robin league that survives scene loads, keeping a standings table as a
 * SimpleJSON array of ten rows indexed by slot 0 to 9. Awake builds the zeroed table and calls
 * reshuffle, which gives slot 0 the user's idPlayer and slots 1 to 9 distinct random player ids.
 * After the first call, each nextMatch call scores the four pairings that do not involve slot 0
 * through ronda. It then rotates the pairing arrays and stores slot 0's next opponent in
 * PlayerPrefs under idComputer. Results go through win, lose and empate, which read and rewrite
 * row counters with the get and set pairs.
 */
using UnityEngine;
using SimpleJSON;

public class LigaRol : MonoBehaviour {
    /// <summary>
    /// Visiting slot of each of the five pairings, matched by index with arrayL; starts as
    /// 9,8,7,6,5 and every value rotates within 1 to 9.
    /// </summary>
    public int[] arrayV;
    /// <summary>
    /// Home slot of each pairing; index 0 always holds slot 0, the user's row, while indices 1 to 4
    /// rotate within 1 to 9 like arrayV.
    /// </summary>
    public int[] arrayL;
    /// <summary>
    /// Player id drawn for each slot 1 to 9; index 0 stays 0 and is never compared, so slot 0's id
    /// lives only in the table.
    /// </summary>
    public int[] arrayJugadores;
    /// <summary>
    /// Loop flag for reshuffle, set once a drawn id is free.
    /// </summary>
    bool added;

    /// <summary>
    /// Parsed root object; saveJson serializes it back into jSonString.
    /// </summary>
    private JSONNode json;
    /// <summary>
    /// The Liga array inside json; row index equals slot number, which is the id every getter and
    /// setter takes.
    /// </summary>
    private JSONNode jsonLiga;

    /// <summary>
    /// Slots favoured to win, picked once on match 1 by ronda; they are slot numbers, not player
    /// ids.
    /// </summary>
    private int idBravo1;
    private int idBravo2;
    private int idBravo3;
    /// <summary>
    /// Goals for the winner and loser of the pairing being simulated; in draws auxGolesF alone is
    /// each side's score.
    /// </summary>
    private int auxGolesA;
    private int auxGolesF;
    private int auxIndex;
    /// <summary>
    /// Copy of idComputer read at the end of ronda.
    /// </summary>
    private int anterior;
    /// <summary>
    /// Round counter: nextMatch does nothing once it passes 10, and ronda only picks the favoured
    /// slots when it equals 1.
    /// </summary>
    public int match = 1;
    /// <summary>
    /// Row count of the table, 10 after Awake.
    /// </summary>
    public int total;
    private string jSonString;

    void Awake (){
        DontDestroyOnLoad(gameObject);
        // Starting pairings are 0-9, 1-8, 2-7, 3-6 and 4-5.
        arrayL = new int[5] {0,1,2,3,4};
        arrayV = new int[5] {9,8,7,6,5};
        arrayJugadores = new int[10];
        jSonString = "{\"Liga\":[" +
            "{\"Id\":\"0\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"1\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"2\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"3\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"4\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"5\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"6\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"7\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"8\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}," +
            "{\"Id\":\"9\",\"IdPlayer\":\"0\",\"P.G\":\"0\",\"P.E\":\"0\",\"P.P\":\"0\",\"G.A\":\"0\",\"G.F\":\"0\",\"Puntos\":\"0\"}" +
            "]}";

        json = JSON.Parse(jSonString);
        jsonLiga = json["Liga"];

        total = jsonLiga.Count;
        // Needs jsonLiga set first, since reshuffle writes IdPlayer into the rows.
        reshuffle();
    }

    public void nextMatch() {
        if (match <= 10) {
            ronda(getPlayerId(arrayL[0]), getPlayerId(arrayV[0]));
            // Moves each visitor one step down the 1 to 9 cycle, wrapping 1 back to 9.
            for (int i = 4; i >= 0; i--) {
                if (arrayV[i] == 1)
                    arrayV[i] = 9;
                else
                    arrayV[i]--;
            }
            // Rotates home slots the same way but stops at index 1, so arrayL[0] keeps slot 0
            // fixed; from the start, one call turns 0-9,1-8,2-7,3-6,4-5 into 0-8,9-7,1-6,2-5,3-4.
            for (int i = 4; i >= 1; i--) {
                if (arrayL[i] == 1)
                    arrayL[i] = 9;
                else
                    arrayL[i]--;
            }
            // Records the player id that slot 0 faces in the new pairing.
            PlayerPrefs.SetInt("idComputer",getPlayerId(arrayV[0]));
        }
    }

    /// <summary>
    /// Credits row id with a win: golesF to G.F, golesA to G.A and 3 points.
    /// </summary>
    public void win(int id, int golesF, int golesA) {
        setPg(id, getPg(id) + 1);
        setGa(id, getGa(id) + golesA);
        setGf(id, getGf(id) + golesF);
        setP(id, getP(id) + 3);
    }

    /// <summary>
    /// golesF and golesA are the winner's figures, so they are swapped here: after a 5-2 result the
    /// loser's G.A gains 5 and G.F gains 2.
    /// </summary>
    public void lose(int id, int golesF, int golesA) {
        setPp(id, getPp(id) + 1);
        setGa(id, getGa(id) + golesF);
        setGf(id, getGf(id) + golesA);
    }

    /// <summary>
    /// Adds one draw, goles to both G.A and G.F, and 1 point; both branches apply the same update
    /// whatever local is.
    /// </summary>
    public void empate(int id, bool local, int goles) {
        if (local){
            setPe(id, getPe(id) + 1);
            setGa(id, getGa(id) + goles);
            setGf(id, getGf(id) + goles);
            setP(id, getP(id) + 1);
        } else {
            setPe(id, getPe(id) + 1);
            setGa(id, getGa(id) + goles);
            setGf(id, getGf(id) + goles);
            setP(id, getP(id) + 1);
        }
    }

    private void ronda(int local, int visitante)
    {
        // On match 1 only the favoured slots are picked and nothing is scored; integer
        // Random.Range excludes its top, so indices 1 to 4 are drawn and slot 0 is never a
        // favourite.
        if (match == 1)
        {
            idBravo1 = arrayL[Random.Range(1, arrayL.Length)];
            idBravo2 = arrayV[Random.Range(1, arrayV.Length)];
            print ("Bravo1 " + idBravo1);
            print ("Bravo2 " + idBravo2);

        }
        else
        {
            // Pairing 0, slot 0's match, is not scored here.
            for (auxIndex = 1; auxIndex < arrayL.Length; auxIndex++)
            {
                auxGolesA = Random.Range(0, 8);
                // The winner scores 1 to 5 more than the loser's 0 to 7, so a decided match never
                // ties, e.g. 3 and 3+2 gives 5-3.
                auxGolesF = auxGolesA + Random.Range(1, 6);

                // A favoured slot beats any unfavoured opponent; two favourites meeting fall to
                // the branch below.
                if (arrayL[auxIndex] == idBravo1 && arrayV[auxIndex] != idBravo2)
                {
                    win(arrayL[auxIndex], auxGolesF, auxGolesA);
                    lose(arrayV[auxIndex], auxGolesF, auxGolesA);
                }
                else if (arrayL[auxIndex] != idBravo1 && arrayV[auxIndex] == idBravo2)
                {
                    win(arrayV[auxIndex], auxGolesF, auxGolesA);
                    lose(arrayL[auxIndex], auxGolesF, auxGolesA);
                }
                else if (arrayL[auxIndex] == idBravo1 && arrayV[auxIndex] == idBravo2)
                {
                    // Float Random.Range over 0 to 2 makes this about a 10% draw, scored 1 to 6
                    // each since Random.Range(1, 2) is always 1; otherwise a coin flip picks the
                    // winner.
                    if (Random.Range(0, 2f) <= 0.2f)
                    {
                        auxGolesF = Random.Range(0, 6) + Random.Range(1, 2);
                        empate(arrayL[auxIndex], true, auxGolesF);
                        empate(arrayV[auxIndex], false, auxGolesF);
                    }
                    else if (Random.Range(0, 2) == 1)
                    {
                        win(arrayL[auxIndex], auxGolesF, auxGolesA);
                        lose(arrayV[auxIndex], auxGolesF, auxGolesA);
                    }else{
                        win(arrayV[auxIndex], auxGolesF, auxGolesA);
                        lose(arrayL[auxIndex], auxGolesF, auxGolesA);
                    }
                }else{
                    print ("Match Normal");
                    // Ordinary pairings draw about 15% of the time with 1 to 8 goals each,
                    // otherwise a coin flip picks the winner.
                    if (Random.Range(0, 2f) <= 0.3f){
                        auxGolesF = Random.Range(0, 6) + Random.Range(1, 4);
                        empate(arrayL[auxIndex], true, auxGolesF);
                        empate(arrayV[auxIndex], false, auxGolesF);
                    }else if (Random.Range(0, 2) == 1){
                      win(arrayL[auxIndex], auxGolesF, auxGolesA);
                      lose(arrayV[auxIndex], auxGolesF, auxGolesA);
                    }else{
                        win(arrayV[auxIndex], auxGolesF, auxGolesA);
                        lose(arrayL[auxIndex], auxGolesF, auxGolesA);
                    }
                }
            }
            // Refreshes jSonString once all four pairings are scored.
            saveJson();
        }
        anterior = PlayerPrefs.GetInt("idComputer");
    }

    /// <summary>
    /// Fills slots 1 to 9 with distinct random ids from 1 to TotalJugadores other than idPlayer;
    /// each slot loops until a free id is drawn, so the pool must hold at least nine eligible ids
    /// besides the user's.
    /// </summary>
    private void reshuffle() {
        for (int i = 1; i < 10; i++) {
            int randomId = 1;
            added = false;

            while(!added){
                randomId = Random.Range(1, PlayerPrefs.GetInt("TotalJugadores")+1);

                //En caso de que no sea dev se eliminaran los jugadores especiales. Estamos haciendo que los ids del 88 al 98 solo sean accesibles a devs
                if(PlayerPrefs.GetInt("Desarrolladores") == 0){
                    if(randomId>=88 && randomId<=98){
                        //Para que sea un do-while
                        while (randomId>=88 && randomId<=98) {
                            randomId = Random.Range(1, PlayerPrefs.GetInt("TotalJugadores")+1);
                        }
                    }
                }

                // A clash ends the scan early with added still false, and reaching j == i marks
                // success; arrayJugadores[i] is still 0 then and drawn ids start at 1, so it never
                // clashes.
                for (int j = 1; j <= i; j++) {
                    
                    if (arrayJugadores[j] == randomId || randomId == PlayerPrefs.GetInt("idPlayer")) {
                        j = i+1;
                    }else if(j == i){
                        added = true;
                    }
                }
            }
            arrayJugadores[i] = randomId;
            jsonSetIdPLayers(i, randomId);
        }
        // Slot 0 is the user's own row.
        jsonSetIdPLayers(0, PlayerPrefs.GetInt("idPlayer"));
        saveJson();
    }

    
    /// <summary>
    /// Counter getters for row id, a slot index 0 to 9, not a player id.
    /// </summary>
    public int getPg(int id){
        return jsonLiga[id]["P.G"].AsInt;
    }
    public int getPe(int id){
        return jsonLiga[id]["P.E"].AsInt;
    }
    public int getPp(int id){
        return jsonLiga[id]["P.P"].AsInt;
    }
    public int getGa(int id){
        return jsonLiga[id]["G.A"].AsInt;
    }
    public int getGf(int id){
        return jsonLiga[id]["G.F"].AsInt;
    }
    public int getP(int id){
        return jsonLiga[id]["Puntos"].AsInt;
    }
    /// <summary>
    /// nextMatch passes slot numbers from the pairing arrays here to get the player in that slot.
    /// </summary>
    public int getPlayerId(int id) {
        return jsonLiga[id]["IdPlayer"].AsInt;
    }


    /// <summary>
    /// Setters overwrite a counter outright; win, lose and empate do the read-add-write.
    /// </summary>
    public void setPg(int id, int cantidad){
            jsonLiga[id]["P.G"].AsInt = cantidad;

    }
    public void setPe(int id, int cantidad){
            jsonLiga[id]["P.E"].AsInt = cantidad;
    }
    public void setPp(int id, int cantidad){
            jsonLiga[id]["P.P"].AsInt = cantidad;
    }
    public void setGa(int id, int cantidad){
            jsonLiga[id]["G.A"].AsInt = cantidad;
    }
    public void setGf(int id, int cantidad){
            jsonLiga[id]["G.F"].AsInt = cantidad;
    }
    public void setP(int id, int cantidad){
            jsonLiga[id]["Puntos"].AsInt = cantidad;
    }
    /// <summary>
    /// Overwrites all six counters of one row at once.
    /// </summary>
    private void setResultados(int id, int pg, int pe, int pp, int ga, int gf, int p) {
        jsonLiga[id]["P.G"].AsInt = pg;
        jsonLiga[id]["P.E"].AsInt = pe;
        jsonLiga[id]["P.P"].AsInt = pp;
        jsonLiga[id]["G.A"].AsInt = ga;
        jsonLiga[id]["G.F"].AsInt = gf;
        jsonLiga[id]["Puntos"].AsInt = p;
    }
    /// <summary>
    /// Only refreshes the in-memory jSonString from json; nothing here writes it to storage.
    /// </summary>
    public void saveJson() {
        jSonString = json.ToString();
    }
    private void jsonSetIdPLayers(int id, int idPlayer)
    {
        jsonLiga[id]["IdPlayer"].AsInt = idPlayer;
    }
}
