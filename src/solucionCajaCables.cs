/*
 * Eases the object each frame a quarter of the remaining way toward a target: while on, the fixed
 * point (684,-385,-3000) at unit scale and zero tilt; otherwise the position, scale and tilt it
 * had at Start. _Activate switches it on and enables its collider so it can be clicked; release
 * switches both off.
 */
using UnityEngine;

[System.Serializable]
public class solucionCajaCables : MonoBehaviour
{
	public bool on;
	
	private Vector3 pos;
	private float ang;
	private Vector3 tam;

	private BoxCollider2D col;
	
	public void Start ()
	{
		pos = transform.position;
		ang = transform.eulerAngles.z;
		tam = transform.localScale;
		
		col = GetComponent<BoxCollider2D>();
		col.enabled = false;
	}
	
	public void Update ()
	{	
		Vector3 p = transform.position;
		Vector3 s = transform.localScale;
		Vector3 e = transform.eulerAngles;
		
		if (on)
		{
			// The step is per frame, not per second: from x 0 it reaches 171, then 299.25, and
			// never lands exactly on 684.
			p.x += (684 - p.x) / 4.0f;
			p.y += (-385 - p.y) / 4.0f;
			p.z += (-3000 - p.z) / 4.0f;
			
			s.x += (1 - s.x) / 4.0f;
			s.y += (1 - s.y) / 4.0f;
			s.z += (1 - s.z) / 4.0f;
			
			// Angles read back in 0..360, so the step takes the short way round the seam: a tilt
			// read as 355 eases 5 degrees back to 0, not 355.
			e.z += Mathf.DeltaAngle(e.z, 0) / 4.0f;	
		}
		else
		{
			p.x += (pos.x - p.x) / 4.0f;
			p.y += (pos.y - p.y) / 4.0f;
			p.z += (pos.z - p.z) / 4.0f;
			
			s.x += (tam.x - s.x) / 4.0f;
			s.y += (tam.y - s.y) / 4.0f;
			s.z += (tam.z - s.z) / 4.0f;
			
			e.z += Mathf.DeltaAngle(e.z, ang) / 4.0f;	
		}
		
		transform.position = p;
		transform.localScale = s;
		transform.eulerAngles = e;
	}
	
	public void _Activate ()
	{
		on = true;
		col.enabled = true;
	}
	
	public void MyOnMouseUp ()
	{
		on = false;
		col.enabled = false;
	}
}
