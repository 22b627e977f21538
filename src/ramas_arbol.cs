/*
 * Sways each transform in ramas around z by cos(angle)·rad, with each angle starting at its own
 * random phase.
 */
using UnityEngine;

[System.Serializable]
public class ramas_arbol : MonoBehaviour{
public Transform[] ramas;
private float[] ang;
private float[] a;
public float vel=100;
public float rad=10;
public int ramaQuieta;
	public void Start () 
	{
		ang = new float[ramas.Length];
		a = new float[ramas.Length];
		for(int i=0; i<ramas.Length; i++)
		{
			ang[i] = Random.Range(0,360);
			a[i]=0;
		}
	}
	public void Update()
	{
		// The last ramaQuieta entries are skipped, so 1 leaves the final branch still.
		for(int i=0; i<ramas.Length-ramaQuieta; i++)
		{
			ang[i] = (ang[i] + vel * Time.deltaTime);
			var euler = new Vector3(0, 0, Mathf.Cos(ang[i] * Mathf.Deg2Rad) * rad);
			var quat = ramas[i].rotation;
			quat.eulerAngles = euler;
			ramas[i].rotation = quat;
		}
	}
}
