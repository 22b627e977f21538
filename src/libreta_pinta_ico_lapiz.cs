/*
 * Pen or eraser icon, chosen by soyGoma. A click plays a sound, sets the controller's mode,
 * briefly squashes the icon and highlights it.
 */
using UnityEngine;
using System.Collections;

public class libreta_pinta_ico_lapiz : MonoBehaviour 
{
	public libreta_pinta controller;
	public bool soyGoma;

	public AudioClip click;
	
	// Use this for initialization
	public void Start () 
	{
		// The pen icon selects itself at start and the eraser stays grey, matching the
		// controller's goma, which starts false.
		if(!soyGoma) controller.SetSelected(gameObject);
		else SetColorOff();
	}
	
	public void OnMouseUp ()
	{
		MyOnMouseUp();
	}
	
	public void MyOnMouseUp ()
	{
		fxPlayer.Play(click);
		
		controller.SetGoma(soyGoma);
		StartCoroutine(DoScale());
		
		controller.SetSelected(gameObject);
	}

	public IEnumerator DoScale()
	{
		Vector3 scale = transform.localScale;
		scale.y = transform.localScale.y * 0.9f;
		transform.localScale = scale;
		yield return new WaitForSeconds(0.45f);
		scale = transform.localScale;
		scale.y = transform.localScale.y / 0.9f;
		transform.localScale = scale;
	}
	
	public void SetColorOn() { renderer.material.color = Color.white; }
	public void SetColorOff() { renderer.material.color = Color.grey; }
}
