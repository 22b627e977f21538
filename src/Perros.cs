/*
 * Drives a pair of dogs through sleeping, getting up, growling and running off, playing each
 * animation on two controllers at once. CambiarEstado is an iterator coroutine, so it runs only
 * when passed to StartCoroutine; it sets estado and paces each step by the first controller's clip
 * length (the second's when running). Update checks estado every frame and, only in
 * salirCorriendo, slides the object left until it passes x = -1000, then sets estado back to
 * dormir without playing any animation.
 */
using UnityEngine;

using System.Collections;

public enum perrosFSB{dormir,levantarse,grunyir,salirCorriendo};

[System.Serializable]
public class Perros : MonoBehaviour {
	

	//PERROS
	public AudioClip[] fx;
	
	
	private perrosFSB estado;
	public animation animationController_1;
	public animation animationController_2;
	/// <summary>
	/// Horizontal run speed in world units per second, set to 700 by the constructor.
	/// </summary>
	private float velPerros;
	
	public Perros(){
		estado = perrosFSB.dormir;
		velPerros = 700;
	}
	
	public virtual void Awake(){
		if (animationController_1 == null || animationController_2 == null)
			print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO"); 
		}
	
	public  virtual IEnumerator CambiarEstado(perrosFSB _nuevoEstado ){
		print("PERROS CAMBIA A ESTADO : "+_nuevoEstado);
		
		switch(_nuevoEstado){
			case perrosFSB.dormir : 
				//ESTABLECEMOS EL NUEVO ESTADO
				estado = _nuevoEstado;
				animationController_1.Play("durmiendo");
				animationController_2.Play("durmiendo");
				yield return new WaitForSeconds (animationController_1.GetAnimationDuration ());
				break;
			case perrosFSB.levantarse:
				//ESTABLECEMOS EL NUEVO ESTADO
				estado = _nuevoEstado;
				animationController_1.Play("levantarse");
				animationController_2.Play("levantarse");
				yield return new WaitForSeconds (animationController_1.GetAnimationDuration ());
				animationController_1.Play("moviendo_cola");
				animationController_2.Play("moviendo_cola");
				break;
			case perrosFSB.grunyir:
				// The growl sound plays at this object's transform; the sequence then holds
				// gruniendo for a fixed 4 seconds before stopping and returning to the sleep pose.
				fxPlayer.Play(fx[0],transform);
				//ESTABLECEMOS EL NUEVO ESTADO
				estado = _nuevoEstado;
				animationController_1.Play("grunir");
				animationController_2.Play("grunir");
				yield return new WaitForSeconds (animationController_1.GetAnimationDuration ());
				animationController_1.Play("gruniendo");
				animationController_2.Play("gruniendo");
				yield return new WaitForSeconds (4);
				animationController_1.Play("parar_grunir");
				animationController_2.Play("parar_grunir");
				yield return new WaitForSeconds (animationController_1.GetAnimationDuration ());
				animationController_1.Play("volver_a_durmiendo");
				animationController_2.Play("volver_a_durmiendo");
				yield return new WaitForSeconds (animationController_1.GetAnimationDuration ());
				break;
			case perrosFSB.salirCorriendo:
				fxPlayer.Play(fx[1]);
				animationController_2.Play("correr");
				animationController_1.Play("correr");
				//ESTABLECEMOS EL NUEVO ESTADO
				estado = _nuevoEstado;
				yield return new WaitForSeconds (animationController_2.GetAnimationDuration ());
				break;
			}
		
		
	}

	
	public virtual void Update(){
	
		if (estado == perrosFSB.salirCorriendo){
			Vector3 posicion = gameObject.transform.position;
			// Scaled by frame time: at 700 units per second, a 1/60 s frame moves about 11.7
			// units, so from x = 0 the -1000 cutoff is crossed after roughly 1.43 seconds.
			posicion.x -= velPerros*Time.deltaTime;
			gameObject.transform.position = posicion;
			if (gameObject.transform.position.x < -1000)
				estado = perrosFSB.dormir;
			
		}
	
	}
	
	
	
	
	public virtual void Main(){}
	}
