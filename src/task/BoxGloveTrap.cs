/*
 * Spawns the HitPunch trap prefab, stores the current match time in time and logs it with target
 * 0's name.
 */
using UnityEngine;

public class BoxGloveTrap: TrapPower{

	public override void triggerPower(){
		GameObject hitPunch=(GameObject)Instantiate(Resources.Load("Powers/Traps/HitPunch"));

		time=marcadorTiempo.tiempoPartido;
		print ("Desde globo "+getTarget(0).name + " Tiempo Partido "+time);
	}
}
