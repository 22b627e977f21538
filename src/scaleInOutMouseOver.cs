/*
 * Wobbles an object's scale while the cursor is over it and eases it back after the cursor leaves.
 * Entering also tells the cursor pointer, found by tag, what it is over.
 */
using UnityEngine;

[System.Serializable]
public class scaleInOutMouseOver : MonoBehaviour {
	
	private float ang = 0;
	private bool over = false;
	
	private Vector3 init_scale;
	
	
	private cursorPointer sCursorPointer;
	
	// Use this for initialization
	void Start () {
		init_scale = transform.localScale;
		
		GameObject cursorPointerObject = GameObject.FindGameObjectWithTag("cursorPointer");
		// An object tagged cursorPointer must exist, or GetComponent is called on null here.
		sCursorPointer = cursorPointerObject.GetComponent<cursorPointer>();
	}
	
	void  Update () {
	if(over){
			ang += 180*Time.deltaTime;
			if(ang > 360)
				ang -= 350;
		}
		else{
			// Shrinks ang by 10% each frame, so the sine tends to 0 and the scale returns to
			// init_scale at a rate that depends on frame rate.
			ang *= 0.9f;
		}
		// Sine is used so that ang 0, the value set on enter, gives a scale of exactly 1.
		float scale = 1.0f + Mathf.Sin(ang*Mathf.Deg2Rad)*0.05f;
		Vector3 localScale = transform.localScale;
		localScale.x = scale*init_scale.x;
		transform.localScale = localScale;
		localScale = transform.localScale;
		localScale.y = scale*init_scale.y;
		transform.localScale = localScale;
	}
	
	
	void	MyOnMouseEnter(){
		ang = 0;
		over = true;
		if(sCursorPointer)
			sCursorPointer.SetOver(gameObject);
	}
	
	void	MyOnMouseExit(){
		over = false;
	}
	
	
	void  Main () {
	}
}
