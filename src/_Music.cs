/*
 * Unless the "newGame" flag is "true", hands this scene's clips as a new mix to the scene object
 * named "_musicPlayer". Two seconds later it unlocks the listed song ids. Start also stops all
 * sound effects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class _Music : MonoBehaviour
{
	public AudioClip[] mix;
	public int[] unlockableMusicIds;
	private musicPlayer sMusicPlayer;

	public virtual void Start ()
	{
		StartCoroutine_Auto(InitMusicManager());
		fxPlayer.StopAll();
	}

	public virtual IEnumerator InitMusicManager ()
	{
		if (_Flags.GetFlagValue("newGame") == "true") {
			print("Nuevo juego no cargo la musica");
			yield break;
		}
		var musicPlayerObject = GameObject.Find("_musicPlayer");
		
		// If no "_musicPlayer" object exists, nothing is played and no songs are unlocked.
		if (musicPlayerObject) {
			sMusicPlayer = musicPlayerObject.GetComponent<musicPlayer>();
			
			// The clips are copied into a UnityScript Array, which is the type passed to newMix.
			var playlist = new UnityScript.Lang.Array();
			
			for (int j = 0; j < mix.Length; ++j) {
				playlist.push(mix[j]);
			}
				
			sMusicPlayer.newMix(playlist);
			
			yield return new WaitForSeconds(2);
			
			for (int i = 0; i < unlockableMusicIds.Length; i++) {
				_Flags.UnlockSong(unlockableMusicIds[i]);
			}
		}
	}

	public virtual void BajaVolumen ()
	{
	}

	public virtual void Main ()
	{
	}

}
