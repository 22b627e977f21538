/*
 * Once the manager's timer reaches timeStart, starts spline following and the child particle
 * system; once it reaches timeEnd, stops the particles, scales the object to zero and removes this
 * component, so it acts once.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class final_libelulas : MonoBehaviour
{
	public float timeStart;

	public float timeEnd;

	private bool activo;

	private final_manager sManager;

	private ParticleSystem particulas;

	private bool _splineFollow;

	public final_libelulas()
	{
	}

	public virtual void Start()
	{
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
		particulas = (ParticleSystem)GetComponentInChildren(typeof(ParticleSystem));
	}

	public virtual void Update()
	{
		if (sManager.timer >= timeStart && !activo)
		{
			gameObject.SendMessage("FollowSpline");
			activo = true;
			particulas.Play();
		}
		if (sManager.timer >= timeEnd && activo)
		{
			activo = false;
			particulas.Stop();
			transform.localScale = new Vector3(0f, 0f, 0f);
			// Only this component is destroyed, so the zero-scaled GameObject stays in the scene.
			UnityEngine.Object.Destroy(this);
		}
	}

	public virtual void Main()
	{
	}
}
