/*
 * After each random 0.1 to 10 s wait, spawns hojas at this x, up to 19 units higher, at z 1005.
 */
using UnityEngine;

[System.Serializable]
public class hojasRio : MonoBehaviour{
public GameObject hojas;
public float t;

	public void Start () {
		
	}
	
	public void Update () {
		if (t>0)
			t-= Time.deltaTime;
		else
		{
			t = Random.Range(0.1f,10f);
			Instantiate(hojas, new Vector3(transform.position.x, transform.position.y+(Random.Range(0,20)),1005),Quaternion.identity);
		}
		
	}
}
