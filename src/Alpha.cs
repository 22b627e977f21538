/*
 * Pulses the object's alpha through its DTween component; FadeOut and FadeIn schedule each other,
 * so one call starts an endless loop.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Alpha : MonoBehaviour
{
	private DTween tweener;

	public float inouttime;

	public Alpha()
	{
		inouttime = 2;
	}

	public virtual void Start()
	{
		tweener = gameObject.GetComponent<DTween>();
	}

	public virtual void FadeOut()
	{
		// The tween takes half the period, so with inouttime 2 it fades for 1 second, then holds 1
		// second before the next call.
		tweener.Alpha(1, 0, inouttime / 2, CurveType.smooth);
		Invoke("FadeIn", inouttime);
	}

	public virtual void FadeIn()
	{
		tweener.Alpha(0, 1, inouttime / 2, CurveType.smooth);
		Invoke("FadeOut", inouttime);
	}

	public virtual void Main()
	{
	}
}
