/*
 * Flies the object sideways at a random speed and direction, with a cosine vertical bob.
 */
using UnityEngine;

[System.Serializable]
public class gaviotas : MonoBehaviour {

public float vel;
public float ang;
public float rad;
public float dir;
public float xMax = 2300;
	
	public void Start () 
	{
		vel = Random.Range(20f,50f);
		ang = Random.Range(0,360);
		rad = Random.Range(1,25);
		if(Random.Range(0,100)<50)
			dir = 1;
			else
			dir = -1;
		
	}
	
	public void Update () 
	{
		var bob = Mathf.Cos(ang* Mathf.Deg2Rad) * rad;
		ang = ang + vel*2 * Time.deltaTime;
		// Horizontal motion scales with localScale.x, so a negative scale reverses the heading.
		transform.Translate(vel*transform.localScale.x * dir* Time.deltaTime ,bob* Time.deltaTime,0);
		// On wrapping between -50 and xMax, the speed, phase and bob size are all rerolled.
		if(transform.position.x < -50)
		{
			vel = Random.Range(20f,50f);
			ang = Random.Range(0,360);
			rad = Random.Range(1,25);
			Vector3 pos = transform.position;
			pos.x = xMax;
			transform.position = pos;
		}
		if(transform.position.x > xMax)
		{
			vel = Random.Range(20f,50f);
			ang = Random.Range(0,360);
			rad = Random.Range(1,25);
			Vector3 pos = transform.position;
			pos.x = -50;
			transform.position = pos;
		}
	}
}
