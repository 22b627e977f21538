/*
 * Start shows the fade texture with a target alpha of 0, and each frame Update moves the alpha
 * 1/fadevel of the gap toward fade, so FadeIn clears it and FadeOut covers it.
 */
using UnityEngine;

public class cameraMinigame : MonoBehaviour {
public GameObject fadeTex;
private float fade = 1.0f;
public float fadevel = 25;


private bool state;

public void Start (){
fadeTex.renderer.enabled=true;
FadeIn();
state=true;
}

public void Entry ( string par ){
}

public void Update () {
if(state==true){
var color = fadeTex.renderer.material.color;
color.a += (fade - fadeTex.renderer.material.color.a) / fadevel;
fadeTex.renderer.material.color = color;
}
}

public void FadeIn (){
fade = 0.0f;
}

public void  FadeOut (){
fade = 1.0f;
}
}
