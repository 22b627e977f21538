/*
 * Drives a character that reacts to the object named Alice through a five-state machine. Each view
 * is drawn by one of three animation objects, which are shown or hidden by setting their local x
 * scale to 1 or 0. Update measures the distance to Alice every frame and picks a target state, and
 * CambiarEstado turns each change into one transition coroutine. A transition reads the state it
 * is leaving, plays that view's leaving clip, swaps which object is visible and plays the new
 * view's entering clip. blockAnims is held while a transition runs, and breakFrente lets a later
 * departure cancel the delayed Intimidar that IrAlFrente schedules.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// ciego is the first member, so it is also the default value of any envidiaFSB field.
/// </summary>
public enum envidiaFSB{ciego,relax,arriba,abajo,frente};

[Serializable]
public class Envidia : MonoBehaviour
{
	/// <summary>
	/// Assigned in CambiarEstado only after the transition coroutine has started, so that coroutine
	/// still reads the state being left.
	/// </summary>
	private envidiaFSB estado;
	/// <summary>
	/// Visible in both relax and frente; clip 0 is played on entering the front view, clip 1 on
	/// leaving it and clip 2 by Intimidar.
	/// </summary>
	public animation mainAnimation;
	/// <summary>
	/// Visible only in arriba; clip 0 is played on entering and clip 1 on leaving.
	/// </summary>
	public animation upAnimation;
	/// <summary>
	/// Visible only in abajo; clip 0 is played on entering and clip 1 on leaving.
	/// </summary>
	public animation downAnimation;
	private Transform alice;
	/// <summary>
	/// Distances to Alice: within x her height picks the view, and at or beyond y the character
	/// relaxes.
	/// </summary>
	public Vector2 sightDistY;
	/// <summary>
	/// World y thresholds compared against Alice's position, not against this object's position.
	/// </summary>
	public Vector2 sightMarginsX;
	/// <summary>
	/// Only hidden in Start; nothing else here reads it.
	/// </summary>
	public Transform dummy;
	/// <summary>
	/// True while a transition or Intimidar runs; CambiarEstado refuses every change while it is
	/// set.
	/// </summary>
	private bool blockAnims;
	/// <summary>
	/// Set on leaving for relax, arriba or abajo, so the pending wait in IrAlFrente ends without
	/// intimidating.
	/// </summary>
	private bool breakFrente;

	public Envidia()
	{
		estado = envidiaFSB.ciego;
	}

	public virtual void Update()
	{
		// A character left in ciego never reacts, and Start keeps it there unless the minigame
		// flag says otherwise.
		if ((estado == envidiaFSB.ciego))
		{
			return;
		}
		// Example with sightDistY (3, 6) and sightMarginsX (-1, 2): at distance 7 or 4 the result
		// is relax; at distance 2, Alice at y -2 gives arriba, at y 3 gives abajo and at y 0.5
		// gives frente.
		float distance = Vector3.Distance(alice.position, transform.position);
		if ((distance >= sightDistY.y))
		{
			CambiarEstado(envidiaFSB.relax);
		}
		else
		{
			if ((distance <= sightDistY.x))
			{
				if ((alice.position.y <= sightMarginsX.x))
				{
					CambiarEstado(envidiaFSB.arriba);
				}
				else
				{
					if ((alice.position.y >= sightMarginsX.y))
					{
						CambiarEstado(envidiaFSB.abajo);
					}
					else
					{
						CambiarEstado(envidiaFSB.frente);
					}

				}

			}
			else
			{
				// Between the near and far distance the character relaxes as well.
				CambiarEstado(envidiaFSB.relax);
			}

		}

	}

	public virtual void Start()
	{
		// Only prints a message and carries on.
		if ((mainAnimation == null) || (upAnimation == null) || (downAnimation == null))
			print("ERROR, CONTROLADOR DE ANIMACIÓN NO ENCONTRADO");
		// Collapses dummy and both side views to zero x scale; mainAnimation keeps its scene
		// scale, so the front object is the one shown at start.
		Vector3 scale = dummy.localScale;
		scale.x = 0;
		dummy.localScale = scale;
		Vector3 downScale = downAnimation.gameObject.transform.localScale;
		downScale.x = 0;
		downAnimation.gameObject.transform.localScale = downScale;
		Vector3 upScale = upAnimation.gameObject.transform.localScale;
		upScale.x = 0;
		upAnimation.gameObject.transform.localScale = upScale;
		// Only flag values 0 and 5 wake the character into relax; any other value leaves it in
		// ciego.
		if (UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameEnvidia")) == 0)
			estado = envidiaFSB.relax;
		else if (UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameEnvidia")) == 5)
			estado = envidiaFSB.relax;
		// Looked up by object name, so the scene needs an object called Alice.
		alice = GameObject.Find("Alice").transform;
	}

	public virtual void CambiarEstado(envidiaFSB _nuevoEstado)
	{
		// Update calls this every frame, so a request dropped here during a transition is made
		// again on a later frame once blockAnims clears.
		if ((estado == _nuevoEstado) || (blockAnims == true))
		{
			return;
		}
		print("ENVIDIA CAMBIA A ESTADO : " + _nuevoEstado);
		// Taken before the coroutine starts and released by the coroutine itself when its clips
		// end.
		blockAnims = true;
		if ((_nuevoEstado == envidiaFSB.relax))
		{
			breakFrente = true;
			StartCoroutine_Auto(VolverARelax());
		}
		else
		{
			if ((_nuevoEstado == envidiaFSB.frente))
			{
				// A new front view starts without a cancel left over from an earlier departure.
				breakFrente = false;
				StartCoroutine_Auto(IrAlFrente());
			}
			else
			{
				if ((_nuevoEstado == envidiaFSB.arriba))
				{
					breakFrente = true;
					StartCoroutine_Auto(IrArriba());
				}
				else
				{
					if ((_nuevoEstado == envidiaFSB.abajo))
					{
						breakFrente = true;
						StartCoroutine_Auto(IrAbajo());
					}

				}

			}

		}

		// This must follow StartCoroutine_Auto: Unity runs a coroutine synchronously up to its
		// first yield, and each transition reads estado at its top to learn which view it is
		// leaving.
		estado = _nuevoEstado;
	}

	/// <summary>
	/// Makes the front object the only one visible and plays clip 2, holding blockAnims for the
	/// clip's duration so no state change interrupts it; estado stays unchanged.
	/// </summary>
	public virtual IEnumerator Intimidar()
	{
		blockAnims = true;
		Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
		mainScale.x = 1;
		mainAnimation.gameObject.transform.localScale = mainScale;
		Vector3 upScale = upAnimation.gameObject.transform.localScale;
		upScale.x = 0;
		upAnimation.gameObject.transform.localScale = upScale;
		Vector3 downScale = downAnimation.gameObject.transform.localScale;
		downScale.x = 0;
		downAnimation.gameObject.transform.localScale = downScale;
		mainAnimation.Play(2);
		yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
		blockAnims = false;
	}

	/// <summary>
	/// Leaving frente only plays the front leaving clip, because the front object is also the relax
	/// view. Leaving arriba or abajo plays that view's leaving clip and then shows the front object
	/// again.
	/// </summary>
	public virtual IEnumerator VolverARelax()
	{
		envidiaFSB estadoActual = estado;
		if ((estadoActual == envidiaFSB.frente))
		{
			Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
			mainScale.x = 1;
			mainAnimation.gameObject.transform.localScale = mainScale;
			Vector3 upScale = upAnimation.gameObject.transform.localScale;
			upScale.x = 0;
			upAnimation.gameObject.transform.localScale = upScale;
			Vector3 downScale = downAnimation.gameObject.transform.localScale;
			downScale.x = 0;
			downAnimation.gameObject.transform.localScale = downScale;
			mainAnimation.Play(1);
			yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
		}
		else
		{
			if ((estadoActual == envidiaFSB.arriba))
			{
				upAnimation.Play(1);
				yield return new WaitForSeconds(upAnimation.GetAnimationDuration());
				Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
				mainScale.x = 1;
				mainAnimation.gameObject.transform.localScale = mainScale;
				Vector3 upScale = upAnimation.gameObject.transform.localScale;
				upScale.x = 0;
				upAnimation.gameObject.transform.localScale = upScale;
				Vector3 downScale = downAnimation.gameObject.transform.localScale;
				downScale.x = 0;
				downAnimation.gameObject.transform.localScale = downScale;
			}
			else
			{
				if ((estadoActual == envidiaFSB.abajo))
				{
					downAnimation.Play(1);
					yield return new WaitForSeconds(downAnimation.GetAnimationDuration());
					Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
					mainScale.x = 1;
					mainAnimation.gameObject.transform.localScale = mainScale;
					Vector3 downScale = downAnimation.gameObject.transform.localScale;
					downScale.x = 0;
					downAnimation.gameObject.transform.localScale = downScale;
					Vector3 upScale = upAnimation.gameObject.transform.localScale;
					upScale.x = 0;
					upAnimation.gameObject.transform.localScale = upScale;
				}

			}

		}

		// Reached after every branch, so the lock taken in CambiarEstado is released here.
		blockAnims = false;
	}

	/// <summary>
	/// From relax it shows the front object and plays clip 0. From arriba or abajo it first plays
	/// that side view's leaving clip and then does the same.
	/// </summary>
	public virtual IEnumerator IrAlFrente()
	{
		envidiaFSB estadoActual = estado;
		if ((estadoActual == envidiaFSB.relax))
		{
			Vector3 upScale = upAnimation.gameObject.transform.localScale;
			upScale.x = 0;
			upAnimation.gameObject.transform.localScale = upScale;
			Vector3 downScale = downAnimation.gameObject.transform.localScale;
			downScale.x = 0;
			downAnimation.gameObject.transform.localScale = downScale;
			Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
			mainScale.x = 1;
			mainAnimation.gameObject.transform.localScale = mainScale;
			mainAnimation.Play(0);
			yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
		}
		else
		{
			if ((estadoActual == envidiaFSB.arriba))
			{
				upAnimation.Play(1);
				yield return new WaitForSeconds(upAnimation.GetAnimationDuration());
				Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
				mainScale.x = 1;
				mainAnimation.gameObject.transform.localScale = mainScale;
				Vector3 upScale = upAnimation.gameObject.transform.localScale;
				upScale.x = 0;
				upAnimation.gameObject.transform.localScale = upScale;
				Vector3 downScale = downAnimation.gameObject.transform.localScale;
				downScale.x = 0;
				downAnimation.gameObject.transform.localScale = downScale;
				mainAnimation.Play(0);
				yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
			}
			else
			{
				if ((estadoActual == envidiaFSB.abajo))
				{
					downAnimation.Play(1);
					yield return new WaitForSeconds(downAnimation.GetAnimationDuration());
					Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
					mainScale.x = 1;
					mainAnimation.gameObject.transform.localScale = mainScale;
					Vector3 downScale = downAnimation.gameObject.transform.localScale;
					downScale.x = 0;
					downAnimation.gameObject.transform.localScale = downScale;
					Vector3 upScale = upAnimation.gameObject.transform.localScale;
					upScale.x = 0;
					upAnimation.gameObject.transform.localScale = upScale;
					mainAnimation.Play(0);
					yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
				}

			}

		}

		// The lock is released before the intimidation wait, so Update can move the character away
		// during it.
		blockAnims = false;
		// Example: a roll of 5.3 waits 5.3 seconds; if Alice moved into arriba meanwhile,
		// breakFrente is true and the coroutine ends without calling Intimidar.
		yield return new WaitForSeconds(UnityEngine.Random.Range(4f, 7f));
		if ((breakFrente || estado != envidiaFSB.frente))
		{
			breakFrente = false;
			yield break;
		}
		// Intimidar takes the lock again for the length of its clip.
		StartCoroutine_Auto(Intimidar());
	}

	/// <summary>
	/// Leaves the current view with its clip 1 (relax has none to play), then shows only the up
	/// object and plays its clip 0.
	/// </summary>
	public virtual IEnumerator IrArriba()
	{
		envidiaFSB estadoActual = estado;
		if ((estadoActual == envidiaFSB.relax))
		{
			Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
			mainScale.x = 0;
			mainAnimation.gameObject.transform.localScale = mainScale;
			Vector3 downScale = downAnimation.gameObject.transform.localScale;
			downScale.x = 0;
			downAnimation.gameObject.transform.localScale = downScale;
			Vector3 upScale = upAnimation.gameObject.transform.localScale;
			upScale.x = 1;
			upAnimation.gameObject.transform.localScale = upScale;
			upAnimation.Play(0);
			yield return new WaitForSeconds(upAnimation.GetAnimationDuration());
		}
		else
		{
			if ((estadoActual == envidiaFSB.frente))
			{
				mainAnimation.Play(1);
				yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
				Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
				mainScale.x = 0;
				mainAnimation.gameObject.transform.localScale = mainScale;
				Vector3 downScale = downAnimation.gameObject.transform.localScale;
				downScale.x = 0;
				downAnimation.gameObject.transform.localScale = downScale;
				Vector3 upScale = upAnimation.gameObject.transform.localScale;
				upScale.x = 1;
				upAnimation.gameObject.transform.localScale = upScale;
				upAnimation.Play(0);
				yield return new WaitForSeconds(upAnimation.GetAnimationDuration());
			}
			else
			{
				// Coming from abajo, the down object is hidden only after its leaving clip has
				// finished.
				if ((estadoActual == envidiaFSB.abajo))
				{
					downAnimation.Play(1);
					yield return new WaitForSeconds(downAnimation.GetAnimationDuration());
					Vector3 downScale = downAnimation.gameObject.transform.localScale;
					downScale.x = 0;
					downAnimation.gameObject.transform.localScale = downScale;
					Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
					mainScale.x = 0;
					mainAnimation.gameObject.transform.localScale = mainScale;
					Vector3 upScale = upAnimation.gameObject.transform.localScale;
					upScale.x = 1;
					upAnimation.gameObject.transform.localScale = upScale;
					upAnimation.Play(0);
					yield return new WaitForSeconds(upAnimation.GetAnimationDuration());
				}

			}

		}

		blockAnims = false;
	}

	/// <summary>
	/// Mirrors IrArriba: leaves the current view with its clip 1, then shows only the down object
	/// and plays its clip 0.
	/// </summary>
	public virtual IEnumerator IrAbajo()
	{
		envidiaFSB estadoActual = estado;
		if ((estadoActual == envidiaFSB.relax))
		{
			Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
			mainScale.x = 0;
			mainAnimation.gameObject.transform.localScale = mainScale;
			Vector3 upScale = upAnimation.gameObject.transform.localScale;
			upScale.x = 0;
			upAnimation.gameObject.transform.localScale = upScale;
			Vector3 downScale = downAnimation.gameObject.transform.localScale;
			downScale.x = 1;
			downAnimation.gameObject.transform.localScale = downScale;
			downAnimation.Play(0);
			yield return new WaitForSeconds(downAnimation.GetAnimationDuration());
		}
		else
		{
			if ((estadoActual == envidiaFSB.frente))
			{
				mainAnimation.Play(1);
				yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
				Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
				mainScale.x = 0;
				mainAnimation.gameObject.transform.localScale = mainScale;
				Vector3 upScale = upAnimation.gameObject.transform.localScale;
				upScale.x = 0;
				upAnimation.gameObject.transform.localScale = upScale;
				Vector3 downScale = downAnimation.gameObject.transform.localScale;
				downScale.x = 1;
				downAnimation.gameObject.transform.localScale = downScale;
				downAnimation.Play(0);
				yield return new WaitForSeconds(downAnimation.GetAnimationDuration());
			}
			else
			{
				if ((estadoActual == envidiaFSB.arriba))
				{
					upAnimation.Play(1);
					yield return new WaitForSeconds(upAnimation.GetAnimationDuration());
					Vector3 upScale = upAnimation.gameObject.transform.localScale;
					upScale.x = 0;
					upAnimation.gameObject.transform.localScale = upScale;
					Vector3 mainScale = mainAnimation.gameObject.transform.localScale;
					mainScale.x = 0;
					mainAnimation.gameObject.transform.localScale = mainScale;
					Vector3 downScale = downAnimation.gameObject.transform.localScale;
					downScale.x = 1;
					downAnimation.gameObject.transform.localScale = downScale;
					downAnimation.Play(0);
					yield return new WaitForSeconds(downAnimation.GetAnimationDuration());
				}

			}

		}

		blockAnims = false;
	}

	/// <summary>
	/// Runs outside the state machine: it neither checks nor sets estado, and it does not set
	/// blockAnims itself. It plays the front entering clip, starts Intimidar, then plays the front
	/// leaving clip one second later.
	/// </summary>
	public virtual IEnumerator IntimidarLibelula()
	{
		mainAnimation.Play(0);
		yield return new WaitForSeconds(mainAnimation.GetAnimationDuration());
		StartCoroutine_Auto(Intimidar());
		yield return new WaitForSeconds(1f);
		// Intimidar may still be holding blockAnims at this point, because only its own clip
		// duration decides when the lock is released.
		mainAnimation.Play(1);
	}

}
