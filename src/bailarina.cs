using UnityEngine;
using System.Collections;

[System.Serializable]
public class bailarina : MonoBehaviour
{
public bool activa = false;

private float danceTime = 6f;

public DTween codigo;

public Transform manivelaOn;

public Transform manivelaOff;

    /// <summary>
    /// Starts with the "on" crank hidden by squashing its X scale to zero, so only the "off" crank
    /// shows until the dancer is used.
    /// </summary>
    public virtual void  Start ()
{
	if(codigo) codigo.Alpha (1f, 0f, 0.1f, CurveType.smooth);
	Vector3 scaleOn = manivelaOn.localScale;
		scaleOn.x = 0;
		manivelaOn.localScale = scaleOn;
}

	public virtual IEnumerator  Usar ()
{
	// activa doubles as a lock: it is cleared for the whole dance, so a second Usar during the six
	// seconds does nothing.
	if(activa)
	{
		activa = false;
			Vector3 scaleOn = manivelaOn.localScale;
				scaleOn.x = 1;
				manivelaOn.localScale = scaleOn;
			Vector3 scaleOff = manivelaOff.localScale;
				scaleOff.x = 0;
				manivelaOff.localScale = scaleOff;
		if(codigo) codigo.Alpha (0f, 1f, 0.5f, CurveType.smooth);
		GetComponent<Animator>().SetBool ("dance" , true);
		
		fxPlayer.Play (audio.clip);
		
		yield return new WaitForSeconds (danceTime);
		
		// Re-arms only after the dance, then swaps the crank sprites back by zeroing and restoring
		// their X scales.
		activa = true;
		GetComponent<Animator>().SetBool ("dance" , false);
		if(codigo) codigo.Alpha (1f, 0f, 0.5f, CurveType.smooth);
			scaleOff = manivelaOff.localScale;
				scaleOff.x = 1;
				manivelaOff.localScale = scaleOff;
			scaleOn = manivelaOn.localScale;
				scaleOn.x = 0;
				manivelaOn.localScale = scaleOn;
	}
}

	/// <summary>
	/// Hides the dancer when Alice takes her, squashing her X scale to zero as Start does with the
	/// crank, and disarms her so she cannot be wound.
	/// </summary>
	public virtual void  OcultaBailarinaAlice ()
	{
		activa = false;
		Vector3 scale = transform.localScale;
		scale.x = 0;
		transform.localScale = scale;
	}
}
