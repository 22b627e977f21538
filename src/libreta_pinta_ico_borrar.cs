/*
 * Clear-all icon for the drawing page. A click plays a sound, erases the whole drawing through
 * controller.BorraTodo, briefly squashes the icon and highlights it as the selected tool.
 */
using UnityEngine;
using System.Collections;

public class libreta_pinta_ico_borrar : MonoBehaviour 
{
	public libreta_pinta controller;

	public AudioClip click;
	
	// Use this for initialization
	public void Start () 
	{
		SetColorOff();
	}
	
	public void OnMouseUp ()
	{
		MyOnMouseUp();
	}
	
	public void MyOnMouseUp ()
	{
		fxPlayer.Play(click);
		
		controller.BorraTodo();
		StartCoroutine(DoScale());
		
		controller.SetSelected(gameObject);
	}

	public IEnumerator DoScale()
	{
		Vector3 scale = transform.localScale;
		// The icon is squashed to 90% height for 0.45 s, then divided back by the same factor, so
		// it returns to the scale it had.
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
