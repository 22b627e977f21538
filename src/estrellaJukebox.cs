/*
 * Star that pulses: after a random 4 to 6 second delay it tweens up to maxScale and back,
 * repeating every 5 to 10 seconds.
 */
using UnityEngine;

[System.Serializable]
public class estrellaJukebox : MonoBehaviour {

	//Progammaically Changeable variables
	public Vector3 maxScale = new Vector3(5,5,5);
	private Vector3 initScale;

	public void Start (){
		initScale = transform.localScale;
		// Both random values are drawn once, so each star keeps a fixed interval.
		InvokeRepeating("Grow",Random.Range(4f,6f), Random.Range(5f, 10f));
	}

	public void Grow (){
		GetComponent<DTween>().Scale(initScale,maxScale,0.2f,CurveType.quad);
		Invoke("GrowBack",0.2f);
	}
	

	public void GrowBack (){
		GetComponent<DTween>().Scale(maxScale,initScale,0.2f,CurveType.smooth);
	}
}
