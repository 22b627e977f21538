/*
 * Makes a clickable exit to another location. The from and to markers are hidden at Start, and
 * hovering plays the audio clip if there is one. A release outside a mini game sends Alice
 * MSGTravel after an eighth of a second.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class actionTravel : MonoBehaviour
{
	public string location;

	public string entryName;

	public GameObject from;

	public GameObject to;

	public actionTravel()
	{
	location = string.Empty;
	entryName = string.Empty;
	}

	public virtual void Start()
	{
	from.renderer.enabled = false;
	to.renderer.enabled = false;
	}

	public virtual IEnumerator MyOnMouseUp()
	{
	var alice = GameObject.Find("Alice");
	var sAlice = alice.GetComponent<Alice>();
	// Checked before the delay, so a click in a mini game sends nothing.
	if (sAlice.inMiniGame)
	{
	yield break;

	}
	yield return new WaitForSeconds(0.125f);
	// Same field order as the lift message: location/entryName/fromX/fromY/toX/toY/.
	alice.SendMessage("MSGTravel", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(location, "/"), entryName), "/"), from.transform.position.x), "/"), from.transform.position.y), "/"), to.transform.position.x), "/"), to.transform.position.y), "/"));
	}

	public virtual void MyOnMouseEnter()
	{
	if (audio.clip)
	{
	fxPlayer.Play(audio.clip, transform);
	}
	}

	public virtual void Main()
	{
	}
}
