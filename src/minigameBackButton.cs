/*
 * On release, tells the assigned minigame manager to run GoOut; without one, nothing happens.
 */
using System;
using UnityEngine;

[Serializable]
public class minigameBackButton : MonoBehaviour
{
	public Transform minigameManager;

	public virtual void MyOnMouseUp ()
	{
		if (minigameManager != null) {
			minigameManager.SendMessage("GoOut");
		}
	}

	public virtual void Main ()
	{
	}

}
