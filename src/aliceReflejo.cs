/*
 * Draws a mirrored copy of Alice each frame. It places itself from Alice's position and scale,
 * copies her left-right flip, and shows one of five direction clips picked from her angI. The
 * clips are looked up once in Start. Update swaps the visible clip only when angI changes, and
 * calls Play(1) on the current clip whenever Alice is not going.
 */
using UnityEngine;

[System.Serializable]
public class aliceReflejo : MonoBehaviour {

	public GameObject alice;
	public GameObject animations;
	public GameObject anim_N;
	public GameObject anim_NE_NO;
	public GameObject anim_E_O;
	public GameObject anim_SE_SO;
	public GameObject anim_S;
	private animation s_N;
	private animation s_NE_NO;
	private animation s_E_O;
	private animation s_SE_SO;
	private animation s_S;

	private Alice sAlice;
	/// <summary>
	/// Starts at -1000 so the first Update refreshes the clip unless Alice's angI also equals
	/// -1000.
	/// </summary>
	private int angI = -1000;

	public void Start () {
		sAlice = alice.GetComponent<Alice>();
		s_N		 = anim_N.GetComponent<animation>();
		s_NE_NO  = anim_NE_NO.GetComponent<animation>();
		s_E_O	 = anim_E_O.GetComponent<animation>();
		s_SE_SO	 = anim_SE_SO.GetComponent<animation>();
		s_S		 = anim_S.GetComponent<animation>();
	}

	private animation aniActual;

	public void Update () {
		//pos
		float xx; float yy;
		// x is pushed out from 300 by a tenth of the distance, so Alice at x=500 gives 520; y
		// always works out to -600.
		xx = alice.transform.position.x + (alice.transform.position.x-300)/10;
		yy = alice.transform.position.y - (alice.transform.position.y + 600);
		transform.position = new Vector3(xx, yy, 1005);
		transform.localScale = new Vector3(alice.transform.localScale.x-0.1f, alice.transform.localScale.y-0.1f, transform.localScale.z);
		float x = sAlice.pivotLR.transform.localScale.x;
		animations.transform.localScale = new Vector3(x, animations.transform.localScale.y, animations.transform.localScale.z);
		if (!sAlice.going)
			if (aniActual) 
				aniActual.Play(1);
		if (angI != sAlice.angI)
		{
			 angI = sAlice.angI;
			anim_N.renderer.enabled = false;
			anim_NE_NO.renderer.enabled = false;
			anim_E_O.renderer.enabled = false;
			anim_SE_SO.renderer.enabled = false;
			anim_S.renderer.enabled = false;
			// The outgoing clip gets Play(1) before aniActual is replaced.
			if (aniActual) 
				aniActual.Play(1);
			// Eight angles share five clips: 1 and 7 use SE_SO, 2 and 6 E_O, 3 and 5 NE_NO, 4 N
			// and 8 S. Any other value leaves all five hidden and aniActual unchanged.
			switch (angI)
			{
				case (1):
					anim_SE_SO.renderer.enabled = true;
					aniActual = s_SE_SO;
					s_SE_SO.Play(0);
					break;
				case (2):
					anim_E_O.renderer.enabled = true;
					aniActual = s_E_O;
					s_E_O.Play(0);
					break;
				case (3):
					anim_NE_NO.renderer.enabled = true;
					aniActual = s_NE_NO;
					s_NE_NO.Play(0);
					break;
				case (4):
					anim_N.renderer.enabled = true;
					aniActual = s_N;
					s_N.Play(0);
					break;
				case (5):
					anim_NE_NO.renderer.enabled = true;
					aniActual = s_NE_NO;
					s_NE_NO.Play(0);
					break;
				case (6):
					anim_E_O.renderer.enabled = true;
					aniActual = s_E_O;
					s_E_O.Play(0);
					break;
				case (7):
					anim_SE_SO.renderer.enabled = true;
					aniActual = s_SE_SO;
					s_SE_SO.Play(0);
					break;
				case (8):
					anim_S.renderer.enabled = true;
					aniActual = s_S;
					s_S.Play(0);
					break;
			}
		}
	}

	public void Main () {}
}
