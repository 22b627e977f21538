/*
 * Eases alfa toward 1 between timeStart and timeEnd and toward 0 after timeEnd. Each text is drawn
 * with that alpha and sits 20 units above its start position at alfa 0, reaching that position at
 * alfa 1.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class final_texto : MonoBehaviour
{
	public float timeStart;

	public float timeEnd;

	public Transform[] textos;

	private float alfa;

	private float[] posy;

	private final_manager sManager;

	public final_texto()
	{
	}

	public virtual void Start()
	{
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
		posy = new float[textos.Length];
		int i;
		for (i = 0; i < textos.Length; i++)
		{
			TextMesh textMesh = textos[i].GetComponent<TextMesh>();
			Color color = textMesh.color;
			color.a = alfa;
			textMesh.color = color;
			posy[i] = textos[i].localPosition.y;
		}
	}

	public virtual void Update()
	{
		if (sManager.timer > timeStart && sManager.timer < timeEnd)
		{
			// Each frame closes 1/50 of the gap, so from 0 alfa is about 0.64 after 50 frames; the
			// fade-out closes 1/25 and is faster.
			alfa += (1f - alfa) / 50f;
		}
		if (sManager.timer > timeEnd)
		{
			alfa += (0f - alfa) / 25f;
		}
		int i;
		for (i = 0; i < textos.Length; i++)
		{
			TextMesh textMesh = textos[i].GetComponent<TextMesh>();
			Color color = textMesh.color;
			color.a = alfa;
			textMesh.color = color;
			float y = posy[i] + 20f - alfa * 20f;
			Vector3 localPosition = textos[i].localPosition;
			localPosition.y = y;
			textos[i].localPosition = localPosition;
		}
	}

	public virtual void Main()
	{
	}
}
