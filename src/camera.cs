/*
 * Drives the scene camera. Entry places it inside scrollMin/scrollMax and sets state, and until
 * then Update does nothing. Each frame, Update fades the top and bottom cinematic bars in while
 * Alice's freeze flag is set and out otherwise, eases the camera toward followObject, and shifts
 * ol against that motion. Travel, RestoreCamera and the DTween methods change what is followed or
 * hand the x position to a tween. The class also moves a box between fixed offsets, runs
 * loading-screen coroutines and shows a notice, one at a time, that slides down for four seconds.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;

public class camera : MonoBehaviour {
//VARIABLES
public GameObject fadeTex;
private float fade=0.0f;
public float fadevel=25;
public GameObject cine_up;
public GameObject cine_down;
private float cine_fade=0.0f;
public float cine_fadevel=25;
public GameObject inventory;
public Vector2 scrollMin;
public Vector2 scrollMax;
private float scrollVel=150;
private Alice sAlice;
public bool follow=true;
public GameObject followObject;
public Camera tvCamera;
public GameObject musicManager;
public Transform ol;
private bool state;
public bool startFading=true;
private Vector2 travelDest;
public bool preloader=false;
public loadingScreen loadingScr;
private float invMoveTime=0.2f;
private Vector2 boxPositions=new Vector2(0,200);
public Transform box;

//sistema de avisos
public DTween avisoObj;
public TextMesh avisoTxt;
private bool avisoShowing=false;
private float tempPosAviso;
public AudioClip[] sonidosFX;
private fxPlayer _fxPlayer;
private bool wiimoteOn=false;
public DTween miraMandoAviso;

public bool avisoShown;


public void Awake() {
}

public void Start () {
// With preloader set, Start skips every lookup here, and Update also returns at once.
if(preloader)return;
loadingScr=GameObject.Find("loadingScreen").GetComponent<loadingScreen>();
if(loadingScr==null)print("* INIT ALERT * : Loading screen not found");
// FadeIn uses loadingScr, so it must run after the lookup.
if(startFading)FadeIn();
followObject=GameObject.FindGameObjectWithTag("Alice");
sAlice=followObject.GetComponent<Alice>();
if(GameObject.Find("box"))box=GameObject.Find("box").transform;
_fxPlayer = GameObject.Find("_fxPlayer").GetComponent<fxPlayer>();
}

public void SetSpeed (float _newSpeed){
scrollVel=_newSpeed;
}

public void Entry ( string par ) {
// par is "x/y", and each value is clamped, so with scrollMax.x 2000 the input "2500/100" gives x
// 2000.
var _par=par.Split(("/")[0]);
var new_posX = UnityBuiltins.parseFloat(_par[0]);
var new_posY = UnityBuiltins.parseFloat(_par[1]);
if(new_posX<scrollMin.x)new_posX=scrollMin.x;
if(new_posX>scrollMax.x)new_posX=scrollMax.x;
if(new_posY<scrollMin.y)new_posY=scrollMin.y;
if(new_posY>scrollMax.y)new_posY=scrollMax.y;
var entryPos=transform.position;
entryPos.x=new_posX;
transform.position=entryPos;
entryPos=transform.position;
entryPos.y=new_posY;
transform.position=entryPos;
state=true;
}

public void Travel ( string _name ){
follow=true;
followObject=GameObject.Find(_name);
}

public void Travel ( string _name , int _speed){
follow=true;
SetSpeed(_speed);
followObject=GameObject.Find(_name);
}

/// <summary>
/// Clearing follow stops Update from overriding the tween until Travel, RestoreCamera or
/// RestoreCameraToAlice sets it again.
/// </summary>
public void TravelToPos ( float _posX, float _time, CurveType curve){
follow=false;
GetComponent<DTween>().PositionX(transform.position.x,_posX,_time,curve);
}

/// <summary>
/// Tweens to Alice's x as it was at the call, waits _time, then resumes following the current
/// followObject, which this method does not change.
/// </summary>
public IEnumerator RestoreCameraToAlice ( float _time ){
follow=false;
var _posX = GameObject.FindGameObjectWithTag("Alice").transform.position.x;
GetComponent<DTween>().PositionX(transform.position.x,_posX,_time,CurveType.smooth);
yield return new WaitForSeconds(_time);
follow=true;
}

public void RestoreCamera () {
follow=true;
followObject=GameObject.FindGameObjectWithTag("Alice");
SetSpeed(150);
}

public void Update () {
if(preloader)return;
if(state==true){
if(sAlice != null && sAlice.freeze == true){
// Each frame the alpha moves 1/cine_fadevel of the gap, not scaled by deltaTime. With fadevel 25
// it goes from 0 to 0.04 in one frame, and the bottom bar copies the top bar's alpha.
float upAlpha = cine_up.renderer.material.color.a + (1.0f - cine_up.renderer.material.color.a) / cine_fadevel;
var upColor = cine_up.renderer.material.color;
upColor.a=upAlpha;
cine_up.renderer.material.color=upColor;
float downAlpha = cine_up.renderer.material.color.a;
var downColor = cine_down.renderer.material.color;
downColor.a=downAlpha;
cine_down.renderer.material.color=downColor;
}else{
float upAlpha = cine_up.renderer.material.color.a + (0 - cine_up.renderer.material.color.a) / cine_fadevel;
var upColor = cine_up.renderer.material.color;
upColor.a=upAlpha;
cine_up.renderer.material.color=upColor;
float downAlpha = cine_up.renderer.material.color.a;
var downColor = cine_down.renderer.material.color;
downColor.a=downAlpha;
cine_down.renderer.material.color=downColor;
}
var speed=scrollVel/(Time.deltaTime*60);
float posX = transform.position.x;
// Without a followed object, posX stays at the camera x, so ol gets no shift.
float posY = 0;
if(follow&&followObject!=null){
posX=followObject.transform.position.x;
posY=followObject.transform.position.y;
// The target is clamped to the scroll bounds, then the camera moves 1/scrollVel of the gap each
// frame, so a gap of 300 with scrollVel 150 gives a step of 2.
if(posX<scrollMin.x)posX=scrollMin.x;
if(posX>scrollMax.x)posX=scrollMax.x;
if(posY<scrollMin.y)posY=scrollMin.y;
if(posY>scrollMax.y)posY=scrollMax.y;
var xpos = transform.position.x;
xpos = xpos+((posX-transform.position.x)/scrollVel);
var followPos = transform.position;
followPos.x = xpos;
transform.position = followPos;
var ypos = transform.position.y;
ypos = ypos+((posY-transform.position.y)/scrollVel);
followPos = transform.position;
followPos.y = ypos;
transform.position = followPos;
}
// Uses the gap left after the camera moved: a gap of 300 leaves 298, so ol moves by about -1.987.
if(ol!=null){
var olPos = ol.position;
olPos.x-=(posX-transform.position.x)/scrollVel;
ol.position = olPos;
}
}
}

public void FadeIn (){
// FadeOut waits 0.5 s before showing the loading screen and sends BajaVolumen to musicManager.
StartCoroutine(loadingScr.HideLoadingScreen());
}

public IEnumerator  FadeOut() {
yield return new WaitForSeconds(0.5f);
StartCoroutine(loadingScr.ShowLoadingScreen());
musicManager.SendMessage("BajaVolumen");
}

/// <summary>
/// These only set cine_fade and print it; Update drives the bars from Alice's freeze flag.
/// </summary>
public void CineFadeIn (){
cine_fade=1;
print("fade "+cine_fade);
}

public void CineFadeOut (){
cine_fade=0.0f;
print("fade "+cine_fade);
}

/// <summary>
/// All three box methods add 1256.894 to x: ShowBox gives 1256.894, HideBox gives 1456.894 and
/// UpdateBoxPosition gives _nPos + 1256.894.
/// </summary>
public void ShowBox () {
var boxPos = box.position;
boxPos.x = boxPositions.x + 1256.894f;
box.position = boxPos;
}

public void UpdateBoxPosition(float _nPos){
var boxPos = box.position;
boxPos.x = _nPos + 1256.894f;
box.position = boxPos;
}

public void HideBox () {
var boxPos = box.position;
boxPos.x = boxPositions.y + 1256.894f;
box.position = boxPos;
}
//sistema de avisos
public void ShowAviso (string _text,int soundId) {
// Ignored while a notice is up or if avisoObj or avisoTxt is missing. A negative soundId plays no
// sound, and any other value indexes sonidosFX.
if(avisoShowing == true)return;
if(avisoObj != null && avisoTxt != null){
	// Matching LangManager's wiimote notices sets or clears wiimoteOn.
	if(_text == LangManager.avisoWiimoteOn)wiimoteOn = true;
	if(_text == LangManager.avisoWiimoteOff)wiimoteOn = false;
	avisoShowing = true;
	tempPosAviso= avisoObj.transform.position.y;
	avisoTxt.text= _text;
	avisoObj.PositionY(tempPosAviso,tempPosAviso-110,0.5f,CurveType.smoother);
	if(soundId >= 0){
		fxPlayer.Play(sonidosFX[soundId]);
	}
	// After 4 seconds the notice slides back up 110 units; a new notice is allowed once it is up.
	Invoke("HideAviso",4f);
	Invoke("RestoreAviso",4.5f);
}
}
private void HideAviso (){
avisoObj.PositionY(tempPosAviso-110,tempPosAviso,0.5f,CurveType.smoother);
}

private void RestoreAviso (){
avisoShowing = false;
}

public void ShowAvisoMando () {
if(wiimoteOn == true){
}
}
public void HideAvisoMando () {
if(wiimoteOn == true){
}
}
}
