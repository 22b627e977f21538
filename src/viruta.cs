/*
 * Animates a falling chip: Start shows one randomly chosen image from img and picks a spin rate,
 * and Update speeds it downward while rotating it, then destroys it below y -880.
 */
using System;
using UnityEngine;

[System.Serializable]
public class viruta : MonoBehaviour
{
	public GameObject[] img;

	public float gravedad;

	private float gra;

	private float rot;

	public viruta ()
	{
		this.gravedad = 2000f;
	}

	public virtual void Start ()
	{
		for (int i = 0; i < img.Length; i++)
			img [i].active = false;
		img [UnityEngine.Random.Range (0, img.Length)].active = true;
		// The integer form of Range excludes its upper bound, so the spin is -300 to 299 degrees
		// per second.
		rot = UnityEngine.Random.Range (-300, 300);
	}

	public virtual void Update ()
	{
		// Fall speed grows by gravedad every second, so at the default it reaches 1000 units per
		// second after half a second.
		gra += gravedad * Time.deltaTime;
		var z = transform.eulerAngles.z + rot * Time.deltaTime;
		var angles = transform.eulerAngles;
		angles.z = z;
		transform.eulerAngles = angles;
		var y = transform.position.y - gra * Time.deltaTime;
		var position = transform.position;
		position.y = y;
		transform.position = position;
		if (!(transform.position.y >= -880))
			Destroy (gameObject);
	}
}
