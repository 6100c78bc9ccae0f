using UnityEngine;

// A character's data, filled from the roster by MyPlayers.getPlayerPropertiesP / getPlayerPropertiesC.
public class PropiedadesJugador : MonoBehaviour {
	public int id, pais, precio, level, levelToUnlock;
	public int speed, kick, jump, power, punch, health;
	public string nombre, nombrePais;
}
