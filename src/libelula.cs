using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// A dragonfly of the scene. Its flag (libelulaEnvidia, libelulaArpa, libelulaAracne or
/// libelulaMonos) counts the steps of its story, up to the value that means caught (5, 4, 3, 5,
/// see _Flags.CuantasLibelulas). rutas holds the route flown at each value of the flag, left
/// empty where this scene has nothing to do at that value; the object also carries the
/// SplineFollower that flies them. ultimoNodo (set by nodoFinalLibelula) is where the dragonfly
/// waits at the end of its flight.
/// </summary>
[System.Serializable]
public class libelula : MonoBehaviour
{
	public string libelulaFlag = string.Empty;
	public GameObject[] rutas;
	public float[] tiemposRutas;
	public Transform ultimoNodo;

	/// <summary>
	/// Waits one frame, so that nodoFinalLibelula has set ultimoNodo. A dragonfly that flew here
	/// before and still has a step here is put back where it waits.
	/// </summary>
	public IEnumerator Start ()
	{
		yield return null;
		int estado = UnityBuiltins.parseInt(_Flags.GetFlagValue(libelulaFlag));
		if (estado > 0 && HayRuta(estado - 1) && HayRuta(estado))
		{
			transform.position = ultimoNodo.position;
			ActivarLibelula();
		}
	}

	/// <summary>
	/// Takes the next step of the dragonfly: when this scene has a route for the value of its flag
	/// (freed when the puzzle is solved, caught with the pendant ...), it is shown, flies that
	/// route and the flag goes one up. When the flight ends with no further step here, it goes
	/// away.
	/// </summary>
	public void CheckStartingBehaviour ()
	{
		int estado = UnityBuiltins.parseInt(_Flags.GetFlagValue(libelulaFlag));
		if (!HayRuta(estado))
			return;
		ActivarLibelula();
		gameObject.SendMessage("SetDuration", tiemposRutas[estado]);
		gameObject.SendMessage("FollowSplineRute", rutas[estado]);
		_Flags.SetFlagValue(libelulaFlag, string.Empty + (estado + 1));
		StartCoroutine(FinVuelo(estado));
	}

	IEnumerator FinVuelo (int estado)
	{
		yield return new WaitForSeconds(tiemposRutas[estado]);
		if (!HayRuta(estado + 1))
			DesactivarLibelula();
	}

	bool HayRuta (int estado)
	{
		return estado < rutas.Length && rutas[estado] != null;
	}

	/// <summary>
	/// Shows the dragonfly: its sprites, its sparkles and its collider (Alice uses the pendant on
	/// it).
	/// </summary>
	public void ActivarLibelula ()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = true;
		foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			p.Play();
		GetComponent<Collider2D>().enabled = true;
	}

	public void DesactivarLibelula ()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = false;
		foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			p.Stop();
		GetComponent<Collider2D>().enabled = false;
	}
}
