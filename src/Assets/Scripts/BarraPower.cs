/*
 * Tracks one fighter's power meter: inicio sets the charge time per power level and starts
 * masPower as a repeating 0.1 s tick, and each tick adds to count and time while carga and
 * puedeCargarPoder are both true. Each time time reaches limiteTime, one more stored power
 * (numPower) is added, up to limitePower. porcentaje is the fill shown by the marker bars.
 * reducirPoder spends stored powers, and AumentarPower adds charge from outside. Tutorial phases 4
 * to 6 in PlayerPrefs pin the meter at one, two or three powers instead.
 */
using UnityEngine;

public class BarraPower : MonoBehaviour 
{
	
	public bool hasPower;
	public int numPower;
	public float porcentaje;
	public float totalPower;
	int limitePower;
	float time;
	public float limiteTime;
	public bool fullPower;
	public bool puedeCargarPoder;
	public bool AI;
	public bool activado;
	public int powerActivado;
	bool start;
	float porcentajebase;
	public bool autoPower3;
	float count;
	float resetcount;
	public bool carga;
	bool firstLoad;

	void Awake(){
		autoPower3 = false;
		numPower = 0;
		activado = false;
		powerActivado = 0;
	}
	void Start () 
	{
		// In tutorial phases 4, 5 and 6 the meter starts at one, two or three powers, with
		// porcentaje at about the matching third of the bar.
		if(PlayerPrefs.GetInt("TutorialFase") == 4)
		{
			limitePower = 1;
			porcentaje = 34;
			powerActivado = 1;
			hasPower = true;
			numPower = 1;

		}
		else if(PlayerPrefs.GetInt("TutorialFase") == 5)
		{
			limitePower = 2;
			porcentaje = 67f;
			powerActivado = 2;
			hasPower = true;
			numPower = 2;
		}
		else if(PlayerPrefs.GetInt("TutorialFase") == 6)
		{
			porcentaje = 100;
			limitePower = 3;
			powerActivado = 3;
			hasPower = true;
			numPower = 3;
		}
	}

	/// <summary>
	/// Worked example: powerLevel 5 gives limiteTime 15, totalPower 45 and porcentajebase 0.45.
	/// Each tick then sets porcentaje to count/4.5, so after 150 ticks (15 s) porcentaje is about
	/// 33.3 and numPower is 1.
	/// </summary>
	public void inicio(float powerLevel, bool ai){

		start = true;
		AI = ai;
		puedeCargarPoder = true;
		limiteTime = 20;
		limitePower = 3;
		hasPower = false;
		totalPower = 0;
		limiteTime -= powerLevel;
		totalPower = limiteTime * limitePower;
		porcentajebase = totalPower/100;
		
			// firstLoad keeps repeated inicio calls from registering a second masPower tick, which
			// would double the charge rate.
			if(!firstLoad)
			{
				InvokeRepeating("masPower", 0.1f, 0.1f);
				firstLoad = true;
			}

	}

	public void resetMarcador()
	{
		time = 0f;
		porcentaje = 0f;
	}

	void masPower()
	{
		if(!carga)
			return;

		if(!puedeCargarPoder)
			return;

		// These phases are applied again on every tick, so the tutorial values hold even if
		// reducirPoder changes them.
		if(PlayerPrefs.GetInt("TutorialFase") == 4)
		{
			limitePower = 1;
			porcentaje = 34;
			powerActivado = 1;
			hasPower = true;
			numPower = 1;
		}
		else if(PlayerPrefs.GetInt("TutorialFase") == 5)
		{
			limitePower = 2;
			porcentaje = 67f;
			powerActivado = 2;
			hasPower = true;
			numPower = 2;
		}
		else if(PlayerPrefs.GetInt("TutorialFase") == 6)
		{
			limitePower = 3;
			porcentaje = 100;
			powerActivado = 3;
			hasPower = true;
			numPower = 3;
		}
		else
		{
			if(numPower >= limitePower)
				return;
				
			count += 1;
			time += 0.1f;
			if (time >= limiteTime)
			{
				numPower +=1;
				time = 0;
				// resetcount remembers the tick count at the last completed power and caps how far
				// reducirPoder can roll count back.
				resetcount = count;
			}
			if(porcentaje < 100)
			{
				porcentaje = count/porcentajebase/10;
			}
		}
			
	}

	public void reducirPoder(float numero)
	{
		// Each power spent removes a third of the bar. numPower is floored at 0, but porcentaje is
		// not clamped here.
		porcentaje -= (100f/3f) * numero;
		count -= Mathf.Clamp(limiteTime * 10 * numero, 0, resetcount);
		powerActivado = (int)numero;
		numPower -= int.Parse(numero.ToString());
		if(numPower < 0)
			numPower = 0;
		activado = true;

	}

	/// <summary>
	/// The parameter hides the field of the same name. It adds charge in the same units masPower
	/// uses, so it is scaled by porcentajebase.
	/// </summary>
	public void AumentarPower(float porcentaje)
	{

		if(!carga)
			return;
		
		if(!puedeCargarPoder)
			return;
		
		if(numPower >= limitePower)
			return;
		
		time += porcentaje * porcentajebase;
		count += porcentaje * (porcentajebase * 10);
	}

	public void fullPower3Auto()
	{
		hasPower = true;
		numPower = 3;
		fullPower = true;
		porcentaje = 100;
		autoPower3 = true;
	}
	
	void Update () 
	{
		if(!start){
			return;
		}
		
		// hasPower and fullPower are derived from numPower each frame, so writes to them elsewhere
		// last only until the next Update.
		if(numPower <=0)
			hasPower = false;
		if(numPower >0)
			hasPower = true;

		if(numPower == limitePower)
			fullPower = true;
		else
			fullPower = false;
		
		// This sets three powers directly, without checking limitePower or carga.
		if(Input.GetKeyDown("2"))
		{
			numPower = 3;
			
		}
	}
}
