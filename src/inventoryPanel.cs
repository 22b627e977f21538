/*
 * Slides the inventory panel between a shown and a hidden height and decides when it may open.
 * Open refuses while the notebook, conversation or pause panel is visible or blockedByChild is
 * set. Close, also stopped by that flag, sets hiddenObjs so that once the hidden panel rises past
 * y=150, inventory.ShowAll reactivates every icon.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class inventoryPanel : MonoBehaviour {

	// Is now visible
	public bool visible;
	
	private cursorPointer sCursorPointer;
	private inventory inventario;
	
	private bool hiddenObjs=false;
	
	public bool blockedByChild;
	
	public void Start () {
		visible=false;
		
		GameObject cursorObject;
		Vector3 startPos = transform.position;
		startPos.y=200;
		transform.position = startPos;
		Vector3 startLocalPos = transform.localPosition;
		startLocalPos.x=-550;
		transform.localPosition = startLocalPos;
		
		// Inicial es invisible
		transform.collider2D.enabled=false;
		
		cursorObject = GameObject.FindGameObjectWithTag("cursorPointer");
		sCursorPointer = cursorObject.GetComponent<cursorPointer>();
		
		// Buscamos el panel de inventario ( for add icons and texts )
		inventario = GameObject.Find("box").GetComponent<inventory>();
	}
	
	public void Update () {
		
		if (visible) {
			// Moves a tenth of the remaining distance each frame, so the slide eases out; from
			// y=200 the first shown frame lands at 170.
			var y=transform.localPosition.y + (-100 - transform.localPosition.y)/10;
			
			var newPos = transform.localPosition;
			newPos.y=y;
			transform.localPosition = newPos;
		}
		else {
			// Icons are restored only after the panel is mostly out of view, so the full set does
			// not appear while it is still on screen.
			if (hiddenObjs && transform.localPosition.y > 150) {
				hiddenObjs=false;
				inventario.ShowAll();
			}
			var y1=transform.localPosition.y + (200 - transform.localPosition.y)/10;
			
			var newPos1 = transform.localPosition;
			newPos1.y=y1;
			transform.localPosition = newPos1;
		}
	}
	
	public void MyOnMouseUp(){
		Close();
	}
	
	public IEnumerator Open(){
		if(GameObject.Find("libreta").GetComponent<libretaController>().IsVisible() || GameObject.Find("panelConv").GetComponent<talkPanel>().IsVisible() || GameObject.Find("panel_pause").GetComponent<panel_pause>().IsVisible())
			yield break;
		if (blockedByChild)
			yield break;
		
		print("Show items");
		sCursorPointer.ResetCursor();
		yield return 0.25f;
		visible=true;
		transform.collider2D.enabled=true;
	}
	
	public bool IsVisible () {
		return visible;
	}
	
	public void Close () {
		if (blockedByChild)
			return;
		
		hiddenObjs=true;
		visible=false;
		transform.collider2D.enabled=false;
	}
	
	public void Main () {}
}
