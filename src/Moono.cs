/*
 * A clickable item whose collider stays off until Activar enables it; mouse-up runs the
 * controller's playMono coroutine with monoId, and mouse-enter messages the effect object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class Moono : MonoBehaviour
{
	private controladorMonos controlador;

	public int monoId;

	public Transform effect;

	public Moono()
	{
	}

	public virtual void Start()
	{
		controlador = GameObject.Find("Controller").GetComponent<controladorMonos>();
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		Vector3 position = effect.position;
		position.z = -2000;
		effect.position = position;
	}

	public virtual void Activar()
	{
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
		print(RuntimeServices.op_Addition("MONO ACTIVA COLLIDER : ", gameObject.GetComponent<BoxCollider2D>().enabled));
	}

	public virtual void MyOnMouseUp()
	{
		// The coroutine belongs to the controller but is started on this component, so it stops if
		// this object is disabled or destroyed.
		StartCoroutine(controlador.playMono(monoId));
	}

	public virtual void MyOnMouseEnter()
	{
		effect.gameObject.SendMessage("ShowEffect");
	}

	public virtual void Main()
	{
	}
}
