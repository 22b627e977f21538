/*
 * A radial menu of three action buttons (eye, mouth, hand) that Open places at a spot read from a
 * slash-separated string and then animates. Each frame, Update grows the wheel, turns it into
 * place and eases it toward the main camera, until state becomes "wait". Close sets state to
 * "close", after which Update shrinks the wheel back to where it opened and parks it off-screen.
 * The block object is full size while the wheel is in use and collapsed when it is hidden. CanEye,
 * CanHand and CanMouth report which buttons the last Open enabled.
 */
using UnityEngine;
using UnityScript.Lang;

public class actionsWheel : MonoBehaviour {
public GameObject actionEye;
public GameObject actionEyeEnabled;
public GameObject actionEyeDisabled;
public GameObject actionHand;
public GameObject actionHandEnabled;
public GameObject actionHandDisabled;
public GameObject actionMouth;
public GameObject actionMouthEnabled;
public GameObject actionMouthDisabled;
public GameObject actions;
public GameObject block;
public string state="";
private float ang;
private Vector2 positionOpen;
private Vector2 positionClose;

// Use this for initialization
public void  Start (){
// Starts hidden: the wheel has zero scale and sits at x = -1000000, and ang 180 makes the first
// opening turn the buttons half a circle.
var tempScale = actions.transform.localScale;
tempScale.x=0;
actions.transform.localScale = tempScale;
tempScale = actions.transform.localScale;
tempScale.y=0;
actions.transform.localScale = tempScale;
block.transform.localScale=new Vector3(0,0,0);
var tempPos = transform.position;
tempPos.x = -1000000;
transform.position = tempPos;
ang=180;
}

// Update is called once per frame
public void  Update (){
// The buttons sit 120 degrees apart on a circle of radius 150, and +90 puts the eye on top. At ang
// 0 the eye is at (0,150), the mouth at (-129.9,-75) and the hand at (129.9,-75).
var angEye =(ang+90)*Mathf.Deg2Rad;
var angMouth =(ang+90+120)*Mathf.Deg2Rad;
var angHand =(ang+90+240)*Mathf.Deg2Rad;
var localPos = actionEye.transform.localPosition;
localPos.x=Mathf.Cos(angEye)*150;
actionEye.transform.localPosition = localPos;
localPos = actionEye.transform.localPosition;
localPos.y=Mathf.Sin(angEye)*150;
actionEye.transform.localPosition = localPos;
localPos = actionMouth.transform.localPosition;
localPos.x=Mathf.Cos(angMouth)*150;
actionMouth.transform.localPosition = localPos;
localPos = actionMouth.transform.localPosition;
localPos.y=Mathf.Sin(angMouth)*150;
actionMouth.transform.localPosition = localPos;
localPos = actionHand.transform.localPosition;
localPos.x=Mathf.Cos(angHand)*150;
actionHand.transform.localPosition = localPos;
localPos = actionHand.transform.localPosition;
localPos.y=Mathf.Sin(angHand)*150;
actionHand.transform.localPosition = localPos;
// At 60 fps deltaTime is 1/60 and speed is 10, so each step covers a tenth of the remaining gap.
// At 30 fps speed is 5, so each step covers a fifth.
var speed=10/(Time.deltaTime*60);
if(state=="open"){
var scale = actions.transform.localScale;
// Y copies x so the wheel grows evenly, while the angle eases to 0 and the position eases toward
// the main camera.
scale.x+=(1-actions.transform.localScale.x)/speed;
actions.transform.localScale = scale;
scale = actions.transform.localScale;
scale.y=actions.transform.localScale.x;
actions.transform.localScale = scale;
ang+=(0-ang)/speed;
var openPos = transform.position;
openPos.x+=(Camera.main.transform.position.x-transform.position.x)/speed;
transform.position = openPos;
openPos = transform.position;
openPos.y+=(Camera.main.transform.position.y-transform.position.y)/speed;
transform.position = openPos;
// This easing never reaches 1, so at 0.99 the scale snaps to exactly 1 and "wait" ends the
// animation, leaving the angle and position wherever they got to.
if(actions.transform.localScale.x>0.99f){
scale = actions.transform.localScale;
scale.x=1;
actions.transform.localScale = scale;
scale = actions.transform.localScale;
scale.y=1;
actions.transform.localScale = scale;
state="wait";
}
}
else if(state=="close"){
// Closing runs the same easing in reverse: scale toward 0, angle back to 180 and position back to
// positionClose.
var scale = actions.transform.localScale;
scale.x+=(0-actions.transform.localScale.x)/speed;
actions.transform.localScale = scale;
scale = actions.transform.localScale;
scale.y=actions.transform.localScale.x;
actions.transform.localScale = scale;
ang+=(180-ang)/speed;
var xpos = transform.position.x;
xpos = xpos+((positionClose.x-transform.position.x)/speed);
var closePos = transform.position;
closePos.x = xpos;
transform.position = closePos;
var ypos = transform.position.y;
ypos = ypos+((positionClose.y-transform.position.y)/speed);
closePos = transform.position;
closePos.y = ypos;
transform.position = closePos;
// State stays "close" after this, so these steps keep running every frame until Open is called
// again.
if(actions.transform.localScale.x<0.01f){
var pos = transform.position;
pos.x = -1000000;
transform.position = pos;
block.transform.localScale=new Vector3(0,0,0);
}
}
}

public void  Open ( string par ){
// Shows block at full size and calls StopWalking on the object named "Alice" before the wheel
// opens.
block.transform.localScale=new Vector3(1,1,1);
GameObject.Find("Alice").GetComponent<Alice>().StopWalking();
// Fields: 0 is the id, 1–2 the opening x and y, and 3–5 the flags for mouth, eye and hand. After
// them come x/y/w triples for hand (6–8), mouth (9–11) and eye (12–14). Fewer than 15 fields makes
// an index throw.
var fields = par.Split(("/")[0]);
var id=fields[0];
var xh=fields[6];
var yh=fields[7];
var wh=fields[8];
var xmo=fields[9];
var ymo=fields[10];
var wmo=fields[11];
var xe=fields[12];
var ye=fields[13];
var we=fields[14];

var posX = UnityBuiltins.parseFloat(fields[1]);
var openPos = transform.position;
openPos.x = posX;
transform.position = openPos;
var posY = UnityBuiltins.parseFloat(fields[2]);
openPos = transform.position;
openPos.y = posY;
transform.position = openPos;

// Saving the opening spot gives the close animation its target.
positionClose.x = transform.position.x;
positionClose.y = transform.position.y;


// Only the exact string "true" enables a button. An enabled button is sent SetObj with
// "id/x/y/w/", while any other value shows the disabled sprite and turns the collider off.
if(fields[3]=="true"){
actionMouthEnabled.renderer.enabled=true;
actionMouthDisabled.renderer.enabled=false;
actionMouth.collider2D.enabled=true;
actionMouth.SendMessage("SetObj",id+"/"+xmo+"/"+ymo+"/"+wmo+"/");
}
else{
actionMouthEnabled.renderer.enabled=false;
actionMouthDisabled.renderer.enabled=true;
actionMouth.collider2D.enabled=false;
}
if(fields[4]=="true"){
actionEyeEnabled.renderer.enabled=true;
actionEyeDisabled.renderer.enabled=false;
actionEye.collider2D.enabled=true;
actionEye.SendMessage("SetObj",id+"/"+xe+"/"+ye+"/"+we+"/");
}
else{
actionEyeEnabled.renderer.enabled=false;
actionEyeDisabled.renderer.enabled=true;
actionEye.collider2D.enabled=false;
}
if(fields[5]=="true"){
actionHandEnabled.renderer.enabled=true;
actionHandDisabled.renderer.enabled=false;
actionHand.collider2D.enabled=true;
actionHand.SendMessage("SetObj",id+"/"+xh+"/"+yh+"/"+wh+"/");
}
else{
actionHandEnabled.renderer.enabled=false;
actionHandDisabled.renderer.enabled=true;
actionHand.collider2D.enabled=false;
}
state="open";
}

public bool  CanEye (){
return actionEye.collider2D.enabled;
}

public bool  CanHand (){
return actionHand.collider2D.enabled;
}

public bool  CanMouth (){
return actionMouth.collider2D.enabled;
}

/// <summary>
/// Only changes state; Update does the shrinking.
/// </summary>
public void  Close (){
state="close";
}
}
