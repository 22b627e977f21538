/*
 * Handles a mouse release on the walkable area. It is ignored while frozen or in a mini-game. An
 * empty cursor sends MSGWalk to Alice, and any other cursor action is cleared instead of walking.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class aliceWalkRectangle : MonoBehaviour
{
	public GameObject Alice;
	Alice sAlice;
	
	public aliceWalkRectangle ()
	{
		
		
	}
	
	/// <summary>
	/// Caches the Alice component that MyOnMouseUp reads.
	/// </summary>
	public void Start ()
	{
		// Globales *************************************************************************
		
		sAlice = Alice.GetComponent<Alice>();
		// **********************************************************************************
	}
	
	public virtual void MyOnMouseUp ()
	{
		if (sAlice.freeze)
			return;
		if (sAlice.inMiniGame)
			return;
		GameObject cuPointer = GameObject.FindGameObjectWithTag("cursorPointer");
		cursorPointer cuDisplay = cuPointer.GetComponent<cursorPointer>();
		string currentAction = cuDisplay.GetCursor();
		if (currentAction == string.Empty)
			Alice.SendMessage("MSGWalk");
		else
			cuDisplay.ResetCursor();		
	}
}
