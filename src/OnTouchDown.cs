/*
 * Turns a pointer transform into hover and click messages for 2D objects. Each frame Update
 * raycasts at the pointer, keeps the object hit in entidad, and sends it enter, over, exit, down
 * and up messages by name. Hovering stays off until the mouse is clicked or moved.
 */
using UnityEngine;
using System;

[Serializable]
public class OnTouchDown : MonoBehaviour
{
	private Transform entidad;

	public Transform puntero;

	private bool clicked;

	private Alice sAlice;

	private bool _off;

	public OnTouchDown()
	{
	_off = true;
	}

	public virtual void Start()
	{
	entidad = null;
	var aliceObject = GameObject.FindWithTag("Alice");
	if (aliceObject)
	{
	sAlice = aliceObject.GetComponent<Alice>();
	}
	}

	public virtual void Update()
	{
	// With the pad enabled nothing below runs, so the current target gets no exit message.
	if (_Flags.PadEnabled()) return;
	if (Input.GetMouseButtonDown(0) || (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0))
	{
	_off = false;
	}
	// Outside the screen rectangle the target is kept, also without an exit message.
	if (Input.mousePosition.x < 0 || (Input.mousePosition.y < 0 || (Input.mousePosition.x > Screen.width || !(Input.mousePosition.y <= Screen.height))))
	{
	return;
	}
	// While the heroine is frozen, hovering stops and the target is dropped with an exit message.
	if (sAlice && sAlice.freeze)
	{
	_off = true;
	if (entidad)
	{
	entidad.transform.gameObject.SendMessage("MyOnMouseExit", SendMessageOptions.DontRequireReceiver);
	entidad = null;
	}
	}
	if (_off)
	{
	return;
	}
	if (puntero == null)
	{
	puntero = GameObject.Find("cursorPointer").transform;
	}
	var pointerPos = puntero.position;
	// A zero direction makes this a point query at the pointer position.
	var hit = Physics2D.Raycast(pointerPos, Vector2.zero);
	if (hit.transform)
	{
	// The frame that sends enter sends no over; over follows on each later frame.
	if (hit.transform == entidad)
	{
	entidad.transform.gameObject.SendMessage("MyOnMouseOver", SendMessageOptions.DontRequireReceiver);
	}
	else
	{
	if (entidad)
	{
	entidad.transform.gameObject.SendMessage("MyOnMouseExit", SendMessageOptions.DontRequireReceiver);
	}
	entidad = hit.transform;
	entidad.transform.gameObject.SendMessage("MyOnMouseEnter", SendMessageOptions.DontRequireReceiver);
	}
	// Up is sent before down.
	if (Input.GetMouseButtonUp(0))
	{
	entidad.transform.gameObject.SendMessage("MyOnMouseUp", SendMessageOptions.DontRequireReceiver);
	}
	if (Input.GetMouseButtonDown(0))
	{
	entidad.transform.gameObject.SendMessage("MyOnMouseDown", SendMessageOptions.DontRequireReceiver);
	}
	}
	else
	{
	if (entidad)
	{
	entidad.transform.gameObject.SendMessage("MyOnMouseExit", SendMessageOptions.DontRequireReceiver);
	}
	entidad = null;
	}
	}

	public virtual void Main()
	{
	}
}
