/*
 * Runs the exit confirmation. Clicking this object or releasing Escape freezes the mini game and
 * shows the opcionesConfirmar panel. SiSalir hides the panel, saves config and sends Alice MSGExit
 * with the marker positions. NoSalir hides it and unfreezes. Salir plays the door opening and
 * quits after two seconds.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System;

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
	// A zero x scale hides the panel until Escape or a click sets it back to 1.
	var scale = opcionesConfirmar.localScale;
	scale.x = 0;
	opcionesConfirmar.localScale = scale;
	sAlice = GameObject.Find("Alice").GetComponent<Alice>();
	}

	public virtual void Update()
	{
	if (Input.GetKeyUp("escape"))
	{
	sAlice.FreezeMiniGame();
	var scale = opcionesConfirmar.localScale;
	scale.x = 1;
	opcionesConfirmar.localScale = scale;
	}
	}

	public virtual void MyOnMouseUp()
	{
	sAlice.FreezeMiniGame();
	var scale = opcionesConfirmar.localScale;
	scale.x = 1;
	opcionesConfirmar.localScale = scale;
	}

	public virtual void MyOnMouseEnter()
	{
	if (audio.clip)
	{
	fxPlayer.Play(audio.clip, transform);
	}
	}

	public virtual IEnumerator SiSalir()
	{
	yield return new WaitForSeconds(0.125f);
	var scale = opcionesConfirmar.localScale;
	scale.x = 0;
	opcionesConfirmar.localScale = scale;
	// Config is saved before MSGExit is sent.
	_Flags.SaveConfig();
	// The message reads fromX/fromY/toX/toY/, without location or entry name.
	sAlice.SendMessage("MSGExit", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(from.transform.position.x, "/"), from.transform.position.y), "/"), to.transform.position.x), "/"), to.transform.position.y), "/"));
	}

	public virtual void NoSalir()
	{
	var scale = opcionesConfirmar.localScale;
	scale.x = 0;
	opcionesConfirmar.localScale = scale;
	sAlice.UnFreezeMiniGame();
	}

	public virtual IEnumerator Salir()
	{
	var position = puerta.transform.position;
	position.z = -1984.391f;
	puerta.transform.position = position;
	puerta.Play("abrir");
	yield return new WaitForSeconds(2f);
	Application.Quit();
	}

	public virtual void Main()
	{
	}
}
