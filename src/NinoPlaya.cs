using UnityEngine;

using System.Collections;

public enum ninoPlayaFSB{relax,pestanyeo,mirarAlice,volver,cogerCollar};

[System.Serializable]
public class NinoPlaya : MonoBehaviour {

	private ninoPlayaFSB estado;
	public animation animationController;
	
	public NinoPlaya(){
		estado = ninoPlayaFSB.relax;
	}
	
	public virtual void Awake(){
		if (animationController == null)
			print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO"); 
		}
	
	public  virtual IEnumerator CambiarEstado(ninoPlayaFSB _nuevoEstado ){
		print("NINO PLAYA CAMBIA A ESTADO : "+_nuevoEstado);
		//ESTABLECEMOS EL NUEVO ESTADO
		estado = _nuevoEstado;
		// This drops any blink already queued, so a state change never leaves two blink timers
		// running. An older coroutine that is still waiting can still queue one when it finishes.
		CancelInvoke("Pestanyear");
		//HACEMOS ALGO SEGUN EL NUEVO ESTADO
		switch(_nuevoEstado){
		case ninoPlayaFSB.relax : 
			animationController.Play("quietomirandoalmar");
			// Each wait lasts as long as the clip just played, so the next Play call never cuts
			// that clip short.
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			Invoke("Pestanyear",Random.Range(5f, 8f));
			break;
		case ninoPlayaFSB.pestanyeo : 
		//HAZ ANIMACION DE PESTACEO
			animationController.Play("pestaneo");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			//HAZ ANIMACION DE IDLE
			animationController.Play("quietomirandoalmar");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			Invoke("Pestanyear",Random.Range(5f, 8f));
			break;
		// This is the only state that queues no blink, so the child keeps looking at Alice until
		// the volver state is set.
		case ninoPlayaFSB.mirarAlice : 
		//HAZ ANIMACION DE MIRAR ALICE
			animationController.Play("miraraalice");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
		//HAZ ANIMACION DE IDLE
			animationController.Play("quietomirandoaalice");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			break;
		case ninoPlayaFSB.volver : 
			//HAZ ANIMACION DE volver A MIRAR ALMAR
			animationController.Play("volverdemiraraalice");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			//HAZ ANIMACION DE IDLE
			animationController.Play("quietomirandoalmar");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			Invoke("Pestanyear",Random.Range(5f, 8f));
			break;
		case ninoPlayaFSB.cogerCollar : 
			//HAZ ANIMACION DE MIRAR ALICE
			animationController.Play("miraraalice");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			//HAZ ANIMACION DE COGER COLLAR
			animationController.Play("coger_collar");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			//HAZ ANIMACION DE GUARDAR COLLAR
			animationController.Play("guardar_collar");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			//HAZ ANIMACION DE IDLE
			animationController.Play("quietomirandoalmar");
			yield return new WaitForSeconds (animationController.GetAnimationDuration ());
			Invoke("Pestanyear",Random.Range(5f, 8f));
			break;
		}
	}

	public  virtual void Pestanyear(){
		StartCoroutine (CambiarEstado( ninoPlayaFSB.pestanyeo));
	}
	
	public virtual void Main(){}
	}
