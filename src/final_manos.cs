/*
 * While autohide is on, the hands are active only between timeStart and timeEnd. Then they return
 * to their starting x, move vertically at velY, trigger the alice animation once and enable Pulse.
 * Otherwise they are parked at x -10000 with Pulse off. Each finger alternates independently
 * between still pauses and active spells, swinging its z rotation along a cosine.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class final_manos : MonoBehaviour
{
	public bool autohide;

	public float timeStart;

	public float timeEnd;

	public float velY;

	public float timeActMin;

	public float timeActMax;

	public float timePauMin;

	public float timePauMax;

	public Transform[] dedos;

	public float[] ang;

	public float[] rad;

	public float[] vel;

	public float[] timer;

	public bool[] pause;

	public animation alice;

	private bool alicePlaying;

	private Vector3 pos;

	private final_manager sManager;

	private Pulse sPulse;

	public final_manos()
	{
		autohide = true;
		timeActMin = 1f;
		timeActMax = 2f;
		timePauMin = 2f;
		timePauMax = 8f;
	}

	public virtual void Start()
	{
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
		sPulse = GetComponent<Pulse>();
		pos = transform.position;
		int i;
		for (i = 0; i < dedos.Length; i++)
		{
			// Range(1, 100) yields 1 to 99, so 49 of 99 values mark a finger paused; ResetFinger
			// then flips that state, so those fingers begin active.
			if (UnityEngine.Random.Range(1, 100) < 50)
			{
				pause[i] = true;
			}
			else
			{
				pause[i] = false;
			}
			rad[i] = UnityEngine.Random.Range(1f, 5f);
			vel[i] = UnityEngine.Random.Range(4f, 10f);
			ResetFinger(i);
		}
	}

	public virtual void ResetFinger(int n)
	{
		// Flips the finger's state. An active finger gets a pause of timePauMin to timePauMax
		// seconds (2 to 8 by default), and a paused one gets an active spell of timeActMin to
		// timeActMax (1 to 2).
		if (!pause[n])
		{
			pause[n] = true;
			timer[n] = UnityEngine.Random.Range(timePauMin, timePauMax);
		}
		else
		{
			pause[n] = false;
			timer[n] = UnityEngine.Random.Range(timeActMin, timeActMax);
		}
	}

	public virtual void AnimateAlice()
	{
		// Set before the null check, so a missing alice is not retried every frame.
		alicePlaying = true;
		if (!alice)
		{
			return;
		}
		if (name == "gigante_palmas4")
		{
			alice.Play("final");
		}
		else if (name == "gigante_palmas7")
		{
			alice.Play("final");
		}
	}

	public virtual void Update()
	{
		if (autohide)
		{
			if (sManager.timer >= timeStart && sManager.timer < timeEnd)
			{
				Vector3 position = transform.position;
				position.x = pos.x;
				transform.position = position;
				float y = transform.position.y + velY * Time.deltaTime;
				position = transform.position;
				position.y = y;
				transform.position = position;
				if (!alicePlaying)
				{
					AnimateAlice();
				}
				sPulse.enabled = true;
			}
			else
			{
				Vector3 parkedPosition = transform.position;
				parkedPosition.x = -10000;
				transform.position = parkedPosition;
				sPulse.enabled = false;
			}
		}
		for (int i = 0; i < dedos.Length; i++)
		{
			timer[i] = timer[i] - Time.deltaTime;
			if (!(timer[i] > 0f))
			{
				ResetFinger(i);
			}
			if (!pause[i])
			{
				timer[i] = timer[i] - Time.deltaTime;
				if (!(timer[i] > 0f))
				{
					ResetFinger(i);
				}
				ang[i] = ang[i] + vel[i] * Time.deltaTime;
				// With rad 3 the finger swings between -3 and 3 degrees; vel is how fast ang
				// advances, in radians per second.
				float swing = Mathf.Cos(ang[i]) * rad[i];
				Vector3 eulerAngles = dedos[i].eulerAngles;
				eulerAngles.z = swing;
				dedos[i].eulerAngles = eulerAngles;
			}
		}
	}

	public virtual void Main()
	{
	}
}
