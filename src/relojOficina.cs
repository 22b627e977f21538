/*
 * Turns an hour hand and a minute hand about z. By default each frame sets both from the system
 * clock. With forceHour set, each hand instead swings back and forth around the angle recorded in
 * Start: the hour hand by 10 degrees each side and the minute hand by 3. CambiarTipoReloj switches
 * mode and, when forcing, snaps both hands back to those recorded angles.
 */
using UnityEngine;
using System;

[System.Serializable]
public class relojOficina : MonoBehaviour {

	public bool forceHour = false;
	public Transform horario;
	public Transform minutero;
	private float initialRotHorario;
	private float initialRotMinutero;
	
	/// <summary>
	/// Degrees per second, scaled by Time.deltaTime: x drives the minute hand, y the hour hand.
	/// </summary>
	private Vector2 speedManijas = new Vector2(1,0.3f);
	
	private Vector2 wantedRot = new Vector2(30,0.5f);
	
	public void Start ()
	{
		initialRotHorario = horario.rotation.eulerAngles.z;
		initialRotMinutero = minutero.rotation.eulerAngles.z;
		// The first targets sit below the start, so the forced swing begins by turning down.
		wantedRot.y = initialRotHorario - 10;
		wantedRot.x = initialRotMinutero - 3;
		this.ClampRotation();
	}
	
	/// <summary>
	/// Keeps the targets in the 0 to 360 range that eulerAngles reports. For example, a start of 5
	/// gives 5 - 10 = -5, which becomes 355.
	/// </summary>
	public void ClampRotation ()
	{
		if(wantedRot.x > 360)
			wantedRot.x -= 360;
		else if(wantedRot.x < 0)
			wantedRot.x += 360;
			
		if(wantedRot.y > 360)
			wantedRot.y -= 360;
		else if(wantedRot.y < 0)
			wantedRot.y += 360;
	}
	
	public void CambiarTipoReloj (bool forzar)
	{
		forceHour = forzar;
		if (forzar)
		{
			// Only z is reset; the other euler angles keep their current values.
			Quaternion r = horario.rotation;
			Vector3 angles = r.eulerAngles;
			angles.z = initialRotHorario;
			r.eulerAngles = angles;
			horario.rotation = r;
			r = minutero.rotation;
			angles = r.eulerAngles;
			angles.z = initialRotMinutero;
			r.eulerAngles = angles;
			minutero.rotation = r;
		}
	}
	
	public void Update ()
	{
		if (forceHour) {
			// A positive DeltaAngle means the hand is above its target, so it turns down toward
			// it.
			if(Mathf.DeltaAngle(wantedRot.y, horario.rotation.eulerAngles.z) > 0) {
				float z = horario.rotation.eulerAngles.z - speedManijas.y * Time.deltaTime;
				Quaternion r = horario.rotation;
				Vector3 angles = r.eulerAngles;
				angles.z = z;
				r.eulerAngles = angles;
				horario.rotation = r;
				// Passing the target flips it to the far end, which reverses the direction on the
				// next frame.
				if(Mathf.DeltaAngle(wantedRot.y, horario.rotation.eulerAngles.z) < 0)
					wantedRot.y = initialRotHorario + 10;
			}
			else {
				float z = horario.rotation.eulerAngles.z + speedManijas.y * Time.deltaTime;
				Quaternion r = horario.rotation;
				Vector3 angles = r.eulerAngles;
				angles.z = z;
				r.eulerAngles = angles;
				horario.rotation = r;
				if(Mathf.DeltaAngle(wantedRot.y, horario.rotation.eulerAngles.z) > 0)
					wantedRot.y = initialRotHorario - 10;
			}
			
			
			
			if(Mathf.DeltaAngle(wantedRot.x, minutero.rotation.eulerAngles.z) > 0) {
				float z = minutero.rotation.eulerAngles.z - speedManijas.x * Time.deltaTime;
				Quaternion r = minutero.rotation;
				Vector3 angles = r.eulerAngles;
				angles.z = z;
				r.eulerAngles = angles;
				minutero.rotation = r;
				if(Mathf.DeltaAngle(wantedRot.x, minutero.rotation.eulerAngles.z) < 0)
					wantedRot.x = initialRotMinutero + 3;
			}
			else {
				float z = minutero.rotation.eulerAngles.z + speedManijas.x * Time.deltaTime;
				Quaternion r = minutero.rotation;
				Vector3 angles = r.eulerAngles;
				angles.z = z;
				r.eulerAngles = angles;
				minutero.rotation = r;
				if(Mathf.DeltaAngle(wantedRot.x, minutero.rotation.eulerAngles.z) > 0)
					wantedRot.x = initialRotMinutero - 3;
			}
			// Flipped targets can leave the range, for example 355 + 10 = 365, which becomes 5.
			this.ClampRotation();
		}
		else
		{
			DateTime horaActual = System.DateTime.Now;
			
			// Whole hours only, in integer math: hour 3 gives 360 - 90 + 90 = 360.
			float h = 360 - 360 * horaActual.Hour / 12 + 90;
			Quaternion r = horario.rotation;
			Vector3 angles = r.eulerAngles;
			angles.z = h;
			r.eulerAngles = angles;
			horario.rotation = r;
			
			// Six degrees per minute: minute 15 gives 360 - 90 = 270.
			float m = 360 - 360 * horaActual.Minute / 60;
			r = minutero.rotation;
			angles = r.eulerAngles;
			angles.z = m;
			r.eulerAngles = angles;
			minutero.rotation = r;
		}
			
		
	}
}
