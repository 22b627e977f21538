using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System;

/// <summary>
/// Exit point: clicking or pressing Escape freezes the game and shows a yes/no prompt.
/// </summary>
[Serializable]
public class actionSalir : MonoBehaviour
{
	public GameObject from;

	public GameObject to;

	public Transform opcionesConfirmar;

	private Alice sAlice;

	public animation puerta;

	public actionSalir()
	{
	}

	public virtual void Start()
	{
	from.renderer.enabled = false;
	to.renderer.enabled = false;
	// The prompt is hidden by scaling its x to 0 and shown by setting it to 1.
	int val = 0;
	var vec = opcionesConfirmar.localScale;
	vec.x = val;
	opcionesConfirmar.localScale = vec;
	sAlice = GameObject.Find("Alice").GetComponent<Alice>();
	}

	public virtual void Update()
	{
	// Escape opens the prompt even when this object is not under the cursor.
	if (Input.GetKeyUp("escape"))
	{
	sAlice.FreezeMiniGame();
	int val = 1;
	var vec = opcionesConfirmar.localScale;
	vec.x = val;
	opcionesConfirmar.localScale = vec;
	}
	}

	public virtual void MyOnMouseUp()
	{
	sAlice.FreezeMiniGame();
	int val = 1;
	var vec = opcionesConfirmar.localScale;
	vec.x = val;
	opcionesConfirmar.localScale = vec;
	}

	public virtual void MyOnMouseEnter()
	{
	if (audio.clip)
	{
	fxPlayer.Play(audio.clip, transform);
	}
	}

	/// <summary>
	/// Confirm branch: hides the prompt, saves config, then sends "fromX/fromY/toX/toY/" as
	/// MSGExit; the game stays frozen.
	/// </summary>
	public virtual IEnumerator SiSalir()
	{
	yield return new WaitForSeconds(0.125f);
	int val = 0;
	var vec = opcionesConfirmar.localScale;
	vec.x = val;
	opcionesConfirmar.localScale = vec;
	_Flags.SaveConfig();
	sAlice.SendMessage("MSGExit", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(from.transform.position.x, "/"), from.transform.position.y), "/"), to.transform.position.x), "/"), to.transform.position.y), "/"));
	}

	/// <summary>
	/// Cancel branch: hides the prompt and releases the freeze set when it opened.
	/// </summary>
	public virtual void NoSalir()
	{
	int val = 0;
	var vec = opcionesConfirmar.localScale;
	vec.x = val;
	opcionesConfirmar.localScale = vec;
	sAlice.UnFreezeMiniGame();
	}

	/// <summary>
	/// Moves the door in depth, plays its opening, and quits after two seconds.
	/// </summary>
	public virtual IEnumerator Salir()
	{
	float val = -1984.391f;
	var vec = puerta.transform.position;
	vec.z = val;
	puerta.transform.position = vec;
	puerta.Play("abrir");
	yield return new WaitForSeconds(2f);
	Application.Quit();
	}

	public virtual void Main()
	{
	}
}
