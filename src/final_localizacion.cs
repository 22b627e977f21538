/*
 * Starts parked at x -10000, and fully transparent when fade is set. When the manager's timer
 * reaches timeStart it returns to its original x. From then on it drifts by move per second, grows
 * uniformly by zoom per second and fades in. After timeEnd its x is parked again every frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class final_localizacion : MonoBehaviour
{
	public float timeStart;

	public float timeEnd;

	public Vector2 move;

	public float zoom;

	public bool fade;

	private Vector2 iniPos;

	private bool activo;

	private final_manager sManager;

	private bool _splineFollow;

	public final_localizacion()
	{
	}

	public virtual void Start()
	{
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
		// Only x and y are kept; the conversion to Vector2 drops z.
		iniPos = transform.position;
		Vector3 position = transform.position;
		position.x = -10000;
		transform.position = position;
		if (fade && renderer)
		{
			Color color = renderer.material.color;
			color.a = 0;
			renderer.material.color = color;
		}
	}

	public virtual void Update()
	{
		if (sManager.timer >= timeStart && !activo)
		{
			if (_splineFollow)
			{
				gameObject.SendMessage("FollowSpline");
			}
			activo = true;
			Vector3 position = transform.position;
			position.x = iniPos.x;
			transform.position = position;
		}
		if (sManager.timer > timeEnd && activo)
		{
			Vector3 parkedPosition = transform.position;
			parkedPosition.x = -10000;
			transform.position = parkedPosition;
		}
		if (!activo)
		{
			return;
		}
		transform.Translate(move * Time.deltaTime);
		// The y scale copies the new x scale, keeping the object square; zoom 0.1 for 10 s adds 1
		// to both axes.
		float scaleX = transform.localScale.x + zoom * Time.deltaTime;
		Vector3 localScale = transform.localScale;
		localScale.x = scaleX;
		transform.localScale = localScale;
		float x = transform.localScale.x;
		Vector3 squareScale = transform.localScale;
		squareScale.y = x;
		transform.localScale = squareScale;
		if (renderer && !(renderer.material.color.a >= 1f))
		{
			// Alpha rises 0.25 per second, so a fade from 0 reaches 1 in about 4 seconds.
			float alpha = renderer.material.color.a + Time.deltaTime * 0.25f;
			Color color = renderer.material.color;
			color.a = alpha;
			renderer.material.color = color;
		}
	}

	public virtual void Main()
	{
	}
}
