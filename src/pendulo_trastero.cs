/*
 * Swings the z rotation between 2 and 18 degrees around 10. At 180 degrees of phase per second,
 * one full swing takes 2 seconds.
 */
using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class pendulo_trastero : MonoBehaviour 
{
	private float ang = 0;
	
	public virtual void Start () {}
	 
	public virtual void Update() 
	{
		ang+= 180*Time.deltaTime;
		float zAngle = 10 + Mathf.Cos(ang*Mathf.Deg2Rad)*8;
		Vector3 euler = transform.eulerAngles;
		euler.z = zAngle;
		transform.eulerAngles = euler;
	}
	public virtual void Main () {}
}
