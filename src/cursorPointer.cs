/*
 * Moves this object to the mouse or gamepad position each frame and keeps one entry of pointers
 * active, with its index held in cursor. When the click or Fire1 is released, it sends
 * MyOnMouseUpAction to the object registered through SetOther, or resets to pointer 0 if none is
 * set. It also sends MyOnMouseExit to the object registered through SetOver and then clears it.
 * NextItem and PrevItem cycle through pointers whose object location is Alice, but only while the
 * collar is with Alice. Index 0 is the default pointer, and GetCursor reports it as an empty
 * string.
 */
using UnityEngine;

public class cursorPointer : MonoBehaviour
{
	public GameObject[] pointers;

	public int cursor;

	private GameObject otherElement;

	private GameObject overElement;

	private GamePadController padController;

	public void Start()
	{
		ResetCursor();
		padController = Camera.main.GetComponent<GamePadController>();
	}

	public void Update()
	{
		// Pad mode reacts to Fire1 and mouse mode to the left button, both on release, so each
		// click acts once.
		if ((_Flags.PadEnabled() && Input.GetButtonUp("Fire1")) || (!_Flags.PadEnabled() && Input.GetMouseButtonUp(0)))
		{
			if (otherElement)
			{
				otherElement.SendMessage("MyOnMouseUpAction");
			}
			else
			{
				ResetCursor();
			}
			if (overElement)
			{
				overElement.SendMessage("MyOnMouseExit", SendMessageOptions.DontRequireReceiver);
				overElement = null;
			}
		}
		// The z of 10 sets the depth for ScreenToWorldPoint; in pad mode without a
		// GamePadController it falls back to the mouse.
		Vector2 pointerPos = (!_Flags.PadEnabled() || !padController) ? Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)) : Camera.main.ScreenToWorldPoint(padController.Get2DPos());
		// Only x and y are copied, so the object keeps its own z.
		Vector3 position = transform.position;
		position.x = pointerPos.x;
		transform.position = position;
		position = transform.position;
		position.y = pointerPos.y;
		transform.position = position;
	}

	public virtual void SetOver(GameObject _over)
	{
		overElement = _over;
	}

	public virtual void SetOther(GameObject other)
	{
		otherElement = other;
	}

	public virtual void SetCursor(string _name)
	{
		for (int i = 0; i < pointers.Length; i++)
		{
			if (pointers[i].name == _name)
			{
				pointers[i].SetActive(true);
				// If several pointers share the name, all of them are activated and cursor keeps
				// the last matching index.
				cursor = i;
			}
			else
			{
				pointers[i].SetActive(false);
			}
		}
	}

	public virtual void SleepCursor()
	{
		for (int i = 0; i < pointers.Length; i++)
		{
			pointers[i].SetActive(false);
		}
		// This leaves no pointer active while cursor is 1, so GetCursor returns pointers[1].name,
		// which needs at least two pointers.
		cursor = 1;
	}

	public virtual void ResetCursor()
	{
		for (int i = 0; i < pointers.Length; i++)
		{
			pointers[i].SetActive(false);
		}
		// Requires a non-empty pointers array.
		pointers[0].SetActive(true);
		cursor = 0;
	}

	public virtual string GetCursor()
	{
		// With cursor 0 this returns string.Empty; with cursor 2 it returns pointers[2].name.
		return (cursor != 0) ? pointers[cursor].name : string.Empty;
	}

	public virtual void NextItem()
	{
		if (_Flags.GetObjectLocation("collar") != "Alice")
		{
			return;
		}
		// Steps one slot at a time, wrapping at the end, and stops on the first pointer whose
		// object is with Alice; with no such pointer the loop never ends.
		while (true)
		{
			cursor++;
			if (cursor >= pointers.Length)
			{
				pointers[pointers.Length - 1].SetActive(false);
				cursor = 0;
			}
			else
			{
				pointers[cursor - 1].SetActive(false);
			}
			if (_Flags.GetObjectLocation(pointers[cursor].name) == "Alice")
			{
				break;
			}
		}
		pointers[cursor].SetActive(true);
	}

	public virtual void PrevItem()
	{
		if (_Flags.GetObjectLocation("collar") != "Alice")
		{
			return;
		}
		// Mirrors NextItem going backwards: from index 0 it wraps to the last pointer, hiding each
		// slot it leaves.
		while (true)
		{
			cursor--;
			if (cursor < 0)
			{
				pointers[0].SetActive(false);
				cursor = pointers.Length - 1;
			}
			else
			{
				pointers[cursor + 1].SetActive(false);
			}
			if (_Flags.GetObjectLocation(pointers[cursor].name) == "Alice")
			{
				break;
			}
		}
		pointers[cursor].SetActive(true);
	}

	public void Main()
	{
	}
}
