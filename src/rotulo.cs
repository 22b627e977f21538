using UnityEngine;
using System.Collections;

/// <summary>
/// The sign with the name of the place (its text is a TextObject with one of the rotulo codes).
/// It stays transparent until ShowRotulo fades it in, keeps it for the time asked and fades it
/// out again. The sign and its text each need a DTween.
/// </summary>
[System.Serializable]
public class rotulo : MonoBehaviour
{
	public TextObject texto;
	float fadeTime = 1f;

	public void Start ()
	{
		GetComponent<DTween>().Alpha(0, 0, 0.1f, CurveType.linear);
		texto.GetComponent<DTween>().Alpha(0, 0, 0.1f, CurveType.linear);
	}

	/// <summary>
	/// Fades in for fadeTime, stays t seconds, then fades out for fadeTime. It starts one frame
	/// later, so that when a controller calls it from its own Start, the Start above has already
	/// hidden the sign.
	/// </summary>
	public IEnumerator ShowRotulo (float t)
	{
		yield return null;
		GetComponent<DTween>().Alpha(0, 1, fadeTime, CurveType.smooth);
		texto.GetComponent<DTween>().Alpha(0, 1, fadeTime, CurveType.smooth);
		yield return new WaitForSeconds(fadeTime + t);
		GetComponent<DTween>().Alpha(1, 0, fadeTime, CurveType.smooth);
		texto.GetComponent<DTween>().Alpha(1, 0, fadeTime, CurveType.smooth);
		yield return new WaitForSeconds(fadeTime);
	}
}
