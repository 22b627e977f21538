/*
 * On release, starts an alpha tween on backFade when one is assigned, plays sonidosFX through
 * fxPlayer and sends Close to the panel.
 */
using UnityEngine;


public class closePanel : MonoBehaviour {
public GameObject panel;
public DTween backFade;
public AudioClip sonidosFX;
public AudioClip sonidosSacarMenu;

private fxPlayer _fxPlayer;

public void Start () {
_fxPlayer = GameObject.Find("_fxPlayer").GetComponent<fxPlayer>();
}

public void MyOnMouseUp () {
	if(backFade){backFade.Alpha(1.0f,0,0,CurveType.smooth);}
	fxPlayer.Play(sonidosFX);
	panel.SendMessage("Close");
}
}
