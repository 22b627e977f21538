using UnityEngine;
using System.Collections;

/// <summary>
/// Moves its object along a route: the children of route, in their order, are the points of a
/// smooth curve that the object runs through in duration seconds. FollowSpline starts the run on
/// the route set in the scene, FollowSplineRute on the route given, SetDuration sets the time of
/// the next run. Without loop the object stays on the last point.
/// </summary>
[System.Serializable]
public class SplineFollower : MonoBehaviour
{
	public GameObject route;
	public float duration = 10f;
	public bool loop;

	float timer;
	bool following;

	public virtual void SetDuration(float _duration)
	{
		duration = _duration;
	}

	public virtual void FollowSplineRute(GameObject _route)
	{
		route = _route;
		FollowSpline();
	}

	/// <summary>
	/// Starts again from the first point, also when a run is going on.
	/// </summary>
	public virtual void FollowSpline()
	{
		timer = 0;
		following = true;
		transform.position = GetPoint(0);
	}

	public void Update()
	{
		if (!following)
			return;
		timer += Time.deltaTime;
		if (timer >= duration)
		{
			if (loop)
				timer = timer % duration;
			else
			{
				transform.position = GetPoint(1);
				following = false;
				return;
			}
		}
		transform.position = GetPoint(timer / duration);
	}

	/// <summary>
	/// Point of the route at t (0 first point, 1 last point), on a Catmull-Rom curve through the
	/// children of route, each span taking the same share of the time. The points are read every
	/// time, so a route that moves carries the object with it.
	/// </summary>
	Vector3 GetPoint(float t)
	{
		Transform r = route.transform;
		int last = r.childCount - 1;
		if (last < 1)
			return r.GetChild(0).position;
		float u = Mathf.Clamp01(t) * last;
		int i = Mathf.Min((int)u, last - 1);
		float f = u - i;
		Vector3 p0 = r.GetChild(Mathf.Max(i - 1, 0)).position;
		Vector3 p1 = r.GetChild(i).position;
		Vector3 p2 = r.GetChild(i + 1).position;
		Vector3 p3 = r.GetChild(Mathf.Min(i + 2, last)).position;
		return 0.5f * ((2 * p1) + (p2 - p0) * f + (2 * p0 - 5 * p1 + 4 * p2 - p3) * f * f + (3 * p1 - p0 - 3 * p2 + p3) * f * f * f);
	}
}
