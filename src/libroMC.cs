using UnityEngine;
using System.Collections;

[System.Serializable]
public class libroMC : MonoBehaviour
{
	public animation animationController;

	/// <summary>
	/// Opens the book at the end of the fall (eventos.EventoSuicidio).
	/// </summary>
	public virtual void AbrirLibroAlice ()
	{
		print("LIBRO MC -- ABRIR");
		animationController.Play("abrir");
	}
}
