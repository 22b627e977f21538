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
	private float ang;
	private string objName;
	private string objX;
	private string objY;
	private string objDir;
	private cursorPointer sCursorPointer;

	public virtual new void Update ()
	{
		// Glow alpha cycles 0..1..0 every two seconds: 180 degrees per second through a cosine,
		// mapped to 0.5 + cos * 0.5.
		ang += 180 * Time.deltaTime;
		
		if (objectGlow) {
			var ang2= 0.5f+Mathf.Cos(Mathf.Deg2Rad * ang) * 0.5f;
			var c = objectGlow.renderer.material.color;
			
			c.a = ang2;
			objectGlow.renderer.material.color = c;
		}
	}

	public virtual new void Start ()
	{
		actionsWheel = GameObject.FindGameObjectWithTag("ActionsWheel");
		
		if (effect) {
			// Effect is pushed to z -2000 and the glow to local z -5, fixing their depth relative
			// to the rest of the scene.
			var z_position= -2000;
			var v = effect.transform.position;
			
			v.z = z_position;
			effect.transform.position = v;
		}
		
		if (objectGlow) {
			// Glow starts hidden and tinted to r 0, g 0.4, b 1; Update only changes its alpha.
			objectGlow.renderer.enabled = false;
			
			var objectglowZ= -5;
			var v2 = objectGlow.transform.localPosition;
			
			v2.z = objectglowZ;
			objectGlow.transform.localPosition = v2;
			var r = 0;
			var c = objectGlow.renderer.material.color;
			
			c.r = r;
			objectGlow.renderer.material.color = c;
			var g = 0.4f;
			var c2 = objectGlow.renderer.material.color;
			
			c2.g = g;
			objectGlow.renderer.material.color = c2;
			var b = 1;
			var c3 = objectGlow.renderer.material.color;
			
			c3.b = b;
			objectGlow.renderer.material.color = c3;
		}
		
		// An object whose recorded location is not the current level removes itself from the
		// scene.
		if (checkLocation && _Flags.GetObjectLocation(name) != Application.loadedLevelName) {
			Delete();
		}
		var obj = GameObject.FindGameObjectWithTag("cursorPointer");
		
		sCursorPointer = obj.GetComponent("cursorPointer") as cursorPointer;
	}

	public virtual void Delete ()
	{
		UnityEngine.Object.Destroy((this as Component).gameObject);
	}

	public virtual new void MyOnMouseEnter ()
	{
		sCursorPointer.SetOther((this as Component).gameObject);
		sCursorPointer.SetOver((this as Component).gameObject);
		
		if (effect) {
			effect.SendMessage("ShowEffect");
		}
	}

	public virtual new void MyOnMouseExit ()
	{
		sCursorPointer.SetOther(null);
	}

	/// <summary>
	/// Ignored while Alice is in a minigame; otherwise she is stopped before any action.
	/// </summary>
	public virtual new IEnumerator MyOnMouseUpAction ()
	{
		var alice = GameObject.FindGameObjectWithTag("Alice");
		var sAlice = (Alice) alice.GetComponent("Alice");
		
		if (sAlice.inMiniGame) {
			yield break;
		}
		alice.SendMessage("MSGStop");
		
		var cursorName = sCursorPointer.GetCursor();
		// An empty cursor means no item is held, so the action wheel opens, but only when at least
		// one action is enabled.
		if (cursorName == string.Empty) {
			var amo= "false";
			var ae= "false";
			var ah= "false";
			if (this.actionMouth || this.actionEye || this.actionHand) {
				if (this.actionMouth) {
					amo = "true";
				}
				if (this.actionEye) {
					ae = "true";
				}
				if (this.actionHand) {
					ah = "true";
				}
				
				yield return new WaitForSeconds(0.125f);
				
				// Slash-separated message: name, x, y, the three action flags, then x, y and scale
				// x for the hand, mouth and eye positions; all three position objects must be
				// assigned.
				var objo= name + "/" + transform.position.x + "/" + transform.position.y + "/" + amo + "/" + ae + "/" + ah + "/" + actionHandPosition.transform.position.x + "/" + actionHandPosition.transform.position.y + "/" + actionHandPosition.transform.localScale.x + "/" + actionMouthPosition.transform.position.x + "/" + actionMouthPosition.transform.position.y + "/" + actionMouthPosition.transform.localScale.x + "/" + actionEyePosition.transform.position.x + "/" + actionEyePosition.transform.position.y + "/" + actionEyePosition.transform.localScale.x + "/";
				
				actionsWheel.SendMessage("Open", objo);
				
				var _tAlice = GameObject.FindGameObjectWithTag("Alice").GetComponent<Alice>();
				
				_tAlice.SetToWait();
			}
		} else {
			var Alice = GameObject.FindGameObjectWithTag("Alice");
			if (!Alice.GetComponent<global::Alice>().freeze) {
				
				yield return new WaitForSeconds(0.125f);
				
				Alice.SendMessage("MSGUse", name + "/" + actionUsePosition.transform.position.x + "/" + actionUsePosition.transform.position.y + "/" + actionUsePosition.transform.localScale.x + "/" + cursorName + "/");
			}
		}
		
		// Cursor resets after either path, including when no action is enabled.
		sCursorPointer.ResetCursor();
	}

	public virtual void Main ()
	{
	}

}
