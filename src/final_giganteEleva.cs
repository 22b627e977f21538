/*
 * Shows a timed segment keyed to the manager's shared timer: outside timeStart to timeEnd the
 * object is parked at x -10000, inside it sits at x 0. From timeEleva the hands rise with steadily
 * growing speed. Meanwhile a five-step countdown switches between the lowering and raising head
 * sprites, scattering shavings near the head while each step's timer runs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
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
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
		sCabezaBajar = cabezaBajar.GetComponent<animation>();
		sCabezaSubir = cabezaSubir.GetComponent<animation>();
		posCabeza = cabezaBajar.transform.position;
	}

	public virtual void Update()
	{
		if (sManager.timer < timeStart || sManager.timer > timeEnd)
		{
			Vector3 parkedPosition = transform.position;
			parkedPosition.x = -10000;
			transform.position = parkedPosition;
			return;
		}
		Vector3 position = transform.position;
		position.x = 0;
		transform.position = position;
		if (sManager.timer >= timeEleva)
		{
			// Speed grows by 40 per second each second, so after 2 s of rising it is 80 and the
			// hands have climbed about 80 units.
			elevaVel = elevaVel + 40f * Time.deltaTime;
			float manosY = manos.position.y + elevaVel * Time.deltaTime;
			Vector3 manosPosition = manos.position;
			manosPosition.y = manosY;
			manos.position = manosPosition;
		}
		timeVirutas -= Time.deltaTime;
		// Shavings spawn only while timeVirutas is still positive, with a 4 in 100 chance per
		// frame, within 80 units either side of the head and 25 to 99 units above it.
		if (!(timeVirutas <= 0) && UnityEngine.Random.Range(0, 100) < 4)
		{
			UnityEngine.Object.Instantiate(viruta, new Vector3(cabeza.position.x + UnityEngine.Random.Range(-80, 80), cabeza.position.y + UnityEngine.Random.Range(25, 100), cabeza.position.z + 1f), Quaternion.identity);
		}
		timeCabeza -= Time.deltaTime;
		// timeCabeza starts at 0, so step 0 fires on the first active frame. Steps 0 and 2 show
		// the lowering head and 1, 3 and 4 the raising one, lasting 2, 2, 3 and 3 s. Step 4 holds
		// for 10000 s and leaves aniCabeza unchanged.
		if (!(timeCabeza >= 0f))
		{
			if (aniCabeza == 0)
			{
				cabezaBajar.renderer.enabled = true;
				cabezaSubir.renderer.enabled = false;
				sCabezaBajar.Play(0);
				aniCabeza++;
				timeCabeza = 2f;
				timeVirutas = 2f;
			}
			else if (aniCabeza == 1)
			{
				cabezaBajar.renderer.enabled = false;
				cabezaSubir.renderer.enabled = true;
				sCabezaSubir.Play(0);
				aniCabeza++;
				timeCabeza = 2f;
				timeVirutas = 2f;
			}
			else if (aniCabeza == 2)
			{
				cabezaBajar.renderer.enabled = true;
				cabezaSubir.renderer.enabled = false;
				sCabezaBajar.Play(1);
				aniCabeza++;
				timeCabeza = 3f;
				timeVirutas = 2f;
			}
			else if (aniCabeza == 3)
			{
				cabezaBajar.renderer.enabled = false;
				cabezaSubir.renderer.enabled = true;
				sCabezaSubir.Play(1);
				aniCabeza++;
				timeCabeza = 3f;
				timeVirutas = 2f;
			}
			else if (aniCabeza == 4)
			{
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
