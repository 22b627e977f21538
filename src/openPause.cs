/*
 * Pause button: pressing it sends Open to the pause panel. At start, the optional backdrop fade is
 * set to go from 1 to 0 alpha with zero duration.
 */
using UnityEngine;

[System.Serializable]
public class openPause : MonoBehaviour {
	
	public DTween pausePanel;
	private float showPosY = -375f;
	private float hidePosY = 1200f;
	private float showTime = 0.5f;
	
	public DTween backFade;
	
	void Start(){
		if(backFade)
			backFade.Alpha(1, 0, 0, CurveType.smooth);
	}
	
	public void  MyOnMouseDown () {
		pausePanel.SendMessage("Open");
	}
	
	void  Main () {
	}
}
