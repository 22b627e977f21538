/*
 * Each frame, swings a needle, turns a rope and spins five gears. Sube, Baja and Para set the gear
 * step to plus, minus or zero engranajeVel.
 */
using UnityEngine;

[System.Serializable]
public class engranajes : MonoBehaviour{
	
	public Transform cuerda;
	public Transform aguja;
	public Transform engranaje1;
	public Transform engranaje2;
	public Transform engranaje3;
	public Transform engranaje4;
	public Transform engranaje5;
	
	private float agujaAng;
	public float agujaVel=100;
	public float agujaRad=30;
	
	private float cuerdaAng;
	private float cuerdaVel;
	public float cuerdaStep=1.25f;
	
	private float engranajeV;
	public float engranajeVel=2;
	
	public void Update()
	{
		agujaAng += agujaVel * Time.deltaTime;
		// The needle's z angle is cos(agujaAng)·agujaRad, so it swings between -30 and 30 degrees.
		// At 100 degrees per second, one full swing takes 3.6 s.
		var agujaZ = Mathf.Cos(agujaAng * Mathf.Deg2Rad) * agujaRad;
		var agujaAngles = aguja.transform.eulerAngles;
		agujaAngles.z = agujaZ;
		aguja.transform.eulerAngles = agujaAngles;
		
		// The rope's step per frame falls from cuerdaStep toward 0 and then jumps back, a sawtooth
		// with a 1.25 s period.
		cuerdaVel -= Time.deltaTime;
		if(cuerdaVel<=0)
			cuerdaVel = cuerdaStep;
			
		Vector3 cuerdaAngles = cuerda.transform.eulerAngles;
		cuerdaAngles.z = cuerda.transform.eulerAngles.z - cuerdaVel;
		cuerda.transform.eulerAngles = cuerdaAngles;
		
		// engranajeV is applied once per frame, not scaled by time. Odd gears add it and even
		// gears subtract it, so neighbouring gears turn opposite ways.
		Vector3 angles1 = engranaje1.transform.eulerAngles;
		angles1.z += engranajeV;
		engranaje1.transform.eulerAngles = angles1;
		Vector3 angles2 = engranaje2.transform.eulerAngles;
		angles2.z -= engranajeV;
		engranaje2.transform.eulerAngles = angles2;
		Vector3 angles3 = engranaje3.transform.eulerAngles;
		angles3.z += engranajeV;
		engranaje3.transform.eulerAngles = angles3;
		Vector3 angles4 = engranaje4.transform.eulerAngles;
		angles4.z -= engranajeV;
		engranaje4.transform.eulerAngles = angles4;
		Vector3 angles5 = engranaje5.transform.eulerAngles;
		angles5.z += engranajeV;
		engranaje5.transform.eulerAngles = angles5;
		
		
		
		
	}
	
	public void Sube()
	{
		engranajeV = engranajeVel;
	}
	public void Baja()
	{
		engranajeV = -engranajeVel;
	}
	public void Para()
	{
		engranajeV = 0;
	}
}
