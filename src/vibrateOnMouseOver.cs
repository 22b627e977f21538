using UnityEngine;

/// <summary>
/// It has no behaviour yet; mouse enter does nothing.
/// </summary>
[System.Serializable]
public class vibrateOnMouseOver : MonoBehaviour {
	
	// Use this for initialization
	void  Start () {
	}
	
	
	void  MyOnMouseEnter () {
	}
	
	void  Main () {
	}
}
