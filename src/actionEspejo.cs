/*
 * Makes a clickable mirror. On release it records progress flag 29 and, after a short delay, sends
 * Alice MSGEspejo with location, entry name and the hidden from and to marker positions. Hovering
 * plays the audio clip if there is one.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class actionEspejo : MonoBehaviour
{
	public string location;

	public string entryName;

	public GameObject from;

	public GameObject to;

	public ojoEspejo[] ojos;

	public actionEspejo()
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
	// The flag is set at once, before the delay, and unlike the lift and travel spots there is no
	// mini-game check.
	GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(29);
	var Alice = GameObject.Find("Alice");
	yield return new WaitForSeconds(0.125f);
	Alice.SendMessage("MSGEspejo", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(location, "/"), entryName), "/"), from.transform.position.x), "/"), from.transform.position.y), "/"), to.transform.position.x), "/"), to.transform.position.y), "/"));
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
