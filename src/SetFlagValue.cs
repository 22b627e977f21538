/*
 * Writes flagValue to the flag named flagName through _Flags when the mouse event chosen in
 * behaviour reaches its MyOnMouse method; the other three methods do nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SetFlagValue : MonoBehaviour
{
	public mouseBehaviour behaviour = mouseBehaviour.mouseUp;
	public string flagName = string.Empty;
	public string flagValue = string.Empty;

	public void MyOnMouseUp()
	{
		if (this.behaviour == mouseBehaviour.mouseUp) {
			// Repeated events write the same value again.
			_Flags.SetFlagValue(this.flagName, this.flagValue);
		}
	}

	public void MyOnMouseDown()
	{
		if (this.behaviour == mouseBehaviour.mouseDown) {
			_Flags.SetFlagValue(this.flagName, this.flagValue);
		}
	}

	public void MyOnMouseEnter()
	{
		if (this.behaviour == mouseBehaviour.mouseEnter) {
			_Flags.SetFlagValue(this.flagName, this.flagValue);
		}
	}

	public void MyOnMouseExit()
	{
		if (this.behaviour == mouseBehaviour.mouseExit) {
			_Flags.SetFlagValue(this.flagName, this.flagValue);
		}
	}
}
