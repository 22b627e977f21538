/*
 * Moves the player character through a room using a walkability mask, and runs queued actions when
 * she is idle. MakeMaskPath turns the mask texture into a grid of codes. WalkTo nudges the origin
 * and the target onto walkable cells, and FindThePath runs a wavefront search from the target back
 * to the origin and fills path with world waypoints. Walk then lerps along those waypoints one
 * segment per SiguientePaso call, until FinalPaso snaps the character into place and stops her.
 * Update calls Walk while going is set and MakeAction while idle, and Freeze and UnFreeze share a
 * nesting counter.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public partial class Alice : characterInGame
{
    public Texture2D mask;
    /// <summary>
    /// World units covered by one mask pixel. Positions are divided by it to get grid cells, and
    /// cells are multiplied by it to get waypoints, so column 6 maps to x = 120.
    /// </summary>
    private int maskPixelScale = 20;
    public Vector2 findDirection = new Vector2(0, -1);
    public GameObject freezeRectangle;
    public GameObject pivotLR;
    public GameObject[] miniGame;
    public float ang;
    /// <summary>
    /// Holds 150 only until the first SiguientePaso, which overwrites it with the current segment
    /// length divided by 150. Walk divides by it to set the lerp speed.
    /// </summary>
    private float v = 150f;
    private float t;
    public AudioClip[] fxPasos;
    public int fxPasosSet;
    public AudioClip[] fx;
    public AudioClip fxCoger;
    public bool freeze;
    private Vector3 destiny;
    private Vector3 origin;
    private Vector3 realDestiny;
    private float stopTimer;
    public string action = string.Empty;
    private string actionDir = string.Empty;
    private string actionObject;
    private string actionObject2;
    private string travelLocation = string.Empty;
    private string travelEntry = string.Empty;
    private float travelDestinyX;
    private float travelDestinyY;
    private float entryToX;
    private float entryToY;
    private UnityScript.Lang.Array map;
    /// <summary>
    /// Per-cell codes from MakeMaskPath: 0 is walkable, and -1 to -4 are blocked cells whose code
    /// also says which way to push a point off them. map is a working copy that FindThePath
    /// overwrites with wave numbers.
    /// </summary>
    private UnityScript.Lang.Array mapMask;
    private Vector2 origen;
    private Vector2 destino;
    /// <summary>
    /// Waypoints in world coordinates, with a capacity of 300. pasos is how many are valid and
    /// pasoActual is the next one to start.
    /// </summary>
    private Vector2[] path;
    private int pasos;
    private int pasoActual;
    private bool instep;
    public bool going;
    private float goingTime;
    private float goingDistance;
    private cursorPointer sCursorPointer;
    private AliceGenAnims animationManager;
    public AliceLocalAnims especificAnimationManager;
    public bool inMiniGame;
    private bool destinyIsObject;
    public bool preloader;
    public float stepSoundTime;
    public int angI;
    private float clickTime;
    public bool waitToEnter;
    public bool entrando = true;
    private GamePadController padController;
    public bool escondida;
    /// <summary>
    /// Nesting count of Freeze calls. The character is released only when each Freeze has been
    /// matched by an UnFreeze.
    /// </summary>
    public int freezeCounter;
    /// <summary>
    /// Compass angle to face on arrival, or -1 for none. FinalPaso applies it and then resets it to
    /// -1.
    /// </summary>
    private int forceOrientation = -1;
    private bool doForceOrientation;
    private int[] forcedOrientationPath = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
    public talkPanel panelConversaciones;
    private float timeBetweenClicks = 0.5f;
    private bool clickBlocked;
    private bool blockAnims;

    public virtual void Start()
    {
	    // Instances flagged as preloader skip all setup, and Update returns early for them as
	    // well.
	    if (preloader)
			return;
		// The mini-game flag stays raised until the first arrival, when StopWalking clears it
		// while entrando is still true.
		FreezeMiniGame();
		fxPasosSet = 0;
		// Scales the default (0, -1) to (0, -10).
		findDirection *= 10f;
		if(_Flags.GetFlagValue("location") != "dormitorio")
			_Flags.Save();
		// Builds mapMask and allocates path before any WalkTo, which writes into path even when
		// not masking.
		MakeMaskPath();
		if(animationManager == null)
			animationManager = GetComponent<AliceGenAnims>();
        
		if(animationManager == null)
		{
			print ("CONTROLADOR DE ANIMACIONES NO ENCONTRADO");
		}
		GameObject cp = GameObject.FindGameObjectWithTag("cursorPointer");
		sCursorPointer = cp.GetComponent<cursorPointer>();
		if(sCursorPointer == null)
		{
			print ("Cursor pointer no encontrado");
		}
		padController = Camera.main.GetComponent<GamePadController>();
	}
	
	public virtual void Update()
	{
	    if (preloader)
			return;
		// Idle frames process the pending action string, while frames with going set only advance
		// the walk. An action set during a walk therefore waits until arrival.
		if(IsWaiting())
			MakeAction();
		else					
			Walk();
	}

	public virtual bool IsWaiting()
	{
	    // Counts idle seconds. After 50 of them the wait animation is requested and the count
	    // restarts, so an idle character replays it about every 50 seconds.
	    if(!going)
        {
            stopTimer += 1f * Time.deltaTime;
            if(stopTimer > 50f)
            {
                animationManager.CambiarEstado(aliceFSB.wait);
                stopTimer = 0;
            }
            return true;
        } else
        {
            stopTimer = 0;
            return false;
        }
	}
	
	public virtual void SetStopTimer(float _inTime)
	{
	    stopTimer = _inTime;
	}
	
	public virtual void Freeze()
	{
		freeze = true;
		freezeRectangle.SetActive(true);
		// Calls stack: two Freeze calls need two UnFreeze calls before the overlay hides and the
		// cursor resets.
		freezeCounter++;
		sCursorPointer.SleepCursor();
	}
	
	public virtual void UnFreeze()
	{
		freezeCounter--;
		if(freezeCounter > 0)
			return;
		// An unmatched UnFreeze would drive the count negative; clamping it keeps a later single
		// Freeze effective.
		if(freezeCounter < 0)
			freezeCounter = 0;
		freeze = false;
		freezeRectangle.SetActive(false);
		sCursorPointer.ResetCursor();
	}

    public virtual bool Frozen()
    {
        return freezeCounter > 0;
    }
    
    public virtual void FreezeMiniGame()
	{ inMiniGame = true; }

	public virtual void UnFreezeMiniGame()
	{ inMiniGame = false; }
	
	public virtual void Walk()
	{
	    if(going)
		{
		    SetStopTimer(0);
		    
			float distA = Vector2.Distance (transform.position, destino);
			if(distA > 0.5F)
			{
				SetOrientacion();
				// Since v is the segment length divided by 150, a segment takes
				// length/(150·scale.x) seconds, so 300 units at scale 1 take 2 seconds.
				// Vector2.Lerp clamps t at 1, so the position lands on destino and the distance
				// test then hands over to SiguientePaso.
				float inVelocidad = v / transform.localScale.x;
				goingTime += Time.deltaTime / inVelocidad;
				transform.position = Vector2.Lerp (origen, destino, goingTime);
				
				stepSoundTime -= Time.deltaTime;
				if(stepSoundTime < 0)
				{
					stepSoundTime = 0.4f;
					// Integer Random.Range excludes its upper bound, so this picks clip 0 to 4
					// within the block of five chosen by fxPasosSet. fxPasos must therefore hold
					// at least (fxPasosSet+1)·5 clips.
					fxPlayer.Play(fxPasos[(UnityEngine.Random.Range (0, 5)) + (fxPasosSet * 5)], transform);
				}
			}
			else
				SiguientePaso();
		}
	}
	
	public virtual void ForceOrientation(int _val)
	{
		// Only stored here; FinalPaso applies it when the current walk ends.
		forceOrientation = _val;
	}
	
	public virtual void ForceOrientationPath(int[] _forcedOrientationPath)
	{
		doForceOrientation = true;
		// Copies the array, so later changes the caller makes to its own array do not alter the
		// stored one.
		forcedOrientationPath = new int[_forcedOrientationPath.Length];
		for(int i = 0; i < _forcedOrientationPath.Length; i++)
			forcedOrientationPath[i] = _forcedOrientationPath[i];
	}
	
	public virtual void SetLRScale(int scale)
	{
		Vector3 newScale = pivotLR.transform.localScale;
		newScale.x = scale;
		pivotLR.transform.localScale = newScale;
	}
	
	public virtual void ForceOrientacion(int newOrientation)
	{
		// Angles are compass degrees in 45-degree steps. Values 45 to 180 use x scale 1, while 225
		// to 360 and 0 reuse the same relax animations mirrored with x scale -1. Any other value
		// changes nothing.
		if(newOrientation == 45)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = 1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
		}
		else if(newOrientation == 90)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = 1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxE_O);
		}
		else if(newOrientation == 135)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = 1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxSE_SO);
		}
		else if(newOrientation == 180)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = 1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxS);
		}
		else if(newOrientation == 225)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = -1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxSE_SO);
		}
		else if(newOrientation == 270)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = -1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxE_O);
		}
		else if(newOrientation == 315)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = -1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
		}
		else if(newOrientation == 360)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = -1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxN);
		}
		else if(newOrientation == 0)
		{
			Vector3 newScale = pivotLR.transform.localScale;
			newScale.x = -1;
			pivotLR.transform.localScale = newScale;
			animationManager.CambiarEstado(aliceFSB.relaxN);
		}
	}
	
	public virtual void SetOrientacion()
		{
			Vector2 diff = origen - destino;
			// Atan2 of (x, y) measures the heading from the vertical, and adding 179 shifts the
			// -180..180 range to -1..359. Moving straight down gives diff (0, +d) and ang 179, and
			// moving right gives -90 and ang 89.
			ang = (Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg) + 179;
			// Adding half a sector and truncating picks the nearest 45-degree bin: 179 gives
			// 201.5/45, which truncates to 4 (south), 89 gives 2 (east) and 359 gives 8 (north).
			// Truncation toward zero sends -1 to bin 0, which is also north.
			angI = (int)((ang + 22.5F) / 45);
			
			switch(angI)
			{
			    // Bins 1 to 4 use the artwork as drawn, while 5 to 8 and 0 mirror it with x scale
			    // -1, so west-facing headings reuse the east-facing animations.
			    case 1:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = 1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkNE_NO);
					break;
				}
			    case 2:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = 1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkE_O);
					break;
				}
			    case 3:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = 1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkSE_SO);
					break;
				}
			    case 4:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = 1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkS);
					break;
				}
			    case 5:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = -1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkSE_SO);
					break;
				}
			    case 6:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = -1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkE_O);
					break;
				}
			    case 7:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = -1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkNE_NO);
					break;
				}
			    case 8:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = -1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkN);
					break;
				}
			    case 0:
			    {
                    Vector3 newScale = pivotLR.transform.localScale;
                    newScale.x = -1;
                    pivotLR.transform.localScale = newScale;
                    animationManager.CambiarEstado(aliceFSB.walkN);
					break;
				}
			}
		}
		
	public virtual void SiguientePaso()
	{
	    // Each call starts a segment from the current position to path[pasoActual]. Walk calls it
	    // again once the character is within 0.5 units of destino, and after the last waypoint it
	    // ends the walk.
	    if(pasoActual < pasos)
		{
		    goingTime = 0;
			origen = transform.position;
			destino = path[pasoActual];
			SetOrientacion();
			v = Vector2.Distance(origen, destino) / 150;
			instep = true;
			pasoActual++;
		}
		else
			StartCoroutine(FinalPaso(true));
	}

	public virtual IEnumerator FinalPaso(bool _force)
	{
		SetOrientacion();
		doForceOrientation = false;
		going = false;
		// Arrival snaps to an exact target: to realDestiny when destinyIsObject is set, otherwise
		// to destiny only when _force is true. The FinalPaso(false) from WalkTo therefore leaves
		// the character where she stands.
		if(destinyIsObject)
		{
			Vector3 newPos = transform.position;
			newPos.x = realDestiny.x;
			transform.position = newPos;
			
			newPos = transform.position;
			newPos.y = realDestiny.y;
			transform.position = newPos;
		}
		else if(_force)
		{
		    
			Vector3 newPos = transform.position;
			newPos.x = destiny.x;
			transform.position = newPos;
			
			newPos = transform.position;
			newPos.y = destiny.y;
			transform.position = newPos;			
		}
		destinyIsObject = false;
		if(forceOrientation >= 0)
		{
			ForceOrientacion(forceOrientation);
			forceOrientation = -1;
		}
		StopWalking();
		// The stop work is already done before this wait, and nothing follows it.
		yield return new WaitForSeconds(0.5f);
	}
	
	public virtual void StopWalking()
	{
		animationManager.StopFromWalking();
		// entrando starts true, so only the first stop clears it and lifts the mini-game flag
		// raised in Start.
		if(entrando)
		{
			entrando = false;
			UnFreezeMiniGame();
		}
	}
	
	public virtual void WalkTo(Vector3 _dest, bool masking)
	{
	    SetStopTimer(0);
	    
		// Clamps the target into the mask area, where y runs downward as negative values. At scale
		// 20, x stays between 20 and (width-2)·20, and y stays between 20 and -(height-2)·20.
		if(masking)
		{
			if(_dest.x < maskPixelScale)
				_dest.x = maskPixelScale;
			if(_dest.y > maskPixelScale)
				_dest.y = maskPixelScale;
			if(_dest.x > (mask.width-2) * maskPixelScale)
				_dest.x = (mask.width-2) * maskPixelScale;
			if(_dest.y < -((mask.height-2) * maskPixelScale))
				_dest.y = -((mask.height-2) * maskPixelScale);
		}
		// Clearing going lets the target loop below run until it finds a walkable cell.
		going = false;
		animationManager.ResetWalkAnim();
		if(masking)
		{
			Vector3 origenTemp = transform.position;
			Vector2 origenCor = new Vector2(0, 0);
			realDestiny = _dest;
			bool endCheck = false;
			while(!endCheck)
			{
				// Converts world to grid: column = floor(x/20) and row = height - floor(-y/20).
				// For a 40-row mask, (130, -250) gives column 6 and row 40 - 12 = 28.
				origenCor.x = Mathf.Floor(origenTemp.x / maskPixelScale);
				origenCor.y = mask.height - Mathf.Floor(-origenTemp.y / maskPixelScale);
				if(origenCor.x < 1)
					origenCor.x = 1;
				if(origenCor.x > mask.width-2)
					origenCor.x = mask.width-2;
				if(origenCor.y < 1)
					origenCor.y = 1;
				if(origenCor.y > mask.height-2)
					origenCor.y = mask.height-2;
				
				// A blocked cell's code says which way to nudge the point by 10 units: -1 down, -2
				// right, -3 up, -4 left. The loop repeats until the point lands on a walkable
				// cell.
				int hmask = (int)mapMask[(int)(origenCor.y * mask.width + origenCor.x)];
				if(hmask == 0)
				{
					endCheck = true;
					origin = origenTemp;
				}
				else
				{
					if(hmask == -1)
						origenTemp.y -= 10;
					if(hmask == -2)
						origenTemp.x += 10;
					if(hmask == -3)
						origenTemp.y += 10;
					if(hmask == -4)
						origenTemp.x -= 10;
				}
			}
			
			while(!going)
			{
				origenCor.x = Mathf.Floor(_dest.x / maskPixelScale);
				origenCor.y = mask.height - Mathf.Floor(-_dest.y / maskPixelScale);
				if(origenCor.x < 1)
					origenCor.x = 1;
				if(origenCor.x > mask.width - 2)
					origenCor.x = mask.width - 2;
				if(origenCor.y < 2)
					origenCor.y = 2;
				if(origenCor.y > mask.height - 2)
					origenCor.y = mask.height - 2;
				int hmask = (int)mapMask[(int)(origenCor.y * mask.width + origenCor.x)];
				if(hmask == 0)
				{
					going = true;
					destiny = _dest;
				}
				else
				{
					if(hmask == -1)
                           _dest.y -= 10;
					if(hmask == -2)
                            _dest.x += 10;
					if(hmask == -3)
                            _dest.y += 10;
					if(hmask == -4)
                           _dest.x -= 10;
				}
			}
						
			// With one waypoint or none there is no segment to walk, so the walk ends at once
			// without snapping.
			FindThePath();
			if(pasos > 1)
				SiguientePaso();
			else
				StartCoroutine(FinalPaso(false));
		}
		else
		{
			// Without masking, the target becomes a single straight waypoint and the first segment
			// starts immediately.
			destiny = _dest;
			pasos = 1;
			pasoActual = 0;
			path[0].x = destiny.x;
			path[0].y = destiny.y;
			going = true;
			instep = false;
			SiguientePaso();
		}
	} //WalkTo

    public virtual bool IsWalking()
    { return going; }
	
	public virtual void ChangeMask(Texture2D _mask)
	{
		mask = _mask;
		MakeMaskPath();
	}
	
	public virtual void MakeMaskPath()
	{
		path = new Vector2[300];
		// Both arrays are flat and row-major, indexed k·width + i, with row k counted from the
		// bottom of the texture as GetPixel does.
		map = new int[mask.width * mask.height];
		mapMask = new int[mask.width * mask.height];
		int i = 0;
		int k = 0;
		for(k = 0; k < mask.height; k++)
		{
			for(i = 0; i < mask.width; i++)
			{
				Color pixel = mask.GetPixel(i, k);
				// Each channel is thresholded at 0.5: white is 0, black -1, red -2, green -3 and
				// blue -4. A pixel matching none of these keeps the value the array was created
				// with.
				if(pixel.r > .5F && pixel.g > .5F && pixel.b > .5F)
					mapMask[k * mask.width + i] = 0;
				if(pixel.r < .5F && pixel.g < .5F && pixel.b < .5F)
					mapMask[k * mask.width + i] = -1;
				if(pixel.r > .5F && pixel.g < .5F && pixel.b < .5F)
					mapMask[k * mask.width + i] = -2;
				if(pixel.r < .5F && pixel.g > .5F && pixel.b < .5F)
					mapMask[k * mask.width + i] = -3;
				if(pixel.r < .5F && pixel.g < .5F && pixel.b > .5F)
					mapMask[k * mask.width + i] = -4;
			}
		}
	}
	
	public virtual void FindThePath()
	{
		int x = 0;
		int y = 0;
		int pivot = 0;
		
		origen.x = Mathf.Floor(origin.x / maskPixelScale);
		origen.y = mask.height - Mathf.Floor(-origin.y / maskPixelScale);
		destino.x = Mathf.Floor(destiny.x / maskPixelScale);
		destino.y = mask.height - Mathf.Floor(-destiny.y / maskPixelScale);
		
		pasos = 0;
		instep = false;
		pasoActual = 0;
		// Starting from a fresh copy of mapMask keeps wave numbers from an earlier search out of
		// this one.
		map = mapMask.slice(0, map.length);
		// The target cell is seeded with 1. Each pass gives wave+1 to the walkable orthogonal
		// neighbours of cells holding wave, so a cell ends up one more than its step count to the
		// target. Blocked cells are negative and never change.
		map[(int)(destino.y * mask.width + destino.x)] = 1;
		bool originReached = false;
		int wave = 0;
		while(true)
		{
			wave++;
			// After 300 passes the search gives up with pasos still 0, so WalkTo ends the walk in
			// place.
			if(wave >= 300)
			{
				print("Demasiados pasos en la busqueda.");
				return;
			}
			
			// Skipping the border rows and columns keeps the ±1 and ±width neighbour indices
			// inside the array.
			for(y = 1; y < mask.height-1; y++)
			{
				for(x = 1; x < mask.width-1; x++)
				{
					pivot = y * mask.width + x;
					if((int)map[pivot] == wave)
					{
						// Searching stops after the pass that finds the origin, leaving wave equal
						// to the origin's value. For example, an origin three orthogonal steps
						// from the target holds 4.
						if(origen.x == x && origen.y == y)
							originReached = true;
						
						if((int)map[pivot + 1] == 0)
							map[pivot + 1] = (wave+1);
						if((int)map[pivot - 1] == 0)
							map[pivot - 1] = (wave+1);
						if((int)map[pivot + mask.width] == 0)
							map[pivot + mask.width] = (wave+1);
						if((int)map[pivot - mask.width] == 0)
							map[pivot - mask.width] = (wave+1);
					}
				}
			}
			if(originReached == true)
				break;
		}
		
		// Backtracks from the origin down the wave numbers, writing each cell it visits into path.
		int f = -1;
		x = (int)origen.x;
		y = (int)origen.y;
		while(wave > 1)
		{
			f++;
			// At path's capacity of 300 the method returns with pasos still 0.
			if(path.Length <= f)
			{
				print("--------------LONG DE PATH : " + path.Length + "----------------------DE CONT" + f);
				return;
			}
			// Diagonal neighbours are tested first and accepted at wave-2, since a diagonal cell
			// is two orthogonal waves away. Taking diagonals first cuts corners, and one diagonal
			// move counts as two waves.
			if((int)map[(y+1) * mask.width + (x+1)] == (wave-2))
			{
				path[f] = new Vector2(x+1, y+1);
				x++;
				y++;
				wave -= 2;
			}
			else if((int)map[(y-1) * mask.width + (x+1)] == (wave-2))
			{
				path[f] = new Vector2(x+1, y-1);
				x++;
				y--;
				wave -= 2;
			}
			else if((int)map[(y+1) * mask.width + (x-1)] == (wave-2))
			{
				path[f] = new Vector2(x-1, y+1 );
				x--;
				y++;
				wave -= 2;
			}
			else if((int)map[(y-1) * mask.width + (x-1)]== (wave-2))
			{
				path[f] = new Vector2(x-1, y-1);
				x--;
				y--;
				wave -= 2;
			}
			
			else if((int)map[(y+1) * mask.width + x]== (wave-1))
			{
				path[f] = new Vector2(x, y+1);
				y++;
				wave--;
			}
			else if((int)map[(y-1) * mask.width + x]== (wave-1))
			{
				path[f] = new Vector2(x, y-1);
				y--;
				wave--;
			}
			else if((int)map[y * mask.width + (x+1)]== (wave-1))
			{
				path[f] = new Vector2(x+1, y);
				x++;
				wave--;
			}
			else if((int)map[y * mask.width + (x-1)]== (wave-1))
			{
				path[f] = new Vector2(x-1, y);
				x--;
				wave--;
			}
		}
		// Three moves from an origin holding 4 leave f at 2, so destino goes to index 3 and pasos
		// becomes 3. That slot therefore lies just past the counted waypoints.
		f++;
		if(f < path.Length)
			path[f] = destino;
        
		pasos = f;
		
		for(x = 0; x < pasos; x++)
		{
			// Converts grid to world: x = column·20 and y = -(height - row)·20, so row 28 in a
			// 40-row mask gives y = -240.
			path[x].x = path[x].x * maskPixelScale;
			path[x].y = -(mask.height - path[x].y) * maskPixelScale;
		}
		// When any waypoint exists, the last one is replaced by the exact target instead of its
		// cell corner.
		if(pasos != 0 && path[pasos - 1] != null)
		if(destinyIsObject)
		{
			path[pasos-1].x = realDestiny.x;
			path[pasos-1].y = realDestiny.y;
		}
		else
		{
		    path[pasos-1].x = destiny.x;
			path[pasos-1].y = destiny.y;			
		}
	}
	
	public virtual void ForcePath(Vector2[] _inPasos, Vector2 _inDest)
	{
		// Installs the caller's waypoints followed by _inDest and marks the walk as started;
		// _inPasos must hold fewer than 300 points.
		destiny = _inDest;
		path = new Vector2[300];
		for(int i = 0; i < _inPasos.Length; i++)
			path[i] = _inPasos[i];
		path[_inPasos.Length] = _inDest;
		pasos = _inPasos.Length+1;
		going = true;
		instep = false;
		pasoActual = 0;
	}
	
	public virtual void MakeAction()
	{
		// Each branch clears action before starting its work, so the same action is not repeated
		// on the next idle frame.
		switch(action)
		{
			case "travel":
			{
				// WalkTo sets going, so the following frames walk instead of coming back here
				// while the Travel coroutine runs with the character frozen.
				WalkTo(new Vector3(travelDestinyX, travelDestinyY, 0), false);
				Freeze();
				StartCoroutine(_Flags.Travel(travelEntry, travelLocation));
				action = string.Empty;
				break;
			}
			case "entryStop":
			{
				// Releases one level of the freeze count.
				UnFreeze();
				action = string.Empty;	
				break;
			}
		}
            
		if(action == "catchGo")
		{
			// actionDir holds the x scale to face, such as 1 or -1. It is parsed and applied
			// before the matching coroutine starts.
			float newScale = UnityScript.Lang.UnityBuiltins.parseFloat(actionDir);
			Vector3 scaleTemp = pivotLR.transform.localScale;
			scaleTemp.x = newScale;
			pivotLR.transform.localScale = scaleTemp;

			action = string.Empty;
			StartCoroutine(ParseCatch());
		}
	    else if(action == "espejo")
		{
			action = string.Empty;
			StartCoroutine(ParseEspejo());		    
		}
		else if(action == "ascensor")
		{
			print("ACTION DIR : " + actionDir);
			action = string.Empty;
			StartCoroutine(ParseAscensor());		    
		}
	    else if(action == "seeGo")
		{
			float newScale = UnityScript.Lang.UnityBuiltins.parseFloat(actionDir);
			Vector3 scaleTemp = pivotLR.transform.localScale;
			scaleTemp.x = newScale;
			pivotLR.transform.localScale = scaleTemp;

			action = string.Empty;
			StartCoroutine(ParseSee());
		}
		else if(action == "talkGo")
		{
			float newScale = UnityScript.Lang.UnityBuiltins.parseFloat(actionDir);
			Vector3 scaleTemp = pivotLR.transform.localScale;
			scaleTemp.x = newScale;
			pivotLR.transform.localScale = scaleTemp;

			action = string.Empty;
			StartCoroutine(ParseTalk());
		}
		else if(action == "useGo")
		{
			float newScale = UnityScript.Lang.UnityBuiltins.parseFloat(actionDir);
			Vector3 scaleTemp = pivotLR.transform.localScale;
			scaleTemp.x = newScale;
			pivotLR.transform.localScale = scaleTemp;

			action = string.Empty;
			StartCoroutine(ParseUse());
		}
		else if(action == "exit")
		{
			// The exit object is looked up by name each time, and the straight walk to the stored
			// travel coordinates begins alongside its Salir coroutine.
			StartCoroutine(GameObject.Find("actionTravelSalir").GetComponent<actionSalir>().Salir());
			WalkTo(new Vector3(travelDestinyX, travelDestinyY, 0), false);
			action = string.Empty;
		}
	} // MakeAction	
} //Class
