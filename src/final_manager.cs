using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
/// <summary>
/// Owns the shared timer every cutscene piece reads; all other scripts find it by the object name
/// "manager".
/// </summary>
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
		// The end-of-game flags are set before anything else so they are in place before the scene
		// returns to the bedroom.
		_Flags.SetFlagValue("gameEnded", "true");
		PlayerPrefs.SetInt("DormitorioOrigen", 0);
		_Flags.SetFlagsFinJuego();
		int num = default(int);
		transform.position = new Vector3(0f, 0f, 0f);
		num = 0;
		int num2 = componentes.Length;
		while (num < num2)
		{
			componentes[num].active = true;
			num++;
		}
		GameObject gameObject = GameObject.Find("_musicPlayer");
		if ((bool)gameObject)
		{
			sMusicPlayer = gameObject.GetComponent("musicPlayer") as musicPlayer;
			UnityScript.Lang.Array array = new UnityScript.Lang.Array();
			num = 0;
			int num3 = mix.Length;
			while (num < num3)
			{
				array.push(mix[num]);
				num++;
			}
			sMusicPlayer.newMix(array);
			sMusicPlayer.volumeMax = 1f;
		}
		GameObject.Find("loaderFinal").GetComponent<loaderFinal>().Hide();
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		// At 292 s the game saves and the bedroom loads. Location and entry are set after Save
		// with the no-save variant, so they are not part of that save.
		if (timer >= 292f)
		{
			_Flags.Save();
			_Flags.SetFlagValueNoSave("location", "dormitorio");
			_Flags.SetFlagValueNoSave("entry", "puerta");
			if ((bool)sMusicPlayer) sMusicPlayer.volumeMax = 0.125f;
			Application.LoadLevel("dormitorio");
		}
	}

	public virtual void Main()
	{
	}
}
