using System;
using Boo.Lang.Runtime;
using UnityEngine;
/// <summary>
/// Shows the giant only while the shared timer is within [timeStart, timeEnd]; outside it the
/// object is parked at x = -10000 so it is off screen without being disabled.
/// </summary>
[Serializable]
public class final_giganteEleva : MonoBehaviour
{
	public float timeStart;

	public float timeEnd;

	public Transform manos;

	public float timeEleva;

	private float elevaVel;

	public GameObject cabezaBajar;

	public GameObject cabezaSubir;

	private float timeCabeza;

	private int aniCabeza;

	private final_manager sManager;

	public animation sCabezaBajar;

	public animation sCabezaSubir;

	public Transform cabeza;

	public GameObject viruta;

	private Vector3 posCabeza;

	private float timeVirutas;

	public final_giganteEleva()
	{
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("manager");
		sManager = gameObject.GetComponent("final_manager") as final_manager;
		sCabezaBajar = cabezaBajar.GetComponent("animation") as animation;
		sCabezaSubir = cabezaSubir.GetComponent("animation") as animation;
		posCabeza = cabezaBajar.transform.position;
	}

	public virtual void Update()
	{
		int num = default(int);
		Vector3 position;
		float num2;
		Vector3 vector;
		float num3;
		Vector3 vector2;
		int num4;
		Vector3 vector3;
		if (sManager.timer < timeStart || sManager.timer > timeEnd)
		{
			num4 = -10000;
			vector3 = base.transform.position;
			float x;
			vector3.x = x = num4;
			Vector3 position2;
			base.transform.position = position2 = vector3;
			return;
		}
		num3 = 0;
		vector2 = base.transform.position;
		float x2;
		vector2.x = x2 = num3;
		Vector3 position3;
		base.transform.position = position3 = vector2;
		// From timeEleva on, the hands accelerate upward at 40 units/s²; after 2 s elevaVel is 80
		// and they move 80 units per second.
		if (sManager.timer >= timeEleva)
		{
			elevaVel = elevaVel + 40f * Time.deltaTime;
			num2 = manos.position.y + elevaVel * Time.deltaTime;
			vector = manos.position;
			float y;
			vector.y = y = num2;
			Vector3 position4;
			manos.position = position4 = vector;
		}
		timeVirutas -= Time.deltaTime;
		// Debris spawns only while timeVirutas is still positive, so each head animation sheds
		// debris for its first 2 s (1 s for the last), at about a 4% chance per frame.
		if (!(timeVirutas <= 0) && UnityEngine.Random.Range(0, 100) < 4)
		{
			UnityEngine.Object.Instantiate(viruta, new Vector3(cabeza.position.x + UnityEngine.Random.Range(-80, 80), cabeza.position.y + UnityEngine.Random.Range(25, 100), cabeza.position.z + 1f), Quaternion.identity);
		}
		timeCabeza -= Time.deltaTime;
		// Head sequence: down, up, down, up at 2 s, 2 s, 3 s, 3 s, then a final up clip. Only one
		// of the two head renderers is shown at a time.
		if (!(timeCabeza >= 0f))
		{
			num = aniCabeza;
			if (num == 0)
			{
				cabezaBajar.renderer.enabled = true;
				cabezaSubir.renderer.enabled = false;
				sCabezaBajar.Play(0);
				aniCabeza++;
				timeCabeza = 2f;
				timeVirutas = 2f;
			}
			else if (num == 1)
			{
				cabezaBajar.renderer.enabled = false;
				cabezaSubir.renderer.enabled = true;
				sCabezaSubir.Play(0);
				aniCabeza++;
				timeCabeza = 2f;
				timeVirutas = 2f;
			}
			else if (num == 2)
			{
				cabezaBajar.renderer.enabled = true;
				cabezaSubir.renderer.enabled = false;
				sCabezaBajar.Play(1);
				aniCabeza++;
				timeCabeza = 3f;
				timeVirutas = 2f;
			}
			else if (num == 3)
			{
				cabezaBajar.renderer.enabled = false;
				cabezaSubir.renderer.enabled = true;
				sCabezaSubir.Play(1);
				aniCabeza++;
				timeCabeza = 3f;
				timeVirutas = 2f;
			}
			else if (num == 4)
			{
				// The last step never advances aniCabeza; the 10000 s wait keeps it from replaying
				// within the scene.
				timeCabeza = 10000f;
				cabezaBajar.renderer.enabled = false;
				cabezaSubir.renderer.enabled = true;
				sCabezaSubir.Play(2);
				timeVirutas = 1f;
			}
		}
	}

	public virtual void Main()
	{
	}
}
