using UnityEngine;

using System.Collections;

public enum perezaFSB{dormido,despertar,despierto};

[System.Serializable]
public class Pereza : MonoBehaviour {

	public AudioClip[] fx;
	
	public perezaFSB estado;
	public animation animationController;
	
	public Pereza(){
		estado = perezaFSB.dormido;
	}
	
	public virtual void Awake(){
		if (animationController == null)
			print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO"); 
		
		// The flag is compared with the string "true"; any other value, including a missing flag,
		// leaves the sloth asleep.
		if(_Flags.GetFlagValue("perezaDespierta")=="true")
			StartCoroutine (Despertar ());
		else
			CambiarEstado(perezaFSB.dormido);
	}
	
	public virtual void CambiarEstado(perezaFSB _nuevoEstado){

		switch(_nuevoEstado){
		// Only a sleeping sloth can wake, so repeated triggers do not start a second wake
		// sequence.
		case perezaFSB.despertar : 
			//EVITA QUE SEA LLAMADO SI YA HA SIDO LLAMADO ANTES 
			if(estado == perezaFSB.dormido){
				print("PEREZA CAMBIA A ESTADO : "+_nuevoEstado);
				estado = _nuevoEstado;
				StartCoroutine (Despertar ());

			}			
			break;
		
		case perezaFSB.despierto : 
				
				print("PEREZA CAMBIA A ESTADO : "+_nuevoEstado);
				//ESTABLECEMOS EL NUEVO ESTADO
				estado = _nuevoEstado;
				//HACEMOS ALGO SEGUN EL NUEVO ESTADO
				Invoke("Bostezar",Random.Range(5f, 8f));
				break;
				
		case perezaFSB.dormido : 
			//dormir
			print("PEREZA CAMBIA A ESTADO : "+_nuevoEstado);
			estado = _nuevoEstado;
			
			animationController.Play("dormir");
			
			break;
		}
	}
	
	public virtual void Bostezar(){
		estado = perezaFSB.despierto;
		print("PEREZA BOSTEZA :)");
		//bostezar sonando
		StartCoroutine (PlayFX (1, 0));
		//bostezar animation
		animationController.Play("bostezar");
		// Each yawn queues the next one 8 to 10 seconds later, so once the sloth is awake it yawns
		// forever.
		Invoke("Bostezar",Random.Range(8f, 10f));
		
	}
	
	private IEnumerator Despertar()
	{
		StartCoroutine (PlayFX (0, 0));
		//salir de caparazon
		animationController.Play("despertarse(meterseencaparazon)");
		yield return new WaitForSeconds (animationController.GetAnimationDuration ());
		//bostezar fuera del caparazon
		animationController.Play("salirdelcaparazon");
		yield return new WaitForSeconds (animationController.GetAnimationDuration ());
		
		StartCoroutine (PlayFX (1, 0));
		//bostezar animation
		animationController.Play("bostezar");
		yield return new WaitForSeconds (animationController.GetAnimationDuration ());
		// The despierto state queues the first yawn 5 to 8 seconds after the wake sequence ends.
		CambiarEstado(perezaFSB.despierto);
		//bosteza

	}
	
	
	/// <summary>
	/// n indexes fx: 0 is played on waking and 1 with each yawn, so fx needs at least two clips.
	/// </summary>
	public  virtual IEnumerator PlayFX (int n, float t)
	{
		//wait t seconds before play
		yield return new WaitForSeconds (t);
		fxPlayer.Play(fx[n], transform);
	}
	
	
	public virtual void Main(){}
	
	/// <summary>
	/// Makes Pereza's conversation id available and opens the dialogue panel on her.
	/// </summary>
	public virtual void StartDialog(int id){
		print("PEREZA EMPIEZA DIALOGO : "+id);
		_Flags.SetConversationFlag(TalkerId.Pereza, id, 1);
		StartCoroutine (GameObject.FindGameObjectWithTag("panelCamara").GetComponent<talkPanel>().Open(TalkerId.Pereza));
	}
	
	/// <summary>
	/// Ends the fall: the yawn loop is stopped so it cannot replace the fall animation, which is
	/// then played out.
	/// </summary>
	public virtual IEnumerator FinishFall()
	{
		CancelInvoke("Bostezar");
		print("PEREZA TERMINA DE CAER");
		animationController.Play("caer");
		yield return new WaitForSeconds (animationController.GetAnimationDuration ());
	}
}
