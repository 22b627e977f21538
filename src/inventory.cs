/*
 * Lays out the icons of objects whose location is "Alice" in one centered row, stretches a center
 * background and moves two end pieces to fit, and opens or closes the panel through SendMessage.
 * Redraw rebuilds the row at once; NewObjectTheatre shows the panel, waits, marks a new object as
 * Alice's and tweens the row one slot wider before closing. cont is shared: Redraw sets it and
 * NewObjectTheatre adds one, so the theatre relies on its own opening Redraw.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class inventory : MonoBehaviour {
	
	public GameObject panel;
	
	public GameObject bgLeft;
	public GameObject bgCenter;
	public GameObject bgRight;
	
	public GameObject[] objects;
	
	private float cont;
	private float effectTime;
	public inventory() {
		effectTime=0.5f;
	}
	
	
	public void Start() {
	}
	
	public void Update() {
	}
	
	public void ShowAll() {
		for (int i=0; i < objects.Length; i++) {
			objects[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Each carried icon takes a 100-unit slot; the center piece scales to cont slots and each end
	/// piece sits half that width out from the middle.
	/// </summary>
	public void Redraw() {
		int i;
		cont=0;
		
		for (i=0; i < objects.Length; i++) {
			if (_Flags.GetObjectLocation(objects[i].name) == "Alice") {
				objects[i].SetActive(true);
				cont+=1;
			}
			else {
				objects[i].SetActive(false);
			}
		}
		
		float x;
		
		Vector3 centerScale = bgCenter.transform.localScale;
		centerScale.x=cont;
		bgCenter.transform.localScale = centerScale;
		
		Vector3 leftPos = bgLeft.transform.localPosition;
		leftPos.x=-50*(cont);
		bgLeft.transform.localPosition = leftPos;
		
		Vector3 rightPos = bgRight.transform.localPosition;
		rightPos.x=50*(cont);
		bgRight.transform.localPosition = rightPos;
		
		// Starts at the first slot's center: for cont=3, x=-(1.5*100)+50=-100, so icons land at
		// -100, 0 and 100, between end pieces at -150 and 150.
		x=-((cont/2) * 100)+50;
		for (i=0; i < objects.Length; i++) {
			if (_Flags.GetObjectLocation(objects[i].name) == "Alice") {
				
				Vector3 objPos = objects[i].transform.localPosition;
				objPos.x=x;
				objects[i].transform.localPosition = objPos;
				x+=100;
			}
		}
	}
	
	public void MyOnMouseUp() {
		Redraw();
		panel.SendMessage("Open");
	}
	
	public void Close() {
		panel.SendMessage("Close");
	}
	
	public IEnumerator  Open() {
		yield return new WaitForSeconds(0.25f);
		transform.collider2D.enabled=true;
	}
	
	// Show an object
	public IEnumerator  NewObjectTheatre(string objName) {
		
		Redraw(); // Update objects
		
		panel.SendMessage("Open"); // Show panel
		yield return new WaitForSeconds(2.0f); // Wait two seconds
		
		// Add an object
		_Flags.SetObjectLocation(objName,"Alice"); 
		
		// The tweens below start from the current transforms, so they assume the layout Redraw
		// left for one fewer object.
		cont+=1;
		bgCenter.GetComponent<DTween>().Scale(bgCenter.transform.localScale, bgCenter.transform.localScale + new Vector3(1,0,0), effectTime,CurveType.smooth);
		bgLeft.GetComponent<DTween>().LocalPositionX(bgLeft.transform.localPosition.x, bgLeft.transform.localPosition.x-50, effectTime,CurveType.smooth);
		bgRight.GetComponent<DTween>().LocalPositionX(bgRight.transform.localPosition.x, bgRight.transform.localPosition.x+50, effectTime,CurveType.smooth);
		
		float x;
		
		x=-((cont/2) * 100)+50;
		
		for (var i=0; i < objects.Length; i++ ) {
			// The new icon is matched by name rather than by location, so it is shrunk to zero and
			// scaled in, while icons already held slide to their new slots.
			if (objects[i].name == "icon_"+_Flags.CleanName(objName) ) {				
				var newPos = objects[i].transform.localPosition;				
				newPos.x=x;
			
				objects[i].transform.localPosition=newPos;
				objects[i].transform.localScale=new Vector3 (0,0,0);
				objects[i].SetActive(true);
				
				objects[i].GetComponent<DTween>().Scale(new Vector3 (0,0,0), new Vector3(1,1,1), effectTime,CurveType.smooth);
				
				x+=100;
			}
			else {
				if ( _Flags.GetObjectLocation(objects[i].name) == "Alice") {
					objects[i].GetComponent<DTween>().LocalPositionX(objects[i].transform.localPosition.x, x, effectTime,CurveType.smooth);
					x+=100;
				}
			}
		}
		
		// Wait 2 seconds
		yield return new WaitForSeconds(2.0f);
		
		// Close panel
		panel.SendMessage("Close");
	}
	
	public bool IsOpen() {
		return panel.GetComponent<inventoryPanel>().visible;
	}
	
	public void Main() {
	}
}
