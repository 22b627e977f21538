using UnityEngine;
using System.Collections;

/// <summary>
/// The hint lectern (the book plant). It stays out of sight until progress in the game brings it
/// out with Show; from then on the flag "atril_" + atrilId (atril_0 … atril_15) keeps it in its
/// place on every load. Its hint is the TextObject texto (the code of the place, or atril for the
/// first one), shown for a while by Show and each time Alice looks at it.
/// </summary>
[System.Serializable]
public class atril : MonoBehaviour
{
	public int atrilId;
	public TextObject texto;
	public float tiempoTexto = 6f;
	float showTime = 1f;
	float fadeTime = 0.5f;
	Vector3 escala;
	bool fuera;

	/// <summary>
	/// Keeps the scale the scene gives it; a lectern not brought out yet is shrunk to nothing and
	/// cannot be clicked. The text starts transparent.
	/// </summary>
	public void Start ()
	{
		escala = transform.localScale;
		texto.GetComponent<DTween>().Alpha(0, 0, 0.1f, CurveType.linear);
		fuera = _Flags.GetFlagValue("atril_" + atrilId) == "true";
		if (!fuera)
		{
			transform.localScale = new Vector3(0, 0, 0);
			GetComponent<Collider2D>().enabled = false;
		}
	}

	/// <summary>
	/// Brings the lectern out (once: it grows to its size and is saved as out), then shows its
	/// hint.
	/// </summary>
	public IEnumerator Show ()
	{
		if (!fuera)
		{
			fuera = true;
			_Flags.SetFlagValue("atril_" + atrilId, "true");
			GetComponent<DTween>().Scale(new Vector3(0, 0, 0), escala, showTime, CurveType.smooth);
			yield return new WaitForSeconds(showTime);
			GetComponent<Collider2D>().enabled = true;
		}
		yield return StartCoroutine(ShowText());
	}

	/// <summary>
	/// Fades the hint in, keeps it tiempoTexto seconds and fades it out.
	/// </summary>
	public IEnumerator ShowText ()
	{
		DTween tween = texto.GetComponent<DTween>();
		tween.Alpha(0, 1, fadeTime, CurveType.smooth);
		yield return new WaitForSeconds(fadeTime + tiempoTexto);
		tween.Alpha(1, 0, fadeTime, CurveType.smooth);
		yield return new WaitForSeconds(fadeTime);
	}
}
