/*
 * If the flag perrosDistraidos reads the string "false", moves the object to x -10000; otherwise
 * loops its audio clip.
 */
using UnityEngine;  
using System;

[System.Serializable]
public class perros_palo : MonoBehaviour {
	
	public void Start ()
	{		
		if (_Flags.GetFlagValue("perrosDistraidos") == "false")
		{
			transform.position = new Vector3(-10000, transform.position.y, transform.position.z);
		}
		else		
			fxPlayer.PlayLoop(audio.clip, transform);
	}
	
	public void Main () {}
}
