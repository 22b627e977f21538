using UnityEngine;
using System.Collections;

[System.Serializable]
public class controladorTerror : MonoBehaviour
{
	/// <summary>
	/// The terror mini game prefab.
	/// </summary>
	public GameObject minijuego;

	/// <summary>
	/// Starts the terror mini game (eventos.EventoTerremoto, which clears "miniGameTerrorTerminado"
	/// first).
	/// </summary>
	public virtual void Comienzo ()
	{
		print("TERROR -- COMIENZO");
		Instantiate(minijuego);
	}
}
