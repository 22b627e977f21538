/*
 * Sways this branch around z by the cosine of a running angle while doMove is set. Coger and
 * BackToOriginalPosition interrupt or reset that sway.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rama_colgante : MonoBehaviour {
	private float ang;
	private float a;
	public float vel=75;
	public float rad=3;
	public bool doMove=true;	
	/// <summary>
	/// angulosCoger and timesCoger pair by index and must stay the same length. Each angle is held
	/// for its matching wait, 1.2 s in total after the first 0.35 s.
	/// </summary>
	private float[] angulosCoger = {0,2,0,2,0,2,0,-1};
	private float[] timesCoger = {0,0.2f,0.1f,0.2f,0.2f,0.2f,0.2f,0.1f};
	public ramas_arbol ramaColg;
	private Vector3 origRotation;
	public bool reposY;
	public void Start () 
	{
		ang = Random.Range(0,360);
		a=0;
		origRotation = transform.rotation.eulerAngles;
	}
	public void Update()
	{
		// With reposY set, the local y is pinned every frame, even while the branch is not moving.
		if(reposY)
		{
			Vector3 auxpos= transform.localPosition;
			auxpos.y = -83.51799f;
			transform.localPosition = auxpos;
		}
		
		if(doMove==true)
		{
			ang = ang + vel * Time.deltaTime;
			var euler = new Vector3(0, 0, Mathf.Cos(ang * Mathf.Deg2Rad) * rad);
			var quat = transform.rotation;
			quat.eulerAngles = euler;
			transform.rotation = quat;
		}
	}
	/// <summary>
	/// Pauses the sway, steps through the angle list, then turns doMove back on.
	/// </summary>
	public IEnumerator Coger()
	{
		doMove = false;
		
		yield return new WaitForSeconds(0.35f);
		
		for(int i=0; i<angulosCoger.Length;i++)
		{
			var ang = angulosCoger[i];
			Quaternion q = transform.rotation;
			Vector3 auxEulerAngles = q.eulerAngles;
			auxEulerAngles.z = ang;
			q.eulerAngles=auxEulerAngles;
			transform.rotation = q;
			yield return new WaitForSeconds(timesCoger[i]);
		}
		doMove=true;
	}
	public void BackToOriginalPosition()
	{
		// ramaQuieta 1 makes ramas_arbol skip its last branch.
		ramaColg.ramaQuieta = 1;
		// eulerAngles.z reads from 0 to 360, so -1 degrees shows as 359. Any reading over 50 is
		// set to 0 before the tween back to the Start rotation.
		if(transform.rotation.eulerAngles.z > 50)
			{
				var ang = 0;
				Quaternion q = transform.rotation;
				Vector3 auxEulerAngles = q.eulerAngles;
				auxEulerAngles.z = ang;
				q.eulerAngles=auxEulerAngles;
				transform.rotation = q;
			}
		print("ROTO RAMA DE " + transform.rotation.eulerAngles + " A " + origRotation);
		GetComponent<DTween>().Rotate(transform.rotation.eulerAngles, origRotation, 0.5f, CurveType.smooth);
	}
}
