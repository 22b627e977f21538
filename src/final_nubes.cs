using System;
using Boo.Lang.Runtime;
using UnityEngine;
/// <summary>
/// Endless falling clouds: each drops vel units per frame and is respawned above the view when it
/// falls below y = -2000.
/// </summary>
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
		float y = size;
		Vector3 localScale = nubes[n].localScale;
		float y2;
		localScale.y = y2 = y;
		Vector3 localScale2;
		nubes[n].localScale = localScale2 = localScale;
		// Negative x scale mirrors the cloud for variety.
		if (UnityEngine.Random.Range(0, 100) < 50)
		{
			float x = size;
			Vector3 localScale3 = nubes[n].localScale;
			float x2;
			localScale3.x = x2 = x;
			Vector3 localScale4;
			nubes[n].localScale = localScale4 = localScale3;
		}
		else
		{
			float x3 = 0f - size;
			Vector3 localScale5 = nubes[n].localScale;
			float x4;
			localScale5.x = x4 = x3;
			Vector3 localScale6;
			nubes[n].localScale = localScale6 = localScale5;
		}
		// Respawn height is 1000 to 1999 and x is 0 to 1367.
		int num = UnityEngine.Random.Range(1000, 2000);
		Vector3 position = nubes[n].position;
		float y3;
		position.y = y3 = num;
		Vector3 position2;
		nubes[n].position = position2 = position;
		int num2 = UnityEngine.Random.Range(0, 1368);
		Vector3 position3 = nubes[n].position;
		float x5;
		position3.x = x5 = num2;
		Vector3 position4;
		nubes[n].position = position4 = position3;
	}

	public virtual void Update()
	{
		int i;
		for (i = 0; i < nubes.Length; i++)
		{
			if (!(nubes[i].position.y <= -2000f))
			{
				float num = nubes[i].position.y - vel;
				Vector3 position = nubes[i].position;
				float y;
				position.y = y = num;
				Vector3 position2;
				nubes[i].position = position2 = position;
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
