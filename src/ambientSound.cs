/*
 * Moves the object to the origin and plays its clip twice at once: on the existing source and on a
 * copy added with the same settings. The copy is stored in a static field.
 */
using System;
using UnityEngine;

[Serializable]
public class ambientSound : MonoBehaviour
{
	[NonSerialized]
	private static AudioSource _audioPAD;

	public virtual void Start ()
	{
		transform.position = new Vector3(0,0,0);
		audio.Stop();
		_audioPAD = gameObject.AddComponent<AudioSource>();
		_audioPAD.volume = audio.volume;
		_audioPAD.loop = audio.loop;
		_audioPAD.clip = audio.clip;
		_audioPAD.pitch = audio.pitch;
		_audioPAD.Play();
		audio.Play();
	}

	public virtual void Main ()
	{
	}

}
