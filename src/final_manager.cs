/*
 * Holds the timer that the other final_ scripts read. On start it marks the game as ended, enables
 * the listed components, passes the mix clips to the music player if one exists and hides the
 * loader. Once the timer reaches 292 seconds it saves flags, sets the next location and entry,
 * lowers the music and loads the dormitorio scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class final_manager : MonoBehaviour
{
	public AudioClip[] mix;

	public Transform[] componentes;

	private musicPlayer sMusicPlayer;

	public float timer;

	public final_manager()
	{
	}

	public virtual void Start()
	{
		_Flags.SetFlagValue("gameEnded", "true");
		PlayerPrefs.SetInt("DormitorioOrigen", 0);
		_Flags.SetFlagsFinJuego();
		transform.position = new Vector3(0f, 0f, 0f);
		int i = 0;
		int componentCount = componentes.Length;
		while (i < componentCount)
		{
			componentes[i].active = true;
			i++;
		}
		GameObject musicPlayerObject = GameObject.Find("_musicPlayer");
		if (musicPlayerObject)
		{
			sMusicPlayer = musicPlayerObject.GetComponent<musicPlayer>();
			UnityScript.Lang.Array clips = new UnityScript.Lang.Array();
			i = 0;
			int clipCount = mix.Length;
			while (i < clipCount)
			{
				clips.push(mix[i]);
				i++;
			}
			sMusicPlayer.newMix(clips);
			sMusicPlayer.volumeMax = 1f;
		}
		GameObject.Find("loaderFinal").GetComponent<loaderFinal>().Hide();
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		if (timer >= 292f)
		{
			_Flags.Save();
			_Flags.SetFlagValueNoSave("location", "dormitorio");
			_Flags.SetFlagValueNoSave("entry", "puerta");
			// The music player may be absent, so its volume is changed only when it was found.
			if (sMusicPlayer) sMusicPlayer.volumeMax = 0.125f;
			Application.LoadLevel("dormitorio");
		}
	}

	public virtual void Main()
	{
	}
}
