
/// <summary>
/// Plays a character's animation sequences as a small state machine, where each CambiarEstado
/// coroutine plays a fixed chain of clips and waits out each clip's length before the next. Waking
/// plays the masking clip, a sound, and a long chain that ends in the normal pose, then schedules
/// senyalarEspejos 5 to 8 seconds later. senyalarEspejos restarts the coroutine in mostrarEspejos,
/// which replays the mirror-showing chain and schedules itself again, so the loop repeats. Any new
/// call to CambiarEstado first cancels a pending senyalarEspejos, which is what ends the loop when
/// the state changes.
/// </summary>
public enum mentiraFSB{dormir,despertar,mostrarEspejos};
[System.Serializable]
public class Mentira : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Starts as dormir from the constructor and is overwritten at the start of every CambiarEstado
	/// call.
	/// </summary>
	private mentiraFSB estado;
	/// <summary>
	/// Every step calls Play and then GetAnimationDuration on this. Awake only prints a message
	/// when it is unassigned and does not stop the coroutines from using it.
	/// </summary>
	public animation animationController;
	public Mentira()
	{
		estado = mentiraFSB.dormir;
	}
	public virtual void Awake()
	{
		if (animationController == null) print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO");
	}
	/// <summary>
	/// Is an iterator, so it must be started with StartCoroutine. Calling it directly runs nothing.
	/// </summary>
	public virtual System.Collections.IEnumerator CambiarEstado(mentiraFSB _nuevoEstado)
	{
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition("MENTIRA CAMBIA A ESTADO : ", _nuevoEstado));
		estado = _nuevoEstado;
		// Cancels only a pending scheduled call. A coroutine that is already running keeps playing
		// its chain.
		CancelInvoke("senyalarEspejos");
		if (_nuevoEstado == mentiraFSB.dormir)
		{
			animationController.Play("dormida");
			yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
		}
		else
		{
			if (_nuevoEstado == mentiraFSB.despertar)
			{
				animationController.Play("dormida_colocan_mascara");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				// The sound comes from the clip on this GameObject's AudioSource and plays between
				// the masking clip and the waking clip.
				fxPlayer.Play(GetComponent<UnityEngine.AudioSource>().clip);
				animationController.Play("despertar");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("posicion_normal");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("se_pone_haciendo_punetas");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("haciendo_punetas_quieto");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("de_haciendo_punetas_a_mostrar_espejos");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("mostrando_espejos");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("de_mostrar_espejos_a_haciendo_punetas");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("de_haciendo_punetas_a_posicion_normal");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				animationController.Play("posicion_normal");
				yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
				// Starts the mirror loop. Invoke finds the method by its string name, so renaming
				// senyalarEspejos means updating this string and the CancelInvoke above.
				Invoke("senyalarEspejos", UnityEngine.Random.Range(5f, 8f));
			}
			else
			{
				if (_nuevoEstado == mentiraFSB.mostrarEspejos)
				{
					animationController.Play("se_pone_haciendo_punetas");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					animationController.Play("haciendo_punetas_quieto");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					animationController.Play("de_haciendo_punetas_a_mostrar_espejos");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					animationController.Play("mostrando_espejos");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					animationController.Play("de_mostrar_espejos_a_haciendo_punetas");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					animationController.Play("de_haciendo_punetas_a_posicion_normal");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					animationController.Play("posicion_normal");
					yield return new UnityEngine.WaitForSeconds(animationController.GetAnimationDuration());
					// Schedules the next round, so the chain repeats every 5 to 8 seconds plus its
					// own length until another state cancels it.
					Invoke("senyalarEspejos", UnityEngine.Random.Range(5f, 8f));
				}
			}
		}
	}
	public virtual void senyalarEspejos()
	{
		StartCoroutine_Auto(CambiarEstado(mentiraFSB.mostrarEspejos));
	}
	public virtual void Main()
	{
	}
}
