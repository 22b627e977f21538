/*
 * Animates a pair of windows together through closed, opening and two open states, one with soft
 * and one with strong motion. CambiarEstado is a coroutine that records the state and plays it on
 * both controllers. Only the opening case waits, for a fixed 1.7 seconds, then calls
 * SetViento(false), which starts a second coroutine into the soft open state. SetViento chooses
 * between the soft and strong open states.
 */
using UnityEngine;

using System.Collections;

public enum ventanasFSB{cerradas,abrir,abiertasSinViento,abiertasConViento};

[System.Serializable]
public class VentanaBarranco : MonoBehaviour {

	public AudioClip fx;
	
	private ventanasFSB estado;
	public animation animationController_1;
	public animation animationController_2;
	
	public VentanaBarranco(){
		estado = ventanasFSB.cerradas;
	}
	
	public virtual void Awake(){
		if (animationController_1 == null || animationController_2 == null)
			print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO"); 
		}
	
	public  virtual IEnumerator CambiarEstado(ventanasFSB _nuevoEstado ){
		print("VENTANAS CAMBIAN A ESTADO : "+_nuevoEstado);
		//ESTABLECEMOS EL NUEVO ESTADO
		estado = _nuevoEstado;
		
		switch(_nuevoEstado){
		case ventanasFSB.cerradas : 
			animationController_1.Play("cerrada");
			animationController_2.Play("cerrada");
			break;
		case ventanasFSB.abrir : 
			fxPlayer.Play(fx);
			animationController_1.Play("Barranco_Ventana_01_Abrir");
			animationController_2.Play("Barranco_Ventana_01_Abrir");
			// This is a fixed wait rather than the clip length, so the soft state always begins
			// 1.7 s after opening starts.
			yield return new WaitForSeconds(1.7f);
			SetViento(false);
			break;
		case ventanasFSB.abiertasSinViento : 
			animationController_1.Play("Barranco_Ventana_01_Suave");
			animationController_2.Play("Barranco_Ventana_01_Suave");
			break;
		case ventanasFSB.abiertasConViento : 
			animationController_1.Play("Barranco_Ventana_01_Fuerte");
			animationController_2.Play("Barranco_Ventana_01_Fuerte");
			break;
		}
	}
	//LLAMADO EXTERNAMENTE PORQUE DEPENDE EN QUE POSICION DENTRO DEL BARRANCO ESTES
	public virtual void SetViento(bool esfuerte){
		if(esfuerte)
		StartCoroutine (CambiarEstado( ventanasFSB.abiertasConViento));
		else
		StartCoroutine (CambiarEstado( ventanasFSB.abiertasSinViento));
	}
	
	public virtual void Main(){}
	}
