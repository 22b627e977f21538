using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class lucesLavadora : MonoBehaviour
{
	private float timer;
	public bool running;
	
	public virtual void Start ()
	{
		// The light blinks when the mask's location is "trastero" or empty. Any other location keeps
		// it hidden.
		running = (_Flags.GetObjectLocation("mascara") == "trastero" )|| (_Flags.GetObjectLocation("mascara") == String.Empty);
	}
	
	public virtual void Update () 
	{
		if (!running)
			renderer.enabled = false;
		else
		{
			timer-= Time.deltaTime;
			if (timer < 0)
			{
				// Toggling every 0.5 s gives one full on/off blink per second.
				timer = 0.5f;
				renderer.enabled = !renderer.enabled;
			}
		}
	}
	
	public virtual void Main () {}
}
