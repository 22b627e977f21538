using UnityEngine;
using System.Collections;

/// <summary>
/// One sound channel of fxPlayer. It plays one clip at a time through its own AudioSource and
/// turns a new clip down while the last one is still playing, so fxPlayer tries the next channel.
/// The channel is moved to where the sound comes from before it plays.
/// </summary>
[System.Serializable]
public class fxPlayerCanal : MonoBehaviour
{
	/// <summary>
	/// pos places the sound across the screen: -1 the left edge, 0 the centre, 1 the right edge.
	/// Returns false, playing nothing, while the channel is busy.
	/// </summary>
	public virtual bool Play(AudioClip clip, float pos)
	{
		if (audio.isPlaying)
			return false;
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3((pos + 1) * 0.5f * Screen.width, Screen.height * 0.5f, 0));
		audio.clip = clip;
		audio.Play();
		return true;
	}

	/// <summary>
	/// Plays from the position of trans; with no trans the channel goes back to the fxPlayer,
	/// which stands at the origin. Returns false while the channel is busy.
	/// </summary>
	public virtual bool Play(AudioClip clip, Transform trans)
	{
		if (audio.isPlaying)
			return false;
		if (trans != null)
			transform.position = trans.position;
		else
			transform.localPosition = Vector3.zero;
		audio.clip = clip;
		audio.Play();
		return true;
	}

	/// <summary>
	/// Same as Play, but the clip repeats until StopLoop; the channel stays busy all that time.
	/// </summary>
	public virtual bool PlayLoop(AudioClip clip, Transform trans)
	{
		if (!Play(clip, trans))
			return false;
		audio.loop = true;
		return true;
	}

	/// <summary>
	/// Stops whatever the channel plays, loop or not, and frees it.
	/// </summary>
	public virtual void StopLoop()
	{
		audio.Stop();
		audio.loop = false;
	}
}
