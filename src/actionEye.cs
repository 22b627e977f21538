/*
 * Action-wheel button for seeing. Once SetObj has stored the target, a release closes the wheel
 * and, after an eighth of a second, sends Alice MSGSee.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class actionEye : MonoBehaviour
{
	public GameObject actionsWheel;

	private string objName;

	private string objX;

	private string objY;

	private string objDir;

	public actionEye()
	{
	}

	public virtual void SetObj(string par)
	{
	// "cup/1/2/left/" gives name cup, x 1, y 2, direction left; fewer than four parts throws.
	var values = par.Split("/".ToCharArray());
	objName = values[0];
	objX = values[1];
	objY = values[2];
	objDir = values[3];
	}

	public virtual IEnumerator MyOnMouseUp()
	{
	actionsWheel.SendMessage("Close");
	var Alice = GameObject.FindGameObjectWithTag("Alice");
	yield return new WaitForSeconds(0.125f);
	print("veo " + objName);
	Alice.SendMessage("MSGSee", objName + "/" + objX + "/" + objY + "/" + objDir + "/");
	}

	public virtual void Main()
	{
	}
}
