/*
 * Keeps one randomly chosen child path, destroys the rest, and randomises its tilt, spin and size.
 * The object then drifts right and down until it passes x 2500.
 */
using UnityEngine;

[System.Serializable]
public class hoja : MonoBehaviour {
	public Transform[] spline;
	private int picked;
	private float vel;
	public void Start () {
	Vector3 euler;
	picked = Random.Range(0, spline.Length);
	for(int i=0; i<spline.Length; i++)
		if (picked!=i)
			Destroy(spline[i].gameObject);
		
		euler = spline[picked].transform.rotation.eulerAngles;
		euler.x = 45;euler.y = 0;euler.z = Random.Range(0, 360);
		Quaternion q = spline[picked].transform.rotation;
		q.eulerAngles = euler;
		spline[picked].transform.rotation = q;
		float rand = Random.Range(0.75f, 1f);
		Vector3 scale = spline[picked].transform.localScale;
		scale.x = rand;
		spline[picked].transform.localScale = scale;
		// y is copied from x, so the scale stays uniform between 0.75 and 1.
		scale= spline[picked].transform.localScale;
		scale.y = spline[picked].transform.localScale.x;
		spline[picked].transform.localScale = scale;
		
		
		}
	
	public void Update () {
		// The steps are per frame, not scaled by time. Past x 1800 the descent slows from 0.125 to
		// 0.05.
		if (transform.position.x <= 1800)
			transform.Translate(1,-0.125f,0);
		else
			transform.Translate(1,-0.05f,0);
		if (transform.position.x >2500)
			Destroy(gameObject);
	}
}
