using System;
using UnityEngine;

[Serializable]
public class ambientSound : MonoBehaviour
{
	[NonSerialized]
	private static AudioSource _audioPAD;

	public virtual new void Start ()
	{
		// Sound is moved to the origin and copied to a second AudioSource, so both play the same
		// clip at once.
		transform.position = new Vector3(0,0,0);
		(this as Component).audio.Stop();
		_audioPAD = (this as Component).gameObject.AddComponent("AudioSource") as AudioSource;
		_audioPAD.volume = (this as Component).audio.volume;
		_audioPAD.loop = (this as Component).audio.loop;
		_audioPAD.clip = (this as Component).audio.clip;
		_audioPAD.pitch = (this as Component).audio.pitch;
		_audioPAD.Play();
		(this as Component).audio.Play();
	}

	public virtual void Main ()
	{
	}

}
