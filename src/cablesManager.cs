/*
 * Runs a 5x5 sliding-tile puzzle whose board data is tablero, where each cell holds a 1-based
 * prefab index in row-major order, and Redraw rebuilds every tile object from it at 140-unit
 * spacing. Update reads a pointer from the gamepad or the mouse and drives a string state machine:
 * wait, decide, shift, shiftmove, move, comprueba, then back to wait. A drag builds a wrapping
 * strip of copies of the grabbed row or column through CreateShiftFicha. On release the drag is
 * rounded to whole steps, the strip eases toward them, and the Turn methods then rotate tablero
 * and redraw. The board is 700 by 700 with its top-left corner at transform.position, and y falls
 * going down.
 */
using UnityEngine;
using System.Collections;

public class cablesManager : MonoBehaviour {
	public GameObject[] ficha;
	public GameObject[] rueda;
	public AudioClip[] fx;
	/// <summary>
	/// Cell r*5+c holds which ficha prefab (1-based) sits there; comprueba counts the board as
	/// solved when every cell i holds i+1.
	/// </summary>
	private int[] tablero = new int[] {22,13,14,9,21,
						 			   10,6,1,4,5,
						 			   11,7,23,18,19,
						 			   16,12,3,24,15,
						 			   17,2,8,25,20};
	/// <summary>
	/// Tile objects in the same row-major order as tablero; they are destroyed and recreated
	/// wholesale by each Redraw.
	/// </summary>
	private ArrayList _fichas=new ArrayList();
	public string state = "wait";
	private int row;
	private int column;
	/// <summary>
	/// Second column that moves along with column in vertical shifts; it equals column when nothing
	/// is linked.
	/// </summary>
	private int column2;
	private Vector2 mouseIni;
	private string mouseMove;
	private Vector3 mouseDelta=Vector3.zero;
	private Vector3 mouseLastPos=Vector3.zero;
	private GameObject shiftFicha;
	/// <summary>
	/// Pointer-to-tile offset at grab time, so the dragged strip keeps the point where it was
	/// grabbed.
	/// </summary>
	private Vector2 shiftFichaOffset;
	private Vector2 shiftFichaPos;
	private int steps_x, steps_y;
	private Vector2 dest;
	private float shift_time;
	/// <summary>
	/// Accumulates pointer movement during a drag; each 30 units plays a tick sound.
	/// </summary>
	private float shift_delta;
	private Vector2 shift_move;

	void Start () {
		Redraw();
	}

	void Redraw() {
		// Destroying before clearing matters, because every _fichas entry is replaced below.
		for(int f=0;f<_fichas.Count;f++)
			Destroy(_fichas[f] as GameObject);
		_fichas.Clear();
		for(int f=0;f<5;f++) {
			for(int col=0;col<5;col++) {
				GameObject ficha = Instantiate(this.ficha[tablero[f*5+col]-1]) as GameObject;
				ficha.transform.parent = transform;
				// Example: row f=2, col=3 lands at local (420,-280).
				ficha.transform.localPosition=new Vector3(col*140,-f*140,0);
				_fichas.Add(ficha);
			}
		}		
	}
	
	/// <summary>
	/// Rotates row "line" left steps times, the first tile wrapping to the end; steps of 0 leaves the
	/// row unchanged but still redraws.
	/// </summary>
	void TurnLeft(int line, int steps) {
		for(int c=0;c<steps;c++) {
			int aux=tablero[line*5+0];
			for(int f=1;f<5;f++) tablero[line*5+f-1]=tablero[line*5+f];
			tablero[line*5+4]=aux;
		}
		Redraw();
	}
	
	/// <summary>
	/// Mirror of TurnLeft: [a,b,c,d,e] after one step becomes [e,a,b,c,d].
	/// </summary>
	void TurnRight(int line, int steps) {
		for(int c=0;c<steps;c++) {
			int aux=tablero[line*5+4];
			for(int f=3;f>-1;f--) tablero[line*5+f+1]=tablero[line*5+f];
			tablero[line*5+0]=aux;
		}
		Redraw();
	}

	/// <summary>
	/// Each pass moves column "col" up one cell and wraps the top tile to the bottom.
	/// </summary>
	void TurnUp(int col, int steps) {
		for(int c=0;c<steps;c++) {
			int aux=tablero[0*5+col];
			for(int f=1;f<5;f++) tablero[(f-1)*5+col]=tablero[f*5+col];
			tablero[4*5+col]=aux;
		}
		Redraw();
	}

	/// <summary>
	/// Bottom tile wraps to the top on each pass.
	/// </summary>
	void TurnDown(int col, int steps) {
		for(int c=0;c<steps;c++) {
			int aux=tablero[4*5+col];
			for(int f=3;f>-1;f--) tablero[(f+1)*5+col]=tablero[f*5+col];
			tablero[0*5+col]=aux;
		}
		Redraw();
		
	}

	void Update () {
		Vector3 mouse=new Vector3();
		if(_Flags.PadEnabled())
			mouse=Camera.main.ScreenToWorldPoint(
					Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
		else
			mouse=Camera.main.ScreenToWorldPoint(
					new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		// Movement counts only while the pointer is over the board; outside it, the delta is zero,
		// so the wheels and tick sound stop.
		if(mouse.x>transform.position.x && mouse.y<transform.position.y &&
		   mouse.x<transform.position.x+700 && mouse.y>transform.position.y-700) 
		{
			if(_Flags.PadEnabled())
				mouseDelta=Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos()-mouseLastPos;
			else
				mouseDelta=Input.mousePosition-mouseLastPos;
		}
		else
			mouseDelta=Vector2.zero;
		// The last position updates every frame even off the board, so coming back onto it causes
		// no jump.
		if(_Flags.PadEnabled())
			mouseLastPos=Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos();
		else
			mouseLastPos=Input.mousePosition;
		switch(state) {
		case "wait":
			// && binds tighter than ||, so this is Fire1 in pad mode or the left mouse button
			// otherwise.
			if(_Flags.PadEnabled() && Input.GetButtonDown("Fire1") || !_Flags.PadEnabled() && Input.GetMouseButtonDown(0))
			if(mouse.x>transform.position.x)
				if(mouse.y<transform.position.y)
					if(mouse.x<transform.position.x+700)
						if(mouse.y>transform.position.y-700) {
						mouseIni=mouse;
						// y is negated so that drags down give positive differences, matching the
						// negated mouse.y in decide.
						mouseIni.y=-mouseIni.y;
						mouse-=transform.position;
						// Example: a click at local (300,-150) gives column 2, row 1.
						column=(int)(mouse.x/140);
						row=(int)(-mouse.y/140);
						state="decide";
						mouseMove="none";
					}
		break;
		case "decide":
			mouse.y=-mouse.y;
			// Clamping to the board keeps the drag offset within 700 units of the board edges.
			if(mouse.x<transform.position.x) mouse.x=transform.position.x;
			if(mouse.x>transform.position.x+700) mouse.x=transform.position.x+700;
			if(mouse.y<-transform.position.y) mouse.y=-transform.position.y;
			if(mouse.y>-transform.position.y+700) mouse.y=-transform.position.y+700;
			Vector2 aux=new Vector2();
			aux.x=mouse.x-mouseIni.x;
			aux.y=mouse.y-mouseIni.y;
			shift_move=aux;
			if(shiftFicha) {
				if(mouseMove=="up" || mouseMove=="down") {
					shift_delta+=mouseDelta.y;
					// -mouse.y turns the flipped y back into world y before the grab offset is
					// applied.
					shiftFicha.transform.position=new Vector3(shiftFicha.transform.position.x,-mouse.y-shiftFichaOffset.y,shiftFicha.transform.position.z);
					rueda[0].transform.Rotate(0,0,Mathf.Deg2Rad*mouseDelta.y*10f);
					rueda[1].transform.Rotate(0,0,Mathf.Deg2Rad*mouseDelta.y*10f);
					rueda[2].transform.Rotate(0,0,Mathf.Deg2Rad*mouseDelta.y*10f);
					rueda[3].transform.Rotate(0,0,Mathf.Deg2Rad*-mouseDelta.y*10f);
				}
				else {
					shift_delta+=mouseDelta.x;
					shiftFicha.transform.position=new Vector3(mouse.x-shiftFichaOffset.x,shiftFicha.transform.position.y,shiftFicha.transform.position.z);
					rueda[0].transform.Rotate(0,0,Mathf.Deg2Rad*mouseDelta.x*10f);
					rueda[1].transform.Rotate(0,0,Mathf.Deg2Rad*mouseDelta.x*10f);
					rueda[2].transform.Rotate(0,0,Mathf.Deg2Rad*mouseDelta.x*10f);
					rueda[3].transform.Rotate(0,0,Mathf.Deg2Rad*-mouseDelta.x*10f);
				}
				// Example: deltas of 12, 10 and 9 reach 31, so one tick plays and the count
				// restarts.
				if(Mathf.Abs(shift_delta)>=30f) {
					shift_delta=0;
					fxPlayer.Play(fx[0]);
				}
			}
			// A release with no chosen direction ends the drag; otherwise shift runs on the next
			// frame.
			if(_Flags.PadEnabled() && Input.GetButtonUp("Fire1") || !_Flags.PadEnabled() && Input.GetMouseButtonUp(0))
				if (mouseMove=="none") {
					state="wait";
					break;
				}
				else
					state="shift";
			// Once a vertical direction is set, horizontal tests are skipped, and the reverse; if
			// both axes pass 10 on the same frame, the horizontal one wins.
			if (mouseMove!="up" && mouseMove!="down")
			{
				if (mouse.x-mouseIni.x < -10) {
					mouseMove="left";
					CreateShiftFicha(true);
				}
				if (mouse.x-mouseIni.x > 10) {
					mouseMove="right";
					CreateShiftFicha(true);
				}
			}
			if (mouseMove!="left" && mouseMove!="right")
			{
				if(mouse.y-mouseIni.y < -10) {
					mouseMove="up";
					CreateShiftFicha(false);
				}
				if(mouse.y-mouseIni.y > 10) {
					mouseMove="down";
					CreateShiftFicha(false);
				}
			}		
		break;
		case "shift":
			// Adding 35 before dividing by 140 rounds a drag past 105 units up to a step; 250
			// gives 285/140 = 2, and 100 gives 0.
			steps_x=(int)((Mathf.Abs(shift_move.x)+35)/140);
			steps_y=(int)((Mathf.Abs(shift_move.y)+35)/140);
			dest.x=dest.y=0;
			switch(mouseMove) {
			case "left":
				dest.x=shiftFichaPos.x-steps_x*140;
				break;
			case "right":
				dest.x=shiftFichaPos.x+steps_x*140;
				break;
			case "up":
				// Up means a larger world y, so the destination rises by the step count times 140.
				dest.y=shiftFichaPos.y+steps_y*140;
				break;
			case "down":
				dest.y=shiftFichaPos.y-steps_y*140;
				break;
			}
			// The strip eases for half a second before the data changes.
			shift_time=0.5f;
			shift_move=new Vector2(0,0);
			state="shiftmove";
		break;
		case "shiftmove":
			if(mouseMove=="left" || mouseMove=="right")
				shiftFicha.transform.position =new Vector3(shiftFicha.transform.position.x+(dest.x-shiftFicha.transform.position.x)/10,
								shiftFicha.transform.position.y,shiftFicha.transform.position.z);
			else
				shiftFicha.transform.position =new Vector3(shiftFicha.transform.position.x,
								shiftFicha.transform.position.y+(dest.y-shiftFicha.transform.position.y)/10,shiftFicha.transform.position.z);
			if(shift_time>0) shift_time-=Time.deltaTime;
			else {
				state="move";
				fxPlayer.Play(fx[0]);
			}
		break;
		case "move":
			// The row or column comes from the initial click; a vertical shift also rotates
			// column2 by the same steps.
			switch(mouseMove) {
			case "left":
				TurnLeft(row,steps_x);
				break;
			case "right":
				TurnRight(row,steps_x);
				break;
			case "up":
				TurnUp(column, steps_y);
				if(column2!=column) TurnUp(column2, steps_y);
				break;
			case "down":
				TurnDown(column, steps_y);
				if(column2!=column) TurnDown(column2, steps_y);
				break;
			}
			state="comprueba";
			// The strip is destroyed after the Turn call's Redraw has rebuilt the real tiles.
			Destroy(shiftFicha);
		break;
		case "comprueba":
			int correctas=0;
			for(int i=0;i<25;i++)
				if(tablero[i]==i+1) correctas++;;
			if(correctas==25) {
				_Flags.SetFlagValue("miniGameCablesTerminado","true");
				GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(23);
				_Flags.GetAchievement(_Flags.ACH_CABLES);
				_Flags.SetConversationFlag(TalkerId.Pereza,35,3);
				_Flags.GetAchievement(_Flags.ACH_CABLES);
				fxPlayer.Play(fx[1]);
				StartCoroutine(GoOut());
			}
			// Returns to wait even when solved; GoOut removes the minigame half a second later.
			state="wait";
		break;
		}
	}
	
	/// <summary>
	/// Builds the drag strip on the first call of a drag only. It copies the grabbed tile as the
	/// root and adds copies of the rest of its row or column three times, at -700, 0 and +700
	/// units, so wrapping looks continuous. It then destroys the original tiles in that line, and
	/// Redraw restores them after the move.
	/// </summary>
	void CreateShiftFicha(bool hor) {
		if(!shiftFicha) {
			GameObject newFicha=null;
			int fCol;
			int fFile;
			Vector3 newFichaPos;
			if(_Flags.PadEnabled())
				newFichaPos=Camera.main.ScreenToWorldPoint(
					Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
			else
				newFichaPos=Camera.main.ScreenToWorldPoint(
					new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
			// row*5+column matches _fichas because Redraw fills it in row-major order.
			GameObject currentFicha = _fichas[row*5+column] as GameObject;
			shiftFicha= Instantiate(currentFicha) as GameObject;
			shiftFicha.transform.parent = transform;
			shiftFicha.transform.localPosition=new Vector3(currentFicha.transform.localPosition.x,
														   currentFicha.transform.localPosition.y,
														   currentFicha.transform.localPosition.z);
			shiftFichaPos.x=shiftFicha.transform.position.x;
			shiftFichaPos.y=shiftFicha.transform.position.y;
			shiftFichaOffset.x=newFichaPos.x-currentFicha.transform.position.x;
			shiftFichaOffset.y=newFichaPos.y-currentFicha.transform.position.y;
			if(hor) {
				for(fFile=-1; fFile<2; fFile++) {
					for(fCol=0;fCol<5;fCol++) {
						// The centre copy of the grabbed tile is skipped because shiftFicha itself
						// is that tile.
						if(fFile!=0 || fCol!=column) {
							newFicha=Instantiate(_fichas[row*5+fCol] as GameObject) as GameObject;
							newFicha.transform.parent=shiftFicha.transform;
							// Example: column 2, fCol 0, fFile -1 gives x = -280 - 700 = -980.
							newFicha.transform.localPosition=new Vector3(0-(column-fCol)*140+fFile*700,0,0);
						}
					}
				}
				for(fCol=0;fCol<5;fCol++) {
					Destroy(_fichas[row*5+fCol] as GameObject);
				}
			}
			else {
		        column2=column;
				for(fFile=-1; fFile<2; fFile++) {
					for(fCol=0;fCol<5;fCol++) {
						if(fFile!=0 || fCol!=row) {
							if(_Flags.GetFlagValue("level")=="normal") {
								// On the normal level, a tile value of 18 in this column links the
								// column to its right, and 19 links the one to its left; the last
								// match in the scan wins.
								if (tablero[fCol*5+column]==18) column2=column+1;
								if (tablero[fCol*5+column]==19) column2=column-1;
							}				
							newFicha=Instantiate(_fichas[fCol*5+column] as GameObject) as GameObject;
							newFicha.transform.parent=shiftFicha.transform;
							// The tile above the grabbed one (fCol = row-1) sits 140 units higher.
							newFicha.transform.localPosition=new Vector3(0,0+(row-fCol)*140+fFile*700,0);
						}
					}
				}
				for(fCol=0;fCol<5;fCol++) {
					Destroy(_fichas[fCol*5+column] as GameObject);
				}
				if(_Flags.GetFlagValue("level")=="normal" && column2!=column) {
					// Wraps the linked column: column 4 holding an 18 gives 5, which becomes 0.
					if(column2>4) column2=0;
					if(column2<0) column2=4;
					// After wrapping, offset can reach ±4; column 4 linked to 0 puts the copies at
					// x = -560.
					int offset=column2-column;
					for(fFile=-1; fFile<2; fFile++) {
						for(fCol=0;fCol<5;fCol++) {
							// The grabbed row is included here, since only the first column has
							// its tile stand in as the root.
							newFicha=Instantiate(_fichas[fCol*5+column2] as GameObject) as GameObject;
							newFicha.transform.parent=shiftFicha.transform;
							newFicha.transform.localPosition=new Vector3(offset*140,0+(row-fCol)*140+fFile*700,0);
						}
					}
					for(fCol=0;fCol<5;fCol++) {
						Destroy(_fichas[fCol*5+column2] as GameObject);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Hides the controller hint, waits half a second, sets conversation flags, then destroys the
	/// parent object, removing the whole minigame.
	/// </summary>
	IEnumerator GoOut(){
		// off stuff
		GameObject.Find("camera").GetComponent<camera>().HideAvisoMando();
		yield return new WaitForSeconds(0.5f);
		_Flags.SetConversationFlag(TalkerId.Pereza,4,1);
		// Puts conversation 35 back to stage 1 only when the completion flag is not "true".
		if(_Flags.GetFlagValue("miniGameCablesTerminado")!="true")
			_Flags.SetConversationFlag(TalkerId.Pereza,35,1);
		Destroy(transform.parent.gameObject);
	}
}
