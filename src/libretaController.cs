/*
 * Runs an in-game notebook overlay that shows one page sprite at a time on hojaSuperior, with
 * tabs, next and previous paging, and a drawing mode. Awake registers the controller in _Flags,
 * saves the page-0 object positions, keeps the object across scene loads and starts it hidden.
 * ShowMe attaches it to the camera, calls FreezeMiniGame on Alice and reloads stringLibreta, which
 * marks each seen page with '1'. The tabs, NextPage and PrevPage all read that string. Drawing
 * mode sets actPage to -1 and scales up drawObj. The blocked flag is held during transitions, and
 * HideMe does nothing while it is set.
 */
using UnityEngine;
using System.Collections;

public partial class libretaController : MonoBehaviour
{
	public int maxPages;
	public int actPage;
	public GameObject hojaSuperior;
	public TextMesh textBox;
	public Alice alice;
	public DTween[] objsPagina0;
	
	/// <summary>
	/// Filled in Awake from objsPagina0, so ShowPag0 can put each page-0 object back at the
	/// position it had at start.
	/// </summary>
	public Vector3[] objsPagina0Pos;
	
	public Sprite[] spritesQPetan;
	
	public Collider2D bloqueadorLibreta;
	
    /// <summary>
    /// One character per page index, '1' when seen. It is reloaded from the "libretaConversaciones"
    /// flag on every ShowMe, and is also indexed by each tab's pageGoTo.
    /// </summary>
    public string stringLibreta = "";
	
	public Sprite tSprite;

	public Collider2D btnSalir;
	
	private bool obj0Shown = false;

	public libretaButton[] pestanyas;
	
	public bool blocked;
	
	public Transform drawObj;
	
	public DTween btneraLibreta;
	public DTween iconoPintar;
	
	/// <summary>
	/// True while drawing mode is open. ShowPag and GoToPage leave drawing mode first when it is
	/// set.
	/// </summary>
	private bool pintarSelected;
	
	private libretaButton lastObjSeleccionado;
	
	public bool visible;

	public AudioClip click;
	public AudioClip fwoosh;

	public void Link()
	{
		// The notebook follows the camera at local z 410 until HideMe clears the parent.
		transform.parent = GameObject.Find("camera").transform;
		transform.localPosition = new Vector3(0, 0, 410);
	}
	
	// Use this for initialization
	public void Awake () 
	{
		_Flags.librObj = this;	
		objsPagina0Pos = new Vector3[objsPagina0.Length];
		
		for(int i = 0; i < objsPagina0.Length; i++)
		{
			objsPagina0Pos[i] = objsPagina0[i].transform.localPosition;
		}

		// The page count shown in the "n / max" text, and the upper bound NextPage searches to.
		maxPages = _Flags.pathsLibreta.Length;

		actPage = 0;
		hojaSuperior.GetComponent<SpriteRenderer>().sprite = _Flags.GetPaginaLibreta(actPage);

		DontDestroyOnLoad(transform.gameObject);

        // Starts hidden, with no sound, as soon as the object wakes.
        StartCoroutine(HideMe(false));
		UpdateText();
        // A zero scale hides the drawing surface until ShowDrawing sets it to 1.
        drawObj.localScale = new Vector3(0,0,0);

        bloqueadorLibreta.enabled = false;
	}

	public void UpdateText()
	{
		// For example, actPage 4 with 60 pages shows "5 / 60"; in drawing mode actPage is -1,
		// which shows "0 / 60".
		textBox.text = (actPage + 1) + " / " + maxPages;
	}
	
	public void ShowMe()
	{
        // The notebook will not open over a visible conversation panel or pause panel.
        if(GameObject.Find("panelConv").GetComponent<talkPanel>().IsVisible() ||
           GameObject.Find("panel_pause").GetComponent<panel_pause>().IsVisible())
        {
            return;
        }
		
		visible = true;
		
		if(alice == null)
			alice = GameObject.Find("Alice").GetComponent<Alice>();
		
		alice.FreezeMiniGame();
		
		btnSalir.enabled = true;
		
		// Cleared so that ShowPag0 below runs its fade again, even if the flag was left true from
		// the last opening.
		obj0Shown = false;
        stringLibreta = _Flags.GetFlagValue("libretaConversaciones");
		
		CheckPestanyas();
		
		if(actPage != 0)
		{
			for(int i = 0; i < objsPagina0.Length; i++)
				objsPagina0[i].Alpha(0,0,0, CurveType.smooth);
		}
		else
		{
			ShowPag0();
		}
	
		
		// After drawing mode actPage is -1, so the page sprite is left as it was.
		if(actPage != -1)
		{
			// Pages 3 and 57 take their sprites from spritesQPetan instead of
			// _Flags.GetPaginaLibreta.
			if(actPage == 3)
			{
				tSprite = spritesQPetan[0];
				print("PRIMER SPRITE RARO");
			}
			else if(actPage == 57)
			{
				tSprite = spritesQPetan[1];
				print("SEGUNDO SPRITE RARO");
			}
			else
			{
				tSprite = _Flags.GetPaginaLibreta(actPage);
				print("SPRITE NORMAL " + actPage);
			}
				
			if(tSprite == null)
				print("ERROR AL CARGAR EL SPRITE DE LA LIBRETA : " + actPage);
			
			hojaSuperior.GetComponent<SpriteRenderer>().sprite = tSprite;
		}
		
		UpdateText();
		CheckCurrentSelectedItem();
		
		Vector3 scale = transform.localScale;
		// A zero x scale hides the notebook without deactivating the object, so its coroutines
		// keep running.
		scale.x = 1f;
		transform.localScale = scale;
		
		Link();
	}
	
	public IEnumerator ShowPag()
	{
		// Runs at the same time as this page change; BackFromDrawing restores the buttons and
		// saves the drawing.
		if(pintarSelected)
			StartCoroutine(BackFromDrawing());
		
		if(actPage != 0)
			HidePag0();
		else
			ShowPag0();
		
		// Held for the 0.2 s fade, so HideMe is ignored while the page turns.
		blocked = true;
		
		hojaSuperior.GetComponent<DTween>().Alpha(1,0,0.2f, CurveType.smooth);
		
		if(actPage == 3)
		{
			tSprite = spritesQPetan[0];
			print("PRIMER SPRITE RARO");
		}
		else if(actPage == 57)
		{
			tSprite = spritesQPetan[1];
			print("SEGUNDO SPRITE RARO");
		}
		else
		{
			tSprite = _Flags.GetPaginaLibreta(actPage);
			print("SPRITE NORMAL " + actPage);
		}
						
		if(tSprite == null)
			print("ERROR AL CARGAR EL SPRITE DE LA LIBRETA : " + actPage);
		
		hojaSuperior.GetComponent<SpriteRenderer>().sprite = tSprite;
		
		hojaSuperior.GetComponent<DTween>().Alpha(0,1,0.2f, CurveType.smooth);
		
		UpdateText();
		
		CheckCurrentSelectedItem();
		
		yield return new WaitForSeconds(0.2f);
		blocked = false;
	}

	/// <summary>
	/// Forces actPage to 0, puts the page-0 objects back in place and fades them in. obj0Shown
	/// stops a second call from repeating this.
	/// </summary>
	public void ShowPag0()
	{
		if(obj0Shown)
			return;
		
		blocked = true;
		
		obj0Shown = true;
		
		actPage = 0;
		hojaSuperior.GetComponent<SpriteRenderer>().sprite = _Flags.GetPaginaLibreta(actPage);
		
		hojaSuperior.GetComponent<DTween>().Alpha(0,1,0.2f, CurveType.smooth);
		
		for(int i = 0; i < objsPagina0.Length; i++)
		{
			if(i < objsPagina0Pos.Length)
				objsPagina0[i].transform.localPosition = objsPagina0Pos[i];
			else
				print("LIBRETA SIN INICIALIZAR");
			
			objsPagina0[i].Alpha(0,1,0.2f, CurveType.smooth);
		}
		
		blocked = false;
	}
	
	public void HidePag0()
	{
		if(!obj0Shown)
			return;
	
		obj0Shown = false;
		for(int i = 0; i < objsPagina0.Length; i++)
			objsPagina0[i].Alpha(1,0,0.2f, CurveType.smooth);
	}

    /// <summary>
    /// The 1 s wait before Alice is unfrozen keeps blocked set, so a second HideMe in that time
    /// returns at once.
    /// </summary>
    public IEnumerator HideMe(bool sound)
	{		
		if(blocked)
			yield break;
		
		blocked = true;
		
		if(sound)
			fxPlayer.Play(click);
		
		visible = false;

		btnSalir.enabled = false;
		
		Vector3 scale = transform.localScale;
		scale.x = 0;
		transform.localScale = scale;
		
		
		transform.parent = null;
		
		yield return new WaitForSeconds(1.0f);
		
		if(alice != null)
			alice.UnFreezeMiniGame();
		
		blocked = false;
	}
	
	public IEnumerator ShowDrawing()
	{
		// While drawing, actPage is -1, so ShowMe skips the sprite and UpdateText shows 0.
		// bloqueadorLibreta is enabled for the whole drawing session.
		blocked = true;
        fxPlayer.Play(fwoosh);

        bloqueadorLibreta.enabled = true;
        
		actPage = -1;
		
		pintarSelected = true;
		
		HidePag0();
		
		hojaSuperior.GetComponent<DTween>().Alpha(1,0,0.2f, CurveType.smooth);
		yield return new WaitForSeconds(0.2f);
		
		drawObj.localScale = new Vector3(1f,1f,1f);
		UpdateText();
		
		yield return new WaitForSeconds(0.2f);
		
		btneraLibreta.LocalPositionX(-150f,0,0.3f,CurveType.smooth);
		
		iconoPintar.LocalPositionX(420,300,0.3f,CurveType.smooth);
		
		lastObjSeleccionado.SetColourOff();
		
		blocked = false;
	}
	
	public IEnumerator BackFromDrawing()
	{
		blocked = true;
        fxPlayer.Play(fwoosh);
		
		// SendMessage calls any Guardar method on drawObj's components before the surface is
		// hidden.
		drawObj.SendMessage("Guardar");
	
		blocked = true;
		drawObj.localScale = new Vector3(0,0,0);
		
		btneraLibreta.LocalPositionX(0,-150f,0.3f,CurveType.smooth);
		iconoPintar.LocalPositionX(300,420,0.3f,CurveType.smooth);
	
		yield return new WaitForSeconds(0.2f);
		drawObj.localScale = new Vector3(0,0,0);
		UpdateText();
		
		yield return new WaitForSeconds(0.2f);
		pintarSelected = false;
        bloqueadorLibreta.enabled = false;

		blocked = false;
	}
	
	public void GoToPage(int pageGoTo, libretaButton objSeleccionado, bool sound)
	{
		if(sound)
			fxPlayer.Play(click);
		
		if(pintarSelected)
		{
			StartCoroutine(BackFromDrawing());
			// Cleared at once because the ShowPag started below would otherwise see pintarSelected
			// still true and start BackFromDrawing a second time. That coroutine only clears the
			// flag after 0.4 s.
			pintarSelected = false;
		}
		
		// Unity's implicit bool test skips this on the first selection, when no tab is stored yet.
		if(lastObjSeleccionado)
			lastObjSeleccionado.SetColourOff();
		
		lastObjSeleccionado = objSeleccionado;
		
		actPage = pageGoTo;
		
		StartCoroutine(ShowPag());
	}
	
	/// <summary>
	/// Highlights the tab whose page range holds actPage. For example, page 9 falls in 7–16, so
	/// pestanyas[2] is selected. Pages 22–26 and -1 match no range and leave the current tab
	/// unchanged.
	/// </summary>
	public void CheckCurrentSelectedItem() 
	{
		if(actPage >= 0 && actPage <= 1 && lastObjSeleccionado.gtBtnId != 0)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[0];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 2 && actPage <= 6 && lastObjSeleccionado.gtBtnId != 1)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[1];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 7 && actPage <= 16 && lastObjSeleccionado.gtBtnId != 2)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[2];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 17 && actPage <= 19 && lastObjSeleccionado.gtBtnId != 3)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[3];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 20 && actPage <= 21 && lastObjSeleccionado.gtBtnId != 4)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[4];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 27 && actPage <= 31 && lastObjSeleccionado.gtBtnId != 5)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[5];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 32 && actPage <= 35 && lastObjSeleccionado.gtBtnId != 6)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[6];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 36 && actPage <= 39 && lastObjSeleccionado.gtBtnId != 7)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[7];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 40 && actPage <= 46 && lastObjSeleccionado.gtBtnId != 8)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[8];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 47 && actPage <= 52 && lastObjSeleccionado.gtBtnId != 9)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[9];
			lastObjSeleccionado.SetColourOn();
		}
		if(actPage >= 53 && actPage <= 57 && lastObjSeleccionado.gtBtnId != 10)
		{
			lastObjSeleccionado.SetColourOff();
			lastObjSeleccionado = pestanyas[10];
			lastObjSeleccionado.SetColourOn();
		}
	}
	
	public bool IsVisible() { return visible; }
	
	/// <summary>
	/// Turns to the next page already seen ('1' at its index in stringLibreta); past the last
	/// page nothing changes.
	/// </summary>
	public void NextPage()
	{
		// Starting from drawing mode (actPage -1), the search begins at page 0. stringLibreta
		// needs at least maxPages characters here.
		int page = actPage + 1;
		while(page < maxPages && stringLibreta[page] != '1')
			page++;
		
		if(page >= maxPages)
			return;
		
		fxPlayer.Play(click);
		actPage = page;
		StartCoroutine(ShowPag());
	}
	
	/// <summary>
	/// Mirror of NextPage: turns back to the previous page already seen, or stays.
	/// </summary>
	public void PrevPage()
	{
		// From page 0 or from drawing mode the start index is below 0, so the loop is skipped and
		// nothing happens.
		int page = actPage - 1;
		while(page >= 0 && stringLibreta[page] != '1')
			page--;
		
		if(page < 0)
			return;
		
		fxPlayer.Play(click);
		actPage = page;
		StartCoroutine(ShowPag());
	}
	
	/// <summary>
	/// Shows only the tabs whose page (pageGoTo) has been seen, as read from stringLibreta.
	/// </summary>
	public void CheckPestanyas()
	{
		// A tab is active only when the page it jumps to is marked '1'.
		for(int i = 0; i < pestanyas.Length; i++)
			pestanyas[i].gameObject.SetActive(stringLibreta[pestanyas[i].pageGoTo] == '1');
	}
}
