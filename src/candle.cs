/*
 * Drives the maze candle, which follows Alice, shrinks and jitters more as the shared timer in
 * laberintoManager grows, then flickers a fade sprite to opaque once that timer passes its total.
 * Update advances the timer only while Alice is not frozen, picks random tilt targets, eases
 * toward them and rebuilds scale and position every frame. Four seconds past the total, EndGame
 * freezes Alice, updates Pereza conversation flags, waits two seconds and travels to the bedroom,
 * setting fin so Update stops.
 */
using UnityEngine;

using System;

using System.Collections;


[Serializable]
public class candle : MonoBehaviour {
	public float yOffset = 200;
	public GameObject fade;
	public float time;
	
	private GameObject alice;
	private Alice sAlice;
	private bool aliceParada;
	
	private float initScale;
	
	private Vector2 tiltScale;
	private Vector2 tiltPosition;
	
	private Vector2 dtiltScale;
	private Vector2 dtiltPosition;
	
	private float fadeAng;
	private float fadeRad;
	
	private bool fin;
	
	private bool ended;
	
	public virtual void Start () {
		print("* >>>>>>>> "+Application.loadedLevelName);
		alice = GameObject.Find("Alice");
		sAlice = alice.GetComponent<Alice>();
		Vector3 pos = transform.position;
		// Pushes the candle to z -2000 so it draws in front; the fade sprite starts enabled but
		// fully transparent.
		pos.z = -2000;
		transform.position = pos;
		fade.GetComponent<SpriteRenderer>().enabled = true;
		Color fadeColor = fade.GetComponent<SpriteRenderer>().color;
		fadeColor.a = 0;
		fade.GetComponent<SpriteRenderer>().color = fadeColor;
		// The base size comes from the x scale; later frames overwrite x with base plus tilt.
		initScale = transform.localScale.x; 
	}
	
	public virtual void  Update (){
		if(fin)
			return;
		
		if(!sAlice.freeze) { 
			// The timer is static, so it keeps running across maze scenes; freezing Alice pauses
			// the candle.
			laberintoManager.laberintoCandleTime += Time.deltaTime;
			time = laberintoManager.laberintoCandleTime; 
		}
	
		// The chance of a new scale target grows with time: with the default total of 90 it is
		// 10/90 per frame at t=0 and 40/90 at t=60, and the target shrinks x by up to t/20 (3 at
		// t=60).
		if(UnityEngine.Random.Range(0,laberintoManager.laberintoCandleTotalTime) < 10+laberintoManager.laberintoCandleTime/2) {
			var scaleTiltRange = laberintoManager.laberintoCandleTime/20;
			dtiltScale.x = UnityEngine.Random.Range(-scaleTiltRange, 0); 
		} 
		if(UnityEngine.Random.Range(0,laberintoManager.laberintoCandleTotalTime) < 10+laberintoManager.laberintoCandleTime/4) {
			// Position jitter reaches ±(1+t/4) horizontally and ±(2+t/2) vertically, e.g. ±16 and
			// ±32 at t=60.
			var positionTiltRangeX = 1 + laberintoManager.laberintoCandleTime/4;
			var positionTiltRangeY = 2 + laberintoManager.laberintoCandleTime/2;
			dtiltPosition.x = UnityEngine.Random.Range(-positionTiltRangeX, positionTiltRangeX); 
			dtiltPosition.y = UnityEngine.Random.Range(-positionTiltRangeY, positionTiltRangeY);
		} 
		if(laberintoManager.laberintoCandleTime > laberintoManager.laberintoCandleTotalTime) {
			if(aliceParada != true){
				aliceParada = true;
				StartCoroutine(sAlice.ParseApagonVela());
			}
			// fadeRad grows 0.25 per second, so the flicker lasts four seconds, matching the
			// total+4 end trigger; the cosine of an angle that moves faster each frame makes alpha
			// pulse while its amplitude climbs toward 1.
			if(fadeRad < 1f) {
				fadeAng += UnityEngine.Random.Range(25,50) * fadeRad;
				fadeRad += 0.25f * Time.deltaTime;
				var alpha = Mathf.Cos(fadeAng*Mathf.Deg2Rad) * fadeRad;
				Color fadeColor = fade.GetComponent<SpriteRenderer>().color;
				fadeColor.a = alpha;
				fade.GetComponent<SpriteRenderer>().color = fadeColor;
			} 
			else {
				Color fadeColor = fade.GetComponent<SpriteRenderer>().color;
				fadeColor.a = 1f;
				fade.GetComponent<SpriteRenderer>().color = fadeColor;
			}
		}
		// This fires every frame past the limit; the ended flag makes repeat EndGame calls return
		// at once.
		if(laberintoManager.laberintoCandleTime > laberintoManager.laberintoCandleTotalTime+4){
			StartCoroutine(EndGame());
		}
		
		// Each frame closes a quarter of the gap to the random targets, smoothing the jumps.
		tiltScale.x = tiltScale.x + (dtiltScale.x-tiltScale.x) / 4;

		tiltPosition.x = tiltPosition.x + (dtiltPosition.x-tiltPosition.x) / 4;
		tiltPosition.y = tiltPosition.y + (dtiltPosition.y-tiltPosition.y) / 4;
				
		// Base scale falls linearly to two thirds at the total: initScale 3 at t=45 of 90 gives 3
		// - 0.5*1 = 2.5. It is parked in z, then x gets base plus tilt and y copies x.
		var baseScale = initScale - ((laberintoManager.laberintoCandleTime/laberintoManager.laberintoCandleTotalTime)*(initScale/3));
		Vector3 scale = transform.localScale;
		scale.z = baseScale;
		transform.localScale = scale;
		
		
		scale = transform.localScale;
		scale.x = transform.localScale.z + tiltScale.x;
		transform.localScale = scale;
		scale = transform.localScale;
		scale.y = transform.localScale.x;
		transform.localScale = scale;
		
		Vector3 pos = transform.position;
		pos.x = alice.transform.position.x + tiltPosition.x;
		transform.position = pos;
		pos = transform.position;
		pos.y = alice.transform.position.y + yOffset + tiltPosition.y;
		transform.position = pos;
	}
	
	public IEnumerator EndGame() {
		if(ended) yield break;
		ended = true;
		print(" F23 : "+_Flags.GetPerezaFlag(23)+" F24 : "+_Flags.GetPerezaFlag(24)+" F25 : "+_Flags.GetPerezaFlag(25));
		print(" P23 : "+_Flags.GetConversationFlag(TalkerId.Pereza, 23)+" P24 : "+_Flags.GetConversationFlag(TalkerId.Pereza, 24)+" P25 : "+_Flags.GetConversationFlag(TalkerId.Pereza, 25));
		alice.GetComponent<Alice>().Freeze();
		// The checks read whether a talk was read (GetPerezaFlag), which these sets do not
		// change: a failure opens 23, then 24 once 23 was read, then 25 once 24 was read.
		if(_Flags.GetPerezaFlag(23) == "0") _Flags.SetConversationFlag(TalkerId.Pereza, 23, 1);
		if(_Flags.GetPerezaFlag(23) == "1") {
			_Flags.SetConversationFlag(TalkerId.Pereza, 24, 1);
			_Flags.SetConversationFlag(TalkerId.Pereza, 23, 3);
		}
		if(_Flags.GetPerezaFlag(24) == "1") {
			_Flags.SetConversationFlag(TalkerId.Pereza, 25, 1);
			_Flags.SetConversationFlag(TalkerId.Pereza, 24, 3);	
		}
		yield return new WaitForSeconds(2);
			
		PlayerPrefs.SetInt("DormitorioOrigen", 2);
		fin = true;
		StartCoroutine(_Flags.Travel("cama", "dormitorio"));
		
	}
}
