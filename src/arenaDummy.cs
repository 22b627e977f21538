/*
 * Each frame, once flag haCogidoArena reads "true", clears actionHand on the objectActions
 * component found on this same object.
 */
using UnityEngine;
using System;

[System.Serializable]
public class arenaDummy : MonoBehaviour {

	private objectActions sActions;
	
	public void Start ()
	{
		sActions = gameObject.GetComponent<objectActions>();
	}
	
	public void Update ()
	{
		if (_Flags.GetFlagValue("haCogidoArena") == "true")
			sActions.actionHand = false;
		
	}
}
