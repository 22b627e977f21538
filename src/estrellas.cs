/*
 * Hides or shows every star sprite by switching its renderer. A null entry in the array would
 * throw.
 */
using System;
using UnityEngine;

[Serializable]
public class estrellas : MonoBehaviour
{
	public SpriteRenderer[] stars;

	public virtual void Hide ()
	{
		for (int i = 0; i < stars.Length; i++) {
			stars[i].renderer.enabled = false;
		}
	}

	public virtual void Show ()
	{
		for (int i = 0; i < stars.Length; i++) {

			stars[i].renderer.enabled = true;
		}
	}

	public virtual void Main ()
	{
	}

}
