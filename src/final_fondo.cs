/*
 * Moves the object down at vel units per second once the manager's timer reaches startTime, and
 * stops once y is no longer above -1967.
 */
using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class final_fondo : MonoBehaviour 
{
	public float vel;
	public float startTime;
	private final_manager sManager;
	
	public virtual void Start () 
	{
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
	}
	 
	public virtual void Update () 
	{
		if (sManager.timer >= startTime)
		{
			if (transform.position.y > -1967)
			{
				Vector3 pos = transform.position;
				pos.y -= vel * Time.deltaTime;
				transform.position = pos;
			}
		}
	}
	public virtual void Main () {}
}
