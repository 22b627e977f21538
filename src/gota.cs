/*
 * Loops a drop animation. Each cycle resets y to startPosY and plays nace, then caer with a quad
 * tween from startPosY to endPosY, then tocasuelo, then stop, waiting times[0] to times[3] after
 * each clip. ForcePlay raises breakSecuence to end that loop, then plays a shorter nace and caer
 * run timed from one value, and finally moves the drop to y 10000.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gota : MonoBehaviour
{
	public float startPosY;
	public float endPosY;
	public float[] times;
	
	private animation anim;
	private bool breakSecuence;
	
	public gota()
	{
		// Each entry is the wait after one phase, in the order nace, caer, tocasuelo, stop. Entry
		// 1 is also the fall tween's length, so the array needs four entries.
		times = new float[4]{1, 1, 1, 1};
	}
	
	public virtual void Start()
	{
		anim = GetComponentInChildren<animation>();
		StartCoroutine(PlayAnimation());
	}
	
	public virtual IEnumerator PlayAnimation()
	{
		breakSecuence = false;
		
		while (true)
		{
			Vector3 pos = transform.position;
			pos.y = startPosY;
			transform.position = pos;
			anim.Play("nace");
			yield return new WaitForSeconds(times[0]);
			
			// The flag is read only after a wait, so a ForcePlay during a wait stops the loop when
			// that wait ends. Clearing the flag lets a later PlayAnimation run normally.
			if (breakSecuence)
			{
				breakSecuence = false;
				yield break;
			}
			
			anim.Play("caer");
			GetComponent<DTween>().PositionY(startPosY, endPosY, times[1], CurveType.quad);
			yield return new WaitForSeconds(times[1]);
			
			if (breakSecuence)
			{
				breakSecuence = false;
				yield break;
			}
			
			
			anim.Play("tocasuelo");
			yield return new WaitForSeconds(times[2]);
			
			if (breakSecuence)
			{
				breakSecuence = false;
				yield break;
			}
			
			
			pos = transform.position;
			pos.y = startPosY;
			transform.position = pos;
			anim.Play("stop");
			yield return new WaitForSeconds(times[3]);
			
			if (breakSecuence)
			{
				breakSecuence = false;
				yield break;
			}
		}
	}
	
	public virtual IEnumerator ForcePlay(float time)
	{
		breakSecuence = true;
		anim.Play("nace");
		// With time 1.2: nace lasts 0.6 s and the fall tween runs 0.3 s. The drop is moved away
		// 0.4 s after caer starts.
		yield return new WaitForSeconds(time / 2);
		anim.Play("caer");
		GetComponent<DTween>().PositionY(startPosY, endPosY, time / 4, CurveType.quad);
		yield return new WaitForSeconds(time / 3);
		Vector3 pos = transform.position;
		pos.y = 10000;
		transform.position = pos;
	}
	
	public virtual void Main()
	{
	}
	
}
