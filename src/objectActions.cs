/*
 * Makes a scene object interactive. It pulses a blue glow and destroys itself when its saved
 * location is not the loaded level. It reports hover to the cursor pointer. On release it either
 * opens the actions wheel or has Alice use the held item. Start must run before the mouse
 * handlers, because it sets sCursorPointer. Messages are sent as slash-separated fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class objectActions : MonoBehaviour
{
	public bool checkLocation = true;
	public GameObject actionsWheel;
	public GameObject objectGlow;
	public GameObject effect;
	public bool actionMouth;
	public bool actionEye;
	public bool actionHand;
	public GameObject actionMouthPosition;
	public GameObject actionEyePosition;
	public GameObject actionHandPosition;
	public GameObject actionUsePosition;
	/// <summary>
	/// Angle in degrees, advanced by 180 per second, so one glow cycle lasts 2 seconds.
	/// </summary>
	private float ang;
	private string objName;
	private string objX;
	private string objY;
	private string objDir;
	private cursorPointer sCursorPointer;

	public virtual void Update ()
	{
		ang += 180 * Time.deltaTime;
		
		if (objectGlow) {
			// The alpha ranges from 0 to 1: ang 0 gives 1, 90 gives 0.5 and 180 gives 0.
			var alpha= 0.5f+Mathf.Cos(Mathf.Deg2Rad * ang) * 0.5f;
			var c = objectGlow.renderer.material.color;
			
			c.a = alpha;
			objectGlow.renderer.material.color = c;
		}
	}

	public virtual void Start ()
	{
		actionsWheel = GameObject.FindGameObjectWithTag("ActionsWheel");
		
		if (effect) {
			var effectPosition = effect.transform.position;
			
			effectPosition.z = -2000;
			effect.transform.position = effectPosition;
		}
		
		if (objectGlow) {
			objectGlow.renderer.enabled = false;
			
			var glowPosition = objectGlow.transform.localPosition;
			
			glowPosition.z = -5;
			objectGlow.transform.localPosition = glowPosition;
			// Color is a struct, so each channel is set by reading the color, changing it and
			// writing it back. The resulting tint is (0, 0.4, 1), with alpha left to Update.
			var c = objectGlow.renderer.material.color;
			
			c.r = 0;
			objectGlow.renderer.material.color = c;
			var c2 = objectGlow.renderer.material.color;
			
			c2.g = 0.4f;
			objectGlow.renderer.material.color = c2;
			var c3 = objectGlow.renderer.material.color;
			
			c3.b = 1;
			objectGlow.renderer.material.color = c3;
		}
		
		// Destroy takes effect at the end of the frame, so the cursor lookup below still runs for
		// a removed object.
		if (checkLocation && _Flags.GetObjectLocation(name) != Application.loadedLevelName) {
			Delete();
		}
		var cursorObject = GameObject.FindGameObjectWithTag("cursorPointer");
		
		sCursorPointer = cursorObject.GetComponent<cursorPointer>();
	}

	public virtual void Delete ()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void MyOnMouseEnter ()
	{
		// Hover sets both "other" and "over" to this object, but exit clears only "other".
		sCursorPointer.SetOther(gameObject);
		sCursorPointer.SetOver(gameObject);
		
		if (effect) {
			effect.SendMessage("ShowEffect");
		}
	}

	public virtual void MyOnMouseExit ()
	{
		sCursorPointer.SetOther(null);
	}

	public virtual IEnumerator MyOnMouseUpAction ()
	{
		var alice = GameObject.FindGameObjectWithTag("Alice");
		var sAlice = alice.GetComponent<Alice>();
		
		// During a minigame the click is ignored, and the cursor is not reset.
		if (sAlice.inMiniGame) {
			yield break;
		}
		alice.SendMessage("MSGStop");
		
		var cursorName = sCursorPointer.GetCursor();
		// An empty cursor name means no item is held, so the actions wheel is offered; otherwise
		// the held item is used.
		if (cursorName == string.Empty) {
			var mouthFlag= "false";
			var eyeFlag= "false";
			var handFlag= "false";
			// If none of the three actions is enabled, nothing opens and only the cursor is reset.
			if (this.actionMouth || this.actionEye || this.actionHand) {
				if (this.actionMouth) {
					mouthFlag = "true";
				}
				if (this.actionEye) {
					eyeFlag = "true";
				}
				if (this.actionHand) {
					handFlag = "true";
				}
				
				yield return new WaitForSeconds(0.125f);
				
				// The fields are: name, x, y, the mouth, eye and hand flags, and then x, y and
				// scale-x for the hand, mouth and eye positions. Note that the positions come in a
				// different order from the flags. Every field ends with "/".
				var message= name + "/" + transform.position.x + "/" + transform.position.y + "/" + mouthFlag + "/" + eyeFlag + "/" + handFlag + "/" + actionHandPosition.transform.position.x + "/" + actionHandPosition.transform.position.y + "/" + actionHandPosition.transform.localScale.x + "/" + actionMouthPosition.transform.position.x + "/" + actionMouthPosition.transform.position.y + "/" + actionMouthPosition.transform.localScale.x + "/" + actionEyePosition.transform.position.x + "/" + actionEyePosition.transform.position.y + "/" + actionEyePosition.transform.localScale.x + "/";
				
				actionsWheel.SendMessage("Open", message);
				
				var waitingAlice = GameObject.FindGameObjectWithTag("Alice").GetComponent<Alice>();
				
				waitingAlice.SetToWait();
			}
		} else {
			var aliceObject = GameObject.FindGameObjectWithTag("Alice");
			// A frozen Alice skips the use, but the cursor is still reset.
			if (!aliceObject.GetComponent<Alice>().freeze) {
				
				yield return new WaitForSeconds(0.125f);
				
				// The fields are: name, the use position's x, y and scale-x, and the cursor name,
				// each followed by "/".
				aliceObject.SendMessage("MSGUse", name + "/" + actionUsePosition.transform.position.x + "/" + actionUsePosition.transform.position.y + "/" + actionUsePosition.transform.localScale.x + "/" + cursorName + "/");
			}
		}
		
		// Reached on both paths, after the 0.125 s wait where one was taken.
		sCursorPointer.ResetCursor();
	}

	public virtual void Main ()
	{
	}

}
