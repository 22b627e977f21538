/*
 * Shows a notebook icon with a pulsing glow. Clicking it opens the notebook and closes the
 * assigned panel.
 */
using UnityEngine;

[System.Serializable]
public class notePad : MonoBehaviour {
	
	public GameObject panel;
	public GameObject glow;
	
	private float ang = 0f;
	
	
	
	// Use this for initialization
	void Start () {
		glow.renderer.enabled = false;
		
		// The glow is moved to z -5 and tinted to red 0, green 0.4, blue 1, one channel at a time.
		Vector3 glowPos = glow.transform.localPosition;
		glowPos.z = -5;
		glow.transform.localPosition = glowPos;
		Color mCol = glow.renderer.material.color;
		mCol.r = 0;
		glow.renderer.material.color = mCol;
		
		mCol = glow.renderer.material.color;
		mCol.g = 0.4f;
		glow.renderer.material.color = mCol;
		
		mCol = glow.renderer.material.color;
		mCol.b = 1f;
		glow.renderer.material.color = mCol;
	}
	
	// Update is called once per frame
	void  Update () {
		ang += 180*Time.deltaTime;
		// ang grows 180 degrees per second, so alpha goes from 1 to 0 and back to 1 every 2
		// seconds.
		float alpha = 0.5f +Mathf.Cos(ang*Mathf.Deg2Rad)*0.5f;
		
		Color mCol = glow.renderer.material.color;
		mCol.a = alpha;
		glow.renderer.material.color = mCol;
	}
	
	void  MyOnMouseUp () {
		// The notebook is found by the object name "libreta" on every click.
		GameObject.Find("libreta").GetComponent<libretaController>().ShowMe();
		print("Abrir la libreta");
		
		panel.SendMessage("Close");
	}
	
	void  Main () {
	}
}
