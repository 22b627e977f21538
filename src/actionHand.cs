/*
 * Action-wheel button for catching. SetObj stores a slash-separated name, x, y and direction, and
 * a release closes the wheel and later sends them to Alice as MSGCatch.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class actionHand : MonoBehaviour
{
	public GameObject actionsWheel;

	private string objName;

	private string objX;

	private string objY;

	private string objDir;

	public actionHand()
	{
	}

	public virtual void SetObj(string par)
	{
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
	// Without an earlier SetObj the null fields concatenate as empty, giving "////".
	Alice.SendMessage("MSGCatch", objName + "/" + objX + "/" + objY + "/" + objDir + "/");
	}

	public virtual void Main()
	{
	}
}
