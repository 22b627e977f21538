/*
 * Fades a loading overlay. Start hides it in 0.1 s and stretches its x scale to 1000. ShowLoading
 * and HideLoading fade it in or out over one second.
 */
using UnityEngine;

[System.Serializable]
public class loadingTela : MonoBehaviour
{
	public virtual void Start()
	{
		GetComponent<DTween>().Alpha(1, 0, 0.1f, CurveType.smooth);
		Vector3 scale = transform.localScale;
		scale.x = 1000;
		transform.localScale = scale;
	}

	public virtual void ShowLoading()
	{
		GetComponent<DTween>().Alpha(0, 1, 1, CurveType.smooth);
	}

	public virtual void HideLoading()
	{
		GetComponent<DTween>().Alpha(1, 0, 1, CurveType.smooth);
	}

	public virtual void Main()
	{
	}

}
