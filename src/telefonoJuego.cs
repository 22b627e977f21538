using UnityEngine;
using System.Collections;

/// <summary>
/// The phone keypad of the cell. Each BotonTelefono sends its digit; once as many digits as the
/// number has are dialled they are compared with it, and a wrong number clears the dial.
/// </summary>
[System.Serializable]
public class telefonoJuego : MonoBehaviour
{
	/// <summary>
	/// The number to dial, the code the dancer shows; set in the scene.
	/// </summary>
	public string numero;

	/// <summary>
	/// 0 plays on the right number, 1 on a wrong one.
	/// </summary>
	public AudioClip[] fx;

	private string marcado = string.Empty;

	private bool terminado = false;

	public virtual IEnumerator BotonPulsado (string id)
	{
		// Digits pressed after the right number are ignored while the keypad closes.
		if(terminado) yield break;
		marcado += id;
		print("TELEFONO -- MARCADO -- " + marcado);
		if(marcado.Length < numero.Length) yield break;

		if(marcado == numero)
		{
			terminado = true;
			yield return new WaitForSeconds(0.5f);
			fxPlayer.Play(fx[0]);
			print("CORRECTO!");
			_Flags.GetAchievement(_Flags.ACH_TELEFONO);
			yield return new WaitForSeconds(2f);
			GoOut();
		}
		else
		{
			print("MAL! " + marcado);
			marcado = string.Empty;
			yield return new WaitForSeconds(0.5f);
			fxPlayer.Play(fx[1]);
		}
	}

	/// <summary>
	/// Also reached by a back button of the keypad sending "GoOut".
	/// </summary>
	void GoOut()
	{
		GameObject.Find("Alice").GetComponent<Alice>().UnFreezeMiniGame();
		// Removes the whole keypad, including this manager's parent.
		Destroy(transform.parent.gameObject);
	}
}
