/*
 * Drives one eye of the mirror puzzle, whose pupil follows Alice's x position while the eye is
 * open. If Alice stands still right of x 475 until stopTime runs out, the eye switches to pointing
 * at the chosen mirror. CambiarEstado runs each state as a coroutine, and the open state keeps
 * reentering itself to blink. Once Alice moves again, VolverAAlice tweens the pupil back and
 * reopens the eye. ojoCorrecto and soyElElegido are set from outside before the eye points.
 */
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

public enum ojoFSB{cerrado,abierto,abrir,cerrar,mirarCorrecto,transito};

[System.Serializable]
public class ojoEspejo : MonoBehaviour
{
	public int id;
	public int ojoCorrecto;
	public ojoFSB estado = ojoFSB.cerrado;
	public animation anim;
	private float pupilaInitY;
	public bool soyElElegido;
	public Vector2 margenOjosX = new Vector2(0f, 0f);
	public Transform pupila;
	/// <summary>
	/// Alice's x range is mapped linearly onto margenOjosX: x 90 gives margenOjosX.x, 1300 gives
	/// margenOjosX.y, and 695 gives the midpoint.
	/// </summary>
	private Vector2 margenAlice = new Vector2(90f, 1300f);
	private Transform _Alice;
	private Vector3 aliceLastPos;
	/// <summary>
	/// Reset value for stopTime, which starts at 4 seconds but drops to 3 after any move.
	/// </summary>
	private float stopMargin = 3f;
	private float stopTime = 4f;
	// Counts the state changes; an open-state blink wait of an earlier change ends without acting.
	private int cambios;
	
	/// <summary>
	/// Open state blinks after a random 4 to 8 seconds and then reenters itself, so it loops while
	/// the state stays open and no other change is made.
	/// </summary>
	public virtual IEnumerator CambiarEstado(ojoFSB _nuevoEstado)
	{
		estado = _nuevoEstado;
		int cambio = ++cambios;
		switch (_nuevoEstado)
		{
			case ojoFSB.abierto:
				{
					anim.Play(0);
					yield return new WaitForSeconds(Random.Range(4f, 8f));
					if (cambio != cambios) yield break;
					anim.Play(1);
					yield return new WaitForSeconds(anim.GetAnimationDuration());
					if (cambio != cambios) yield break;
					DelayedSetEstado(ojoFSB.abierto);
					break;
				}
			case ojoFSB.cerrado:
				{
					anim.Play(2);
					break;
				}
			case ojoFSB.abrir:
				{
					anim.Play(3);
					yield return new WaitForSeconds(anim.GetAnimationDuration());
					DelayedSetEstado(ojoFSB.abierto);
					break;
				}
			case ojoFSB.cerrar:
				{
					anim.Play(4);
					yield return new WaitForSeconds(anim.GetAnimationDuration());
					DelayedSetEstado(ojoFSB.cerrado);
					break;
				}
			case ojoFSB.mirarCorrecto:
				{
					if (soyElElegido)
					{
						// The chosen eye centres its pupil between the margins and lowers it 5
						// units below its starting height.
						float centreX = margenOjosX.x + ((margenOjosX.y - margenOjosX.x) / 2f);
						Vector3 lookPos = pupila.localPosition;
						lookPos.x = centreX;
						pupila.localPosition = lookPos;
						lookPos = pupila.transform.localPosition;
						lookPos.y = pupilaInitY - 5f;
						pupila.transform.localPosition = lookPos;
						break;
					}
					Vector3 restPos = pupila.transform.localPosition;
					restPos.y = pupilaInitY;
					pupila.transform.localPosition = restPos;
					float dest = margenOjosX.x;
					// Other eyes look sideways toward the chosen one: to margenOjosX.y when its
					// index is higher than this id, otherwise to margenOjosX.x.
					if (ojoCorrecto > id)
					{
						dest = margenOjosX.y;
					}
					pupila.GetComponent<DTween>().LocalPositionX(pupila.localPosition.x, dest, 0.15f, CurveType.smooth);
					break;
				}
		}
	}
	
	public virtual void DelayedSetEstado(ojoFSB _nuevoEstado)
	{
		StartCoroutine_Auto(CambiarEstado(_nuevoEstado));
	}
	
	public virtual void Start()
	{
		_Alice = GameObject.Find("Alice").transform;
		pupilaInitY = pupila.transform.localPosition.y;
	}
	
	public virtual IEnumerator VolverAAlice()
	{
		// transito has no case in CambiarEstado, so this call only bumps cambios, which ends
		// pending blink waits, and takes the eye out of mirarCorrecto.
		StartCoroutine_Auto(CambiarEstado(ojoFSB.transito));
		pupila.GetComponent<DTween>().LocalPositionX(pupila.localPosition.x, margenOjosX.x + ((margenOjosX.y - margenOjosX.x) * ((_Alice.position.x - margenAlice.x) / (margenAlice.y - margenAlice.x))), 0.5f, CurveType.smooth);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine_Auto(CambiarEstado(ojoFSB.abierto));
	}
	
	public virtual void Update()
	{
		ojoFSB estadoActual = estado;
		if (estadoActual == ojoFSB.mirarCorrecto)
		{
			// CambiarEstado sets estado before its first yield, so the switch to transito takes
			// effect this frame and VolverAAlice starts only once per move.
			if (aliceLastPos != _Alice.position)
			{
				StartCoroutine_Auto(VolverAAlice());
				stopTime = stopMargin;
			}
			else
			{
				aliceLastPos = _Alice.position;
			}
			return;
		}
		if (estadoActual != ojoFSB.abierto)
		{
			return;
		}
		// The countdown runs only while Alice stays still right of x 475. Any movement, or a
		// position left of that, resets the countdown and moves the pupil.
		if (aliceLastPos == _Alice.position)
		{
			if (_Alice.position.x > 475f)
			{
				stopTime -= Time.deltaTime;
                if (stopTime <= 0)
                {
                    // The state is set before the coroutine's first yield, so the next frame
                    // already takes the mirarCorrecto branch.
                    StartCoroutine_Auto(CambiarEstado(ojoFSB.mirarCorrecto));
                }
				return;
			}
		}
		stopTime = stopMargin;
		aliceLastPos = _Alice.position;
		float pupilX = margenOjosX.x + ((margenOjosX.y - margenOjosX.x) * ((_Alice.position.x - margenAlice.x) / (margenAlice.y - margenAlice.x)));
		Vector3 pupilPos = pupila.localPosition;
		pupilPos.x = pupilX;
		pupila.localPosition = pupilPos;
	}
	
	public virtual void Main()
	{
	}
}
