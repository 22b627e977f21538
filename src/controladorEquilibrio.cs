/*
 * Drives a balance minigame. After four seconds, Alice is pushed every frame by the current wind
 * plus the player's mouse or stick input. Wind comes from an ordered list of sets, and climbing
 * past a set's height activates the next one. Each change draws a random wind, passes it to the
 * cloud layers and updates the hair animation. The object's x drifts against the smoothed wind.
 */
using UnityEngine;
using System.Collections;

public enum InputType{mouse,gyro};
public enum WindType{random,left};

[System.Serializable]
public class windChangeClass{
	/// <summary>
	/// Sets the range the wind strength is drawn from, before it is scaled by 1.5.
	/// </summary>
	public Vector2 windMargins = new Vector2 (-20,20);
	/// <summary>
	/// Sets the height Alice must pass to leave this set.
	/// </summary>
	public float lastPosition;
	public WindType windType = WindType.random;
}
public class controladorEquilibrio : MonoBehaviour {
public fakeAlice Alice;
public nubes[] Nubes;
private float windPan;
private float wind;
private InputType inputType = InputType.mouse;

public windChangeClass[] windSets;
private windChangeClass actWindSet;
private int actWindId;

private bool startController;
private Quaternion inverseInitialRotation;
public TutoText tuto;
private float giroAcumulado = 0;
private float lastPosX;
public animation coleta;
/// <summary>
/// Tracks the hair state: 1 light left, 2 light right, 3 strong left, 4 strong right, 0 before any
/// wind.
/// </summary>
private int coletaFSM;
public Transform coletaMirror;
void Start () {
	transform.position = new Vector3(0,0,0);
	
	if(inputType == InputType.gyro){
		inverseInitialRotation = Quaternion.Inverse(Input.gyro.attitude);
		Input.gyro.enabled = true;
	}
	ChangeWindSet();
	// Input is ignored for four seconds; StartController then records the cursor x and shows the
	// tutorial.
	Invoke("StartController",4);
	StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().HideLoadingScreen());
}
public void StartController(){
	lastPosX = Input.mousePosition.x;	
	startController = true;
	StartCoroutine(tuto.ShowTuto());
}
void Update () {
	if(startController){
		// Wind pushes at four times its value every frame. The stick adds 100 times its axis, and
		// the mouse adds 500 times its motion for the frame.
		Alice.Empujar(4 * wind);
		
		if(inputType == InputType.mouse){
			if(_Flags.PadEnabled()){
			
				Alice.Empujar(Input.GetAxis("StickLH") * 100);
				lastPosX = Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos().x;
			}else{
				Alice.Empujar(Input.GetAxis("Mouse X") * 500 );
				lastPosX = Input.mousePosition.x;
			}
		}else if(_Flags.wiimoteEnabled){
			
		}else if(inputType == InputType.gyro){
			Quaternion quatMap = Input.gyro.attitude * inverseInitialRotation;
		}
		
		// The next wind set begins once Alice climbs above the current set's height; the last set,
		// once reached, keeps its wind.
		if( Alice.transform.position.y > actWindSet.lastPosition && actWindSet != windSets[actWindId]) ChangeWindSet();
	}
	// windPan eases toward a tenth of wind, so a wind of 20 draws x toward -2.
	windPan = Mathf.Lerp(windPan, wind * 0.1f, Time.deltaTime);
	Vector3 p = transform.position;
	p.x = -windPan ;
	transform.position = p;
}
public void ChangeWindSet(){
	// The set at the current index becomes active and the index advances, clamped so the last set
	// is reused.
	actWindSet = windSets[actWindId];
	actWindId++;
	actWindId = Mathf.Clamp(actWindId, 0,windSets.Length - 1);
	ChangeWind();
}
public void ChangeWind(){
	// With margins (-20,20), a draw of 10 gives 15. A random set negates it about half the time,
	// and a left set always does.
	wind = 1.5f * Random.Range(actWindSet.windMargins.x, actWindSet.windMargins.y);
	switch(actWindSet.windType){
		case WindType.random:
		if(Random.Range(-1f,1f) < 0) wind = -wind;
		break;
		case WindType.left:
		wind = -wind;
		break;
	}
	foreach(nubes capa in Nubes)
		capa.SetWind(wind);
	StartCoroutine(UpdateAliceColeta());
}
private IEnumerator UpdateAliceColeta(){
	Vector3 s;
	// Beyond magnitude 2 the strong loop plays, after a 1.2-second ending if a strong loop was
	// running the other way; mirror x picks the side. A wind of exactly 0 changes nothing.
	if(wind < -2 && coletaFSM!= 3){
		s = coletaMirror.localScale;
		s.x = -1;
		coletaMirror.localScale = s;
		if(coletaFSM == 4){
			coleta.Play("finaliza_viento_fuerte");
			yield return new WaitForSeconds(1.2f);
		}
		coleta.Play("comienza_viento_fuerte");
		yield return new WaitForSeconds(0.2f);
		coleta.Play("viento_fuerte");
		coletaFSM = 3;
		yield break;	
	}
	if(wind > 2 && coletaFSM!= 4){
		s = coletaMirror.localScale;
		s.x = 1;
		coletaMirror.localScale = s;
		if(coletaFSM == 3){
			coleta.Play("finaliza_viento_fuerte");
			yield return new WaitForSeconds(1.2f);
		}
		coleta.Play("comienza_viento_fuerte");
		yield return new WaitForSeconds(0.2f);
		coleta.Play("viento_fuerte");
		coletaFSM = 4;
		yield break;	
	}
	if(wind < 0 && wind >= -2 && coletaFSM!= 1){
		s = coletaMirror.localScale;
		s.x = -1;
		coletaMirror.localScale = s;
		
		coleta.Play("coleta");
		coletaFSM= 1;
	}else if(wind >0 && wind <= 2 && coletaFSM != 2){
		s = coletaMirror.localScale;
		s.x = 1;
		coletaMirror.localScale = s;
		
		coleta.Play("coleta");
		coletaFSM = 2;
	}
}
public void StopMiniGame(){
	// Leaving marks the minigame unfinished and travels from precipicio to atalayaAzotea.
	_Flags.SetFlagValue("miniGameEquilibrioTerminado","false");
	StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
	StartCoroutine(_Flags.Travel("precipicio","atalayaAzotea"));
}
}
