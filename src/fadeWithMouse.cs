/*
 * Fades icon in while the pointer hovers and out otherwise, moving alpha a tenth of the remaining
 * distance each frame. MyOnMouseEnter and MyOnMouseExit flip the direction and are ignored while
 * Alice is in a minigame. Enter also registers this object through cursorPointer.SetOver, which
 * lets the cursor send MyOnMouseExit on release.
 */
using UnityEngine;

public class fadeWithMouse : MonoBehaviour
{
	public GameObject icon;

	private bool fade;

	private cursorPointer sCursorPointer;

	private Alice alice;

	public fadeWithMouse()
	{
		fade = true;
	}

	public void Start()
	{
		Color color = icon.renderer.material.color;
		// The icon starts fully transparent.
		color.a = 0;
		icon.renderer.material.color = color;
		GameObject cursorPointerObject = GameObject.FindGameObjectWithTag("cursorPointer");
		sCursorPointer = cursorPointerObject.GetComponent<cursorPointer>();
		alice = GameObject.Find("Alice").GetComponent<Alice>();
	}

	public void Update()
	{
		if (fade)
		{
			// Starting from 1, alpha goes to 0.9 and then 0.81, approaching 0 without reaching it,
			// at a pace set by frame rate.
			float alpha = icon.renderer.material.color.a + (0 - icon.renderer.material.color.a) / 10f;
			Color color = icon.renderer.material.color;
			color.a = alpha;
			icon.renderer.material.color = color;
		}
		else
		{
			float alpha = icon.renderer.material.color.a + (1f - icon.renderer.material.color.a) / 10f;
			Color color = icon.renderer.material.color;
			color.a = alpha;
			icon.renderer.material.color = color;
		}
	}

	public virtual void MyOnMouseEnter()
	{
		if (!alice.inMiniGame)
		{
			fade = false;
			sCursorPointer.SetOver(gameObject);
		}
	}

	public virtual void MyOnMouseExit()
	{
		if (!alice.inMiniGame)
		{
			fade = true;
		}
	}

	public void Main()
	{
	}
}
