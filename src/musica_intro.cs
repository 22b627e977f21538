using UnityEngine;

[System.Serializable]
public class musica_intro : MonoBehaviour {

	private bool _muere = false;

	/// <summary>
	/// Persists across scene loads so the intro music keeps going.
	/// </summary>
	public void Awake () { DontDestroyOnLoad(transform.gameObject); }

	public void Start () { audio.Play(); }

	public void stop () { audio.Stop(); enabled = false; }

	public void Update () {
		if (_muere)
		{
			// Lerp toward zero fades out; below 0.01 the object is destroyed.
			audio.volume = Mathf.Lerp(audio.volume,0, Time.deltaTime);
			if (audio.volume < 0.01f) Destroy(gameObject);
		}
		// Restarts whenever playback stops, but not after stop(), which switches Update off.
		if (! audio.isPlaying)
			audio.Play();
	}

	public void muere () { _muere = true; }

	public void Main () {}
}
