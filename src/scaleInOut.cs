/*
 * Makes an object pulse by scaling its x and y around their starting values on a cosine cycle.
 */
using UnityEngine;

[System.Serializable]
public class scaleInOut : MonoBehaviour {
	
	private float ang;
	private Vector2 initScale;
	
	// Use this for initialization
	void Start () {
		// Captured once, so a scale changed elsewhere after Start is overwritten every frame.
		initScale.x = this.transform.localScale.x;
		initScale.y = this.transform.localScale.y;
	}
	
	void  Update () {
		
		ang += 180*Time.deltaTime;
		// Scale swings between 1.05 and 0.95 of the start. At 180 degrees per second, one full
		// pulse takes 2 seconds, and z is left alone.
		float scale = 1.0f + Mathf.Cos(ang*Mathf.Deg2Rad)*0.05f;
		Vector3 localScale = this.transform.localScale;
		localScale.x = scale*initScale.x;
		this.transform.localScale = localScale;
		localScale = this.transform.localScale;
		localScale.y = scale*initScale.y;
		this.transform.localScale = localScale;
	}
	
	
	void  Main () {
	}
}
