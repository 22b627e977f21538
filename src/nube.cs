/*
 * Passes presses and releases on one cloud to the shared setNubes controller and logs the cloud's
 * name. This lets a drag started on any cloud move the whole set.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class nube : MonoBehaviour
{
	public setNubes _set;

	public virtual void MyOnMouseDown ()
	{
		print("NUBE PULSADA " + gameObject.name);
		_set.Pulsado();
	}

	public virtual void MyOnMouseUp ()
	{
		print("NUBE LIBERADA " + gameObject.name);
		_set.NoPulsado();
	}

	public virtual void Main ()
	{
	}

}
