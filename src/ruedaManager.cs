/*
 * Shows a wheel object half a second after it starts by restoring its y scale and moving colgante
 * to local y -385. GoOut, run as a coroutine, updates Pereza conversation flags, then after half a
 * second unfreezes Alice's mini game and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ruedaManager : MonoBehaviour
{
	public Transform colgante;
	
	
	
	public virtual void Start ()
	{
		Invoke ("Show", 0.5f);
	}
	
	public virtual void Show ()
	{
		var scale = transform.localScale;
		scale.y = 1;
		transform.localScale = scale;
		if (colgante) {
			var position = colgante.localPosition;
			position.y = -385;
			colgante.localPosition = position;
		}
	}
	
	
	public virtual IEnumerator GoOut ()
	{
		_Flags.SetConversationFlag (TalkerId.Pereza, 7, 1);
		// Flag 40 is set to 1 when CuantasLibelulas returns 3, or to 3 along with flag 41 set to 1
		// when it returns 4; any other count leaves both unchanged.
		if (_Flags.CuantasLibelulas () == 3)
			_Flags.SetConversationFlag (TalkerId.Pereza, 40, 1);
		else if (_Flags.CuantasLibelulas () == 4) {
			_Flags.SetConversationFlag (TalkerId.Pereza, 40, 3);
			_Flags.SetConversationFlag (TalkerId.Pereza, 41, 1);
		}
		// A flag 41 value of "1" is moved to 3, and flag 42 is set to 1.
		if (_Flags.GetPerezaFlag (41) == "1") {
			_Flags.SetConversationFlag (TalkerId.Pereza, 42, 1);
			_Flags.SetConversationFlag (TalkerId.Pereza, 41, 3);
		}
		GameObject.Find ("camera").GetComponent<camera> ().HideAvisoMando ();
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("Alice").GetComponent<Alice> ().UnFreezeMiniGame ();
		Destroy (gameObject);
	}
	
	
}
