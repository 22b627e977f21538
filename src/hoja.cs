using UnityEngine;

[System.Serializable]
public class hoja : MonoBehaviour {
	public Transform[] spline;
	private int h;
	private float vel;
	public void Start () {
	Vector3 n;
	// Each leaf keeps one spline picked at random and destroys the others.
	h = Random.Range(0, spline.Length);
	for(int i=0; i<spline.Length; i++)
		if (h!=i)
			Destroy(spline[i].gameObject);
		
		n = spline[h].transform.rotation.eulerAngles;
		// Tilted 45 degrees on x with a random spin; the y scale is then copied from x so the leaf
		// stays uniform.
		n.x = 45;n.y = 0;n.z = Random.Range(0, 360);
		Quaternion q = spline[h].transform.rotation;
		q.eulerAngles = n;
		spline[h].transform.rotation = q;
		float rand = Random.Range(0.75f, 1f);
		Vector3 x = spline[h].transform.localScale;
		x.x = rand;
		spline[h].transform.localScale = x;
		x= spline[h].transform.localScale;
		x.y = spline[h].transform.localScale.x;
		spline[h].transform.localScale = x;
		
		
		}
	
	public void Update () {
		// Falls faster until x 1800, then drifts flatter, and is destroyed past 2500.
		if (transform.position.x <= 1800)
			transform.Translate(1,-0.125f,0);
		else
			transform.Translate(1,-0.05f,0);
		if (transform.position.x >2500)
			Destroy(gameObject);
	}
}
