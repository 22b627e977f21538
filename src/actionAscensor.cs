/*
 * Makes a clickable lift spot. The from and to marker objects are hidden at Start, hovering plays
 * the object's audio clip, and releasing the click sends Alice MSGAscensor with the destination
 * and both marker positions.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class actionAscensor : MonoBehaviour
{
	public string location;

	public string entryName;

	public GameObject from;

	public GameObject to;

	public actionAscensor()
	{
	location = string.Empty;
	entryName = string.Empty;
	}

	public virtual void Start()
	{
	from.renderer.enabled = false;
	to.renderer.enabled = false;
	}

	public virtual void MyOnMouseEnter()
	{
	fxPlayer.Play(audio.clip);
	}

	public virtual IEnumerator MyOnMouseUp()
	{
	var alice = GameObject.Find("Alice");
	var sAlice = alice.GetComponent<Alice>();
	// A click during a mini game does nothing.
	if (sAlice.inMiniGame)
	{
	yield break;

	}
	yield return new WaitForSeconds(0.125f);
	print("VOY AL ASCENSOR");
	// The message reads location/entryName/fromX/fromY/toX/toY/, each field ending in a slash.
	alice.SendMessage("MSGAscensor", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(location, "/"), entryName), "/"), from.transform.position.x), "/"), from.transform.position.y), "/"), to.transform.position.x), "/"), to.transform.position.y), "/"));
	}

	public virtual void Main()
	{
	}
}
