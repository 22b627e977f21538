/*
 * Forwards one chosen mouse event to another object. Each MyOnMouse method does nothing unless
 * behaviour names its event, and then sends functionToRun as a message to funcObject.
 */
using System;
using UnityEngine;

public enum mouseBehaviour{mouseUp,mouseDown,mouseEnter,mouseExit};

[System.Serializable]
public class RunFunctionOnMouse : MonoBehaviour
{
	public mouseBehaviour behaviour = mouseBehaviour.mouseUp;
	public GameObject funcObject;
	public string functionToRun = string.Empty;

	public void MyOnMouseUp()
	{
		if (this.behaviour == mouseBehaviour.mouseUp) {
			// SendMessage calls the named method on every MonoBehaviour of funcObject.
			this.funcObject.SendMessage(this.functionToRun);
		}
	}

	public void MyOnMouseDown()
	{
		if (this.behaviour == mouseBehaviour.mouseDown) {
			this.funcObject.SendMessage(this.functionToRun);
		}
	}

	public void MyOnMouseEnter()
	{
		if (this.behaviour == mouseBehaviour.mouseEnter) {
			this.funcObject.SendMessage(this.functionToRun);
		}
	}

	public void MyOnMouseExit()
	{
		if (this.behaviour == mouseBehaviour.mouseExit) {
			this.funcObject.SendMessage(this.functionToRun);
		}
	}
}
