/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class buitremalocome : MonoBehaviour {

	public void Start () {
		
	}
	
	public void Update () {
	}
}
