/*
 * Component with only an empty Main method and no behavior.
 */
using UnityEngine;


[System.Serializable]
public class wiimoteDebug : MonoBehaviour{
	void  Main () {
	}
}
