/*
 * Scrolls the object left in local space at a random 10 to 49 units per second. Once it is below x
 * -300 it wraps back to x 3000 with a new speed.
 */
using UnityEngine;

[System.Serializable]
public class nubesFondoGigante : MonoBehaviour {

	public float vel;

	public void Start () {
		vel = Random.Range(10, 50);
	}

	public void Update () {
		float x = transform.localPosition.x - vel*Time.deltaTime;
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		if (transform.localPosition.x < -300)
		{
			vel = Random.Range(10, 50);
			transform.localPosition = new Vector3(3000, transform.localPosition.y, transform.localPosition.z);
		}
	}

	public void Main () {}
}
