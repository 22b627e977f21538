/*
 * Pulses the object's x scale and bobs its y position as two separate cosine waves around their
 * Start values. The angles are in degrees and advance by velT and velP per second, so velP 90
 * repeats every 4 seconds.
 */
using UnityEngine;

[System.Serializable]
public class nubePlamasGigente : MonoBehaviour {

	private float angP;
	public  float radP;
	public  float velP;
	private float angT;
	public  float radT;
	public  float velT;
	private float iniPos;
	private float iniTam;

	public void Start () {
		iniPos = transform.position.y;
		iniTam = transform.localScale.x;
	}

	public void Update () {
		angT += velT*Time.deltaTime;
		float xx = iniTam + Mathf.Cos(angT*Mathf.Deg2Rad)*radT;
		transform.localScale = new Vector3(xx, transform.localScale.y, transform.localScale.z);
		angP += velP*Time.deltaTime;
		float yy = iniPos + Mathf.Cos(angP*Mathf.Deg2Rad)*radP;
		transform.position = new Vector3(transform.position.x, yy, transform.position.z);
	}

	public void Main () {}
}
