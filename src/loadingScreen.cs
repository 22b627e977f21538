/*
 * Runs a loading overlay that survives scene loads: ShowLoadingScreen enables its cameras and
 * fades the background, cat and a wrapped random tip in, and HideLoadingScreen fades them out and
 * turns the cameras off a second later. FadeIn and FadeOut fade only the background for plain
 * transitions, and FadeOut leaves the cameras on unless destroy is true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class loadingScreen : MonoBehaviour {
	
	private string[] tips = new string[] {"Hola"};
	public TextMesh tipText;
	
	public DTween cat;
	private Vector3 initScale = new Vector3(160, 160, 0);
	
	public Camera[] cameras;
	
	public int maxLineSize=60;
	
	public void Awake () {
		DontDestroyOnLoad(gameObject);
		
		transform.localScale = initScale;
		// Parent of Background
		DontDestroyOnLoad(transform.parent.gameObject);
	}
	
	public IEnumerator ShowLoadingScreen () {
		for (int i=0; i < cameras.Length; i++)
			cameras[i].enabled = true;
		
		GetComponent<DTween>().Alpha(0,1,1,CurveType.smooth);
		cat.Alpha(0,1,1,CurveType.smooth);
		tipText.gameObject.GetComponent<DTween>().Alpha(0,1,1,CurveType.smooth);
		
		tipText.text = CuadrarTexto(LangManager.GetRandomTip());
		
		yield return new WaitForSeconds (1);
	}
	
	public IEnumerator HideLoadingScreen() {
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<DTween>().Alpha(1,0,1,CurveType.quad);
		// The cat fades slightly faster, finishing before the one-second wait below ends.
		cat.Alpha(1,0,0.8f,CurveType.quad);
		tipText.gameObject.GetComponent<DTween>().Alpha(1,0,1,CurveType.quad);
		
		yield return new WaitForSeconds (1);
		for (int i=0; i < cameras.Length; i++)
			cameras[i].enabled = false;
		tipText.text="";
	}
	
	// Called for fade transitions
	public IEnumerator FadeOut(bool destroy) {
		yield return new WaitForSeconds (0.5f);

		GetComponent<DTween>().Alpha(1,0,1,CurveType.quad);
		
		yield return new WaitForSeconds (1);
		if (destroy) {
			for (int i=0; i < cameras.Length; i++)
				cameras[i].enabled = false;
		}
	}
	
	public void FadeIn () {
		for (int i=0; i < cameras.Length; i++)
			cameras[i].enabled = true;
		
		GetComponent<DTween>().Alpha(0,1,1,CurveType.smooth);
	}
	
	public void Main () {}
	
	/// <summary>
	/// The tip wrapped at maxLineSize.
	/// </summary>
	public string CuadrarTexto(string s) {
		return LangManager.CuadrarTexto(s, maxLineSize);
	}
}
