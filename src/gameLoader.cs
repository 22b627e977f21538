/*
 * Save-slot button: its inspector fields describe one game state, and releasing it pushes that
 * state into _Flags and sends Alice travelling to the stored location. MyOnMouseDown shrinks the
 * button and MyOnMouseUp restores it, so the two are expected in that order. When loadFlags is
 * set, counters are clamped and every field is written as text, scenes through GetStringValue and
 * bools through GetBoolValue; otherwise _Flags.Load is called. A location of fin skips all of this
 * and loads the final scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Scene identifiers used both for the player location and for where each object lies;
/// GetStringValue turns them into the strings written to the flags.
/// </summary>
public enum Escenas{arbol,alice,none,atalayaInterior,laberintoSalida,trastero,salaDeMaquinas,laberintoEntrada,habitacion,volcan,cueva,barranco,playa,espejos,atalayaAzotea,gigante,dormitorio,fin};

[System.Serializable]
public class gameLoader : MonoBehaviour {

	//In this class, declare all the info we want to save on the current game (set your own properties)
	public string loaderId = "Partida en blanco";
	public string level = "normal";
	/// <summary>
	/// Scene Alice travels to on release; fin is handled apart and never reaches GetStringValue.
	/// </summary>
	public Escenas location = Escenas.arbol;
	/// <summary>
	/// Entry point within the location, sent in the travel message; the value puerta also marks the
	/// load as a new game.
	/// </summary>
	public string entry = "cama";

	public bool miniGameFloresTerminado = false;
	public bool miniGameTelaTerminado = false;
	public bool miniGameCablesTerminado = false;
	public bool miniGameConchasTerminado = false;
	public bool miniGameCandadoTerminado = false;
	public bool miniGameVentanasTerminado = false;
	public bool miniGameRuedasTerminado = false;
	public bool miniGameMonosTerminado = false;
	public bool miniGameCeldaTerminado = false;
	public bool miniGameVaporTerminado = false;

	public bool haCogidoCollar = false;
	public bool haCogidoVela = false;
	public bool perezaDespierta = false;
	public bool florDespierta = false;
	public bool haCogidoArena = false;


	/// <summary>
	/// Progress counters per minigame; MyOnMouseUp clamps each to its own range and writes the
	/// clamped value back into the field before saving it.
	/// </summary>
	public int miniGameCelda = 0;
	public int miniGameTela = 0;
	public int miniGameVentanas = 0;
	public int miniGameSalaMaquinas = 0;
	public int miniGameVapor = 0;

	public int miniGameEnvidia = 0;
	public int miniGameMonos = 0;
	public int miniGameBuitres = 0;

	//Añadido por otro minijuego
	public bool mascaraColocada = false;
	
	//Añadido minijuego libelulas
	public int libelulaEnvidia = 1;
	public int libelulaArpa = 1;
	public int libelulaAracne = 1;
	public int libelulaMonos = 1;
	
	//Todos los objetos del juego para que se carguen en sus sitios
	public Escenas objeto_libreta = Escenas.alice;
	/// <summary>
	/// Scene where each object starts; none gives the object an empty location string.
	/// </summary>
	public Escenas objeto_collar = Escenas.arbol;
	public Escenas objeto_arena = Escenas.none;
	public Escenas objeto_collar_conchas = Escenas.none;
	public Escenas objeto_collar_conchas_completo = Escenas.none;
	public Escenas objeto_comida = Escenas.atalayaInterior;
	public Escenas objeto_gafas = Escenas.laberintoSalida;
	public Escenas objeto_mando = Escenas.trastero;
	public Escenas objeto_manilla_roja = Escenas.trastero;
	public Escenas objeto_manivela = Escenas.salaDeMaquinas;
	public Escenas objeto_mascara = Escenas.trastero;
	public Escenas objeto_tubo = Escenas.salaDeMaquinas;
	public Escenas objeto_palo = Escenas.arbol;
	public Escenas objeto_piedra = Escenas.laberintoEntrada;
	public Escenas objeto_vaso = Escenas.arbol;
	public Escenas objeto_vaso_agua = Escenas.none;
	public Escenas objeto_vaso_agua_falso = Escenas.none;
	public Escenas objeto_vela = Escenas.laberintoEntrada;

	/// <summary>
	/// Written unchanged as the triggerStatus flag; its length and contents are not checked here.
	/// </summary>
	public string triggerStatus = "000000000000000";
	/// <summary>
	/// When false, the fields above are ignored and the flags come from _Flags.Load instead.
	/// </summary>
	public bool loadFlags = true;

	/// <summary>
	/// Most scenes map to their own member name, but habitacion yields celda and alice yields Alice
	/// with a capital; none, fin and any other unlisted value give an empty string.
	/// </summary>
	public string GetStringValue (Escenas _escena){
		string devString = string.Empty;
		
		switch (_escena){
			case Escenas.none:		devString = string.Empty;		break;
			case Escenas.arbol:		devString = "arbol";		break;
			case Escenas.volcan:		devString = "volcan";		break;
			case Escenas.cueva:		devString = "cueva";		break;
			case Escenas.barranco:		devString = "barranco";		break;
			case Escenas.laberintoEntrada:		devString = "laberintoEntrada";		break;
			case Escenas.laberintoSalida:		devString = "laberintoSalida";		break;
			case Escenas.habitacion:	devString = "celda";		break;
			case Escenas.playa:		devString = "playa";		break;
			case Escenas.espejos:	devString = "espejos";		break;
			case Escenas.trastero:		devString = "trastero";		break;
			case Escenas.salaDeMaquinas:		devString = "salaDeMaquinas";		break;
			case Escenas.atalayaAzotea:		devString = "atalayaAzotea";		break;
			case Escenas.atalayaInterior:		devString = "atalayaInterior";		break;
			case Escenas.gigante:		devString = "gigante";		break;
			case Escenas.alice:	devString = "Alice";		break; 
			case Escenas.dormitorio:	devString = "dormitorio";		break;
			default:		devString = string.Empty;		break;
		}
		
		return devString;
	}

	/// <summary>
	/// Gives lowercase text, false or true, unlike bool.ToString, which returns False or True.
	/// </summary>
	public string GetBoolValue (bool _value){
		return _value == false ?  "false" : "true";
	}

	public void MyOnMouseDown (){

		// Shrinks by 10 percent; MyOnMouseUp divides by 0.9 to undo it, so a scale of 1 becomes
		// 0.9 and then 1 again.
		transform.localScale = transform.localScale * 0.9f;
	}

	public IEnumerator MyOnMouseUp ()
	{
		// The ending slot loads the final scene at once and writes no flags or preferences.
		if (location == Escenas.fin){
			Application.LoadLevel("final");
			yield break;
		}
			// Reset on every non-ending load, whether or not loadFlags is set.
			PlayerPrefs.SetInt("DormitorioOrigen",0);
		// The comparison is exact and case-sensitive, so only puerta sets newGame to true.
		if (entry == "puerta")
			_Flags.SetFlagValueNoSave("newGame","true");
		else
			_Flags.SetFlagValueNoSave("newGame","false");
			
		print ("*********************** CARGANDO NIVEL : " + loaderId + " ***********************");
		
		// Undoes the press shrink from MyOnMouseDown.
		transform.localScale = transform.localScale / 0.9f;
		if (loadFlags){
			//clampeo valores minijuego
			miniGameCelda = Mathf.Clamp(miniGameCelda, 0, 6);
			// Each counter has its own bounds, e.g. miniGameTela of 8 is stored as 5 and -2 as 0.
			miniGameTela = Mathf.Clamp(miniGameTela, 0, 5);
			miniGameVentanas = Mathf.Clamp(miniGameVentanas, 0, 3);
			miniGameSalaMaquinas = Mathf.Clamp(miniGameSalaMaquinas, 0, 4);
			miniGameVapor = Mathf.Clamp(miniGameVapor, 0, 7);
			miniGameEnvidia = Mathf.Clamp(miniGameEnvidia, 0, 1);
			miniGameMonos = Mathf.Clamp(miniGameMonos, 0, 2);
			miniGameBuitres = Mathf.Clamp(miniGameBuitres, 0, 2);

			// These writes use the NoSave variants; only triggerStatus and the last object
			// location, vela, go through SetFlagValue and SetObjectLocation.
			_Flags.SetFlagValueNoSave ("level", level);
			_Flags.SetFlagValueNoSave ("entry", entry);

			// Stored as a scene string, so habitacion is saved as celda and alice as Alice.
			_Flags.SetFlagValueNoSave ("location", GetStringValue(location));

			// Bool flags pass through GetBoolValue, so they are always the lowercase words true or
			// false.
			_Flags.SetFlagValueNoSave ("miniGameFloresTerminado", GetBoolValue(miniGameFloresTerminado));
			_Flags.SetFlagValueNoSave ("miniGameTelaTerminado", GetBoolValue(miniGameTelaTerminado));
			_Flags.SetFlagValueNoSave ("miniGameCablesTerminado", GetBoolValue(miniGameCablesTerminado));
			_Flags.SetFlagValueNoSave ("miniGameConchasTerminado", GetBoolValue(miniGameConchasTerminado));
			_Flags.SetFlagValueNoSave ("miniGameCandadoTerminado", GetBoolValue(miniGameCandadoTerminado));
			_Flags.SetFlagValueNoSave ("miniGameVentanasTerminado", GetBoolValue(miniGameVentanasTerminado));
			_Flags.SetFlagValueNoSave ("miniGameRuedasTerminado", GetBoolValue(miniGameRuedasTerminado));
			_Flags.SetFlagValueNoSave ("miniGameMonosTerminado", GetBoolValue(miniGameMonosTerminado));
			_Flags.SetFlagValueNoSave ("miniGameCeldaTerminado", GetBoolValue(miniGameCeldaTerminado));
			_Flags.SetFlagValueNoSave ("miniGameVaporTerminado", GetBoolValue(miniGameVaporTerminado));

			_Flags.SetFlagValueNoSave ("haCogidoCollar", GetBoolValue(haCogidoCollar));
			_Flags.SetFlagValueNoSave ("haCogidoVela", GetBoolValue(haCogidoVela));
			_Flags.SetFlagValueNoSave ("perezaDespierta", GetBoolValue(perezaDespierta));
			_Flags.SetFlagValueNoSave ("florDespierta", GetBoolValue(florDespierta));
			_Flags.SetFlagValueNoSave ("haCogidoArena", GetBoolValue(haCogidoArena));


			// Integers become decimal text by concatenation with string.Empty, so a clamped
			// miniGameCelda of 6 is stored as 6.
			_Flags.SetFlagValueNoSave ("miniGameCelda", string.Empty + miniGameCelda);
			_Flags.SetFlagValueNoSave ("miniGameTela", string.Empty + miniGameTela);
			_Flags.SetFlagValueNoSave ("miniGameVentanas", string.Empty + miniGameVentanas);
			_Flags.SetFlagValueNoSave ("miniGameSalaMaquinas", string.Empty + miniGameSalaMaquinas);
			_Flags.SetFlagValueNoSave ("miniGameVapor", string.Empty + miniGameVapor);

			_Flags.SetFlagValueNoSave ("miniGameEnvidia", string.Empty + miniGameEnvidia);
			_Flags.SetFlagValueNoSave ("miniGameMonos", string.Empty + miniGameMonos);
			_Flags.SetFlagValueNoSave ("miniGameBuitres", string.Empty + miniGameBuitres);

			//mascara puesta
			_Flags.SetFlagValueNoSave ("mascaraColocada", GetBoolValue(mascaraColocada));

			//Añadido minijuego libelulas
			_Flags.SetFlagValueNoSave ("libelulaEnvidia", string.Empty + libelulaEnvidia);
			_Flags.SetFlagValueNoSave ("libelulaArpa", string.Empty + libelulaArpa);
			_Flags.SetFlagValueNoSave ("libelulaAracne", string.Empty + libelulaAracne);
			_Flags.SetFlagValueNoSave ("libelulaMonos", string.Empty + libelulaMonos);

			// Concatenating with string.Empty turns a null triggerStatus into an empty string and
			// leaves any other value as it is.
			_Flags.SetFlagValue("triggerStatus", string.Empty + triggerStatus);

			// Each object's scene goes through GetStringValue, so an object left at none gets an
			// empty location.
			_Flags.SetObjectLocationNoSave("libreta", GetStringValue(objeto_libreta));
			_Flags.SetObjectLocationNoSave("collar", GetStringValue(objeto_collar));
			_Flags.SetObjectLocationNoSave("arena", GetStringValue(objeto_arena));
			_Flags.SetObjectLocationNoSave("collar_conchas", GetStringValue(objeto_collar_conchas));
			_Flags.SetObjectLocationNoSave("collar_conchas_completo", GetStringValue(objeto_collar_conchas_completo));
			_Flags.SetObjectLocationNoSave("comida", GetStringValue(objeto_comida));
			_Flags.SetObjectLocationNoSave("gafas", GetStringValue(objeto_gafas));
			_Flags.SetObjectLocationNoSave("mando", GetStringValue(objeto_mando));
			_Flags.SetObjectLocationNoSave("manilla_roja", GetStringValue(objeto_manilla_roja));
			_Flags.SetObjectLocationNoSave("manivela", GetStringValue(objeto_manivela));
			_Flags.SetObjectLocationNoSave("mascara", GetStringValue(objeto_mascara));
			_Flags.SetObjectLocationNoSave("tubo", GetStringValue(objeto_tubo));
			_Flags.SetObjectLocationNoSave("palo", GetStringValue(objeto_palo));
			_Flags.SetObjectLocationNoSave("piedra", GetStringValue(objeto_piedra));
			_Flags.SetObjectLocationNoSave("vaso", GetStringValue(objeto_vaso));
			_Flags.SetObjectLocationNoSave("vaso_agua", GetStringValue(objeto_vaso_agua));
			_Flags.SetObjectLocationNoSave("vaso_agua_falso", GetStringValue(objeto_vaso_agua_falso));
			// vela is written last and is the only object location set without the NoSave variant,
			// after every other value is in place.
			_Flags.SetObjectLocation("vela", GetStringValue(objeto_vela));
		}else{
			// The slot's own fields are not used in this branch.
			_Flags.Load ();
		}
		
	    // Alice is looked up before the wait and must exist in the scene, since the lines below
	    // read her transform directly.
	    GameObject Alice = GameObject.Find("Alice");
		// Waits 0.125 seconds, so the position read below is Alice's position after the wait.
		yield return new WaitForSeconds(0.125f);
  		// Target point is 10 units to the right of Alice's current position, at the same height.
  		Vector3 position = Alice.transform.position + new Vector3(10,0,0);
	    // The message is slash-separated: location, entry, current x, current y, target x, target
	    // y, with a trailing slash; location and entry are read back from the flags, e.g. if they
	    // hold arbol and cama and Alice is at (2,3), it is arbol/cama/2/3/12/3/.
	    Alice.SendMessage("MSGTravel", _Flags.GetFlagValue("location")+"/"+_Flags.GetFlagValue("entry")+"/"+Alice.transform.position.x+"/"+Alice.transform.position.y+"/"+position.x+"/"+position.y+"/");
	}
}
