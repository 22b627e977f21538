/*
 * Turns slash-separated command strings into Alice's walking and interaction intents, and runs the
 * timed cutscene coroutines she takes part in. Each MSG handler parses its string, records the
 * pending action and its target fields, and starts WalkTo. Code that reacts when the walk ends
 * reads those fields. MSGWalk and MSGStop clear the pending action, so a click either cancels the
 * current intent or starts a free walk. The coroutines pair Freeze with UnFreeze around
 * WaitForSeconds steps that match animation, camera and tween lengths. That keeps input locked
 * until each sequence ends.
 */
using UnityEngine;
using System;
using System.Collections;
using static UnityScript.Lang.UnityBuiltins;

public partial class Alice : characterInGame
{
	/// <summary>
	/// Locks the player, waits one second in a relaxed pose and runs the elevator coroutine for the
	/// current scene. It then waits two more seconds before calling _Flags.Travel with the entry
	/// and location that MSGAscensor stored earlier.
	/// </summary>
	public virtual IEnumerator ParseAscensor()
	{
		SetStopTimer(0);
		Freeze();
		print("PILLO EL ASCENSOR EN " + Application.loadedLevelName);
		animationManager.CambiarEstado(aliceFSB.relaxE_O);
		yield return new WaitForSeconds(1f);
		// Only the scene named atalayaInterior raises the elevator and turns the gears; every
		// other scene lowers it through controladorBuitres.
		if (Application.loadedLevelName == "atalayaInterior")
		{
			StartCoroutine(GameObject.Find("Controller").GetComponent<controladorMonos>().SubirAscensor());
			GameObject.Find("engranajes").GetComponent<engranajes>().Sube();
		}
		else
		{
			StartCoroutine(GameObject.Find("Controller").GetComponent<controladorBuitres>().BajarAscensor());
		}
		yield return new WaitForSeconds(2f);
		StartCoroutine(_Flags.Travel(travelEntry, travelLocation));
	}

	/// <summary>
	/// Expects six fields, for example "cueva/puerta/100/-50/300/-80": location, entry, walk target
	/// x and y, then destination x and y. Fewer fields throw IndexOutOfRangeException on s[n].
	/// </summary>
	public virtual void MSGEspejo(string par)
	{
		// "/"[0] is the char '/', which picks the Split(params char[]) overload.
		string[] s = par.Split("/"[0]);
		action = "espejo";
		travelLocation = s[0];
		travelEntry = s[1];
		WalkTo(new Vector3(parseFloat(s[2]), parseFloat(s[3]), 0), false);
		travelDestinyX = parseFloat(s[4]);
		travelDestinyY = parseFloat(s[5]);
	}

	/// <summary>
	/// Same six-field layout as MSGEspejo. The stored location and entry are used later by
	/// ParseAscensor.
	/// </summary>
	public virtual void MSGAscensor(string par)
	{
		print("ASCENSOR PARAMS --> " + par);
		string[] s = par.Split("/"[0]);
		action = "ascensor";
		travelLocation = s[0];
		travelEntry = s[1];
		WalkTo(new Vector3(parseFloat(s[2]), parseFloat(s[3]), 0), false);
		travelDestinyX = parseFloat(s[4]);
		travelDestinyY = parseFloat(s[5]);
	}

	/// <summary>
	/// Same layout as MSGEspejo, but WalkTo gets true as its second argument where the mirror and
	/// elevator handlers pass false.
	/// </summary>
	public virtual void MSGTravel(string par)
	{
		string[] s = par.Split("/"[0]);
		action = "travel";
		travelLocation = s[0];
		travelEntry = s[1];
		WalkTo(new Vector3(parseFloat(s[2]), parseFloat(s[3]), 0), true);
		travelDestinyX = parseFloat(s[4]);
		travelDestinyY = parseFloat(s[5]);
	}

	/// <summary>
	/// Only four fields: walk target x, y and destination x, y. No travel location or entry is set.
	/// </summary>
	public virtual void MSGExit(string par)
	{
		string[] s = par.Split("/"[0]);
		action = "exit";
		WalkTo(new Vector3(parseFloat(s[0]), parseFloat(s[1]), 0), true);
		travelDestinyX = parseFloat(s[2]);
		travelDestinyY = parseFloat(s[3]);
	}

	/// <summary>
	/// Places Alice directly at p[0],p[1] and then walks her to p[2],p[3]. Input is unlocked about
	/// 2.1 seconds later, whether or not the walk has finished.
	/// </summary>
	public virtual IEnumerator MSGEntry(string par)
	{
		string[] p = par.Split("/"[0]);
		action = "entryStop";
		Freeze();
		Freeze();
		// transform.position returns a copy, so each axis is changed on a local Vector3 and
		// written back.
		Vector3 pos = transform.position;
		pos.x = parseFloat(p[0]);
		transform.position = pos;
		pos = transform.position;
		pos.y = parseFloat(p[1]);
		transform.position = pos;
		WalkTo(new Vector3(parseFloat(p[2]), parseFloat(p[3]), 0), false);
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(2);
		UnFreeze();
	}

	/// <summary>
	/// Fields are object name, walk x, walk y, facing direction. The name and direction stay in
	/// actionObject and actionDir for when the walk ends.
	/// </summary>
	public virtual void MSGCatch(string par)
	{
		string[] s = par.Split("/"[0]);
		destinyIsObject = true;
		action = "catchGo";
		actionObject = s[0];
		actionDir = s[3];
		WalkTo(new Vector3(parseFloat(s[1]), parseFloat(s[2]), 0), true);
		print("Coger " + actionObject);
	}

	/// <summary>
	/// Same four-field layout as MSGCatch, but destinyIsObject is left unchanged.
	/// </summary>
	public virtual void MSGSee(string par)
	{
		string[] s = par.Split("/"[0]);
		action = "seeGo";
		actionObject = s[0];
		actionDir = s[3];
		WalkTo(new Vector3(parseFloat(s[1]), parseFloat(s[2]), 0), true);
		print("Mirar " + actionObject);
	}

	/// <summary>
	/// Same four-field layout as MSGSee, with action set to talkGo.
	/// </summary>
	public virtual void MSGTalk(string par)
	{
		string[] s = par.Split("/"[0]);
		action = "talkGo";
		actionObject = s[0];
		actionDir = s[3];
		WalkTo(new Vector3(parseFloat(s[1]), parseFloat(s[2]), 0), true);
		print("Hablar con " + actionObject);
	}

	/// <summary>
	/// Ignored while frozen, unlike the other handlers. A fifth field gives the item used on the
	/// object, so "puerta/10/20/N/llave" means use llave on puerta.
	/// </summary>
	public virtual void MSGUse(string par)
	{
		if (freeze)
		{
			return;
		}
		string[] s = par.Split("/"[0]);
		destinyIsObject = true;
		action = "useGo";
		actionObject = s[0];
		actionDir = s[3];
		actionObject2 = s[4];
		WalkTo(new Vector3(parseFloat(s[1]), parseFloat(s[2]), 0), true);
		print("Usar " + actionObject2 + " en " + actionObject);
	}

	public virtual IEnumerator MSGWalk()
	{
		// A click while an action is pending only cancels it, so a second click is needed to walk
		// freely.
		if (action != string.Empty)
		{
			MSGStop();
			yield break;
		}
		if (!freeze)
		{
			if (clickBlocked)
			{
				yield break;
			}
			if (especificAnimationManager)
			{
				especificAnimationManager.StopLoop();
			}
			Vector3 _mouseVector;
			if (!_Flags.PadEnabled())
			{
				// z = 10 sets how far from the camera ScreenToWorldPoint projects the click.
				_mouseVector = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
			}
			else
			{
				_mouseVector = padController.Get2DPos();
			}
			WalkTo(Camera.main.ScreenToWorldPoint(_mouseVector), true);
			action = string.Empty;
			// Debounces clicks: more clicks are dropped until timeBetweenClicks has passed.
			clickBlocked = true;
			yield return new WaitForSeconds(timeBetweenClicks);
			clickBlocked = false;
		}
	}

	/// <summary>
	/// Does nothing while escondida is set. Setting pasos to pasoActual ends the current step
	/// sequence where it is, and going = false lets loops that poll it, such as StartNewGame's,
	/// continue.
	/// </summary>
	public virtual void MSGStop()
	{
		if (escondida)
		{
			return;
		}
		print("stop");
		pasos = pasoActual;
		action = string.Empty;
		going = false;
		animationManager.CambiarEstado(aliceFSB.relax);
	}

	/// <summary>
	/// Intro cutscene. Waits 4 s, pans the camera, waits 10 s, restores the camera over 4 s, plays
	/// the get-up animation, walks to a fixed point and waits for the walk to end. It leaves Alice
	/// frozen, and QuitIntro's two UnFreeze calls release her.
	/// </summary>
	public virtual IEnumerator StartNewGame()
	{
		Freeze();
		Freeze();
		float _tempTime = especificAnimationManager.GetAnimationTime(2, 1);
		print("SETTING BED MODE");
		especificAnimationManager.PlayLoopAnimation(2, "sentada", false);
		yield return new WaitForSeconds(4f);
		GameObject.Find("camera").GetComponent<camera>().TravelToPos(GameObject.Find("posicionTituloIntro").transform.position.x, 7f, CurveType.smoother);
		yield return new WaitForSeconds(10f);
		StartCoroutine(GameObject.Find("camera").GetComponent<camera>().RestoreCameraToAlice(4f));
		yield return new WaitForSeconds(4f);
		_tempTime = especificAnimationManager.GetAnimationTime(2, 0);
		StartCoroutine(especificAnimationManager.PlayEspecificAnimation(2, 0, _tempTime, false));
		yield return new WaitForSeconds(_tempTime);
		animationManager.CambiarEstado(aliceFSB.relaxE_O);
		WalkTo(new Vector3(1410, -627, transform.position.z), false);
		yield return new WaitForSeconds(2f);
		GameObject.Find("camera").GetComponent<camera>().Travel("posicionTituloIntro");
		// going is cleared when the walk ends or by MSGStop, so this poll ends only then.
		while (going)
		{
			yield return new WaitForSeconds(0.1f);
		}
		animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
		SetStopTimer(0);
		yield return new WaitForSeconds(1f);
		StartCoroutine(RelaxColetaVientoIntro());
	}

	public virtual void SetToWait()
	{
	}

	public virtual void BlockAnims(bool _inp)
	{
		blockAnims = _inp;
	}

	public virtual bool AnimsBlocked()
	{
		return blockAnims;
	}

	public virtual void BackToRelax()
	{
		if (especificAnimationManager)
		{
			especificAnimationManager.StopAll();
		}
		animationManager.CambiarEstado(aliceFSB.relax);
	}

	public virtual void ForceAnim(aliceFSB newAn)
	{
		if (especificAnimationManager)
		{
			especificAnimationManager.StopAll();
		}
		animationManager.CambiarEstado(newAn);
	}

	/// <summary>
	/// Plays clip 3 of group 1 and waits its length before switching to the lectern pose.
	/// </summary>
	public virtual IEnumerator BackToRelaxDesdePiedra()
	{
		float _tempTime = especificAnimationManager.GetAnimationTime(1, 3);
		especificAnimationManager.PlayEspecificAnimation(1, 3, _tempTime);
		yield return new WaitForSeconds(_tempTime);
		animationManager.CambiarEstado(aliceFSB.mirarAtril);
	}

	/// <summary>
	/// Waits the pendant sequence length before the dragonfly checks its behaviour, then 1.7 s more
	/// before unlocking.
	/// </summary>
	public virtual IEnumerator UsarColganteLibelula()
	{
		Freeze();
		Freeze();
		animationManager.CambiarEstado(aliceFSB.colganteLibelula);
		yield return new WaitForSeconds(animationManager.GetSecuenceTime());
		GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour();
		yield return new WaitForSeconds(1.7f);
		UnFreeze();
	}

	/// <summary>
	/// Same steps in the other order: the dragonfly reacts first and the pendant animation follows
	/// two seconds later.
	/// </summary>
	public virtual IEnumerator UsarColganteLibelulaTrastero()
	{
		Freeze();
		GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour();
		yield return new WaitForSeconds(2);
		animationManager.CambiarEstado(aliceFSB.colganteLibelula);
		yield return new WaitForSeconds(animationManager.GetSecuenceTime());
		UnFreeze();
	}

	public virtual IEnumerator SacarColgante()
	{
		animationManager.CambiarEstado(aliceFSB.colganteLibelula);
		yield return new WaitForSeconds(animationManager.GetSecuenceTime());
	}

	public virtual void MirarLibelulaMedio()
	{
		animationManager.CambiarEstado(aliceFSB.mirarLibelulaAbajo);
	}

	public virtual IEnumerator GuardarColgante()
	{
		animationManager.CambiarEstado(aliceFSB.colganteLibelula3);
		yield return new WaitForSeconds(animationManager.GetSecuenceTime());
		animationManager.CambiarEstado(aliceFSB.relax);
	}

	public virtual void RelaxColetaViento()
	{
		especificAnimationManager.PlayLoopAnimation(0, "viento", false);
	}

	/// <summary>
	/// Freezes, plays the intro clip of group 5 and then loops the wind animation. One second later
	/// the title starts fading in.
	/// </summary>
	public virtual IEnumerator RelaxColetaVientoIntro()
	{
		Freeze();
		float _tempTime = especificAnimationManager.GetAnimationTime(5, 0);
		especificAnimationManager.PlayEspecificAnimation(5, 0, _tempTime);
		yield return new WaitForSeconds(_tempTime);
		_tempTime = especificAnimationManager.GetAnimationTime(5, 1);
		especificAnimationManager.PlayLoopAnimation(5, "viento", true);
		yield return new WaitForSeconds(1f);
		GameObject.Find("titulo").GetComponent<TextAppear>().StartFadingIn();
	}

	/// <summary>
	/// Ends the intro after the title's 1.5 s fade-out, shows tutorial 5 and moves the watch's
	/// local y back to 0.
	/// </summary>
	public virtual IEnumerator QuitIntro()
	{
		GameObject.Find("titulo").GetComponent<TextAppear>().StartFadingOut();
		yield return new WaitForSeconds(1.5f);
		GameObject.Find("camera").GetComponent<camera>().RestoreCamera();
		especificAnimationManager.StopLoop();
		animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
		SetStopTimer(0);
		yield return new WaitForSeconds(2f);
		StartCoroutine(GameObject.Find("tuto_5").GetComponent<TutoText>().ShowTuto());
		UnFreeze();
		UnFreeze();
		Vector3 watchPos = GameObject.Find("watch").transform.localPosition;
		watchPos.y = 0;
		GameObject.Find("watch").transform.localPosition = watchPos;
	}

	/// <summary>
	/// Cancels any pending Invoke or InvokeRepeating of RelaxColetaViento on this component.
	/// </summary>
	public virtual void CC()
	{
		CancelInvoke("RelaxColetaViento");
	}

	public virtual void GoToPosition(Vector3 _to)
	{
		WalkTo(_to, true);
	}

	public virtual IEnumerator LanzarPalo()
	{
		float _tempTime = especificAnimationManager.GetAnimationTime(0, 0);
		especificAnimationManager.PlayEspecificAnimation(0, 0, _tempTime);
		yield return new WaitForSeconds(_tempTime);
		_tempTime = especificAnimationManager.GetAnimationTime(1, 0);
		especificAnimationManager.PlayEspecificAnimation(1, 0, _tempTime);
		yield return new WaitForSeconds(_tempTime);
		animationManager.CambiarEstado(aliceFSB.relax);
	}

	/// <summary>
	/// Plays the pick-up state for its sequence length, then clip 0 of group 0, before returning to
	/// relax and unlocking.
	/// </summary>
	public virtual IEnumerator DejarComida()
	{
		Freeze();
		animationManager.CambiarEstado(aliceFSB.recoger_1);
		yield return new WaitForSeconds(animationManager.GetSecuenceTime());
		float _tempTime = especificAnimationManager.GetAnimationTime(0, 0);
		especificAnimationManager.PlayEspecificAnimation(0, 0, _tempTime);
		yield return new WaitForSeconds(_tempTime);
		animationManager.CambiarEstado(aliceFSB.relax);
		UnFreeze();
	}

	/// <summary>
	/// z is forced to 0 on both ends. The wait equals the tween time, so input unlocks when the
	/// DTween move ends.
	/// </summary>
	public virtual IEnumerator Aparecer(Vector3 _from, Vector3 _to, float _tiempo)
	{
		Freeze();
		_from.z = 0;
		_to.z = 0;
		animationManager.CambiarEstado(aliceFSB.relax);
		transform.position = _from;
		print("APPEARING FROM : " + _from + " TO : " + _to + " IN : " + _tiempo);
		GetComponent<DTween>().Position(_from, _to, _tiempo, CurveType.smooth);
		yield return new WaitForSeconds(_tiempo);
		UnFreeze();
	}

	public virtual IEnumerator LevantarseConchas()
	{
		Freeze();
		float _tempTime = especificAnimationManager.GetAnimationTime(1, 0);
		especificAnimationManager.PlayEspecificAnimation(1, 0, _tempTime);
		yield return new WaitForSeconds(_tempTime);
		UnFreeze();
	}

	/// <summary>
	/// n must be a valid index into fx.
	/// </summary>
	public virtual void PlayFX(int n)
	{
		fxPlayer.Play(fx[n], transform);
	}

	/// <summary>
	/// Same as PlayFX(int) but starts t seconds later. It has to run as a coroutine.
	/// </summary>
	public virtual IEnumerator PlayFX(int n, float t)
	{
		yield return new WaitForSeconds(t);
		fxPlayer.Play(fx[n], transform);
	}

	public virtual void MirarNorte()
	{
		animationManager.CambiarEstado(aliceFSB.mirarNorte);
	}

	public virtual void ShowHudConchasCompleto()
	{
	}

	public virtual void ShowObject(string cual)
	{
		// The name goes through _Flags.CleanName before showObject receives it.
		StartCoroutine(GameObject.Find("ShowObject").GetComponent<showObject>().ShowObject(_Flags.CleanName(cual)));
	}

	/// <summary>
	/// Stops walking, locks the player for the minigame, plays effect 1 after one second and turns
	/// her to 180 two seconds after that.
	/// </summary>
	public virtual IEnumerator ParseApagonVela()
	{
		SetStopTimer(0);
		MSGStop();
		FreezeMiniGame();
		yield return new WaitForSeconds(1);
		PlayFX(1);
		yield return new WaitForSeconds(2);
		ForceOrientacion(180);
		yield return new WaitForSeconds(1);
	}
}
