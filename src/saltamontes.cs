/*
 * Makes a grasshopper hop in alternating directions along a slowly wandering ground line, with a
 * reflection placed the same way as the butterfly's. It waits a random pause, launches, falls
 * under per-frame gravity and lands back on its base y.
 */
using UnityEngine;

[System.Serializable]
public class saltamontes : MonoBehaviour {

	private Vector2 vel;
	private float pausa;
	private bool saltando;
	private float iniy;
	private float dir;
	public Transform reflejo;

	public void Start () {
		pausa = Random.Range(0, 5);
		iniy = transform.position.y;
		if (Random.Range(0, 100) < 50)
			dir = 1 ;
		else
			dir = -1;
	}

	public void Update () {
		if (saltando)
		{
			float nx = transform.position.x + vel.x;
			transform.position = new Vector3(nx, transform.position.y, transform.position.z);
			float ny = transform.position.y + vel.y;
			transform.position = new Vector3(transform.position.x, ny, transform.position.z);
			vel.y = vel.y - 0.5f;
			// On landing, the base y drifts by -20..19 and is clamped to -800..-385, and the next
			// jump goes the other way.
			if (vel.y < 0)
				if (transform.position.y < iniy)
		    {
				transform.position = new Vector3(transform.position.x, iniy, transform.position.z);
				pausa = Random.Range(1, 5);
				saltando = false;
				iniy = iniy + Random.Range(-20, 20);
				dir = -dir;
				if (iniy > -385) iniy = -385;
				if (iniy < -800) iniy = -800;
			}
		}
		else
		{
			pausa -= Time.deltaTime;
			if (pausa <= 0)
			{
				// Velocity is applied per frame, not per second: vel.y 10 with gravity 0.5 peaks
				// after 20 frames.
				vel.x = Random.Range(2.5f, 10)*dir;
				vel.y = Random.Range(5, 15);
				saltando = true;
				transform.localScale = new Vector3(dir, transform.localScale.y, transform.localScale.z);
			}
		}
		reflejo.position = new Vector3(reflejo.position.x, reflejo.position.y, 1005);
		float x;
		x = transform.position.x + (transform.position.x - 620)/10 ;
		reflejo.position = new Vector3(x, reflejo.position.y, reflejo.position.z);
		float y = transform.position.y - 10;
		reflejo.position = new Vector3(reflejo.position.x, y, reflejo.position.z);
	}

	public void Main () {}
}
