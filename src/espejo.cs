using UnityEngine;
using System.Collections;

/// <summary>
/// Runs once on scene start: after a pause, records whether the first mirror was the chosen one,
/// then loads the Alice level.
/// </summary>
public class espejo : MonoBehaviour {
	
	// Cambio el flag de ALICE
	IEnumerator SetFlagAlice(){
		yield return new WaitForSeconds(2.5f);
		// Only object_espejo0 sets the flag; any other mirror loads Alice without touching it.
		if(this.name == "object_espejo0"){
			_Flags.SetFlagValue("elegidoEspejo0", "true");
		}
		yield return new WaitForSeconds(1);
		Global.SetLevel ("Alice");
	
	}
	
	// Use this for initialization
	void Start () {
		StartCoroutine(SetFlagAlice());
	}
}
