using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the cell. Tearing the last calendar sheet arms the light switch (SwitchSwitch); switching
/// the light off finishes the cell puzzle ("miniGameCeldaTerminado"), which wakes the dancer and
/// lets Alice pick up the phone to dial.
/// </summary>
[System.Serializable]
public class controladorCelda : MonoBehaviour
{
	/// <summary>
	/// The room light; it is hidden by squashing its scale to zero when switched off.
	/// </summary>
	public Transform luz;

	/// <summary>
	/// The phone keypad prefab, spawned each time Alice picks up the phone.
	/// </summary>
	public GameObject telefono;

	private bool interruptorActivo = false;

	/// <summary>
	/// On a load the cell comes back as it was left: dark with the dancer armed once it is
	/// finished, else with the switch armed when the calendar's last sheet was torn.
	/// </summary>
	public virtual void Start ()
	{
		if (_Flags.GetFlagValue("miniGameCeldaTerminado") == "true")
		{
			luz.localScale = new Vector3(0,0,0);
			GameObject.Find("bailarina").GetComponent<bailarina>().activa = true;
		}
		else
			SwitchSwitch(_Flags.GetFlagValue("miniGameCelda") == "12");
	}

	public virtual bool CanUseSwitch ()
	{
		return interruptorActivo;
	}

	/// <summary>
	/// The calendar calls this with true once its twelfth sheet is torn; the switch disarms itself
	/// after its use.
	/// </summary>
	public virtual void SwitchSwitch (bool _activo)
	{
		print("CELDA -- INTERRUPTOR ACTIVO : " + _activo);
		interruptorActivo = _activo;
	}

	/// <summary>
	/// Started one second before Alice's switch animation ends: the light goes off at once, and the
	/// dancer and the finished flag follow when the animation is over.
	/// </summary>
	public virtual IEnumerator OnUseInterruptor ()
	{
		SwitchSwitch(false);
		luz.localScale = new Vector3(0,0,0);
		yield return new WaitForSeconds(1f);
		GameObject.Find("bailarina").GetComponent<bailarina>().activa = true;
		_Flags.SetFlagValue("miniGameCeldaTerminado", "true");
	}

	/// <summary>
	/// The dancer can be wound only while she is armed; she is disarmed for the length of her
	/// dance.
	/// </summary>
	public virtual bool CanUseBailarina ()
	{
		return GameObject.Find("bailarina").GetComponent<bailarina>().activa;
	}

	public virtual void OnUseTelefono ()
	{
		GameObject.Find("Alice").GetComponent<Alice>().FreezeMiniGame();
		Instantiate(telefono);
	}
}
