/*
 * Shifts the main texture's x offset by -0.01 per second to animate the surface.
 */
using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class lava : MonoBehaviour
{
	private Vector2 waterPosition;
	
	public virtual void Start () {}
	
	public virtual void Update () 
	{
		renderer.material.SetTextureOffset ("_MainTex", waterPosition);
		waterPosition.x -= 0.01f * Time.deltaTime;
	}
	public virtual void Main () {}
}
