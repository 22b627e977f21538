
/// <summary>
/// Animates a boy character through a state machine, where each CambiarEstado coroutine plays a
/// chain of clips and waits out each clip's length. Idle schedules the broken-telescope chain 5 to
/// 8 seconds later, and that chain returns to idle and schedules itself again. Inside this class,
/// only quietoTriste, mirarTelescopioRoto and mirarCasasYEstrellas are ever started. After
/// volverMirarAlice or volverCogerGafas, CheckVentanaAbierta picks idle or the houses-and-stars
/// chain from the miniGameVentanas flag, and the houses-and-stars chain reschedules itself. The
/// estado and breakOut fields let a telescope coroutine that is already running notice a later
/// change and stop.
/// </summary>
public enum ninoBarrancoFSB{quietoTriste,mirarTelescopioRoto,mirarAlice,volverMirarAlice,cogerGafas,volverCogerGafas,mirarCasasYEstrellas};
[System.Serializable]
public class NinoBarranco : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Starts as quietoTriste. The telescope chain reads this after each clip, and on finishing it
	/// sets the field back to quietoTriste itself.
	/// </summary>
	private ninoBarrancoFSB estado;
	public animation animationController;
	/// <summary>
	/// Set while the glasses or houses-and-stars sequences run; the telescope sequence checks it,
	/// and that its state still holds, after every clip and stops early.
	/// </summary>
	private bool breakOut;
	public NinoBarranco()
	{
		estado = ninoBarrancoFSB.quietoTriste;
	}
	public virtual void Awake()
	{
		if (animationController == null) print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO");
	}
	public virtual System.Collections.IEnumerator CambiarEstado(ninoBarrancoFSB _nuevoEstado)
	{
		// Cancelling both pending calls first means only the branch chosen below can schedule the
		// next automatic state. A coroutine that is already running is not stopped here.
		CancelInvoke("MirarEstrellas");
		CancelInvoke("MirarTelescopio");
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition("NIÑO CAMBIA A ESTADO : ", _nuevoEstado));
		estado = _nuevoEstado;
		if (_nuevoEstado == ninoBarrancoFSB.quietoTriste)
		{
			animationController.Play("quieto_triste");
			// This branch has no yield, so the clip and the schedule happen as soon as the
			// coroutine starts.
			Invoke("MirarTelescopio", UnityEngine.Random.Range(5f, 8f));
		}
		else
		{
			if (_nuevoEstado == ninoBarrancoFSB.mirarTelescopioRoto)
			{
				animationController.Play("mirar_al_telescopio_roto");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				// A running telescope coroutine is not stopped by a new state; these checks end it
				// once breakOut is set or another state has been entered.
				if (breakOut || estado != ninoBarrancoFSB.mirarTelescopioRoto) yield break;
				animationController.Play("mirar_por_telescopio_roto");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				if (breakOut || estado != ninoBarrancoFSB.mirarTelescopioRoto) yield break;
				animationController.Play("mirar_a_alice");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				if (breakOut || estado != ninoBarrancoFSB.mirarTelescopioRoto) yield break;
				animationController.Play("quieto_mirando_a_alice");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				if (breakOut || estado != ninoBarrancoFSB.mirarTelescopioRoto) yield break;
				animationController.Play("volver_de_mirar_a_alice_a_triste");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				if (breakOut || estado != ninoBarrancoFSB.mirarTelescopioRoto) yield break;
				animationController.Play("quieto_triste");
				// Returns to idle by setting the field directly instead of calling CambiarEstado.
				// Because of that, this line plays the idle clip and reschedules, and no
				// state-change message is printed.
				estado = ninoBarrancoFSB.quietoTriste;
				Invoke("MirarTelescopio", UnityEngine.Random.Range(5f, 8f));
			}
			else
			{
				if (_nuevoEstado == ninoBarrancoFSB.mirarAlice)
				{
					animationController.Play("mirar_a_alice");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					// Checks only breakOut, not estado, so a later state change does not cut this
					// chain short.
					if (breakOut) yield break;
					animationController.Play("quieto_mirando_a_alice");
				}
				else
				{
					if (_nuevoEstado == ninoBarrancoFSB.volverMirarAlice)
					{
						animationController.Play("volver_de_mirar_a_alice_a_triste");
						yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
						CheckVentanaAbierta();
					}
					else
					{
						if (_nuevoEstado == ninoBarrancoFSB.cogerGafas)
						{
							// Set before the first clip so that a running telescope chain stops at
							// its next check. breakOut stays true after this branch ends and is
							// cleared only at the end of volverCogerGafas.
							breakOut = true;
							CancelInvoke("MirarTelescopio");
							animationController.Play("coge_gafas_de_alice-1");
							yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
						}
						else
						{
							if (_nuevoEstado == ninoBarrancoFSB.volverCogerGafas)
							{
								animationController.Play("coge_gafas_de_alice-2");
								yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
								animationController.Play("arregla_telescopio-1");
								yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
								animationController.Play("arregla_telescopio-2");
								yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
								animationController.Play("guardar_gafas_bolsillo_y_mirar_por_la_ventana");
								yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
								animationController.Play("mirando_a_las_casas");
								yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
								animationController.Play("volver_a_posicion_mirando_a_alice");
								yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
								CheckVentanaAbierta();
								// Cleared after CheckVentanaAbierta. If that call starts the
								// houses-and-stars chain, the chain sets breakOut to true on its
								// first synchronous step, and this line then sets it back to
								// false.
								breakOut = false;
							}
							else
							{
								if (_nuevoEstado == ninoBarrancoFSB.mirarCasasYEstrellas)
								{
									breakOut = true;
									animationController.Play("mirar_a_casas");
									yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
									animationController.Play("mirando_a_las_casas");
									yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
									animationController.Play("mirar_a_las_estrellas");
									yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
									animationController.Play("mirando_a_las_estrellas");
									// Holds the stars pose for a fixed 10 seconds instead of
									// waiting for the clip's length.
									yield return new UnityEngine.WaitForSeconds(10f);
									animationController.Play("vuelta_a_mirar_a_las_casas(desde_mirando_a_estrellas)");
									yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
									animationController.Play("volver_a_posicion_mirando_a_alice");
									yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
									// Loops this chain every 5 to 8 seconds after it finishes.
									// breakOut is not cleared here.
									Invoke("MirarEstrellas", UnityEngine.Random.Range(5f, 8f));
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Called by name through Invoke and CancelInvoke strings, so renaming it means updating those
	/// strings too.
	/// </summary>
	public virtual void MirarEstrellas()
	{
		StartCoroutine_Auto(CambiarEstado(ninoBarrancoFSB.mirarCasasYEstrellas));
	}
	public virtual void MirarTelescopio()
	{
		StartCoroutine_Auto(CambiarEstado(ninoBarrancoFSB.mirarTelescopioRoto));
	}
	public virtual void CheckVentanaAbierta()
	{
		// Parses the flag value as an integer and compares it with 3. For example, "3" or "5"
		// starts houses and stars, while "2" returns to idle, which restarts the telescope loop.
		if (UnityScript.Lang.UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameVentanas")) >= 3)
		{
			StartCoroutine_Auto(CambiarEstado(ninoBarrancoFSB.mirarCasasYEstrellas));
		}
		else
		{
			StartCoroutine_Auto(CambiarEstado(ninoBarrancoFSB.quietoTriste));
		}
	}
	public virtual void Main()
	{
	}
}
