using UnityEngine;

/// <summary>
/// Pad Select works like a click; objects are hidden by parking them at local y = 1000 and shown by
/// returning them to the saved y.
/// </summary>
public class exitMinigameButton : MonoBehaviour
{
	public GameObject miniGame;

	public GameObject box;

	private float iniPosBox;

	private float iniPos;

	private GameObject alice;

	public void Start()
	{
		iniPos = base.transform.localPosition.y;
		int num;
		Vector3 vector;
		// When a box is set, its height is kept for HideMe and ForceHide, and the button starts
		// hidden.
		if (box != null)
		{
			iniPosBox = box.transform.localPosition.y;
			num = 1000;
			vector = base.transform.localPosition;
			float num3 = (vector.y = num);
			Vector3 vector3 = (base.transform.localPosition = vector);
		}
	}

	public void Update()
	{
		if (_Flags.PadEnabled() && Input.GetButtonUp("PadBtnSelect"))
		{
			MyOnMouseUp();
		}
	}

	public virtual void ShowMe()
	{
		float y = iniPos;
		Vector3 localPosition = base.transform.localPosition;
		float num3 = (localPosition.y = y);
		Vector3 vector3 = (base.transform.localPosition = localPosition);
		if ((bool)box)
		{
			int num = 1000;
			Vector3 localPosition2 = box.transform.localPosition;
			float num5 = (localPosition2.y = num);
			Vector3 vector5 = (box.transform.localPosition = localPosition2);
		}
		GameObject gameObject = GameObject.FindGameObjectWithTag("Alice");
		// An object tagged "Alice" must exist, or this call fails on null.
		gameObject.SendMessage("FreezeMiniGame");
	}

	public virtual void HideMe()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("Alice");
		gameObject.SendMessage("UnFreezeMiniGame");
		int y = 1000;
		Vector3 localPosition = base.transform.localPosition;
		float num3 = (localPosition.y = y);
		Vector3 vector3 = (base.transform.localPosition = localPosition);
		if ((bool)box)
		{
			float y2 = iniPosBox;
			Vector3 localPosition2 = box.transform.localPosition;
			float num5 = (localPosition2.y = y2);
			Vector3 vector5 = (box.transform.localPosition = localPosition2);
		}
	}

	public virtual void MyOnMouseUp()
	{
		// Without a mini-game the button does nothing, not even hide itself.
		if (miniGame == null)
		{
			return;
		}
		print("STOP MINI GAME");
		miniGame.SendMessage("StopMiniGame");
		if ((bool)box)
		{
			HideMe();
		}
	}

	public virtual void ForceHide()
	{
		int y = 1000;
		Vector3 localPosition = base.transform.localPosition;
		float num3 = (localPosition.y = y);
		Vector3 vector3 = (base.transform.localPosition = localPosition);
		if ((bool)box)
		{
			float y2 = iniPosBox;
			Vector3 localPosition2 = box.transform.localPosition;
			float num5 = (localPosition2.y = y2);
			Vector3 vector5 = (box.transform.localPosition = localPosition2);
		}
	}

	public void Main()
	{
	}
}
