using UnityEngine;

public class ficha : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Receives the same custom mouse message the symbols use, and does nothing.
	/// </summary>
	void MyOnMouseDown() {
	}
}
