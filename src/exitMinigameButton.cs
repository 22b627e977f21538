/*
 * Shows and hides a minigame exit button by parking it at local y 1000 and restoring its saved
 * height. ShowMe reveals the button, parks the optional box and sends FreezeMiniGame to the object
 * tagged Alice. HideMe does the reverse with UnFreezeMiniGame. A click or the pad select button
 * sends StopMiniGame to miniGame and then hides. ForceHide hides without messaging Alice.
 */
using UnityEngine;

public class exitMinigameButton : MonoBehaviour
{
	public GameObject miniGame;

	public GameObject box;

	private float iniPosBox;

	private float iniPos;

	private GameObject alice;

	public void Start()
	{
		// Read before any parking so that ShowMe restores the scene's own height.
		iniPos = transform.localPosition.y;
		// When a box is set, its height is kept for HideMe and ForceHide, and the button starts
		// hidden.
		if (box != null)
		{
			iniPosBox = box.transform.localPosition.y;
			Vector3 localPosition = transform.localPosition;
			localPosition.y = 1000;
			transform.localPosition = localPosition;
		}
	}

	public void Update()
	{
		if (_Flags.PadEnabled() && Input.GetButtonUp("PadBtnSelect"))
		{
			// The pad select button runs the same path as a mouse click.
			MyOnMouseUp();
		}
	}

	public virtual void ShowMe()
	{
		Vector3 localPosition = transform.localPosition;
		localPosition.y = iniPos;
		transform.localPosition = localPosition;
		if (box)
		{
			Vector3 boxPosition = box.transform.localPosition;
			boxPosition.y = 1000;
			box.transform.localPosition = boxPosition;
		}
		GameObject aliceObject = GameObject.FindGameObjectWithTag("Alice");
		// An object tagged Alice must exist or this call fails.
		aliceObject.SendMessage("FreezeMiniGame");
	}

	public virtual void HideMe()
	{
		GameObject aliceObject = GameObject.FindGameObjectWithTag("Alice");
		aliceObject.SendMessage("UnFreezeMiniGame");
		Vector3 localPosition = transform.localPosition;
		localPosition.y = 1000;
		transform.localPosition = localPosition;
		if (box)
		{
			Vector3 boxPosition = box.transform.localPosition;
			boxPosition.y = iniPosBox;
			box.transform.localPosition = boxPosition;
		}
	}

	public virtual void MyOnMouseUp()
	{
		if (miniGame == null)
		{
			return;
		}
		print("STOP MINI GAME");
		miniGame.SendMessage("StopMiniGame");
		// Without a box the button stays visible and Alice gets no UnFreezeMiniGame.
		if (box)
		{
			HideMe();
		}
	}

	public virtual void ForceHide()
	{
		Vector3 localPosition = transform.localPosition;
		localPosition.y = 1000;
		transform.localPosition = localPosition;
		if (box)
		{
			Vector3 boxPosition = box.transform.localPosition;
			boxPosition.y = iniPosBox;
			box.transform.localPosition = boxPosition;
		}
	}

	public void Main()
	{
	}
}
