/*
 * On start, makes this transform the final node of the scene object named "libelula".
 */
using System;
using UnityEngine;

[Serializable]
public class nodoFinalLibelula : MonoBehaviour
{
	public virtual void Start ()
	{
		GameObject.Find("libelula").GetComponent<libelula>().ultimoNodo =
			transform;
	}

	public virtual void Main ()
	{
	}

}
