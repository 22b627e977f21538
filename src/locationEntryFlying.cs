/*
 * Handles arrival on a moving linked object, such as a lift. When the entry flag matches, it moves
 * that object vertically by the height difference between the two markers over time seconds. Alice
 * appears riding it, offset by aliceOffset. It also tells the camera and optionally starts gears
 * and a sound. Alice's entering flag is cleared and the minigame unfrozen at the end: after time
 * seconds if gears are set, otherwise immediately.
 */
using UnityEngine;

using System.Collections;

[System.Serializable]
public class locationEntryFlying : MonoBehaviour {
	
	public string entryName;
	public GameObject from, to;
	public float time;
	
	public GameObject linkedObj;
	public string lOAnim="";
	
	public string runFunction="";
	
	public GameObject soundObject;
	
	public engranajes _engranajes;
	
	public Vector3 aliceOffset = new Vector3(0,0,0);
	
	// Use this for initialization
	IEnumerator  Start () {
		from.renderer.enabled = false;
		to.renderer.enabled = false;
		if(_Flags.GetFlagValue("entry") == entryName){
			yield return new WaitForSeconds(0.125f);
			
			GameObject Alice = GameObject.Find("Alice");
			Alice.SendMessage("MSGStop");
			
			if(lOAnim != "")
				StartCoroutine(AnimsAscensorMonos());
	
			// Only Y moves. For example, markers at y=0 and y=6 raise the object 6 units from its
			// current height.
			linkedObj.GetComponent<DTween>().PositionY(linkedObj.transform.position.y, linkedObj.transform.position.y + (to.transform.position.y - from.transform.position.y), time, CurveType.smooth);
			
			
			// Alice travels the full vector between the markers in 98% of time, so she arrives
			// just before the object stops.
			StartCoroutine(Alice.GetComponent<Alice>().Aparecer(linkedObj.transform.position + new Vector3(aliceOffset.x, aliceOffset.y, 0),  aliceOffset + linkedObj.transform.position +(to.transform.position - from.transform.position), 0.98f*time));
			
			print("ENTERED FLYING");
			Camera.main.SendMessage("Entry", to.transform.position.x + "/" + to.transform.position.y + "/");
			
			if(_engranajes)
				_engranajes.Baja();
				
			Alice.GetComponent<Alice>().ForceAnim(aliceFSB.relaxE_O);
			if(soundObject)
				soundObject.SendMessage("PlaySound");
			// The wait before stopping the gears happens only when gears are assigned.
			if(_engranajes){
				yield return new WaitForSeconds(time);
				_engranajes.Para();
			}
			Alice.GetComponent<Alice>().entrando = false;
			Alice.GetComponent<Alice>().UnFreezeMiniGame();
			
		}
	}
	
	IEnumerator  AnimsAscensorMonos () {
		linkedObj.GetComponent<animation>().Play("arriba");
		// The second clip starts 1.5 seconds before the ride ends, for example at 2.5 seconds for
		// a 4-second ride.
		yield return new WaitForSeconds(time-1.5f);
		linkedObj.GetComponent<animation>().Play("elevador_baja");
	}
	
	
	void  Main () {
	}
}
