/*
 * Each frame shows the device's gyroscope attitude and accelerometer reading as text on two
 * TextMesh labels.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DebugGyro : MonoBehaviour {
	public TextMesh tObjectQuat;
	public TextMesh tObjectAcce;
	
	public void Start ()
	{
		
	}
	
	public void Update ()
	{
		tObjectQuat.text = "GYROSCOPE \t\t: " + Input.gyro.attitude;
		
		tObjectAcce.text = "ACCELEROMETER \t: " + Input.acceleration;
		
	}
}
