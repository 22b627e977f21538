/*
 * Declares TV and pad audio source fields and has no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class sendAudioToGamepad : MonoBehaviour {
	
	private AudioSource tvAudioSource;
	private AudioSource padAudioSource;
	
	
	void  Main () {
	}
}
