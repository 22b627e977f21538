/*
 * Plays an appear effect on this object. Awake moves the object and all its descendants to the UI
 * layer. ShowEffect optionally plays the AudioSource clip through fxPlayer, then starts each
 * DTween from alpha 0 and scale 0 up to 1 over one second on a quad curve, waiting yieldTimes[i]
 * after each start. Ticking debugAct in the inspector runs it once from Update.
 */
using System;
using System.Collections;
using UnityEngine;

public class efectoObjetos : MonoBehaviour
{
	public DTween[] tweeners;

	private Vector3 startScale;

	private Vector3 endScale;

	private float startAlpha;

	private float endAlpha;

	private float effectTime;

	public float[] yieldTimes;

	public bool debugAct;

	public bool playSound;

	public efectoObjetos()
	{
		startScale = new Vector3(0f, 0f, 0f);
		endScale = new Vector3(1, 1, 1);
		endAlpha = 1f;
		effectTime = 1f;
		playSound = true;
	}

	public void Awake()
	{
		// With playOnAwake off, the clip is heard only through ShowEffect.
		audio.playOnAwake = false;
		ChangeLayersRecursively(transform, "UI");
	}

	public virtual void ChangeLayersRecursively(Transform trans, string name)
	{
		IEnumerator enumerator = trans.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				// Children that are not typed as Transform are coerced before their layer is set.
				Transform child = (Transform)((!(current is Transform)) ? ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform))) : current);
				child.gameObject.layer = LayerMask.NameToLayer(name);
				ChangeLayersRecursively(child, name);
			}
		}
		finally
		{
			if (enumerator is IDisposable disposable)
			{
				disposable.Dispose();
			}
		}
	}

	public void Start()
	{
	}

	public void Update()
	{
		if (debugAct)
		{
			debugAct = false;
			StartCoroutine(ShowEffect());
		}
	}

	public virtual IEnumerator ShowEffect()
	{
		if (playSound && audio.clip)
		{
			fxPlayer.Play(audio.clip, transform);
		}
		for (int i = 0; i < tweeners.Length; i++)
		{
			tweeners[i].AlphaAndScale(startAlpha, endAlpha, startScale, endScale, effectTime, CurveType.quad);
			// yieldTimes needs at least as many entries as tweeners; the wait also follows the
			// last one.
			yield return new WaitForSeconds(yieldTimes[i]);
		}
	}

	public void Main()
	{
	}
}
