/*
 * Runs a tile-stepping music puzzle with four monkeys, plus the dog, door and lift props around
 * it, and saves its progress in _Flags. Start builds the 81 tiles and then restores the scene from
 * the saved mission status. Each tile press arrives through Seleccionable and BaldosaPulsada,
 * which append two-digit tile ids to combinacionBaldosas. After eight presses CheckMusic compares
 * that string with the bonus string and then with the current solution. A wrong answer starts
 * playMalaSolucion, which pops tiles back through QuitarBaldosa, and ResetGame returns everything
 * to tile 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class controladorMonos : MonoBehaviour
{
	/// <summary>
	/// Mission states are set to 0, 1 and 2 in the constructor, and ReadMissionStatus compares the
	/// saved flag against them.
	/// </summary>
	private int MS_INICIO;
	private int MS_PUZZLE_COMP;
	private int MS_FIN;
	/// <summary>
	/// Starts as MS_FIN, and ReadMissionStatus then replaces it with the value parsed from the
	/// "miniGameMonos" flag.
	/// </summary>
	private int missionStatus;
	
	/// <summary>
	/// Indexed by monkey and melody number from 0 to 3. Start's completed-game loop indexes it with
	/// monos.Length, so it needs at least as many entries as monos.
	/// </summary>
	public animation[] puertas;
	/// <summary>
	/// Durations in seconds, indexed in parallel with musicas.
	/// </summary>
	public float[] tiemposCanciones;
	/// <summary>
	/// Indices 0–3 hold each monkey's own tune and 4–6 the combined tune after melodies 0–2. Index
	/// 8 is the final music, 11 the lowering sound (also PlaySound), 12 the raising sound and 13
	/// the completion sound.
	/// </summary>
	public AudioClip[] musicas;
	public animation[] monos;
	public Texture2D mask_Inicial, mask_Completa;				
	public GameObject perretes;
	public Perros anmPerros;
	public animation ascensor;
	public Transform[] preGamecolliders;	
	
	private AudioSource _audioTV;
	private AudioSource _audioPAD;	
	
	public bool monosOcupados;
	public GameObject paloLanzado;		
	/// <summary>
	/// Flat triples of (tile id, x, y) for ids 80 down to 0, which makes 243 floats.
	/// </summary>
	private float[] baldosasPositions;
	/// <summary>
	/// One clip name per tile, in the same order as baldosasPositions, so the first name goes to
	/// tile 80.
	/// </summary>
	private string[] baldosasSonidos;
	public GameObject tipoCasilla;
	private bool gameActive;	
	/// <summary>
	/// Presses per attempt. CheckMusic fires when pulsacion reaches it, so each target string must
	/// be 2·touchCount characters long.
	/// </summary>
	private int touchCount;
	
	/// <summary>
	/// Per-melody target strings of two-digit tile ids, indexed by solucionActual from 0 to 3.
	/// </summary>
	public string[] solutions;
	/// <summary>
	/// One digit character per press. BaldosaPulsada subtracts 48 from it, so '4' becomes 4.
	/// </summary>
	public string[] orientacionesSoluciones;
	string solucionBonus;

	/// <summary>
	/// Current melody from 0 to 3. CheckMusic raises it to 4 after the last melody, so
	/// baldosasPrincipales needs at least five entries.
	/// </summary>
	public int solucionActual;
	/// <summary>
	/// Concatenated two-digit ids of the pressed tiles. Pressing 3 and then 12 gives "0312".
	/// </summary>
	public string combinacionBaldosas;
	public Vector3[] baldosasPrincipales; 
	
	private Alice alice;
	private int pulsacion;
	/// <summary>
	/// 0 means nothing is pressed yet in melody 0. QuitarBaldosa resets it to 18, 36 or 60 for
	/// melodies 1–3.
	/// </summary>
	public int lastBaldosaPulsada;
	/// <summary>
	/// Filled in instantiation order, so tile n sits at index 80-n and tile 0 at the last index.
	/// </summary>
	public baldosa[] baldosasLista;
	/// <summary>
	/// The last tile created, which is tile 0. ActivarMonete(0) raises it.
	/// </summary>
	private baldosa baldosa0;
	
	/// <summary>
	/// Tile positions of the current attempt, recorded so that ForcePath can walk Alice along them.
	/// </summary>
	private Vector2[] caminoAlice;
	private int[] caminoOrientacionForzada;
	
	/// <summary>
	/// Holds two y values rather than a point: x is the lowered lift height and y the raised one.
	/// </summary>
	private Vector2 posAscensor;
	private float ascensorTiempo;
	public GameObject travelAscensor;
	
	public BoxCollider2D boxColGame;

	
	public controladorMonos()
	{	MS_INICIO = 0;
		MS_PUZZLE_COMP = 1;
		MS_FIN = 2;
		missionStatus = MS_FIN;
				
		// Each row of five is one column of the grid. Ids within a column differ by 1 and
		// neighbouring columns differ by 5, which Seleccionable relies on.
		baldosasPositions = new float[]
		{	
			80, 1615.5f, 718.5f,
			79, 1567, 666.5f,
			78, 1517.5f, 613.5f,
			77, 1461.5f, 557.5f,
			76, 1414.5f, 508.5f,

			75, 1530.5f, 717.5f,
			74, 1487.5f, 666.5f,
			73, 1444.5f, 614.0f,
			72, 1399.0f, 558.5f,
			71, 1352.5f, 505.0f,								

			70, 1447.0f, 718.0f,
			69, 1408.0f, 666.0f,
			68, 1367.5f, 611.5f,
			67, 1328.0f, 557.0f,
			66, 1290.0f, 505.5f,											
			
			65, 1363.5f, 718.0f,
			64, 1334.0f, 666.95f,
			63, 1294.5f, 611.45f,
			62, 1260.0f, 557.0f,
			61, 1227.0f, 504.95f,														

			60, 1278.5f, 718.0f,
			59, 1252.5f, 664.5f,
			58, 1221.5f, 610.5f,
			57, 1192.0f, 557.0f,
			56, 1163.5f, 504.5f,
			
			55, 1190.45f, 718.9f,
			54, 1168.55f, 663.0f,
			53, 1144.5f, 608.5f,
			52, 1122.05f, 555.95f,
			51, 1102.05f, 505.45f,

			50, 1105.95f, 717.05f,
			49, 1087.95f, 663.55f,
			48, 1072.0f, 608.50f,
			47, 1057.5f, 555.95f,
			46, 1040.05f, 505.5f,			
			
			45, 1020.0f, 717.75f,
			44, 1010.55f, 663.50f,
			43, 999.05f, 609.4f,
			42, 990.0f, 555.95f,
			41, 980.0f, 505.00f,
			
			40, 931.45f, 718.5f,
			39, 927.45f, 664.00f,
			38, 924.6f, 609.6f,
			37, 921.05f, 556.4f,
			36, 917.05f, 505.5f,			
			
			35, 842.3f, 718.5f,
			34, 843.4f, 664.00f,
			33, 847.6f, 610.05f,
			32, 850.9f, 555.9f,
			31, 853.85f, 505.4f,
			
			30, 755.45f, 718.5f,
			29, 764.45f, 664.50f,
			28, 775.4f, 609.55f,
			27, 782.9f, 555.55f,
			26, 791.5f, 505.00f,			
			
			25, 669.45f, 718.4f,
			24, 684.95f, 664.95f,
			23, 700.05f, 610.6f,
			22, 716.05f, 555.55f,
			21, 731.95f, 505.00f,

			20, 582.5f, 718.50f,
			19, 605.55f, 664.50f,
			18, 627.50f, 610.95f,
			17, 650.50f, 556.50f,
			16, 671.50f, 504.95f,
			
			15, 495.05f, 718.55f,
			14, 524.50f, 665.05f,
			13, 554.00f, 610.95f,
			12, 582.50f, 555.45f,
			11, 611.50f, 504.50f,
			
			10, 411.50f, 717.00f,
			9, 445.50f, 664.95f,
			8, 482.50f, 611.00f,
			7, 517.50f, 555.50f,
			6, 551.45f, 504.00f,
			
			5, 329.00f, 715.45f,
			4, 367.00f, 663.95f,
			3, 406.50f, 610.50f,
			2, 448.50f, 556.50f,
			1, 488.00f, 505.00f,
			
			0, 329.95f, 610.5f
		};
		
		baldosasSonidos = new string[]{
			"LOOP 4-5", "LOOP 4-2", "LOOP 4-7", "LOOP 4-6", "LOOP 4-8",
			"LOOP 4-1", "LOOP 4-4", "LOOP 4-5", "LOOP 4-6", "LOOP 4-7",			
 			"LOOP 4-2", "LOOP 4-3", "LOOP 4-1", "LOOP 4-8", "LOOP 4-6", 			
			"LOOP 4-1", "LOOP 4-1", "LOOP 4-5", "LOOP 4-3", "LOOP 4-1",
 			"LOOP 3-8", "LOOP 3-6", "LOOP 3-5", "LOOP 3-2", "LOOP 3-1", 			
			"LOOP 3-7",	"LOOP 3-6", "LOOP 3-5", "LOOP 3-1", "LOOP 3-3",
 			"LOOP 3-4", "LOOP 3-7", "LOOP 3-4", "LOOP 3-3", "LOOP 3-2", 			
			"LOOP 3-1",	"LOOP 3-7", "LOOP 3-5", "LOOP 3-3", "LOOP 3-1", 
			"LOOP 2-1",	"LOOP 2-3", "LOOP 2-5", "LOOP 2-4", "LOOP 2-8", 
			"LOOP 2-6",	"LOOP 2-4", "LOOP 2-3", "LOOP 2-2", "LOOP 2-7", 
			"LOOP 2-1",	"LOOP 2-3", "LOOP 2-4", "LOOP 2-5", "LOOP 2-6", 
			"LOOP 2-5",	"LOOP 2-2", "LOOP 2-1", "LOOP 2-6", "LOOP 2-7",
			"LOOP 1-5",	"LOOP 1-2", "LOOP 1-8", "LOOP 1-3", "LOOP 1-8",
 			"LOOP 1-5",	"LOOP 1-6", "LOOP 1-7", "LOOP 1-7", "LOOP 1-6",
 			"LOOP 1-4",	"LOOP 1-1", "LOOP 1-2", "LOOP 1-8", "LOOP 1-8",
 			"LOOP 1-3",	"LOOP 1-2", "LOOP 1-1", "LOOP 1-5", "LOOP 1-3",
			"LOOP 1-1"
		};
		
		touchCount = 8;
		// Sixteen characters, so it can only match after all eight presses.
		solucionBonus = "0302010611121318";
		combinacionBaldosas = string.Empty;

		posAscensor = new Vector2(-480.057f, 100f);
		ascensorTiempo = 3.0f;
	}
	
	
	private void SaveMissionStatus()
	{
		_Flags.SetFlagValue("miniGameMonos", missionStatus.ToString());
	}
	
	private void ReadMissionStatus()
	{
		// Kept off until BaldosaPulsada starts a game from tile 0.
		boxColGame.enabled = false;
		
		alice = GameObject.Find("Alice").GetComponent<Alice>();
		// int.Parse throws if the flag is missing or non-numeric, so the flag must already hold 0,
		// 1 or 2.
		missionStatus = int.Parse(_Flags.GetFlagValue("miniGameMonos"));
		if (missionStatus == MS_INICIO)
		{
			for (int i=0;i<4;i++)
				puertas[i].Play("cerrada");
		}
		else if (missionStatus == MS_FIN)
		{
			// Setting x scale to 0 collapses each pre-game collider, so it stops blocking.
			for (int k=0; k<preGamecolliders.Length; k++)
			{
				Vector3 scale = preGamecolliders[k].localScale;
				scale.x = 0;
				preGamecolliders[k].localScale = scale;
			}
			// Needs baldosasLista, which is why Start calls InitBaldosas first.
			DesactivarBaldosas(-1);
			for (int i=0;i<4;i++) puertas[i].Play("abierta");
			perretes.SetActive(false);			
			// Tiles are looked up by the name "Casilla_" plus their id, and all 81 are made
			// unclickable.
			for (int i=0;i<81;i++) GameObject.Find("Casilla_" + i).GetComponent<Collider2D>().enabled = false;
			if (_Flags.GetFlagValue("entry")=="espejos")
			{
				ascensor.Play("abajo");
				Vector3 pos = ascensor.transform.position;
				// Places the lift at its lowered height, the x component of posAscensor.
				pos.y = posAscensor.x;
				ascensor.transform.position = pos;
				travelAscensor.SetActive(true);
			}			
		}
		else if (missionStatus == MS_PUZZLE_COMP)
		{
			// Same as the MS_FIN branch, except that the dogs stay as they are here.
			for (int k=0; k<preGamecolliders.Length; k++)
			{
				Vector3 scale = preGamecolliders[k].localScale;
				scale.x = 0;
				preGamecolliders[k].localScale = scale;
			}
			DesactivarBaldosas(-1);
			for (int i=0;i<81;i++) GameObject.Find("Casilla_" + i).GetComponent<Collider2D>().enabled = false;			
			for (int i=0;i<4;i++) puertas[i].Play("abierta");
			if (_Flags.GetFlagValue("entry")=="espejos")
			{
				ascensor.Play("abajo");
				Vector3 pos = ascensor.transform.position;
				pos.y = posAscensor.x;
				ascensor.transform.position = pos;
				travelAscensor.SetActive(true);
			}
		}

		// Runs for every status, after the branches above.
		if (_Flags.GetFlagValue("entry")=="atalayaAzotea")
			travelAscensor.SetActive(true);
		if (_Flags.GetFlagValue("perrosDistraidos")=="true")
			perretes.SetActive(false);
	}
	
	
	#region VIRTUAL METHODS
	
	/// <summary>
	/// The steps are spaced by 2.6 s, 0.4 s and 2 s, so Alice stays frozen for 5 s in all. The dogs
	/// flag is saved before the final wait.
	/// </summary>
	public virtual IEnumerator UsarPaloConPerros()
	{
		alice.Freeze();
		StartCoroutine(alice.LanzarPalo());
		StartCoroutine(anmPerros.CambiarEstado(perrosFSB.levantarse));
		yield return new WaitForSeconds(2.6f);
		Instantiate(paloLanzado);
		yield return new WaitForSeconds(0.4f);
		StartCoroutine(anmPerros.CambiarEstado(perrosFSB.salirCorriendo));
		SaveMissionStatus();
		_Flags.SetFlagValue("perrosDistraidos", "true");
		yield return new WaitForSeconds(2);
		StartCoroutine(GameObject.Find("atril_obj2").GetComponent<atril>().Show());
		alice.UnFreeze();
	}
	
	public virtual bool PillarComidaPerros()
	{
		// Once the dogs are distracted this always succeeds. Otherwise they growl and the call
		// fails.
		if(_Flags.GetFlagValue("perrosDistraidos") =="true") return true;
		StartCoroutine(anmPerros.CambiarEstado(perrosFSB.grunyir));
		return false;
	}	
	
	public virtual void InitBaldosas()
	{
		GameObject newCasilla = null;
		int index = 0;
		baldosasLista = new baldosa[81];
		// Each pass consumes one triple. The id goes through float.ToString and int.Parse, so 80f
		// becomes 80.
		for (int i=0; i<baldosasPositions.Length;)
		{
			newCasilla = (GameObject)Instantiate(tipoCasilla);			
			int newCasillaId = int.Parse(baldosasPositions[i++].ToString());
			newCasilla.GetComponent<baldosa>().Inicializar(newCasillaId, baldosasPositions[i++], baldosasPositions[i++], baldosasSonidos[index], this);
			baldosasLista[index] = newCasilla.GetComponent<baldosa>();
			index++;
		}
		// After the loop newCasilla holds the last tile created, tile 0.
		baldosa0 = newCasilla.GetComponent<baldosa>();
		// Hides every collider except the last entry, so only tile 0 can start the game.
		for (int i=0; i<baldosasLista.Length-1; i++)
			baldosasLista[i].HideCollider();
	}
	
	public virtual bool QuitarBaldosa(int _id)
	{
		// Only the most recent press can be undone, which keeps the string a stack.
		if (_id == lastBaldosaPulsada)
		{
			pulsacion--;
			string cadena = string.Empty;
			// Drops the last two characters. "0312" becomes "03", and a string shorter than 2
			// becomes empty.
			for (int i=0; i<(combinacionBaldosas.Length-2); i++)
			{
				cadena += combinacionBaldosas[i];
			}
			combinacionBaldosas = cadena;

			if (combinacionBaldosas.Length >= 2)
			{
				// Rebuilds the new last id from the remaining final two digits, so "03" gives 3,
				// and makes that tile pulse again.
				lastBaldosaPulsada = int.Parse(combinacionBaldosas[combinacionBaldosas.Length-2]+string.Empty+combinacionBaldosas[combinacionBaldosas.Length-1]);	
				GameObject.Find("Casilla_" +  lastBaldosaPulsada).GetComponent<Pulse>().pulseActive = true;
			}
			else 
			{					
				lastBaldosaPulsada = 0;	
				// With an empty string, lastBaldosaPulsada falls back to the melody's base, which
				// Seleccionable uses to check the first press.
				if(solucionActual == 1)lastBaldosaPulsada = 18;
				else if(solucionActual == 2)lastBaldosaPulsada = 36;
				else if(solucionActual == 3)lastBaldosaPulsada = 60;
			}
			return true;
		}
		return false;
	}
	
	public virtual IEnumerator ActivarMonete(int mId)
	{	
		alice.Freeze();
		yield return new WaitForSeconds(2);
		// For mId above 0 this idles the previous monkey. For mId 0 there is no previous monkey,
		// so it raises tile 0 and lifts Alice by 10 units over 0.2 s.
		if(mId > 0) monos[mId-1].Play("reposo");
		else
		{
			StartCoroutine(baldosa0.GoUp());
			alice.GetComponent<DTween>().PositionY(alice.transform.position.y, alice.transform.position.y + 10f, 0.2f, CurveType.sin);
		}
		puertas[mId].Play("abrir");
		yield return new WaitForSeconds(1);
		// This is read after the 2 s and 1 s waits. CheckMusic has incremented solucionActual by
		// then, so the check sees the new melody.
		if(solucionActual < 3)alice.ForceOrientation (45);
		else alice.ForceOrientation (360);
		monos[mId].Play("toca");
		fxPlayer.Play(musicas[mId]);
		yield return new WaitForSeconds(tiemposCanciones[mId]);
		alice.UnFreeze();
		monos[mId].Play("reposo");
		monos[mId].GetComponent<Moono>().Activar();
	}

	public virtual IEnumerator playMono(int _monoId)
	{
		// Plays only while the puzzle is unsolved, for monkeys not yet passed, and when no tune is
		// already running.
		if (missionStatus != MS_INICIO ||(solucionActual > _monoId) || monosOcupados) yield break;
		
		// Blocks overlapping calls until the tune's duration has passed.
		monosOcupados = true;
		
		alice.Freeze();
		monos[_monoId].Play("toca");	
		fxPlayer.Play(musicas[_monoId]);

		yield return new WaitForSeconds(tiemposCanciones[_monoId]);
		monos[_monoId].Play("reposo");
		alice.UnFreeze();
		
		monosOcupados = false;
	}
	
	public virtual bool Seleccionable(int _id)
	{
		// Tile 0 is always accepted because it starts the game.
		if (_id == 0) return true;
		if (lastBaldosaPulsada != 0)
		{
			if (_id != lastBaldosaPulsada)
			{
				// Accepts the same tile, so it can be undone, or an orthogonal neighbour of the
				// last tile.
				if (lastBaldosaPulsada == _id + 5) return true;
				else if (lastBaldosaPulsada == _id - 5) return true;
				else if (((_id - 1) % 5 != 0) && lastBaldosaPulsada == _id - 1) return true;
				else if ((_id % 5 != 0) && lastBaldosaPulsada == _id + 1) return true;
				else return false;
			}
			else return true;
		}
		// With no press yet, only tile 3 may be the first.
		if (_id == 3) return true;
		else return false;
	}

	public virtual bool BaldosaPulsada(int _id, bool _baldosaActiva)
	{		
		print("BALDOSA PULSADA : " + _id + " ACTIVA : " + _baldosaActiva);
		
		if (_id == 0)
		{
			if (!gameActive)
			{
				gameActive = true;
				// Sized to touchCount, one slot per press.
				caminoAlice = new Vector2[8];
				caminoOrientacionForzada = new int[8];
				
				alice.WalkTo(baldosasPrincipales[0], false);
				StartCoroutine(ActivarMonete(0));
				alice.ForceOrientation(90);
				boxColGame.enabled = true;
				for (int i=0; i<preGamecolliders.Length;i++)
				{
					Vector3 scale = preGamecolliders[i].localScale;
					scale.x = 0;
					preGamecolliders[i].localScale = scale;
				}
				lastBaldosaPulsada = 0;
				GameObject.Find("exitgamebutton").GetComponent<exitMinigameButton>().ShowMe();
				// Reopens the colliders of list indices 1–80, which are tiles 79 down to 0.
				for (int i=1; i<baldosasLista.Length; i++)
					baldosasLista[i].ShowCollider();
			}
			return false;
		}
		else if (!gameActive || pulsacion >= touchCount) return false;
		
		if(_baldosaActiva)
		{
			// Pressing an already raised tile tries to undo it, and that only succeeds if it was
			// the last one pressed.
			return QuitarBaldosa(_id);
		}
		
		// Stops the previous tile's pulse. At the start this is the base tile 0, 18, 36 or 60.
		GameObject.Find("Casilla_" +  lastBaldosaPulsada).GetComponent<Pulse>().pulseActive = false;
		lastBaldosaPulsada = _id;
		
		Vector3 pos = GameObject.Find("Casilla_" +  _id).transform.position;
		caminoAlice[pulsacion] = new Vector2(pos.x, pos.y);
		caminoOrientacionForzada[pulsacion] = (int)orientacionesSoluciones[solucionActual][pulsacion] - 48;
		
		pulsacion++;
		// Pads ids to two digits, so 7 becomes "07" and every press adds exactly 2 characters.
		if (_id < 10) combinacionBaldosas += "0"+_id;
		else combinacionBaldosas += _id;
		
		if (pulsacion == touchCount) StartCoroutine(CheckMusic());
			
		return true;
	}
	
	public virtual IEnumerator CheckMusic()
	{				
		// The bonus string is checked before the melody solution.
		if (solucionBonus == combinacionBaldosas)
		{
			boxColGame.enabled = false;
			for (int i=0; i<=solucionActual;i++)
			{
				puertas[i].Play("cerrar");
				monos[i].Play("reposo");
			}
			GameObject.Find("exitgamebutton").GetComponent<exitMinigameButton>().ForceHide();
			yield return new WaitForSeconds(1);
			StartCoroutine(GetComponent<bonusManager>().StartBonus());
		}
		else if (combinacionBaldosas == solutions[solucionActual])
		{
			monosOcupados = true;
			
			// Melody 3 is the last. The else branch moves on to the next melody.
			if(solucionActual == 3)
			{
				_Flags.SetConversationFlag(TalkerId.Pereza, 48, 3);
				_Flags.SetConversationFlag(TalkerId.Pereza, 49, 3);
				_Flags.SetConversationFlag(TalkerId.Pereza, 50, 3);
				_Flags.SetConversationFlag(TalkerId.Pereza, 51, 3);
				_Flags.SetConversationFlag(TalkerId.Pereza, 52, 3);
									
				alice.Freeze();
				_Flags.SetFlagValue("miniGameMonosTerminado", "true");
				missionStatus = MS_PUZZLE_COMP;
				// Saves MS_PUZZLE_COMP, so a reload goes through that branch of ReadMissionStatus.
				SaveMissionStatus();
					
				fxPlayer.Play(musicas[13]);
				Debug.Log("JUEGO TERMINADO");
				GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(22);
				_Flags.GetAchievement(_Flags.ACH_BALDOSAS);
					
				monos[0].Play("toca");
				monos[1].Play("toca");
				monos[2].Play("toca");
				monos[3].Play("toca");

				MusicaFinal();
				StartCoroutine(EsperarUltimaCancion());
				// Waits for the final music, then increments solucionActual to 4 and walks Alice
				// to baldosasPrincipales[4].
				yield return new WaitForSeconds(tiemposCanciones[8]);
				solucionActual++;
				alice.ForcePath(caminoAlice, new Vector2(baldosasPrincipales[solucionActual].x, baldosasPrincipales[solucionActual].y));
				yield return new WaitForSeconds(4);
				StartCoroutine(BajarAscensor());
				GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour ();
				yield return new WaitForSeconds(3);
				DesactivarBaldosas(-1);
				alice.UnFreeze();
					
				boxColGame.enabled = false;
				GameObject.Find("exitgamebutton").GetComponent<exitMinigameButton>().HideMe();
				for (int i=0;i<81;i++) GameObject.Find("Casilla_" + i).GetComponent<Collider2D>().enabled = false;
				alice.UnFreeze();
				yield return new WaitForSeconds(2);
			}
			else
			{
				alice.ForceOrientation(45);
				GameObject.Find("Casilla_" +  lastBaldosaPulsada).GetComponent<Pulse>().pulseActive = false;
				yield return new WaitForSeconds(1);			
			

				for (int i=0; i<=solucionActual;i++)
				{
					monos[i].Play("toca");
				}
				// The combined tune of the monkeys so far, for example index 5 after melody 1.
				fxPlayer.Play(musicas[4+solucionActual]);
				yield return new WaitForSeconds(tiemposCanciones[4+solucionActual]);
				for (int i=0; i<=solucionActual;i++)
				{
					monos[i].Play("reposo");
				}
			
				monosOcupados = false;
				
				// Uses the old solucionActual to swap tile sets, then starts the next monkey
				// before the increment. ActivarMonete's 2 s wait means it sees the new value.
				ActivarSiguienteSolucion();
				StartCoroutine(ActivarMonete(solucionActual+1));
				solucionActual++;
				alice.ForcePath(caminoAlice, caminoAlice[caminoAlice.Length-1]);
			}
			Debug.Log("SOLUCION OK");
		}
		else
		{
			Debug.Log("MALA SOLUCION");
			StartCoroutine(playMalaSolucion());
		}
	}
	
	public virtual IEnumerator EsperarUltimaCancion()
	{
		// Fixed 98 s before every monkey returns to idle, whatever the length of the music.
		yield return new WaitForSeconds(98);
		monos[0].Play("reposo");
		monos[1].Play("reposo");
		monos[2].Play("reposo");
		monos[3].Play("reposo");
	}
	
	public virtual void PlaySound()
	{
		fxPlayer.Play(musicas[11]);
	}
	
	public virtual IEnumerator SubirAscensor()
	{
		fxPlayer.Play(musicas[12], 1);
		ascensor.Play("elevador_sube");
		ascensor.gameObject.GetComponent<DTween>().PositionY(posAscensor.x, posAscensor.y, ascensorTiempo, CurveType.smooth);		
		// Alice moves by the full lift travel, 100 - (-480.057) = 580.057, in 2.85 s, slightly
		// faster than the lift's 3 s.
		alice.GetComponent<DTween>().PositionY(alice.transform.position.y, alice.transform.position.y + (posAscensor.y-posAscensor.x), ascensorTiempo * 0.95f, CurveType.smooth);		
		yield return new WaitForSeconds(1.4f);
		ascensor.Play("arriba");
		
		// 3 - 1.5 = 1.5 s more, so travelAscensor hides 2.9 s after the start.
		yield return new WaitForSeconds(ascensorTiempo-1.5f);
		travelAscensor.SetActive(false);
	}
	
	public virtual IEnumerator BajarAscensor()
	{
		fxPlayer.Play(musicas[11], 1);
		ascensor.Play("arriba");
		ascensor.gameObject.GetComponent<DTween>().PositionY(posAscensor.y, posAscensor.x, ascensorTiempo, CurveType.smooth);		
		
		// Lowers for 1.5 s, then 1.5 s more before travelAscensor appears, 3 s in all.
		yield return new WaitForSeconds(ascensorTiempo-1.5f);
		ascensor.Play("elevador_baja");
		yield return new WaitForSeconds(1.5f);
		travelAscensor.SetActive(true);
	}
	
	public virtual IEnumerator playMalaSolucion()
	{		
		yield return new WaitForSeconds(2.0f);
		int casillasBorrar = 0;
		// The number of tiles removed after a wrong answer grows with the melody.
		switch(solucionActual)
		{
		case 0:
			casillasBorrar = 2;
			break;
		case 1:
			casillasBorrar = 3;
			break;
		case 2:	
			casillasBorrar = 4;
			break;	
		case 3:
			casillasBorrar = 5;
			break;
		}
		AudioClip sonido = null;
		// Pops tiles in reverse press order. Each QuitarBaldosa call succeeds because it is passed
		// the current last tile. Melody 0 after eight presses leaves 6.
		for (int i=1; i <= casillasBorrar; i++)
		{
			GameObject.Find("Casilla_" + lastBaldosaPulsada).GetComponent<baldosa>().GoDown(false);
			sonido = GameObject.Find("Casilla_" + lastBaldosaPulsada).GetComponent<baldosa>().sound;	
			QuitarBaldosa(lastBaldosaPulsada);
			
			fxPlayer.Play(sonido);
			
			yield return new WaitForSeconds(0.4f);
		}
	}
	
	public virtual void DesactivarBaldosas(int _set)
	{
		// -1 restores all 81 tiles. Any other value restores a single set of 20.
		if (_set == -1)
		{	
			for (int i=0;i<81;i++)
			{	
				baldosasLista[i].GetComponent<baldosa>().Restore(false);
			}
		}
		else
		{
			for (int i = 1; i < 21; i++)
			{			
				// Each set covers the 20 tiles from 1+20·_set to 20+20·_set. For example, set 1
				// covers tiles 21 to 40. baldosasLista holds tile 80 first, so tile n is at 80-n.
				baldosasLista[80-(i+(20*_set))].GetComponent<baldosa>().Restore(false);
			}
		}
	}
	
	public virtual void ActivarSiguienteSolucion()
	{
		for (int i=1; i<21; i++)
		{
			// Set k holds tiles 20k+1 to 20k+20. Moving from melody 0 disables 1–20 and enables
			// 21–40.
			GameObject.Find("Casilla_" + (i+(20*solucionActual))).GetComponent<baldosa>().Disable();
			GameObject.Find("Casilla_" + (i+20*(solucionActual+1))).GetComponent<baldosa>().Enable();
		}	
		// Clears the attempt for the next melody, while solucionActual is left for CheckMusic to
		// increment.
		pulsacion = 0;
		combinacionBaldosas = string.Empty;
	}
	
	public virtual void Start()
	{
		transform.position = new Vector3(0, 0 ,3);

		this._audioTV = gameObject.AddComponent<AudioSource>();
		this._audioTV.volume = 1f;
		this._audioTV.loop = false;
		this._audioTV.playOnAwake = false;	

		_Flags.SetConversationFlag(TalkerId.Pereza, 48, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 9, 1);

		// Must come before ReadMissionStatus, which restores tiles through baldosasList and looks
		// tiles up by name.
		InitBaldosas();
		alice = GameObject.Find("Alice").GetComponent<Alice>();
		ReadMissionStatus();
		pulsacion = 0;
		combinacionBaldosas = string.Empty;
		_Flags.SetConversationFlag(TalkerId.Pereza, 8, 3);
		if (_Flags.GetFlagValue("miniGameMonosTerminado") == "true")
		{
			for (int i = 0; i < monos.Length;i++)
			{
				puertas[i].Play("abierta");
				monos[i].Play("toca");
			}
			StartCoroutine(EsperarUltimaCancion());
			// The 0.5 s delay runs MusicaFinal after Start, once the scene is set.
			Invoke("MusicaFinal", 0.5f);
		}
	}
	
	public virtual void MusicaFinal()
	{		
		// Uses the AudioSource created in Start, so this must not run before Start.
		this._audioTV.clip = this.musicas[8];
		this._audioTV.Play();
	}
		
	public virtual IEnumerator ResetGame()
	{
		// Same collider state as InitBaldosas leaves: only tile 0 stays clickable.
		for (int i=0; i<baldosasLista.Length-1; i++)
			baldosasLista[i].HideCollider();
		alice.Freeze();

		lastBaldosaPulsada = 0;
		gameActive = false;
		pulsacion = 0;
		// After the bonus, CheckMusic has already closed the doors, so they are closed only for
		// other endings.
		if (solucionBonus != combinacionBaldosas)
		{
			for (int i=0;i<=solucionActual;i++)
			{
				puertas[i].Play("cerrar");
				monos[i].Play("reposo");
			}
		}
		// Marks passed melodies with 3 and the current one with 1. These read solucionActual
		// before it is reset.
		for (int i=0; i<solucionActual; i++)
			_Flags.SetConversationFlag(TalkerId.Pereza, 49 + i,3);
		_Flags.SetConversationFlag(TalkerId.Pereza, 49 + solucionActual,1);
		combinacionBaldosas = string.Empty;


		DesactivarBaldosas(-1);
		alice.WalkTo(GameObject.Find ("Casilla_0").transform.position, false);
		// Gives Alice 2 s per passed melody to walk back, and 0 s at melody 0.
		yield return new WaitForSeconds(solucionActual*2);
		solucionActual = 0;
		alice.UnFreeze();
		StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
	}	
	

	#endregion
}
