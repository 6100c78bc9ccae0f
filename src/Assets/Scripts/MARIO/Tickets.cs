/*
 * Keeps per-mode ticket progress as a SimpleJSON tree saved in PlayerPrefs under "Tickets1". Start
 * seeds the default list on first run, parses it and applies a one-time patch. The setters edit
 * nodes inside jTicket, which sit within miJson, so saveJson writes the whole tree back. Callers
 * pick entries by their numeric Id, not by list position.
 */
using UnityEngine;
using SimpleJSON;

public class Tickets : MonoBehaviour {
	JSONNode miJson;
	JSONNode jTicket;
	void Start () {
		// Kept across scene loads so one instance holds the parsed tree for later callers.
		DontDestroyOnLoad (this.gameObject);
		if(PlayerPrefs.HasKey("Tickets1") == false)
		{
			string json1 = "{\"Tickets\": [{\"Id\":\"0\",\"Name\":\"Arcade\",\"Score\":\"0\",\"plvlUp\":\"100\",\"Cantidad\":\"0\"},{\"Id\":\"1\",\"Name\":\"Tournament\",\"Score\":\"0\",\"plvlUp\":\"20\",\"Cantidad\":\"0\"},{\"Id\":\"2\",\"Name\":\"League\",\"Score\":\"0\",\"plvlUp\":\"1000\",\"Cantidad\":\"0\"} {\"Id\":\"3\",\"Name\":\"Survival\",\"Score\":\"0\",\"plvlUp\":\"30\",\"Cantidad\":\"0\"} {\"Id\":\"4\",\"Name\":\"FinalCup\",\"Score\":\"0\",\"plvlUp\":\"10\",\"Cantidad\":\"0\"} {\"Id\":\"5\",\"Name\":\"Multiplayer\",\"Score\":\"0\",\"plvlUp\":\"10\",\"Cantidad\":\"0\"}}]";
			PlayerPrefs.SetString("Tickets1",  json1);
		}
		miJson = JSON.Parse(PlayerPrefs.GetString("Tickets1"));
		jTicket = miJson["Tickets"];
		// The patch flag is set only when an entry with Id 3 is found; if none exists, the patch
		// runs again on every Start.
		if(PlayerPrefs.HasKey("ParcheTickets1") == false)
		{
			for(int i = 0; i < jTicket.Count; i++)
			{
				var ticket = jTicket[i];
				
				if(ticket["Id"].AsInt == 3)
				{
					ticket["plvlUp"] = "30";
					PlayerPrefs.SetInt("ParcheTickets1", 1);
				}
			}
			saveJson();
		}
	}


	public void setTicket(int id, int score,int constante)
	{
		for(int i = 0; i < jTicket.Count; i++)
		{
			var ticket = jTicket[i];
			
			if(id == ticket["Id"].AsInt)
			{
				// Score only accumulates while Cantidad is 0. Example: Score 90, plvlUp 100 and
				// score 15 give 105, which reaches the threshold, so Cantidad becomes 1, plvlUp
				// becomes constante and Score restarts at 0, dropping the extra 5.
				if(ticket["Cantidad"].AsInt == 0)
				{
					ticket["Score"] = (ticket["Score"].AsInt + score).ToString();
					if(ticket["Score"].AsInt >= ticket["plvlUp"].AsInt)
					{
						ticket["Cantidad"] = (ticket["Cantidad"].AsInt + 1).ToString();
						ticket["plvlUp"] = constante.ToString();
						ticket["Score"] = "0";
					}
				}
				// Ends the loop after the first matching Id.
				i = jTicket.Count;
			}
		}
		// Saves even when no entry matched.
		saveJson ();
	}

	public void setCantidad(int id)
	{
		for(int i = 0; i < jTicket.Count; i++)
		{
			var ticket = jTicket[i];
			
			if(id == ticket["Id"].AsInt)
			{
				ticket["Cantidad"] = "0";
			}
		}
		saveJson ();
	}

	/// <summary>
	/// Returns the Cantidad of the last entry with that Id, or 0 when none matches.
	/// </summary>
	public int getCantidad(int id)
	{
		int cantidad = 0;
		for(int i = 0; i < jTicket.Count; i++)
		{
			var ticket = jTicket[i];

			if(id == ticket["Id"].AsInt)
			{
				cantidad = ticket["Cantidad"].AsInt;
			}
		}
		return cantidad;
	}

	/// <summary>
	/// Unlike setCantidad, this does not save; the change reaches PlayerPrefs only on the next
	/// saveJson call.
	/// </summary>
	public void setCantidad2(int id)
	{
		for(int i = 0; i < jTicket.Count; i++)
		{
			var ticket = jTicket[i];
			
			if(id == ticket["Id"].AsInt)
			{
				ticket["Cantidad"] = "1";
			}
		}
	}

	public float getScore(int id)
	{
		float score = 0;
		for(int i = 0; i < jTicket.Count; i++)
		{
			var ticket = jTicket[i];
			
			if(id == ticket["Id"].AsInt)
			{
				score = ticket["Score"].AsFloat;
			}
		}
		return score;
	}

	public void saveJson()
	{
		PlayerPrefs.SetString("Tickets1",  miJson.ToString());
	}
}
