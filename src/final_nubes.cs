/*
 * Moves clouds down by vel units every frame; once a cloud reaches y -2000 or below, it gets a
 * fresh random position and horizontal facing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class final_nubes : MonoBehaviour
{
	public float size;

	public float vel;

	public Transform[] nubes;

	public final_nubes()
	{
	}

	public virtual void Start()
	{
		int i;
		for (i = 0; i < nubes.Length; i++)
		{
			Reset(i);
		}
	}

	public virtual void Reset(int n)
	{
		Vector3 localScale = nubes[n].localScale;
		localScale.y = size;
		nubes[n].localScale = localScale;
		// A 50 in 100 chance keeps the x scale positive, otherwise negative, mirroring the cloud;
		// the y scale is always size.
		if (UnityEngine.Random.Range(0, 100) < 50)
		{
			localScale = nubes[n].localScale;
			localScale.x = size;
			nubes[n].localScale = localScale;
		}
		else
		{
			localScale = nubes[n].localScale;
			localScale.x = 0f - size;
			nubes[n].localScale = localScale;
		}
		int y = UnityEngine.Random.Range(1000, 2000);
		Vector3 position = nubes[n].position;
		position.y = y;
		nubes[n].position = position;
		// Integer Range excludes its maximum, so x falls in 0 to 1367 and y in 1000 to 1999.
		int x = UnityEngine.Random.Range(0, 1368);
		position = nubes[n].position;
		position.x = x;
		nubes[n].position = position;
	}

	public virtual void Update()
	{
		int i;
		for (i = 0; i < nubes.Length; i++)
		{
			if (!(nubes[i].position.y <= -2000f))
			{
				float y = nubes[i].position.y - vel;
				Vector3 position = nubes[i].position;
				position.y = y;
				nubes[i].position = position;
			}
			else
			{
				Reset(i);
			}
		}
	}

	public virtual void Main()
	{
	}
}
