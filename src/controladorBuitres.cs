/*
 * Runs a 4x4 sliding puzzle of vulture pieces plus the scene changes that follow it, keeping
 * progress in the "miniGameBuitres" flag. Start builds the pieces from inicioInput, collects every
 * buitre into poolBuitres and restores the saved stage. Update checks the grid against
 * solucionInput each frame; a solved grid starts EndGame, which opens the path and saves stage 1.
 * DarComidaABuitre later moves the vulture out of the way and saves stage 2. Move, CanMove and
 * SwapCells keep the logical grid in step with where the pieces are tweened.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Gestiona el minijuego de los mapas de abajo a la izquierda de La Zarza/Araucaria
/// </summary>
public class controladorBuitres : MonoBehaviour {
	/// <summary>
	/// Sonidos de fx de buitres
	/// 0: Aparatejo
	/// 1:Paso buitre
	/// </summary>
	public AudioClip[] sonidos;

	/// <summary>
	/// Boton para hacer dissapear
	/// </summary>
	public GameObject exitButton;
	
	/// <summary>
	/// Stage codes stored in the flag: MS_INICIO is never assigned and stays 0, MS_PUZZLE_COMP is 1
	/// and MS_FIN is 2.
	/// </summary>
	private int MS_INICIO;
	private int MS_PUZZLE_COMP;
	private int MS_FIN;
	public int missionStatus;
	
    /// <summary>
    /// Buitre malo.
    /// </summary>
	public animation buitreMalo;

	public GameObject caminoCuerda;

	public GameObject comida;

	public Alice sAlice;

	public Texture2D fullMask;

	public GameObject caminoGigante;

	public Vector2 posAscensor;

	public float ascensorTiempo;

	public DTween ascensor;
	
	/// <summary>
	/// Cell [i, j] of this grid matches flat index 4 * i + j of the input arrays and posiciones; -1
	/// marks the empty cell that pieces slide into.
	/// </summary>
	private int[,] grid = new int[4,4];
	
	/// <summary>
	/// Target layout in row-major order; the puzzle counts as solved only when all 16 cells match
	/// exactly.
	/// </summary>
	public int[] solucionInput = new int[16];
	
	/// <summary>
	/// Starting layout in row-major order: 0 or 1 places a piece of that type, and a negative value
	/// leaves the cell empty.
	/// </summary>
	public int[] inicioInput = new int[16];
	
	/// <summary>
	/// Seconds that Move blocks further moves after a slide.
	/// </summary>
	private float moveTime = 0.3f;
	
	public Transform[] posiciones = new Transform[16];

	public GameObject[] tipoBuitre0;

	public GameObject[] tipoBuitre1;

	/// <summary>
	/// Sets the stage codes, so missionStatus starts at MS_INICIO (0) until ReadMissionStatus loads
	/// the saved value.
	/// </summary>
	public controladorBuitres() {
		this.MS_PUZZLE_COMP = 1;
		this.MS_FIN = 2;
		this.missionStatus = this.MS_INICIO;
		this.grid = new int[4, 4];
		this.solucionInput = new int[16];
		this.inicioInput = new int[16];
		this.moveTime = 0.3f;
		this.posiciones = new Transform[16];
		this.movementAvailable = true;
	}

	/// <summary>
	/// Stores the stage as its decimal string, which ReadMissionStatus parses back.
	/// </summary>
	private void  SaveMissionStatus (){
		_Flags.SetFlagValue("miniGameBuitres", this.missionStatus.ToString());
	}

	/// <summary>
	/// Rebuilds the scene for the saved stage; the path-opening branches rely on poolBuitres, so
	/// Start fills it first.
	/// </summary>
	private void  ReadMissionStatus (){
		this.missionStatus = UnityScript.Lang.UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameBuitres"));
		if (this.missionStatus == this.MS_INICIO) {
			{
				this.caminoCuerda.SetActive(false);
				this.comida.SetActive(false);
			}
		}
		else if (this.missionStatus == this.MS_PUZZLE_COMP) {
			{
				this.sAlice.ChangeMask(this.fullMask);
				this.aliceCollider.enabled = false;
				this.comida.SetActive(false);
				this.caminoCuerda.SetActive(false);
				this.AbrirCamino(true);
			}
		}
		else if (this.missionStatus == this.MS_FIN) {
			{
				// Waits for the object named "Alice" to exist, because the lines below use it
				// straight away.
				if (this.sAlice == null) {
					while (this.sAlice == null) 
						this.sAlice = GameObject.Find("Alice").GetComponent<Alice>();
				}
				this.sAlice.ChangeMask(this.fullMask);
				this.aliceCollider.enabled = false;
				this.caminoCuerda.SetActive(true);
				// Lowers the vulture by 80, the same net drop DarComidaABuitre produces (+15 then
				// -95), so a reload puts it where the live sequence left it.
				float newY = this.buitreMalo.transform.position.y - 80;
				Vector3 pos = this.buitreMalo.transform.position;
				pos.y = newY;
				this.buitreMalo.transform.position = pos;
				this.buitreMalo.Play("buitre_comer_comer");
				GameObject.Find("object_buitreMalo").GetComponent<Collider2D>().enabled = false;
				this.comida.SetActive(true);
				this.AbrirCamino(true);
			}
		}
		// Runs after the stage branches, so once the balance minigame is finished the rope path
		// stays hidden even in the MS_FIN branch; otherwise the giant path is hidden.
		if (_Flags.GetFlagValue("miniGameEquilibrioTerminado") == "true") this.caminoCuerda.SetActive(false); else this.caminoGigante.SetActive(false);
	}

	public virtual void  PlaySound (){
		fxPlayer.Play(this.sonidos[1], -1f);
	}

	public virtual void  SubirAscensor (){
		// Gives posAscensor.x as both ends of the tween, which puts the lift back at its top
		// position in 0.1 s.
		this.ascensor.PositionY(this.posAscensor.x, this.posAscensor.x, 0.1f, CurveType.linear);
	}

	public virtual System.Collections.IEnumerator  BajarAscensor (){
		fxPlayer.Play(this.sonidos[0], -1f);
		GameObject alice = GameObject.Find("Alice");
		this.ascensor.PositionY(this.posAscensor.x, this.posAscensor.y, this.ascensorTiempo, CurveType.smooth);
		// Moves Alice by the same offset as the lift; for example, x = 100 and y = -200 shift her
		// by -300 over ascensorTiempo.
		alice.GetComponent<DTween>().PositionY(alice.transform.position.y, (alice.transform.position.y + (this.posAscensor.y - this.posAscensor.x)), this.ascensorTiempo, CurveType.smooth);
		yield return new WaitForSeconds(this.ascensorTiempo);
	}

	public virtual void  UpdateBuitreMalo (){
		// Plays the standby animation only before the final stage and while Alice is closer than
		// 300 units.
		if (this.missionStatus != this.MS_FIN && !(Vector3.Distance(this.buitreMalo.transform.position, this.sAlice.transform.position) >= 300)) this.buitreMalo.Play("buitre_comer_standBy");
	}

	public virtual System.Collections.IEnumerator  DarComidaABuitre (){
		this.buitreMalo.Play("buitre_comer_salto");
		// Jumps up 15 in 0.2 s, then after 0.3 s drops 95 in 0.4 s, a net drop of 80 units.
		this.buitreMalo.GetComponent<DTween>().PositionY(this.buitreMalo.transform.position.y, (this.buitreMalo.transform.position.y + 15), 0.2f, CurveType.linear);
		yield return new WaitForSeconds(0.3f);
		this.buitreMalo.GetComponent<DTween>().PositionY(this.buitreMalo.transform.position.y, (this.buitreMalo.transform.position.y - 95), 0.4f, CurveType.linear);
		yield return new WaitForSeconds(1.0f);
		this.buitreMalo.Play("buitre_comer_comer");
		this.comida.SetActive(true);
		this.caminoCuerda.SetActive(true);
		// Saved only after the food and rope are shown, so a reload reproduces this state through
		// the MS_FIN branch.
		this.missionStatus = this.MS_FIN;
		GameObject.Find("object_buitreMalo").GetComponent<Collider2D>().enabled = false;
		this.SaveMissionStatus();
		yield return new WaitForSeconds(2);
        StartCoroutine(GameObject.Find("atril_obj2").GetComponent<atril>().Show());
		print("Camino abierto");
	}

	public virtual System.Collections.IEnumerator  Start (){
		// The pieces are created before FindObjectsOfType, so the pool includes them.
		this.InitGrid();
		this.movementAvailable = true;
        this.poolBuitres = ((buitre[])(Object.FindObjectsOfType(typeof(buitre))));
		this.ReadMissionStatus();
		GameObject alice = null;
		while (alice == null) 
			alice = GameObject.Find("Alice");
		if (alice) this.sAlice = alice.GetComponent<Alice>();
		yield return new WaitForSeconds(0.75f);
		// After a 0.75 s delay, moves the Pereza conversation forward when its flag 54 reads "1".
		if (_Flags.GetPerezaFlag(54) == "1") {
			_Flags.SetConversationFlag(TalkerId.Pereza, 55, 1);
			_Flags.SetConversationFlag(TalkerId.Pereza, 54, 3);
		}
	}

	public virtual void  StopMiniGame (){
		_Flags.SetConversationFlag(TalkerId.Pereza, 10, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 53, 1);
		// Hands the camera back after Move sent it to the minigame view.
		GameObject.Find("camera").GetComponent<camera>().RestoreCamera();
	}

	public virtual void  Update (){
		this.UpdateBuitreMalo();
		// The ended flag makes this block run once, so EndGame, the sound and PuzzleSolved's
		// progress and achievement calls are not repeated.
		if (this.missionStatus == this.MS_INICIO && !(this.ended) && this.PuzzleSolved()) {
			this.ended = true;
			print("PUZZLE RESUELTO, ahora puedes pasar");
			this.StartCoroutine(this.EndGame());
			this.PlayFX(0);
		}
	}

	/// <summary>
	/// Keeps Alice frozen through a 2 s pause, the unforced path opening and a further 6 s wait
	/// before the lectern appears.
	/// </summary>
	public virtual System.Collections.IEnumerator  EndGame (){
		this.sAlice.Freeze();
		GameObject.Find("exitgamebutton").GetComponent<exitMinigameButton>().HideMe();
		yield return new WaitForSeconds(2.0f);
		this.AbrirCamino(false);
		this.aliceCollider.enabled = false;
		this.missionStatus = this.MS_PUZZLE_COMP;
		this.SaveMissionStatus();
		yield return new WaitForSeconds(6.0f);
        StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
		this.StopMiniGame();
		// Set after StopMiniGame, so this value replaces the 1 that StopMiniGame writes to flag
		// 53.
		_Flags.SetConversationFlag(TalkerId.Pereza, 53, 3);
		this.sAlice.UnFreeze();
	}

	/// <summary>
	/// Compares cell by cell and returns at the first mismatch; the progress flag and the
	/// achievement are reached only on a full match.
	/// </summary>
	public virtual bool  PuzzleSolved (){
		for (int i = 0; i < 4; i ++) {
			for (int j = 0; j < 4; j ++) {
				if (this.grid[i, j] != this.solucionInput[4 * i + j]) return false;
			}
		}
		GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(25);
        _Flags.GetAchievement(_Flags.ACH_BUITRES);
		return true;
	}

	public virtual void  InitGrid (){
		this.grid = new int[4, 4];
		for (int i = 0; i < 4; i ++) {
			for (int j = 0; j < 4; j ++) {
				int tipo = this.inicioInput[4 * i + j];
				this.grid[i, j] = tipo;
				// Types 0 and 1 each pick a random prefab from their own array and place it at
				// that cell's anchor.
				if (tipo >= 0) {
					if (tipo == 0) this._tempBuitre = Object.Instantiate(this.tipoBuitre0[Random.Range(0, this.tipoBuitre0.Length)]);
					else if (tipo == 1) this._tempBuitre = Object.Instantiate(this.tipoBuitre1[Random.Range(0, this.tipoBuitre1.Length)]);
					this._tempBuitre.GetComponent<buitre>().InitBuitre(tipo, i, j, this.posiciones[4 * i + j].position);
				}
			}
		}
	}

	/// <summary>
	/// Tries the neighbours in the order x+1, x-1, y+1, y-1 and returns the first empty one; for
	/// example, (2,1) next to an empty (3,1) gives (3,1), and (-1,-1) means no empty neighbour.
	/// </summary>
	public virtual Vector2  CanMove (Vector2 position){
		if ((position.x < 3) && (this.grid[((int)((position.x + 1))), ((int)(position.y))] == -1)) return new Vector2((position.x + 1), position.y);
		else if ((position.x > 0) && (this.grid[((int)((position.x - 1))), ((int)(position.y))] == -1)) return new Vector2((position.x - 1), position.y);
		else if ((position.y < 3) && (this.grid[((int)(position.x)), ((int)((position.y + 1)))] == -1)) return new Vector2(position.x, (position.y + 1));
		else if ((position.y > 0) && (this.grid[((int)(position.x)), ((int)((position.y - 1)))] == -1)) return new Vector2(position.x, (position.y - 1));
		else return new Vector2(-1, -1);
	}

	public virtual bool  Move (GameObject _go){
		if (this.missionStatus == this.MS_PUZZLE_COMP) return false;
		if (!(this.movementAvailable)) return false;
		// The exit button and the camera move happen even when the piece cannot slide.
		this.exitButton.SendMessage("ShowMe");
		GameObject.Find("camera").GetComponent<camera>().Travel("posicionMinijuegoBuitres");
		Vector2 newPos = this.CanMove(_go.GetComponent<buitre>().posicion);
		if (newPos.x > -1) {
			this.movementAvailable = false;
			// movementAvailable stays false for moveTime (0.3 s) before RestoreMovement frees
			// input again.
			this.Invoke("RestoreMovement", this.moveTime);
			// Tweens the piece over 0.5 s to the target anchor, lowered by 30 units.
			_go.GetComponent<DTween>().Position(_go.transform.position, (this.posiciones[4 * (((int)(newPos.x))) + (((int)(newPos.y)))].position - new Vector3(0, 30, 0)), 0.5f, CurveType.quad);
			// The swap uses the old posicion, so the grid is updated before the piece's
			// coordinates change.
			this.SwapCells(_go.GetComponent<buitre>().posicion, newPos);
			_go.GetComponent<buitre>().posicion = newPos;
			return true;
		}
		else return false;
	}

	public virtual void  RestoreMovement (){
		this.movementAvailable = true;
	}

	/// <summary>
	/// Exchanges two cells; moving a piece into the empty cell puts the -1 where the piece was.
	/// </summary>
	public virtual void  SwapCells (Vector2 _cellA, Vector2 _cellB){
		int temp = this.grid[((int)(_cellA.x)), ((int)(_cellA.y))];
		this.grid[((int)(_cellA.x)), ((int)(_cellA.y))] = this.grid[((int)(_cellB.x)), ((int)(_cellB.y))];
		this.grid[((int)(_cellB.x)), ((int)(_cellB.y))] = temp;
	}

	/// <summary>
	/// forzado is passed on to every pooled piece, and each piece runs its own coroutine.
	/// </summary>
	public virtual void  AbrirCamino (bool forzado){
		this.sAlice.ChangeMask(this.fullMask);
        foreach (buitre b in this.poolBuitres) {
			this.StartCoroutine(b.AbrirCamino(forzado));
		}
	}

	/// <summary>
	/// Indexes fx, not sonidos.
	/// </summary>
	public virtual void  PlayFX (int n){
		fxPlayer.Play(this.fx[n]);
	}

	/// <summary>
	/// Same as PlayFX above, but waits t seconds first; it must be started as a coroutine.
	/// </summary>
	public virtual System.Collections.IEnumerator  PlayFX (int n, float t){
		yield return new WaitForSeconds(t);
		fxPlayer.Play(this.fx[n]);
	}

	public virtual void  Main (){
	}

	/// <summary>
	/// Set to false during a slide so that clicks cannot start overlapping moves.
	/// </summary>
	private bool movementAvailable;

	public Collider2D aliceCollider;
	
	/// <summary>
	/// A tril que dejará un objeto de comida para Araña
	/// </summary>
	public atril _atril;
	
	private GameObject _tempBuitre;

	private bool ended;

    /// <summary>
    /// Filled in Start from every buitre in the scene, and used by AbrirCamino.
    /// </summary>
    private buitre[] poolBuitres;

	// Define los sonidos del FX
	public AudioClip[] fx;

}
