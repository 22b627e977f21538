/*
 * Shows secret-room props according to how many times the game has been finished, and plays a
 * tap-through sequence of up to two images. Start calls CheckFinished, which reads the
 * "timesFinished" config value, grants an achievement for the first or second completion and
 * switches the props on or off. Start then hides the back collider and fades both images out. The
 * ShowImages coroutine turns the collider on for the length of the sequence and off again at the
 * end.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SecretController : MonoBehaviour
{
	public GameObject perchero;
	public GameObject colg_1;
	public GameObject colg_2;
	public GameObject cuadro;
	public GameObject backCollider;
	public DTween img_1;
	public DTween img_2;

	public virtual void Start ()
	{
		CheckFinished();
		backCollider.SetActive(false);
		
		// A 0.1 s fade from alpha 1 to 0 makes both images start hidden.
		img_1.Alpha(1,0,0.1f,CurveType.smooth);
		img_2.Alpha(1,0,0.1f,CurveType.smooth);
	}

	public virtual void CheckFinished ()
	{
		var ntimes = UnityBuiltins.parseInt( _Flags.GetConfigStatus("timesFinished") );
		
		if (ntimes == 1){
			_Flags.GetAchievement(_Flags.ACH_FINAL1);
		}else if (ntimes == 2){
			_Flags.GetAchievement(_Flags.ACH_FINAL2);
		}
		
		// With ntimes 1, only perchero and colg_1 are shown; with 2 or more, colg_2 is shown too.
		perchero.SetActive(ntimes > 0);
		colg_1.SetActive(ntimes > 0);
		colg_2.SetActive(ntimes > 1);
	}

	public virtual IEnumerator ShowImages ()
	{
		var times = UnityBuiltins.parseInt( _Flags.GetConfigStatus("timesFinished") );
		
		// The collider stays active until the last image has faded out.
		backCollider.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		// The second image appears first and only after two or more completions; each image waits
		// for a tap (the pad's Fire1 when the pad is on).
		if (times > 1){
			
			img_2.Alpha(0,1,0.5f,CurveType.smooth);
			
			yield return new WaitForSeconds(0.5f);
			
			while(!(_Flags.PadEnabled() && Input.GetButtonDown("Fire1") || !_Flags.PadEnabled() && Input.GetMouseButtonDown (0))){
				yield return null;
			}
			
			img_2.Alpha(1,0,0.5f,CurveType.smooth);
			
			yield return new WaitForSeconds(0.5f);
		}
		
		img_1.Alpha(0,1,0.5f,CurveType.smooth);
		
		yield return new WaitForSeconds(0.5f);
		
		while(!(_Flags.PadEnabled() && Input.GetButtonDown("Fire1") || !_Flags.PadEnabled() && Input.GetMouseButtonDown (0))){
			yield return null;
		}
		
		img_1.Alpha(1,0,0.5f,CurveType.smooth);
		
		yield return new WaitForSeconds(0.5f);
		
		backCollider.SetActive(false);
	}

	public virtual void Main ()
	{
	}

}
