/*
 * Handlers for numbered and named story events. Each one finds scene objects by name at call time
 * and then shows or hides pickable objects on AnimsObjetos, adds items through the box inventory
 * theatre, sets _Flags, or hands off to Pereza, Atenea, libroMC or a scene controller. In the
 * Alice level, Start caches two cameras taken from AnimsObjetos children. The mirror handlers
 * choose between these and named cameras depending on the loaded level.
 */
using UnityEngine;
using System.Collections;

public class eventos : MonoBehaviour {
	public GameObject dummy;
	public AudioClip descansandoAMC;
	private Camera espejoCamara1;
	private Camera espejoCamara2;

	/// <summary>
	/// The cameras come from children 11 and 10 by position, so reordering the children of
	/// AnimsObjetos changes which camera is cached. If AnimsObjetos is missing, both fields stay
	/// null.
	/// </summary>
	void Start(){
		if(Application.loadedLevelName == "Alice"){
			if(GameObject.Find("AnimsObjetos") != null)
				espejoCamara1 = GameObject.Find("AnimsObjetos").transform.GetChild(11).GetComponent<Camera>();
			if(GameObject.Find("AnimsObjetos") != null)	
				espejoCamara2 = GameObject.Find("AnimsObjetos").transform.GetChild(10).GetComponent<Camera>();
		}
	}
	
	//COMIENZO
	void Evento17(){
		_Flags.SetFlagValue("loMira", "true");
		print("AÑADO la flag loMira");
	}
	
	// Añadimos flag idiomaENaCogido
	void Evento43(){
		print("AÑADO la flag idiomaENaCogido");
		_Flags.SetFlagValue("idiomaENaCogido", "true");
	}

	//inicio Palma de mesa
	// Hacemos visible a la palma
	void Evento5()
	{
		print("HAGO visible la palma");
		// Both messages are sent by name with argument 0, so AnimsObjetos needs receivers called
		// Leave2 and AfectColliders.
		GameObject.Find("AnimsObjetos").SendMessage("Leave2", 0);
		GameObject.Find("AnimsObjetos").SendMessage("AfectColliders", 0);
	}
	
	public void Evento18Espejos(){
		GameObject espejo = GameObject.Find("object_espejo3");
		// Takes object_espejo3 with OldTake(2), and espejo4 enters the inventory.
		StartCoroutine(espejo.GetComponent<pickableObject>().OldTake(2));
		StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("espejo4"));
	}
	public void Evento20Espejos(){
		Camera espejoCamara = espejoCamara2;
		if(Application.loadedLevelName == "Espejos"){
			espejoCamara = GameObject.Find("CamaraPersona3").GetComponent<Camera>();
		}
		GameObject espejo = GameObject.Find("object_espejo1");
		pickableObject esp = espejo.GetComponent<pickableObject>();
		// OldTake(2) runs only when the mirror's GetStatus is 2. Leave(2) on AnimsObjetos follows
		// in any level.
		if(esp.GetStatus() == 2)
			StartCoroutine(esp.OldTake(2));
		if(Application.loadedLevelName == "Espejos"){
			StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(2));
		}
		else{
			StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(2));
		}
		// The espejo2 item is added only in the Alice level.
		if(Application.loadedLevelName == "Alice")
			StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("espejo2"));
	}
	
	public void Evento28Espejos(){
		Camera espejoCamara = espejoCamara1;
		if(Application.loadedLevelName == "Espejos"){
			espejoCamara = GameObject.Find("CamaraPersona0").GetComponent<Camera>();
		}
		
		StartCoroutine(GameObject.Find("object_espejo0").GetComponent<pickableObject>().OldTake(2));
		if(Application.loadedLevelName == "Espejos"){
			StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(2));
		}
		else{
			StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(2));
		}
	}
	
	// Oculto la bailarina
	public void Evento21(){
		GameObject.Find("bailarina").GetComponent<bailarina>().OcultaBailarinaAlice();
		print("Desojaculo de la bailarina");
		StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("bailarina"));
	}
	
	
	//GLOTONES
	public void EventoCogerEspejo(){
		StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().OldTake(1));
		StartCoroutine(GameObject.Find("object_espejo").GetComponent<pickableObject>().OldTake(1));
		// Both OldTake(1) coroutines are started before the mirror's selection is set to -1.
		GameObject.Find("object_espejo").GetComponent<pickableObject>().Select(-1);
	}
	
	public void EventoSuelta(){
		GameObject pereza = GameObject.Find("puppet_pereza");
		// Opens Pereza's dialog number 49.
		pereza.GetComponent<Pereza>().StartDialog(49);
	}
	
	public IEnumerator EventoApareceEspejo(){
		// object_espejo reappears through Leave(1) 4 seconds after the event.
		yield return new WaitForSeconds(4);
		pickableObject espejo = GameObject.Find("object_espejo").GetComponent<pickableObject>();
		StartCoroutine(espejo.Leave(1));
	}
	
	public IEnumerator EventoAuraUno(){
		// Shows AnimsObjetos entry 2 with OldTake and leaves it 10 seconds later. EventoAuraDos
		// does the same with entry 3.
		StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().OldTake(2));
		
		yield return new WaitForSeconds(10);
		
		StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(2));
	}
	
	public IEnumerator EventoAuraDos(){
		StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().OldTake(3));
		
		yield return new WaitForSeconds(10);
		
		StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(3));
	}
	
	public void EventAtenea(){
		print("vuelve a mirar AtenA");
		// Sets Atenea conversation flag 3 to 0.
		_Flags.SetConversationFlag(TalkerId.Atenea,3,0);
	}
	
	public IEnumerator EventoSuicidio(){
		GameObject pereza = GameObject.Find("puppet_pereza");
		// FinishFall is started without waiting, and libroMC opens 6 seconds later.
		StartCoroutine(pereza.GetComponent<Pereza>().FinishFall());
		
		yield return new WaitForSeconds(6);
		
		GameObject.Find("libro_mc").GetComponent<libroMC>().AbrirLibroAlice();
	}
	
	public void EventoInfarto(){
		StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().OldTake(0));
	}
	
	public void EventoTerremoto(){
		// The flag is reset to "false" before Comienzo, so the terror mini game counts as
		// unfinished.
		_Flags.SetFlagValue("miniGameTerrorTerminado", "false");
		GameObject.Find("Controller").GetComponent<controladorTerror>().Comienzo();
	}
	
	public void EventoAlicenExperimento(){
		StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("arenaUsada"));
	}
	
	public IEnumerator EventoRetroceso(){
		// The path lookup finds GlitchPereza under a root object named Camera. Without it, the
		// event does nothing. With it, OldTake(1) runs after 5.5 s.
		if(GameObject.Find("Camera/GlitchPereza") != null){
			yield return new WaitForSeconds(5.5f);
			StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().OldTake(1));
		}
	}
}
