/*
 * Animates a character whose head and body run on separate animation controllers, moving between a
 * resting loop, a clock-covering sequence, and turning toward and back from aracne. CambiarEstado
 * records the state and starts the matching coroutine. The cover and return sequences end by
 * calling CambiarEstado(quieto), which restarts rest. Rest plays the body pose, then starts head
 * blinking and gaze-switching loops and keeps triggering floor strikes. These loops share
 * estadoCabeza, cabezaEnMovimiento, breakSecuence and reposo: CubrirReloj and MirarAracne set
 * breakSecuence to wind them down, and VolverARelax clears it.
 */
using UnityEngine;
using System.Collections;

public enum ateneaFSB{quieto,cubrirReloj,aracne,volverAracne};
public enum ateneaCabezaFSB{frente,izda,dcha};

/// <summary>
/// Drives head and body on two separate controllers; idle coroutines stop cooperatively by polling
/// breakSecuence and the count of returns to rest rather than being stopped with StopCoroutine.
/// </summary>
public class Atenea : MonoBehaviour{

	/// <summary>
	/// Direction the head currently faces; it selects which blink, turn, shake and aracne clips
	/// play, and is reset to frente after the cover and aracne-return sequences.
	/// </summary>
	ateneaCabezaFSB estadoCabeza = ateneaCabezaFSB.frente;
	ateneaFSB estado;

	public animation animationControllerCabeza;
	public animation animationControllerCuerpo;

	/// <summary>
	/// When true, rest loops exit at their next check.
	/// </summary>
	bool breakSecuence;
	// Counts the returns to rest; an idle loop of an earlier rest ends at its next check.
	int reposo;
	/// <summary>
	/// True only while CambiarLadoMirada waits on a turn clip, so Pestanyeo does not play a blink
	/// over the turn.
	/// </summary>
	bool cabezaEnMovimiento;

	public bool debugPlay;
	public ateneaFSB debugAnim;

	public virtual void Awake(){
		// Only prints the message; execution continues with whatever controllers are assigned.
		if(animationControllerCabeza == null || animationControllerCuerpo == null) print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO");
	}

	/// <summary>
	/// Earlier coroutines are not stopped here, so a new sequence can overlap a running one until
	/// it reaches its own breakSecuence or reposo check.
	/// </summary>
	public virtual void CambiarEstado(ateneaFSB _nuevoEstado){
		estado = _nuevoEstado;
		switch(_nuevoEstado){
			case ateneaFSB.quieto:
			StartCoroutine(VolverARelax());
			break;

			case ateneaFSB.cubrirReloj:
			StartCoroutine(CubrirReloj());
			break;

			case ateneaFSB.aracne:
			StartCoroutine(MirarAracne());
			break;

			case ateneaFSB.volverAracne:
			StartCoroutine(VolverDeAracne());
			break;
		}
	}

	public virtual IEnumerator VolverARelax(){
		breakSecuence = false;
		// Example: rest 1 runs with reposo 1, a cover sets breakSecuence, then rest 2 clears it
		// and bumps reposo to 2. Rest 1's loop then wakes, sees 1 != 2 and ends instead of running
		// alongside rest 2.
		int miReposo = ++reposo;
		animationControllerCuerpo.Play("cuerpo");
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());

		// The head loops start only after the body clip's duration, and they read reposo at that
		// moment, which is the value this call set.
		StartCoroutine(Pestanyeo());
		StartCoroutine(CambiarLadoMirada());

		while(!breakSecuence){
			yield return new WaitForSeconds(Random.Range(3f, 6f));
			if(miReposo != reposo)yield break;
			StartCoroutine(GolpearSuelo());
		}

	}

		
	/// <summary>
	/// Plays golpear_suelo twice and then returns to cuerpo. The breakSecuence checks between clips
	/// keep a strike already in progress from overwriting a cover or aracne clip that has started.
	/// </summary>
	public virtual IEnumerator GolpearSuelo(){
		if(breakSecuence)yield break;
		animationControllerCuerpo.Play("golpear_suelo");
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());
		if(breakSecuence)yield break;
		animationControllerCuerpo.Play("golpear_suelo");
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());
		if(breakSecuence)yield break;
		animationControllerCuerpo.Play("cuerpo");
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());

	}

	public virtual IEnumerator CubrirReloj(){
		// Set first so the rest loops see it at their next check and stop.
		breakSecuence = true;
		animationControllerCuerpo.Play("protege_reloj");
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());

		animationControllerCuerpo.Play("protegiendo_reloj");
		// Starts the head shake alongside the body's holding pose for the two-second hold.
		Negar();
		yield return new WaitForSeconds(2f);
		animationControllerCuerpo.Play("desprotege_reloj");
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());
		estadoCabeza = ateneaCabezaFSB.frente;

		// Restarting rest clears breakSecuence and issues a new reposo number.
		CambiarEstado(ateneaFSB.quieto);

	}
	
	/// <summary>
	/// Ends holding mirando_aracne without returning to rest; leaving this state takes
	/// CambiarEstado(volverAracne).
	/// </summary>
	public virtual IEnumerator MirarAracne(){
		breakSecuence = true;
		animationControllerCuerpo.Play("mirar_aracne");

		MirarAracneCabeza();
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());
		animationControllerCuerpo.Play("mirando_aracne");
	}

	/// <summary>
	/// Waits for the head blink clip, then plays the body and head clips together and waits on the
	/// body clip's duration only.
	/// </summary>
	public virtual IEnumerator VolverDeAracne(){
		animationControllerCabeza.Play("pestanea_aracne");
		yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
		animationControllerCuerpo.Play("des_mirar_aracne");
		animationControllerCabeza.Play("de_aracne_izq");
		yield return new WaitForSeconds(animationControllerCuerpo.GetAnimationDuration());
		estadoCabeza = ateneaCabezaFSB.frente;

		CambiarEstado(ateneaFSB.quieto);
	}
	             


	public virtual IEnumerator Pestanyeo(){
		int miReposo = reposo;
		while(!breakSecuence){
			yield return new WaitForSeconds(Random.Range(1f, 10f));
			// While the head is turning, this blink is skipped and the loop waits for the next.
			if(cabezaEnMovimiento)continue;
			if(breakSecuence || miReposo != reposo)yield break;
			// The blink clip matches the current direction, and the head then settles on that
			// direction's still pose.
			switch(estadoCabeza){
				case ateneaCabezaFSB.frente:
				animationControllerCabeza.Play("frente_pestaneo");
				yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
				if(breakSecuence)yield break;
				animationControllerCabeza.Play("frente");
				break;

				case ateneaCabezaFSB.izda:
				animationControllerCabeza.Play("izq_pestaneo");
				yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
				if(breakSecuence)yield break;
				animationControllerCabeza.Play("izq");
				break;

				case ateneaCabezaFSB.dcha:
				animationControllerCabeza.Play("dch_pestaneo");
				yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
				if(breakSecuence)yield break;
				animationControllerCabeza.Play("dch");
				break;
			}
		}
	}

	public virtual IEnumerator CambiarLadoMirada(){

		int miReposo = reposo;
		while(!breakSecuence){
			yield return new WaitForSeconds(Random.Range(3f, 6f));
			if(breakSecuence || miReposo != reposo)yield break;
			ateneaCabezaFSB nuevaDir;
			// The integer Range excludes its upper bound, so rand is 0, 1 or 2 and the final else
			// is never taken.
			int rand = Random.Range(0, 3);
			if(rand == 0)nuevaDir = ateneaCabezaFSB.frente;
			else if(rand == 1) nuevaDir = ateneaCabezaFSB.izda;
			else if(rand == 2) nuevaDir = ateneaCabezaFSB.dcha;
			else nuevaDir = ateneaCabezaFSB.frente;
			// Choosing the current direction plays nothing, and the loop waits again.
			if(nuevaDir != estadoCabeza){
				cabezaEnMovimiento = true;
				switch(nuevaDir){
					case ateneaCabezaFSB.frente:
					if(estadoCabeza == ateneaCabezaFSB.izda){
						animationControllerCabeza.Play("de_izq_frente");
						yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
					}else if (estadoCabeza == ateneaCabezaFSB.dcha){
						animationControllerCabeza.Play("de_dch_frente");
						yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
					}
					// The state and flag are updated before the break check, so even a stopped
					// turn leaves estadoCabeza matching the pose its clip ended on.
					estadoCabeza = nuevaDir;
					cabezaEnMovimiento = false;
					if(breakSecuence)yield break;
					animationControllerCabeza.Play("frente");
					break;

					case ateneaCabezaFSB.izda:
					if(estadoCabeza == ateneaCabezaFSB.frente){
						animationControllerCabeza.Play("de_frente_izq");
						yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
					}else if (estadoCabeza == ateneaCabezaFSB.dcha){
						animationControllerCabeza.Play("de_dch_izq");
						yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
					}
					estadoCabeza = nuevaDir;
					cabezaEnMovimiento = false;
					if(breakSecuence)yield break;
					animationControllerCabeza.Play("izq");
					break;

					case ateneaCabezaFSB.dcha:
					if(estadoCabeza == ateneaCabezaFSB.frente){
						animationControllerCabeza.Play("de_frente_dch");
						yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
					}else if (estadoCabeza == ateneaCabezaFSB.izda){
						animationControllerCabeza.Play("de_izq_dch");
						yield return new WaitForSeconds(animationControllerCabeza.GetAnimationDuration());
					}
					estadoCabeza = nuevaDir;
					cabezaEnMovimiento = false;
					if(breakSecuence)yield break;
					animationControllerCabeza.Play("dch");
					break;
				}

			}
		}
	}

	/// <summary>
	/// Both frente and dcha use negar_dch; only izda uses negar_izq.
	/// </summary>
	public virtual void Negar(){
		switch(estadoCabeza){
			case ateneaCabezaFSB.frente:
			animationControllerCabeza.Play("negar_dch");
			break;

			case ateneaCabezaFSB.izda:
			animationControllerCabeza.Play("negar_izq");
			break;

			case ateneaCabezaFSB.dcha:
			animationControllerCabeza.Play("negar_dch");
			break;

		}
	}

	public virtual void MirarAracneCabeza(){
		switch(estadoCabeza){
			case ateneaCabezaFSB.frente:
			animationControllerCabeza.Play("de_frente_aracne");
			break;

			case ateneaCabezaFSB.izda:
			animationControllerCabeza.Play("de_izq_aracne");
			break;

			case ateneaCabezaFSB.dcha:
			animationControllerCabeza.Play("de_dch_aracne");
			break;
		}
	}

	/// <summary>
	/// Setting debugPlay triggers debugAnim once, because the flag is cleared on the same frame.
	/// </summary>
	public virtual void Update(){
		if(!debugPlay)return;
		debugPlay = false;
		CambiarEstado(debugAnim);
	}
}
