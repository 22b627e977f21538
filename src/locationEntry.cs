/*
 * When the scene's "entry" flag matches this entry's name, places Alice at a spawn point. It
 * either walks her from the from marker to the to marker or puts her directly on it, then tells
 * the main camera. Both markers are hidden at start.
 */
using UnityEngine;

using System.Collections;

[System.Serializable]
public class locationEntry : MonoBehaviour {
	
	public string entryName;
	public GameObject from, to;
	public bool enterWalking = true;
	public aliceFSB enterAnim = aliceFSB.@extern;
	public float delayTime;
	
	void Start () {
		from.renderer.enabled = false;
		to.renderer.enabled = false;
		StartCoroutine(DoEntry());
	}
	
	IEnumerator DoEntry () {
		// Every entry in the scene whose name does not match stops here.
		if(_Flags.GetFlagValue("entry") != entryName)
			yield break;
		
		yield return new WaitForSeconds(delayTime);
		
		GameObject Alice = GameObject.Find("Alice");
		// Checks every half second until Alice clears waitToEnter.
		while(Alice.GetComponent<Alice>().waitToEnter)
			yield return new WaitForSeconds(0.5f);
		
		if(enterWalking){
			// Coordinates are sent as one slash-separated string, fromX/fromY/toX/toY/, for
			// example "1/2/5/2/".
			Alice.SendMessage("MSGEntry", from.transform.position.x + "/" + from.transform.position.y + "/" + to.transform.position.x + "/" + to.transform.position.y + "/");
		}
		else{
			Alice.SendMessage("MSGStop");
			Alice.transform.position = to.transform.position;
			// @extern means no animation here, and only other values change Alice's state.
			if(enterAnim != aliceFSB.@extern)
				Alice.GetComponent<AliceGenAnims>().CambiarEstado(enterAnim);
		}
		
		// The trailing value tells the camera whether Alice walked in.
		Camera.main.SendMessage("Entry", to.transform.position.x + "/" + to.transform.position.y + "/" + enterWalking + "/");
	}
	
	void  Main () {
	}
}
