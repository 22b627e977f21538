/*
 * Scrolls the shared material's main texture. Each frame the X speed steps toward wantedWind by
 * curveSpeed per second, and the offset moves by that speed in X and down by scrollSpeedY in Y.
 * Start saves the first offset and OnDisable restores it, because changes to a shared material
 * outlive this component.
 */
using System;
using UnityEngine;

[System.Serializable]
public class nubes : MonoBehaviour
{
	public float scrollSpeedY = 0.1f;
	public float XSpeedModifier = 500f;
	private Vector2 savedOffset;
	public float scrollSpeedX;
	private Vector2 offset;
	public float wantedWind;
	private float curveSpeed = 0.1f;

	public nubes ()
	{
	}

	public void Start ()
	{
		this.savedOffset = renderer.sharedMaterial.GetTextureOffset ("_MainTex");
		this.offset = this.savedOffset;
	}

	public void Update ()
	{
		if (this.scrollSpeedX < this.wantedWind) {
			this.scrollSpeedX += this.curveSpeed * Time.deltaTime;
		} else if (this.scrollSpeedX > this.wantedWind) {
			this.scrollSpeedX -= this.curveSpeed * Time.deltaTime;
		}

		this.offset = new Vector2 (this.offset.x + this.scrollSpeedX * Time.deltaTime, this.offset.y - this.scrollSpeedY * Time.deltaTime);
		renderer.sharedMaterial.SetTextureOffset ("_MainTex", this.offset);
	}

	public virtual void SetWind (float _wind)
	{
		// Aims at one twentieth of the input, so 10 eases toward 0.5; RealSetWind instead sets the
		// speed at once.
		this.wantedWind = _wind / 20f;
	}

	public virtual void RealSetWind (float _wind)
	{
		this.scrollSpeedX = _wind;
	}

	public void OnDisable ()
	{
		renderer.sharedMaterial.SetTextureOffset ("_MainTex", this.savedOffset);
	}
}
