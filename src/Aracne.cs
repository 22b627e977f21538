/*
 * Drives a spider through three animation states (resting, blinking and eating a bee) as
 * coroutines on its own animation and a second one for its web. Resting and blinking each end by
 * scheduling Pestanyear 5 to 8 seconds later with Invoke, so the spider keeps blinking on its own.
 * ComerAvispas stores the three durations before starting the eating sequence, which walks the
 * object from origen to destino and back with DTween. Overlapping sequences share the estado
 * field, so an older one can tell it has been replaced.
 */
using UnityEngine;
using System.Collections;

public enum aracneFSB{relax,pestanyeo,comerAbeja};

[System.Serializable]
public class Aracne : MonoBehaviour {
	
	/// <summary>
	/// Checked after each wait so that a sequence whose state has been replaced stops.
	/// </summary>
	private aracneFSB estado = aracneFSB.relax;
	public animation animationController;
	private DTween tween;
	
	public Vector3 origen, destino;
	/// <summary>
	/// Only ComerAvispas sets these, so it must run before the eating state reads them.
	/// </summary>
	private float tiempoIda, tiempoMedio, tiempoVuelta;
	
	public animation tela;
	
	public void Awake()
	{
		if(animationController == null)
			print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO");
		// The eating state moves the object through this DTween, which must be on the same
		// GameObject.
		tween = GetComponent<DTween>();
	}
	
	/// <summary>
	/// Any pending blink is cancelled first, and a sequence whose state has since changed ends at
	/// its next wait, so the state that starts now is the only one to schedule the next blink.
	/// </summary>
	public IEnumerator CambiarEstado(aracneFSB _nuevoEstado)
	{
		estado = _nuevoEstado;
        CancelInvoke("Pestanyear");
		switch(_nuevoEstado)
		{
			case aracneFSB.relax:
				animationController.Play("quieta");
				yield return new WaitForSeconds(animationController.GetAnimationDuration());
				// A blink or meal may start during this wait. Without this check, the stale rest
				// would also schedule a blink.
				if(estado != aracneFSB.relax) yield break;
                Invoke("Pestanyear", Random.Range(5f, 8f));
				tela.Play("reposo");
				break;
			case aracneFSB.pestanyeo:
				animationController.Play("pestañea");
				tela.Play("pestañea");
				yield return new WaitForSeconds(animationController.GetAnimationDuration());
				if(estado != aracneFSB.pestanyeo) yield break;
				animationController.Play("quieta");
				yield return new WaitForSeconds(animationController.GetAnimationDuration());
				if(estado != aracneFSB.pestanyeo) yield break;
                Invoke("Pestanyear", Random.Range(5f, 8f));
				break;
			case aracneFSB.comerAbeja:
				tela.Play("llega_una_mosca");
				// The web shows the arrival for one second before the spider starts walking.
				yield return new WaitForSeconds(1);
				animationController.Play("caminar_frente");
				tween.Position(origen, destino, tiempoIda, CurveType.sin);
				tela.Play("mientras_camina_aracne");
				yield return new WaitForSeconds(tiempoIda);
				
				tela.Play("reposo");
				animationController.Play("come_abeja");
				// The meal time is split evenly. For example, 2 seconds gives 1 second biting and
				// 1 second chewing.
				yield return new WaitForSeconds(tiempoMedio/2);
				animationController.Play("masticar");
				yield return new WaitForSeconds(tiempoMedio/2);
								
				animationController.Play("caminar_atras");
				// Runs the outward walk in reverse over its own duration.
				tween.Position(destino, origen, tiempoVuelta, CurveType.sin);
				tela.Play("mientras_camina_aracne");
				yield return new WaitForSeconds(tiempoVuelta);
				animationController.Play("volver_quieta");
				tela.Play("reposo");
				
				yield return new WaitForSeconds(animationController.GetAnimationDuration());
                Invoke("Pestanyear", Random.Range(5f, 8f));
				break;
		}
	}
	
	public void ComerAvispas(float _tiempoIda, float _tiempoComida, float _tiempoVuelta)
	{
		tiempoIda = _tiempoIda;
		tiempoMedio = _tiempoComida;
		tiempoVuelta = _tiempoVuelta;
		StartCoroutine(CambiarEstado(aracneFSB.comerAbeja));
	}
	
	/// <summary>
	/// Invoke calls this by its string name, so renaming it breaks every scheduled blink.
	/// </summary>
	public void Pestanyear()
	{
		StartCoroutine(CambiarEstado(aracneFSB.pestanyeo));
	}
	
	public void Main(){}
}
