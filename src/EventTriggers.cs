/*
 * Fires a scripted event when Alice's X position enters a horizontal band around this object.
 * Start caches Alice, builds the band, and reads character triggerId of the triggerStatus flag
 * string to see whether this trigger already fired. Update then tests Alice's X every frame and
 * calls OnTriggerEnter. OnTriggerEnter marks the trigger used, writes '1' into that character for
 * oneUse triggers, and runs the action chosen by triggerBehaviour. Start must run before Update,
 * since Update reads the cached Alice.
 */
using System;
using System.Collections;
using UnityEngine;

public enum TriggerBehaviour{sacarColganteLibelulas,vientoColeta,vientoColetaIntro,pararViento,sacarAtril,entrarEnMonos,tutoPereza,irAWait,subirAscensor,laberintopereza};

[System.Serializable]
public class EventTriggers : MonoBehaviour
{
	public TriggerBehaviour triggerBehaviour;
	public float triggerSize = 100f;
	/// <summary>
	/// Minimum and maximum world X of the band, set in Start.
	/// </summary>
	private Vector2 triggerMargins;
	private Alice alice;
	public int triggerId;
	public bool oneUse = true;
	/// <summary>
	/// Set on firing, but it only stops Update when oneUse is also true, so a reusable trigger
	/// fires again on every frame Alice is inside.
	/// </summary>
	private bool obsolete;

	public EventTriggers ()
	{
		this.triggerMargins = new Vector2 (0f, 0f);
	}

	// The zone is triggerSize wide around the trigger's x; a oneUse trigger already fired in
	// triggerStatus stays off.
	public void Start ()
	{
		this.alice = GameObject.Find ("Alice").GetComponent<Alice>();
		this.triggerMargins = new Vector2 (this.transform.position.x - this.triggerSize / 2, this.transform.position.x + this.triggerSize / 2);
		this.obsolete = _Flags.GetFlagValue ("triggerStatus")[this.triggerId] == '1';
	}

	public void Update ()
	{
		if (this.obsolete && this.oneUse) {
			return;
		}

		// Both bounds are exclusive. With x = 500 and triggerSize 100 the band is 450 to 550, so
		// Alice at exactly 450 or 550 does not fire it.
		if (!(this.alice.gameObject.transform.position.x <= this.triggerMargins.x)) {
			
			if (!(this.alice.gameObject.transform.position.x >= this.triggerMargins.y)) {
				this.OnTriggerEnter();
			}
		}
	}

	public virtual void OnTriggerEnter ()
	{
		this.obsolete = true;
		
		if (this.oneUse) {
			string status = _Flags.GetFlagValue ("triggerStatus");
			// Replaces the one character at triggerId with '1' and leaves the rest unchanged;
			// triggerId must lie within the string.
			status = status.Remove (this.triggerId, 1);
			_Flags.SetFlagValue ("triggerStatus", status.Insert (this.triggerId, "1"));
		}

		switch (this.triggerBehaviour)
		{
			case TriggerBehaviour.sacarColganteLibelulas:
			this.SacarColganteLibelulas();
			break;

			case TriggerBehaviour.vientoColeta:
			this.VientoColeta();
			break;

			case TriggerBehaviour.vientoColetaIntro:
			this.VientoColetaIntro();
			break;

			case TriggerBehaviour.pararViento:
			this.alice.RelaxColetaViento();
			
			break;

			case TriggerBehaviour.sacarAtril:
			this.StartCoroutine_Auto(this.SacarAtril());
			break;

			case TriggerBehaviour.entrarEnMonos:
			this.ActivarPerezaMonos();
			break;

			case TriggerBehaviour.tutoPereza:
			this.SacarTutoPereza();
			break;

			case TriggerBehaviour.irAWait:
			
			this.IrAWait();
			
			break;

			case TriggerBehaviour.subirAscensor:
			
			this.SubirAscensor();
			
			break;

			case TriggerBehaviour.laberintopereza:
			this.DesactivarPerezaLaberinto();
			break;

			default:
			break;
		}
	}

	public virtual void SubirAscensor ()
	{
		GameObject.Find ("Controller").GetComponent<controladorBuitres>().SubirAscensor();
	}

	public virtual void SacarColganteLibelulas ()
	{
		this.StartCoroutine_Auto(this.alice.UsarColganteLibelula());
	}

	public virtual void VientoColeta ()
	{
		this.alice.RelaxColetaViento();
	}

	public virtual void VientoColetaIntro ()
	{
		this.StartCoroutine_Auto(this.alice.RelaxColetaVientoIntro());
	}

	public virtual void IrAWait ()
	{
		this.alice.MSGStop();
		this.alice.SetStopTimer(50f);
		this.alice.UnFreeze();
	}

	/// <summary>
	/// Waits 4 seconds before returning Alice to relax and showing the object named atril_obj.
	/// </summary>
	public virtual IEnumerator SacarAtril ()
	{
		yield return new WaitForSeconds (4f);
		this.alice.BackToRelax();
		this.StartCoroutine_Auto(GameObject.Find ("atril_obj").GetComponent<atril>().Show());
	}

	public virtual void DesactivarPerezaLaberinto ()
	{
		GameObject.Find ("StatsManager").GetComponent<statsManager>().SetProgressFlag(31);
		_Flags.SetConversationFlag(TalkerId.Pereza, 23, 3);
		_Flags.SetConversationFlag(TalkerId.Pereza, 24, 3);
		_Flags.SetConversationFlag(TalkerId.Pereza, 25, 3);
		_Flags.GetAchievement(_Flags.ACH_LABERINTO);
	}

	public virtual void ActivarPerezaMonos ()
	{
		GameObject.Find ("StatsManager").GetComponent<statsManager>().SetProgressFlag(29);
		_Flags.GetAchievement(_Flags.ACH_ESPEJOS);
	}

	public virtual void SacarTutoPereza ()
	{
		this.StartCoroutine_Auto(GameObject.Find ("tuto_1").GetComponent<TutoText>().ShowTuto());
	}
}
