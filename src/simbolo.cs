/*
 * Drives one lock symbol that moves only vertically. While it is held, it follows the pointer.
 * Otherwise it eases a fifth of the way per frame toward slot pos*154. On release, a drag of more
 * than 40 units moves pos by one, wrapping between 0 and 4, and the parent's Comprueba runs.
 */
using UnityEngine;

public class simbolo : MonoBehaviour {
	public AudioClip[] fx;
	float mouseOffset;
	float mouseIni;
	bool catched=false;
	float mouseShift;
	float iniy;
	public int pos;
	float posDestY;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(catched) {
			Vector3 mouse=new Vector3();
			if(_Flags.PadEnabled())
				mouse=Camera.main.ScreenToWorldPoint(
						Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
			else
				mouse=Camera.main.ScreenToWorldPoint(
						new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
			float auxY=mouse.y-mouseOffset;
			transform.position=new Vector3(transform.position.x,auxY,transform.position.z);
			// Positive when the pointer has moved down since the grab.
			mouseShift=mouseIni-mouse.y;
		}
		else {
			float auxY=transform.localPosition.y+(posDestY-transform.localPosition.y)/5;
			transform.localPosition=new Vector3(transform.localPosition.x,auxY,transform.localPosition.z);
		}
	}
	
	void MyOnMouseDown() {
		fxPlayer.Play(fx[1]);
		Vector3 mouse=new Vector3();
		if(_Flags.PadEnabled())
			mouse=Camera.main.ScreenToWorldPoint(
					Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
		else
			mouse=Camera.main.ScreenToWorldPoint(
					new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		mouseOffset=mouse.y-transform.position.y;
		mouseIni=mouse.y;
		iniy=transform.position.y;
		catched=true;
		GetComponent<SpriteRenderer>().color=new Color(0.8f,0.8f,0.8f);
	}
	
	void MyOnMouseUp() {
		fxPlayer.Play(fx[0]);
		catched=false;
		Reposiciona();
		GetComponent<SpriteRenderer>().color=new Color(1,1,1);
	}

	void MyOnMouseExit() {
		if(catched) {
			catched=false;
			Reposiciona();
		}
		GetComponent<SpriteRenderer>().color=new Color(1,1,1);
	}
	
	public void SetInitPosition(int p) {
		pos=p;
		float auxY=pos*154;
		transform.localPosition=new Vector3(transform.localPosition.x,auxY,transform.localPosition.z);
		posDestY=pos*154;
	}
	
	void Reposiciona() {
		// Only one slot changes per release, whatever the drag length.
		if(mouseShift<-40) pos++;
		if(mouseShift>40) pos--;
		if (pos<0) {
			pos=4;
			// Wrapping to slot 4 starts the symbol near 770 (five slots up), so it eases down to
			// 616; a mouseShift of 50 starts it at 720.
			float auxY=770-mouseShift;
			transform.localPosition=new Vector3(transform.localPosition.x,auxY,transform.localPosition.z);
		}
		if (pos>4) {
			pos=0;
			// Wrapping to slot 0 starts it just below the lowest slot, so it eases up to 0.
			float auxY=-154-mouseShift;
			transform.localPosition=new Vector3(transform.localPosition.x,auxY,transform.localPosition.z);
		}
		posDestY=pos*154;		
		transform.parent.SendMessage("Comprueba");
	}
}
