/*
 * Moves a butterfly sideways with a reflection sprite trailing it. Reset respawns it just past the
 * left or right edge, heading inward. Update eases its velocity toward a target that is re-rolled
 * at random intervals, moves it and places the reflection. It calls Reset once the butterfly
 * passes the far edge or leaves the vertical band.
 */
using UnityEngine;

[System.Serializable]
public class mariposa : MonoBehaviour {

	public Vector2 vel;
	public Vector2 velD;
	private float timeImpulso;
	private int dir;
	public float vmax;
	public float vmin;
	public Transform reflejo;

	public void Start () {
		Reset();
		// Start replaces Reset's position with a random one, integer x 0..1279 and y -720..-1, so
		// the first flight begins inside that area rather than at an edge.
		int xi = Random.Range(0, 1280);
		transform.position = new Vector3(xi, transform.position.y, transform.position.z);
		int yi = Random.Range(-720, 0);
		transform.position = new Vector3(transform.position.x, yi, transform.position.z);
	}

	public void Reset () {
		timeImpulso = Random.Range(0.1f, 1);
		int yi = Random.Range(-400, -500);
		transform.position = new Vector3(transform.position.x, yi, transform.position.z);
		float tam = Random.Range(0.75f, 1.25f);
		transform.localScale = new Vector3(tam, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, tam, transform.localScale.z);
		reflejo.localScale = new Vector3(transform.localScale.x, reflejo.localScale.y, reflejo.localScale.z);
		reflejo.localScale = new Vector3(reflejo.localScale.x, transform.localScale.x, reflejo.localScale.z);
		// Half the time it spawns at x -30..-119 moving right; otherwise it spawns at 1390..1479
		// moving left with its sprite flipped.
		if (Random.Range(0, 100) < 50)
		{
			int xi = -(20 + Random.Range(10, 100));
			transform.position = new Vector3(xi, transform.position.y, transform.position.z);
			velD.x = Random.Range(vmin, vmax);
		}
		else
		{
			int xi = 1380 + Random.Range(10, 100);
			transform.position = new Vector3(xi, transform.position.y, transform.position.z);
			int dir = -1;
			velD.x = Random.Range(-vmin, -vmax);
			transform.localScale = new Vector3(dir * transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
	}

	public void Update () {
		reflejo.position = new Vector3(reflejo.position.x, reflejo.position.y, 1005);
		float x;
		// The reflection's x is pushed out from 620 by a tenth, so 720 gives 730; it sits 10 below
		// the butterfly at z 1005.
		x = transform.position.x + (transform.position.x - 620)/10 ;
		reflejo.position = new Vector3(x, reflejo.position.y, reflejo.position.z);
		float y = transform.position.y - 10;
		reflejo.position = new Vector3(reflejo.position.x, y, reflejo.position.z);
		timeImpulso -= Time.deltaTime;
		if (timeImpulso < 0)
		{
			timeImpulso = Random.Range(0.1f, 1);
			velD.y = Random.Range(-vmax, vmax);
			// On each impulse there is a 10% chance of a new x speed, with the sprite turned to face it.
			if (Random.Range(0, 100) < 10)
			{
				velD.x = Random.Range(-vmax, vmax);
				transform.localScale = new Vector3(Mathf.Sign(velD.x) * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			}
		}
		// Each frame closes a tenth of the gap to velD: vel 0 with a target of 50 becomes 5, then
		// 9.5. Because this runs per frame, easing is faster at higher frame rates.
		vel.y = vel.y + (velD.y - vel.y)/10;
		vel.x = vel.x + (velD.x - vel.x)/10;
		x = transform.position.x + vel.x*Time.deltaTime;
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
		y = transform.position.y + vel.y*Time.deltaTime;
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
		if (vel.x < 0)
		{
			if (transform.position.x < -20)
				Reset();
		}
		else
		{
			if (transform.position.x > 1380)
				Reset();
		}
		// Any y outside -790..20 also respawns.
		if (transform.position.y <= 20)
			if (transform.position.y >= -790) return;
		Reset();
	}

	public void Main () {}
}
