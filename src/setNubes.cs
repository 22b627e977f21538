/*
 * Scrolls the clouds left every frame at per-cloud speeds, wrapping them from the minimum back to
 * the maximum. Pressing a cloud calls Pulsado, which starts the controller's MoveToCliff and
 * records the input x. While a cloud is selected, leftward input drags all the clouds. speeds,
 * maxPosX and minPosX must be at least as long as nubes.
 */
using System;
using UnityEngine;

[Serializable]
public class setNubes : MonoBehaviour
{
	public Transform[] nubes;
	public float[] speeds;
	public float[] maxPosX;
	public float[] minPosX;

	/// <summary>
	/// Working copy of each cloud's position; it is changed here and written back to the transform.
	/// </summary>
	private Vector3[] positions;
	public bool selected;
	public float lastInput;

	public virtual void Start ()
	{
		positions = new Vector3[nubes.Length];
		for (int i = 0; i < nubes.Length; i++) {
			positions[i] = nubes[i].position;
		}
		lastInput = 0;
	}

	public virtual void Update ()
	{
		for (int i = 0; i < nubes.Length; i++) {

			positions[i].x -= Time.deltaTime * speeds[i];

			if (positions[i].x < minPosX[i]) {
				// The overshoot is added past the maximum: with min -10, max 10 and x -10.5, the
				// new x is 10 - (-0.5) = 10.5.
				positions[i].x = maxPosX[i] - (positions[i].x - minPosX[i]);
			}

			nubes[i].position = positions[i];
		}

		if (selected) {
			float lastPos;

			if (!_Flags.PadEnabled()) {
				lastPos = Input.mousePosition.x;
			} else {
				lastPos = Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos().x;
			}

			// Only leftward movement drags the clouds; rightward movement just updates lastInput.
			// For example, going from 300 to 280 calls MoverNubes(-20).
			if (lastInput > lastPos) {
				MoverNubes((lastPos - lastInput));
			}

			lastInput = lastPos;
		}	
	}

	public virtual void MoverNubes (float amount)
	{
		for (int i = 0; i < nubes.Length; i++) {
			// Faster clouds move farther: with speed 3 and amount -20, x changes by 3 * -20 / 30 =
			// -2. Wrapping is left to the next Update.
			positions[i].x += (speeds[i] * amount / 30);
			nubes[i].position = positions[i];
		}
	}

	public virtual void MyOnMouseUp ()
	{
		NoPulsado();
	}

	public virtual void Pulsado ()
	{
		// The guard starts MoveToCliff only once per press, even when several clouds report the
		// same press.
		if (!selected) {
			StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorVentanas>().MoveToCliff());
			selected = true;
			if (!_Flags.PadEnabled()) {
				lastInput = Input.mousePosition.x;
			} else {
				lastInput = Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos().x;
			}
		}
	}

	public virtual void NoPulsado ()
	{
		selected = false;
	}

	public virtual void Main ()
	{
	}

}
