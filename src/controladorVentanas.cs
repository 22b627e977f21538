/*
 * Runs a puzzle scene where the player lights windows on a grid of buildings to match a stored
 * solution. A mission status, saved in the "miniGameVentanas" flag, moves to MS_CATALEJO_Y_VENTANA
 * once both the window is opened (AbrirVentana) and the glasses are given (DarGafas), in either
 * order. Start rebuilds the scene from saved flags. In that combined state, MoveToCliff enters
 * minigame mode, and NextWindow, NextFloor and SwitchWindow move a selector over ventanaActual and
 * toggle windows. CheckConstelation then advances edificioAResolver one building at a time until
 * the puzzle ends, and ExitFromWindows leaves minigame mode and saves the lit windows of the
 * unfinished building.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using Boo.Lang.Runtime;

public class controladorVentanas : MonoBehaviour {

	public AudioClip[] fx;

	/// <summary>
	/// Routes are MS_INICIO to MS_VENTANA (AbrirVentana) or MS_INICIO to MS_CATALEJO (DarGafas),
	/// both ending at MS_CATALEJO_Y_VENTANA. Only CheckConstelation sets MS_FIN.
	/// </summary>
	private const int MS_INICIO     		= 0;
	private const int MS_VENTANA			= 1;
	private const int MS_CATALEJO			= 2;
	private const int MS_CATALEJO_Y_VENTANA	= 3;
	private const int MS_FIN 				= 4;

	public int missionStatus = MS_INICIO;

	public GameObject caminoSalaMaquinas;
	public VentanaBarranco fsbVentanas;
	public NinoBarranco fsbNino;

	public DTween flecha_1;
	public DTween flecha_2;

	public bool doDebug = false;
	/// <summary>
	/// Alternates between 0 and 1 in Update so that each doDebug request switches between HideBox
	/// and ShowBox.
	/// </summary>
	private int status;

	private bool puzzleSuperado;

	/// <summary>
	/// Building, floor and window of the cell window. It stays lit until "miniGameCeldaTerminado"
	/// is "true", and SwitchWindow never toggles it.
	/// </summary>
	public Vector3 ventanaPuzzleCelda = new Vector3(1,1,0);
	private bool puzzleCeldaSuperado = false;

	public rotulo rotuloFondo;

	public setNubes controladorNubes;
	public Transform ruedaInventario;

	private talkPanel panelConversaciones;

	public estrellas[] constelations;
	public GameObject luna;

	public buildingStruct[] edificios;
	/// <summary>
	/// x is the building index, y the floor and z the window, each cast to int for indexing
	/// edificios.
	/// </summary>
	public Vector3 ventanaActual;
	public Transform windowSelector;
	/// <summary>
	/// Index of the building being checked and also the count of solved buildings, saved as
	/// "edificiosEncendidos".
	/// </summary>
	public int edificioAResolver;
	public GameObject puertaAOficina;
	public exitMinigameButton backButton;

	private Vector3 aliceMirando = new Vector3(566f, -480f, 20f);
	private bool inMiniGame;
	/// <summary>
	/// One "floor-windowT" entry per lit window, e.g. floor 2 window 3 and floor 0 window 1 give
	/// "2-3T0-1T".
	/// </summary>
	private string ventanasEncendidas = "";

	public antena[] antenas;
	private int selectedAntena;
	/// <summary>
	/// Blocks pad input until RestoreInput runs 0.4 s after a move or press.
	/// </summary>
	private bool yaMovido;

	private void SaveMissionStatus() {
		_Flags.SetFlagValue("miniGameVentanas",missionStatus.ToString());
	}

	private void ReadMissionStatus() {
		// The selector stays hidden, so GameRunning reports false until MoveToCliff enables it.
		windowSelector.GetComponent<SpriteRenderer>().enabled = false;
		// A parsed value outside 0 to 4 matches no case and leaves the scene objects untouched.
		missionStatus = UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameVentanas"));
		switch (missionStatus) {
			case MS_INICIO:
				StartCoroutine(fsbVentanas.CambiarEstado(ventanasFSB.cerradas));
				StartCoroutine(fsbNino.CambiarEstado(ninoBarrancoFSB.quietoTriste));
				caminoSalaMaquinas.SetActive(false);
			break;

			case MS_VENTANA:
				fsbVentanas.SetViento(false);
				StartCoroutine(fsbNino.CambiarEstado(ninoBarrancoFSB.quietoTriste));

				caminoSalaMaquinas.SetActive(false);
			break;

			case MS_CATALEJO:
				Destroy(GameObject.Find("QuadGafas"));
				fsbVentanas.SetViento(true);
				StartCoroutine(fsbNino.CambiarEstado(ninoBarrancoFSB.quietoTriste));
				caminoSalaMaquinas.SetActive(false);
			break;

			case MS_CATALEJO_Y_VENTANA:
				Destroy(GameObject.Find("QuadGafas"));
				fsbVentanas.SetViento(true);
				StartCoroutine(fsbNino.CambiarEstado(ninoBarrancoFSB.mirarCasasYEstrellas));

				caminoSalaMaquinas.SetActive(false);

				// Replays the solved buildings, e.g. with 2 solved, buildings 0 and 1 get their
				// solution windows lit and edificioAResolver and ventanaActual.x both end at 2.
				// With 0 the loop never runs.
				int numBuildingsSolved = UnityBuiltins.parseInt(_Flags.GetFlagValue("edificiosEncendidos"));

				for (int i = 1; i <= numBuildingsSolved; i++) {
					SetBuildingSolution(i-1);
					edificioAResolver = i;
					ventanaActual.x = i;
				}
			break;

			case MS_FIN:
				Destroy(GameObject.Find("QuadGafas"));
				fsbVentanas.SetViento(false);
				StartCoroutine(fsbNino.CambiarEstado(ninoBarrancoFSB.mirarCasasYEstrellas));

				caminoSalaMaquinas.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Returns true only when it changes the status. In MS_CATALEJO, opening the window completes
	/// both conditions and sets the building-choice conversation flags. Every other status returns
	/// false.
	/// </summary>
	public virtual bool AbrirVentana() {
		if (missionStatus == MS_INICIO) {
			missionStatus = MS_VENTANA;
			SaveMissionStatus();

			print("Ventana abierta");

			StartCoroutine(fsbVentanas.CambiarEstado(ventanasFSB.abrir));
			return true;
		}
		else if (missionStatus == MS_CATALEJO) {
			fsbNino.MirarEstrellas();
			missionStatus = MS_CATALEJO_Y_VENTANA;
			_Flags.SetConversationFlag(TalkerId.Pereza, 3, 1);
			// conversaciones de elegir edificio
			_Flags.SetConversationFlag(TalkerId.Pereza, 27, 1);
			_Flags.SetConversationFlag(TalkerId.Pereza, 26, 3);
			SaveMissionStatus();

			print("Ventana abierta");

			StartCoroutine(fsbVentanas.CambiarEstado(ventanasFSB.abrir));
			return true;
		}

		return false;

	}

	/// <summary>
	/// The status changes only after the 3.5 s wait for the animation. From MS_CATALEJO or MS_FIN
	/// neither branch matches, so the unchanged status is simply saved again.
	/// </summary>
	public virtual IEnumerator DarGafas() {
		// El niño se coge las gafas
		StartCoroutine(fsbNino.CambiarEstado(ninoBarrancoFSB.cogerGafas));
		yield return new WaitForSeconds(3.5f);

		if(missionStatus == MS_INICIO)
			missionStatus = MS_CATALEJO;
		else if(missionStatus == MS_VENTANA) {
			missionStatus = MS_CATALEJO_Y_VENTANA;
			_Flags.SetConversationFlag(TalkerId.Pereza, 3, 1);
			// conversaciones de elegir edificio
			_Flags.SetConversationFlag(TalkerId.Pereza, 27, 1);
			_Flags.SetConversationFlag(TalkerId.Pereza, 26, 3);
		}
		SaveMissionStatus();

		print("El niño mira a las estrellas");
	}

	public virtual bool GameRunning() {
		return windowSelector.GetComponent<SpriteRenderer>().enabled;
	}

	public virtual void Start() {
		panelConversaciones = GameObject.Find("panelConv").GetComponent<talkPanel>();
		// Hide arrows
		flecha_1.Alpha(0,0,0.1f,CurveType.linear);
		flecha_2.Alpha(0,0,0.1f,CurveType.linear);
		// init rotulo

		if(_Flags.GetFlagValue("libelulaEnvidia") == "0")  {
			StartCoroutine(rotuloFondo.ShowRotulo(6.0f));
		}

		doDebug = false;
		puzzleSuperado = _Flags.GetFlagValue("miniGameVentanasTerminado") == "true";

		// Must run before InitWindows, because it sets edificioAResolver, which InitWindows copies
		// into ventanaActual.x.
		ReadMissionStatus();

		if (puzzleSuperado)
			InitWindowsEnded();
		else
			InitWindows();

		// Started last so the saved lit windows are applied to the building that ReadMissionStatus
		// chose.
		StartCoroutine(ReadVentanasEncendidas());
	}

	public virtual void Update () {

		// Once the puzzle is solved, Update ignores all input and stops refreshing constellations.
		if (puzzleSuperado)
			return;

		if(_Flags.PadEnabled())
			UpdatePadIput();

		CheckConst();

		if(!GameObject.Find("panel_pause").GetComponent<panel_pause>().IsVisible() && !panelConversaciones.IsVisible()) {
			// A left click starts the minigame only if the inventory wheel is shrunk, the state is
			// combined and the click lies between 15% and 85% of the width and not above 75% of
			// the height. On a 1920x1080 screen that means x between 288 and 1632 and y at most
			// 810.
			if(ruedaInventario.localScale.x < 0.5f && missionStatus == MS_CATALEJO_Y_VENTANA  && Input.GetMouseButtonDown(0)){
				if(Input.mousePosition.x > 0.15f*Screen.width){
					if(Input.mousePosition.x < 0.85f*Screen.width){
						if(Input.mousePosition.y > 0.75f*Screen.height || inMiniGame){}
						else {
							StartCoroutine(MoveToCliff());
						}
					}
				}
			}
		}

		if(inMiniGame) {
			// In the minigame, a press above y 375 (pad 2D position or mouse) presses the clouds,
			// and releasing the button calls NoPulsado.
			if(_Flags.PadEnabled() && Input.GetButtonDown("Fire1") && Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos().y > 375.0f || !_Flags.PadEnabled() && Input.GetMouseButtonDown(0) && Input.mousePosition.y > 375){
				controladorNubes.Pulsado();
			} else if(_Flags.PadEnabled() && Input.GetButtonUp("Fire1") || !_Flags.PadEnabled() && Input.GetMouseButtonUp(0)) {
				controladorNubes.NoPulsado();
			}
		}

		// Debug OP
		if(doDebug && status == 0) {
			Camera.main.SendMessage("HideBox");
			status = 1;
			doDebug = false;
		}
		else if (doDebug && status == 1) {
			doDebug = false;
			Camera.main.SendMessage("ShowBox");
			status = 0;
		}
	}

	public virtual void UpdateWindowSelectorInputs() {}

	/// <summary>
	/// A ray from the camera toward the moon decides visibility. If the first hit is not the moon,
	/// each unsolved constellation shows when its own raycast hits nothing and hides otherwise. If
	/// the moon is hit, all unsolved ones hide. Constellations below edificioAResolver are always
	/// shown.
	/// </summary>
	public virtual void CheckConst() {
		RaycastHit hit = new RaycastHit();
		Physics.Raycast (Camera.main.transform.position, (luna.transform.localPosition - Camera.main.transform.position).normalized, out hit);
		if(hit.collider.gameObject.name != luna.gameObject.name) {
			for(int i = edificioAResolver; i < constelations.Length; ++i) {
				if(!Physics.Raycast(constelations[i].transform.position, Camera.main.transform.position) || i < edificioAResolver) {
					constelations[i].Show();
				} else {
					constelations[i].Hide();
				}
			}
		} else {
			for(int i = edificioAResolver; i < constelations.Length; ++i) {
				constelations[i].Hide();
			}
		}
		for(int i = 0; i < edificioAResolver; ++i) {
			constelations[i].Show();
		}
	}

	public virtual void InitWindows() {
		// The selector starts at floor 0, window 0 of the building being solved.
		ventanaActual = new Vector3(edificioAResolver,0,0);
		ShowActiveWindows();
		SetwindowSelector();

		if(_Flags.GetFlagValue("miniGameCeldaTerminado") == "true")
			puzzleCeldaSuperado = true;
		else {
			puzzleCeldaSuperado = false;
			edificios[(int)ventanaPuzzleCelda.x].piso[(int)ventanaPuzzleCelda.y].ventanas[(int)ventanaPuzzleCelda.z].status = true;
			edificios[(int)ventanaPuzzleCelda.x].piso[(int)ventanaPuzzleCelda.y].ventanas[(int)ventanaPuzzleCelda.z].obj.renderer.enabled = true;
		}
	}

	public virtual void ShowActiveWindows() {
		for(int i=0;i<edificios.Length;i++){
			for(int k=0;k<edificios[i].piso.Length;k++){
				for(int j=0;j<edificios[i].piso[k].ventanas.Length;j++){
				edificios[i].piso[k].ventanas[j].obj.renderer.enabled = edificios[i].piso[k].ventanas[j].status;
				}
			}
		}
	}

	/// <summary>
	/// The finished puzzle shows exactly the solution windows of every building, ignoring each
	/// window's status.
	/// </summary>
	public virtual void InitWindowsEnded() {
		for(int i=0;i<edificios.Length;i++){
			for(int k=0;k<edificios[i].piso.Length;k++){
				for(int j=0;j<edificios[i].piso[k].ventanas.Length;j++){
					edificios[i].piso[k].ventanas[j].obj.renderer.enabled = edificios[i].piso[k].ventanas[j].esSolucion;
				}
			}
		}
	}

	public virtual void NextWindow() {
		if (puzzleSuperado || missionStatus != MS_CATALEJO_Y_VENTANA)
			return;

		PlayFX(0);

		StartCoroutine(MoveToCliff());

		// The window index wraps, e.g. on a floor with 3 windows z goes 2 to 3 and is reset to 0.
		ventanaActual += new Vector3(0,0,1);

		if (ventanaActual.z >= edificios[(int)ventanaActual.x].piso[(int)ventanaActual.y].ventanas.Length )
			ventanaActual.z = 0;
		SetwindowSelector();
	}

	public virtual void NextFloor() {
		if (puzzleSuperado || missionStatus != MS_CATALEJO_Y_VENTANA)
			return;

		PlayFX(0);

		StartCoroutine(MoveToCliff());
		ventanaActual += new Vector3(0,1,0);
		// Changing floor resets the window to 0 before the floor wraps, so the selector never
		// points past a shorter floor.
		ventanaActual.z = 0;

		if (ventanaActual.y >= edificios[(int)ventanaActual.x].piso.Length )
			ventanaActual.y = 0;
		SetwindowSelector();
	}

	/// <summary>
	/// Plays no sound and does not start the minigame, since CheckConstelation also calls it after
	/// solving a building. Floor and window reset to 0.
	/// </summary>
	public virtual void NextBuilding() {
		if (puzzleSuperado || missionStatus != MS_CATALEJO_Y_VENTANA)
			return;

		ventanaActual += new Vector3(1,0,0);
		if(ventanaActual.x >= edificios.Length)
			ventanaActual.x = 0;
		ventanaActual.y = 0;
		ventanaActual.z = 0;
		SetwindowSelector();
	}

	public virtual IEnumerator SwitchWindow() {
		if (puzzleSuperado || missionStatus != MS_CATALEJO_Y_VENTANA)
			yield break;

		PlayFX(1);

		// The cell window is never toggled. It blinks off for 1 s. The first time, it also plays
		// scene 0, sets the flag so the scene is not repeated, opens the office door and leaves
		// the minigame.
		if (ventanaPuzzleCelda == ventanaActual && !puzzleCeldaSuperado) {
			edificios[(int)ventanaPuzzleCelda.x].piso[(int)ventanaPuzzleCelda.y].ventanas[(int)ventanaPuzzleCelda.z].obj.renderer.enabled = false;
			if (_Flags.GetFlagValue("escenaLibBarranco") != "true") {
				StartCoroutine(GetComponent<externScene>().ShowScene(0));
				_Flags.SetFlagValue("escenaLibBarranco" ,"true");
				yield return new WaitForSeconds(8);
				puertaAOficina.SetActive(true);
				GameObject.Find("exitgamebutton").GetComponent<exitMinigameButton>().HideMe();
				yield return new WaitForSeconds(2);
				flecha_2.GetComponent<Alpha>().FadeIn();
				StartCoroutine(ExitFromWindows());
			}
			yield return new WaitForSeconds(1);
			edificios[(int)ventanaPuzzleCelda.x].piso[(int)ventanaPuzzleCelda.y].ventanas[(int)ventanaPuzzleCelda.z].obj.renderer.enabled = true;
		}
		else {
			StartCoroutine(MoveToCliff());

			// Toggles the status. Lighting fades in through ActivateWindow and unlighting hides at
			// once, and then CheckConstelation tests whether the building now matches.
			edificios[(int)ventanaActual.x].piso[(int)ventanaActual.y].ventanas[(int)ventanaActual.z].status = !edificios[(int)ventanaActual.x].piso[(int)ventanaActual.y].ventanas[(int)ventanaActual.z].status;
			if (edificios[(int)ventanaActual.x].piso[(int)ventanaActual.y].ventanas[(int)ventanaActual.z].status)
				StartCoroutine(ActivateWindow(edificios[(int)ventanaActual.x].piso[(int)ventanaActual.y].ventanas[(int)ventanaActual.z].obj));
			else
				edificios[(int)ventanaActual.x].piso[(int)ventanaActual.y].ventanas[(int)ventanaActual.z].obj.renderer.enabled = false;
			StartCoroutine(CheckConstelation());
		}
	}

	/// <summary>
	/// Restarts three fades from 0 to 1 lasting 0.1, 0.2 and 0.5 s, which gives a flicker before
	/// the window settles lit.
	/// </summary>
	public virtual IEnumerator ActivateWindow(SpriteRenderer _inSprite) {
		_inSprite.enabled = true;
		_inSprite.gameObject.GetComponent<DTween>().Alpha(0,1,0.1f,CurveType.quad);
		yield return new WaitForSeconds(0.1f);
		_inSprite.gameObject.GetComponent<DTween>().Alpha(0,1,0.2f,CurveType.quad);
		yield return new WaitForSeconds(0.2f);
		_inSprite.gameObject.GetComponent<DTween>().Alpha(0,1,0.5f,CurveType.quad);
	}

	public virtual void SetwindowSelector() {
		windowSelector.position = edificios[(int)ventanaActual.x].piso[(int)ventanaActual.y].ventanas[(int)ventanaActual.z].obj.transform.position;
		Vector3 position = windowSelector.position;
		// Only x and y follow the window, and the selector is placed at depth 1000.
		position.z = 1000;
		windowSelector.position = position;
	}

	public virtual IEnumerator CheckConstelation() {
		// Any window whose status differs from esSolucion ends the check, leaving
		// edificioAResolver unchanged.
		for(int i=0;i<edificios[edificioAResolver].piso.Length;i++){
			for(int k=0;k<edificios[edificioAResolver].piso[i].ventanas.Length;k++){
				if(edificios[edificioAResolver].piso[i].ventanas[k].status != edificios[edificioAResolver].piso[i].ventanas[k].esSolucion){
					yield break;
				}
			}
		}
		edificioAResolver = edificioAResolver + 1;

		PlayFX(2);

		_Flags.SetFlagValue("edificiosEncendidos", "" + edificioAResolver);
		// With 3 buildings, solving index 2 makes edificioAResolver 3, which ends the puzzle.
		// Otherwise NextBuilding moves the selector on.
		if (edificioAResolver >= edificios.Length) {
			Debug.Log("Puzzle resuelto");
			_Flags.SetConversationFlag(TalkerId.Pereza, 3, 3);
			GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(33);
			_Flags.GetAchievement(_Flags.ACH_ESTRELLAS);
			GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour();
			_Flags.SetFlagValue("miniGameVentanasTerminado" ,"true");
			missionStatus = MS_FIN;
			SaveMissionStatus();
			StartCoroutine(ExitFromWindows());
			backButton.HideMe();
			StartCoroutine(GameObject.Find("atril_obj2").GetComponent<atril>().Show());
			yield return new WaitForSeconds(7);
			flecha_1.GetComponent<Alpha>().FadeIn();
			caminoSalaMaquinas.SetActive(true);
		} else {
			NextBuilding();
		}
	}

	/// <summary>
	/// Lights only the solution windows and leaves the others as they were.
	/// </summary>
	public virtual void SetBuildingSolution(int _buildingId) {
		print("Setting building solution to ok : " + _buildingId);
		for(int i=0;i<edificios[_buildingId].piso.Length;i++){
			for(int k=0;k<edificios[_buildingId].piso[i].ventanas.Length;k++){
				if(edificios[_buildingId].piso[i].ventanas[k].esSolucion){
					edificios[_buildingId].piso[i].ventanas[k].status = true;
					edificios[_buildingId].piso[i].ventanas[k].obj.enabled = true;
					edificios[_buildingId].piso[i].ventanas[k].obj.gameObject.GetComponent<DTween>().Alpha(0,1,0.1f,CurveType.quad);
				}
			}
		}
	}

	public virtual IEnumerator MoveToCliff() {
		// inMiniGame is set before the first yield, so clicks and Next calls made while Alice
		// walks do not start a second walk.
		if (inMiniGame)
			yield break;

		inMiniGame = true;
		selectedAntena = 0;
		Alice Alice = GameObject.Find("Alice").GetComponent<Alice>();
		Alice.Freeze();
		Alice.GoToPosition(aliceMirando);
		yield return new WaitForSeconds(0.5f);
		// Polls every 0.1 s, and only afterwards enables the selector, which makes GameRunning
		// true.
		while(Alice.IsWalking())
			yield return new WaitForSeconds(0.1f);
		Alice.UnFreeze();
		GameObject.Find("Barranco_Antena_01").GetComponent<antena>().ActivateLight();
		backButton.ShowMe();
		Alice.RelaxColetaViento();
		Alice.BlockAnims(true);
		windowSelector.GetComponent<SpriteRenderer>().enabled = true;
	}

	public virtual IEnumerator ExitFromWindows() {
		// The selector is hidden at once, and the lit windows are saved 1 s later through
		// SetVentanasEncendidas.
		windowSelector.GetComponent<SpriteRenderer>().enabled = false;
		inMiniGame = false;
		controladorNubes.NoPulsado();
		Alice Alice = GameObject.Find("Alice").GetComponent<Alice>();
		Alice.BlockAnims(false);
		yield return new WaitForSeconds(1);
		Alice.BackToRelax();
		SetVentanasEncendidas();
		// Each conversation step is tested against the flag value read at that point.
		if(_Flags.GetPerezaFlag(28) == "1") {
			_Flags.SetConversationFlag(TalkerId.Pereza, 29, 1);
			_Flags.SetConversationFlag(TalkerId.Pereza, 28, 3);
		}
		if(_Flags.GetPerezaFlag(29) == "1") {
			_Flags.SetConversationFlag(TalkerId.Pereza, 30, 1);
			_Flags.SetConversationFlag(TalkerId.Pereza, 29, 3);
		}
	}

	public virtual void StopMiniGame() {
		// The exit sound plays only while the puzzle is unfinished.
		if (_Flags.GetFlagValue("miniGameVentanasTerminado") != "true")
			PlayFX(3);
		StartCoroutine(ExitFromWindows());
	}

	public virtual void SetVentanasEncendidas() {
		ventanasEncendidas = "";
		// After the last building nothing is written, so the "ventanasEncendidas" flag keeps its
		// previous value.
		if (edificioAResolver >= edificios.Length) {
			// Ya es la última ventana
			return;
		}
		for (int j = 0; j < edificios[edificioAResolver].piso.Length; ++j) {
			for (int i = 0; i < edificios[edificioAResolver].piso[j].ventanas.Length; ++i) {
				if (edificios[edificioAResolver].piso[j].ventanas[i].status) {
					ventanasEncendidas += "" + j + "-" + i + "T";
				}
			}
		}
		_Flags.SetFlagValue("ventanasEncendidas", ventanasEncendidas);
		print ("SETTING PISO : " + edificioAResolver + " VENTANAS : " + ventanasEncendidas);
	}

	public virtual IEnumerator ReadVentanasEncendidas() {
		if (_Flags.GetFlagValue("miniGameVentanasTerminado") == "true")
			yield break;
		ventanasEncendidas = _Flags.GetFlagValue("ventanasEncendidas");
		print ("READING PISO : " + edificioAResolver + " VENTANAS : " + ventanasEncendidas);
		if (ventanasEncendidas == "")
			yield break;
		// The trailing "T" leaves an empty last entry, which the loop bound skips.
		string[] entries = ventanasEncendidas.Split('T');
		for (int i = 0; i < entries.Length-1; ++i) {
			if (entries[i] == "") {
				break;
			}
			// Subtracting 48, the character code of '0', gives the digit's value, so only
			// single-digit floors and windows survive the save-and-load cycle.
			int floor = entries[i][0] - 48;
			int window = entries[i][2] - 48;
			// Skips building 1, floor 1, window 0, the default cell window position, so that
			// window is not set by a replay.
			if (edificioAResolver == 1 && floor == 1 && window == 0) {
				continue;
			}
			print ( " SETTING VENTANA " + entries[i] + " " + floor + "_" + window);
			edificios[edificioAResolver].piso[floor].ventanas[window].status = true;
			edificios[edificioAResolver].piso[floor].ventanas[window].obj.renderer.enabled = true;
			edificios[edificioAResolver].piso[floor].ventanas[window].obj.gameObject.GetComponent<DTween>().Alpha(0,1,0.1f,CurveType.quad);
		}

		// After 3 s, CheckConstelation runs so that a restored building that already matches its
		// solution is counted as solved.
		yield return new WaitForSeconds(3);
		StartCoroutine(CheckConstelation());
	}

	public virtual void PlayFX(int n) {
		fxPlayer.Play(fx[n]);
	}

	/// <summary>
	/// Same as PlayFX(n), but waits t seconds first and must be started as a coroutine.
	/// </summary>
	public virtual IEnumerator PlayFX(int n, float t) {
		yield return new WaitForSeconds(t);
		fxPlayer.Play(fx[n]);
	}

	public virtual void UpdatePadIput () {

		if (yaMovido == true)
			return;

		// The vertical stick cycles antennas with wrap-around, e.g. with 4 antennas index 3 moves
		// to 0, and index 0 moving down goes to 3.
		if(Input.GetAxis("StickRV") > 0.1f) {
			antenas[selectedAntena].MyOnMouseExit();
			yaMovido = true;
			Invoke("RestoreInput", 0.4f);

			selectedAntena++;

			if(selectedAntena == antenas.Length) {
				selectedAntena = 0;
			}

			antenas[selectedAntena].FakeMouseEnter();
		}
		else if(Input.GetAxis("StickRV") < -0.1f) {
			antenas[selectedAntena].MyOnMouseExit();
			yaMovido = true;
			Invoke("RestoreInput", 0.4f);

			selectedAntena--;

			if(selectedAntena < 0) {
				selectedAntena = antenas.Length-1;
			}

			antenas[selectedAntena].FakeMouseEnter();
		}

		if(Input.GetButtonDown("PadBtnD")) {
			yaMovido = true;
			Invoke("RestoreInput", 0.4f);
			antenas[selectedAntena].MyOnMouseUp();
		}
		// Any horizontal stick movement moves the clouds by -10, whatever the stick's direction.
		if(Input.GetAxis("StickRH") != 0) {
			controladorNubes.MoverNubes(-10);
		}
	}

	public virtual void RestoreInput() {
		yaMovido= false;
	}

	/// <summary>
	/// Drops the current highlight and selects the antenna whose accion matches. With duplicates
	/// the last match wins, and with no match the index stays the same.
	/// </summary>
	public virtual void SetAntenaSelected(compAntena behaviour) {
		antenas[selectedAntena].MyOnMouseExit();
		for(int i=0; i < antenas.Length; i++) {
			if(antenas[i].accion == behaviour) {
				selectedAntena = i;
			}
		}
	}
}
