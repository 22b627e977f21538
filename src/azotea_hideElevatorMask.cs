/*
 * Every frame, moves the mask to z -995 while this object is below yPos, and to z 995 otherwise.
 */
using UnityEngine;

[System.Serializable]
public class azotea_hideElevatorMask : MonoBehaviour {
public GameObject mascara;
public float yPos;
	
	public void Update () 
	{
		Vector3 pos = mascara.transform.position;
		if(transform.position.y < yPos)
			pos.z=-995;
		else
			pos.z=995;
		mascara.transform.position = pos;
	}
}
