/*
 * Drops the object from y 4100 to below y -4900 each time the manager's timer reaches the next
 * entry of tiempos, then parks it back at 4100.
 */
using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class final_flash : MonoBehaviour
{
	private float[] tiempos;
	public int tiempo;
	public bool activo;
	private final_manager sManager;
	
	public final_flash ()
	{
		// Ascending seconds. The last entry, 1000000, lies far past the rest, so the index stops
		// advancing after 220.
		tiempos = new float[] {25,40,55,65,75,90,100,115,125,135,145,160,170,180,190,195,205,215,220,1000000};
	}
	
	public virtual void Start () 
	{	
		GameObject managerObject = GameObject.Find("manager");
		sManager = managerObject.GetComponent<final_manager>();
		
		Vector3 pos = transform.position;
		pos.y = 4100;
		transform.position = pos;
	}
	
	public virtual void Update () 
	{
		// Fires half a second early: the first drop starts at timer 24.5.
		if (sManager.timer >= tiempos[tiempo]-0.5f)
		{
		  activo = true;
		  tiempo++;
		}
		
		
		if (activo)
		{
			Vector3 pos = transform.position;
			// At 9000 units per second, the 9000-unit trip takes about one second.
			pos.y -= 9000 * Time.deltaTime;
			transform.position = pos;
			
			
			if (transform.position.y < -4900)
			{
				activo = false;
				pos = transform.position;
				pos.y = 4100;
				transform.position = pos;
			}
		}
	}
	
	public virtual void Main () {}
}
