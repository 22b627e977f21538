/*
 * All steps are keyed to the manager's timer. Start clears aro1 to aro4 to transparent, and Update
 * then copies rows of the source texture aro into them. Two fill upward from row 0 and two
 * downward from row 63, starting at 1, 4.5, 8 and 11.5 seconds. Between 17 and 25 seconds the
 * background and rocks jitter by a growing amount while shavings spawn on a ring. After 20 seconds
 * the four lights play once, and after timeEnd the object is parked.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class final_ruedas : MonoBehaviour
{
	public float timeEnd;

	private final_manager sManager;

	public Texture2D aro;

	public Texture2D aro1;

	public Texture2D aro2;

	public Texture2D aro3;

	public Texture2D aro4;

	private float l1;

	private float l2;

	private float l3;

	private float l4;

	public GameObject luz1;

	public GameObject luz2;

	public GameObject luz3;

	public GameObject luz4;

	public GameObject fondo;

	public GameObject rocas;

	public GameObject viruta;

	public float[] radio;

	public bool luz;

	private animation sLuz1;

	private animation sLuz2;

	private animation sLuz3;

	private animation sLuz4;

	private int audion;

	public final_ruedas()
	{
		// l2 and l4 start at row 63 because they count down; l1 and l3 start at 0 and count up.
		l2 = 63f;
		l4 = 63f;
	}

	public virtual void Start()
	{
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
		sLuz1 = luz1.GetComponent<animation>();
		sLuz2 = luz2.GetComponent<animation>();
		sLuz3 = luz3.GetComponent<animation>();
		sLuz4 = luz4.GetComponent<animation>();
		float x;
		float y = 0f;
		int height;
		while (true)
		{
			height = aro1.height;
			if (!(y < height))
			{
				break;
			}
			x = 0f;
			while (true)
			{
				int width = aro1.width;
				if (!(x < width))
				{
					break;
				}
				// The loops use aro1's size for all four textures, so the others need to be at
				// least that large; the writes take effect only after the Apply calls below.
				aro1.SetPixel((int)x, (int)y, new Color(0f, 0f, 0f, 0f));
				aro2.SetPixel((int)x, (int)y, new Color(0f, 0f, 0f, 0f));
				aro3.SetPixel((int)x, (int)y, new Color(0f, 0f, 0f, 0f));
				aro4.SetPixel((int)x, (int)y, new Color(0f, 0f, 0f, 0f));
				x += 1f;
			}
			y += 1f;
		}
		aro1.Apply();
		aro2.Apply();
		aro3.Apply();
		aro4.Apply();
	}

	public virtual void Update()
	{
		int i;
		int fila;
		Color pixel;
		if (sManager.timer > 1f && l1 < 64f)
		{
			// At 15 rows per second the copied row advances about every 67 ms, so 64 rows take
			// about 4.3 seconds.
			l1 += 15f * Time.deltaTime;
			fila = (int)l1;
			for (i = 0; i < aro.width; i++)
			{
				pixel = aro.GetPixel(i, fila);
				aro1.SetPixel(i, fila, pixel);
			}
			aro1.Apply();
		}
		if (sManager.timer > 4.5f && l2 > 0f)
		{
			// Counting down from 63 copies rows from the top of the texture toward row 0, since
			// texture row 0 is the bottom.
			l2 -= 15f * Time.deltaTime;
			fila = (int)l2;
			for (i = 0; i < aro.width; i++)
			{
				pixel = aro.GetPixel(i, fila);
				aro2.SetPixel(i, fila, pixel);
			}
			aro2.Apply();
		}
		if (sManager.timer > 8f && l3 < 64f)
		{
			l3 += 15f * Time.deltaTime;
			fila = (int)l3;
			for (i = 0; i < aro.width; i++)
			{
				pixel = aro.GetPixel(i, fila);
				aro3.SetPixel(i, fila, pixel);
			}
			aro3.Apply();
		}
		if (sManager.timer > 11.5f && l4 > 0f)
		{
			l4 -= 15f * Time.deltaTime;
			fila = (int)l4;
			for (i = 0; i < aro.width; i++)
			{
				pixel = aro.GetPixel(i, fila);
				aro4.SetPixel(i, fila, pixel);
			}
			aro4.Apply();
		}
		if (sManager.timer > 1f)
		{
			if (!(transform.localScale.x >= 1.2f))
			{
				// Growth is 0.008 per second, so reaching the 1.2 cap from scale 1 takes 25
				// seconds; y is matched to x every frame.
				float scaleX = transform.localScale.x + 0.008f * Time.deltaTime;
				Vector3 localScale = transform.localScale;
				localScale.x = scaleX;
				transform.localScale = localScale;
			}
			float x = transform.localScale.x;
			Vector3 localScale2 = transform.localScale;
			localScale2.y = x;
			transform.localScale = localScale2;
		}
		if (!(sManager.timer <= 17f) && !(sManager.timer >= 25f))
		{
			vibra();
			// shake grows from 0 at 17 s to 8 at 25 s; at 21 s, for example, fondo stays within 4
			// units of (-684, 384) and rocas within 4 of the origin.
			float shake = sManager.timer - 17f;
			float fondoX = -684f + UnityEngine.Random.Range(0f - shake, shake);
			Vector3 fondoPos = fondo.transform.localPosition;
			fondoPos.x = fondoX;
			fondo.transform.localPosition = fondoPos;
			float fondoY = 384f + UnityEngine.Random.Range(0f - shake, shake);
			Vector3 fondoPos2 = fondo.transform.localPosition;
			fondoPos2.y = fondoY;
			fondo.transform.localPosition = fondoPos2;
			float rocasX = UnityEngine.Random.Range(0f - shake, shake);
			Vector3 rocasPos = rocas.transform.localPosition;
			rocasPos.x = rocasX;
			rocas.transform.localPosition = rocasPos;
			float rocasY = UnityEngine.Random.Range(0f - shake, shake);
			Vector3 rocasPos2 = rocas.transform.localPosition;
			rocasPos2.y = rocasY;
			rocas.transform.localPosition = rocasPos2;
			// The spawn chance per frame is (40 + shake) in 100, rising from 40% toward 48%;
			// radioIndex picks among the first four radio entries, so radio needs at least four.
			if (UnityEngine.Random.Range(0, 100) < 40 + shake)
			{
				float angle = UnityEngine.Random.Range(0, 360);
				int radioIndex = UnityEngine.Random.Range(0, 4);
				float offsetX = (float)(Math.Cos(angle * Mathf.Deg2Rad) * radio[radioIndex]);
				float offsetY = (float)(Math.Sin(angle * Mathf.Deg2Rad) * radio[radioIndex]);
				UnityEngine.Object.Instantiate(viruta, new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, transform.position.z - 10f), Quaternion.identity);
			}
		}
		if (sManager.timer > 20f && !luz)
		{
			// Setting luz first makes the four light animations start only once.
			luz = true;
			sLuz1.Play(0);
			sLuz2.Play(0);
			sLuz3.Play(0);
			sLuz4.Play(0);
		}
		if (sManager.timer > timeEnd)
		{
			Vector3 position = transform.position;
			position.x = -10000;
			transform.position = position;
		}
	}

	public virtual void vibra()
	{
	}

	public virtual void Main()
	{
	}
}
