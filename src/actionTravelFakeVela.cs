/*
 * Sets a Pereza conversation flag and hides the from object. On click, unless Alice is in a
 * mini-game, it waits 0.125 seconds and sends Alice a MSGSee string carrying that object's x and
 * y.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class actionTravelFakeVela : MonoBehaviour {

	public GameObject from;

	public void Start () {
		_Flags.SetConversationFlag(TalkerId.Pereza, 23, 1);
		from.renderer.enabled = false;
	}

	public IEnumerator MyOnMouseUp() {
		GameObject alice = GameObject.Find("Alice");
		Alice sAlice = alice.GetComponent<Alice>();
		if (sAlice.inMiniGame) yield break;
		yield return new WaitForSeconds(0.125f);

		alice.SendMessage("MSGSee", "entradaLaberinto/" + from.transform.position.x + "/" + from.transform.position.y + "/1/");
	}

	public void MyOnMouseEnter () {
		if (audio.clip)
			fxPlayer.Play(audio.clip, transform);
	}

	public void Main () {}
}
