using System;
using Boo.Lang.Runtime;
using UnityEngine;
/// <summary>
/// A place view that appears at timeStart, pans by move and zooms by zoom per second, and is hidden
/// after timeEnd.
/// </summary>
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
		GameObject gameObject = GameObject.Find("manager");
		sManager = gameObject.GetComponent("final_manager") as final_manager;
		// The scene position is kept before parking at x = -10000 so it can be restored on
		// activation.
		iniPos = transform.position;
		int num = -10000;
		Vector3 vector = base.transform.position;
		float x;
		vector.x = x = num;
		Vector3 position;
		base.transform.position = position = vector;
		// With fade set, the material starts fully transparent and fades in at 0.25 per second,
		// reaching full opacity 4 s after timeStart.
		if (fade && (bool)base.renderer)
		{
			int num2 = 0;
			Color color = base.renderer.material.color;
			float a;
			color.a = a = num2;
			Color color2;
			base.renderer.material.color = color2 = color;
		}
	}

	public virtual void Update()
	{
		bool flag = true;
		if (sManager.timer >= timeStart && !activo)
		{
			if (_splineFollow)
			{
				gameObject.SendMessage("FollowSpline");
			}
			activo = true;
			float x = iniPos.x;
			Vector3 vector = transform.position;
			float x2;
			vector.x = x2 = x;
			Vector3 position;
			transform.position = position = vector;
		}
		// activo stays true after timeEnd, so panning and zooming continue while parked off
		// screen.
		if (sManager.timer > timeEnd && activo == flag)
		{
			int num = -10000;
			Vector3 vector2 = base.transform.position;
			float x3;
			vector2.x = x3 = num;
			Vector3 position2;
			base.transform.position = position2 = vector2;
		}
		if (!activo)
		{
			return;
		}
		transform.Translate(move * Time.deltaTime);
		// Scale grows on x and y is copied from x, keeping the view square-scaled regardless of
		// its starting y.
		float num2 = transform.localScale.x + zoom * Time.deltaTime;
		Vector3 localScale = transform.localScale;
		float x4;
		localScale.x = x4 = num2;
		Vector3 localScale2;
		transform.localScale = localScale2 = localScale;
		float x5 = transform.localScale.x;
		Vector3 localScale3 = transform.localScale;
		float y;
		localScale3.y = y = x5;
		Vector3 localScale4;
		transform.localScale = localScale4 = localScale3;
		if ((bool)base.renderer && !(base.renderer.material.color.a >= 1f))
		{
			float num3 = base.renderer.material.color.a + Time.deltaTime * 0.25f;
			Color color = base.renderer.material.color;
			float a;
			color.a = a = num3;
			Color color2;
			base.renderer.material.color = color2 = color;
		}
	}

	public virtual void Main()
	{
	}
}
