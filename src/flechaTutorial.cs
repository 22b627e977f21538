/*
 * Blinks a tutorial arrow by fading its alpha in and out with DTween, after hiding it at start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class flechaTutorial : MonoBehaviour {
	
	private DTween tweener;
	private float tweenTime = 1.0f;

	void Start () {
		tweener = GetComponent<DTween>();
		
		//Initially hide it
		tweener.Alpha(0f, 0, 0.1f, CurveType.linear);
	}
	
	public IEnumerator Show(float max_Time)
	{
		// Each cycle takes tweenTime (1 second), and the loop runs while any time remains. For
		// example, a max_Time of 2.5 gives three cycles.
		while(max_Time > 0)
		{
			tweener.Alpha(0, 1, tweenTime/2, CurveType.linear);
			yield return new WaitForSeconds(tweenTime/2);
			tweener.Alpha(1, 0, tweenTime/2, CurveType.linear);
			yield return new WaitForSeconds(tweenTime/2);
			max_Time -= tweenTime;
		}
	}
	
	
	void  Main () {
	}
}
