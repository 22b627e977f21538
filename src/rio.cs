/*
 * Scrolls the main texture offset left and up at 0.1 and 0.01 times vel per second. v is fixed in
 * Start, so later changes to vel have no effect.
 */
using UnityEngine;

[System.Serializable]
public class rio : MonoBehaviour {
	private Vector2 waterPosition;
public float vel=1;
	public void Start () {
		v.x=0.1f*vel;
		v.y=0.01f*vel;
	}
	private Vector2 v;
	public void Update () {
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", waterPosition);
		waterPosition.x -= v.x * Time.deltaTime;
		waterPosition.y += v.y * Time.deltaTime;
	}

}
