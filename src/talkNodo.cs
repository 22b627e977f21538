/*
 * Drives one clickable conversation node in a dialogue panel. A press shrinks the node and stores
 * its name in PlayerPrefs under "nodoPulsado". A release then acts only if the same node was
 * pressed and the panel is neither blocked nor exiting: exit and back nodes close the panel, and
 * any other node sets its conversation flag to 2, optionally opens the notebook, and hands its
 * children to the panel. MustBeShown grows a node in from zero scale, and ResetNodo and ForceReset
 * shrink and hide it. While moving is set, releases are ignored.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class talkNodo : MonoBehaviour
{
	//---------------------------------VARIABLES---------------------------------
	
	public int id = 0;
	public TalkerId talkerId;
	public Sprite normalImage = null;	
	public string imgHeader	= string.Empty;	// Ruta de la imagen id_p99_pix
	public string[] cuaderno;	// Lista de codigo_p99
	public bool platformDependant = false;	// Si tiene ruta en PC y en movil o solo en PC
	public int[] idsLibreta;	// IDs en cuaderno.info
	public string flag;
	public talkNodo[] nodos;
	public talkNodo[] nodosPadre;
	public bool exits = false;
	public bool back = false;
	public talkPanel panel = null;
	public Vector3 initScale;
	public bool nodoAncho = false;
	
	private bool moving = false;
	
	//---------------------------------METODOS---------------------------------
	
	public void Start()
	{
		initScale = transform.localScale;
		// A zero x scale falls back to (1,1,1), so later grow tweens never target zero.
		if(initScale.x == 0) initScale = new Vector3(1f,1f,1f);
			
		// Nodes start hidden; MustBeShown turns the renderer back on.
		renderer.enabled = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = normalImage;		
	}
	
	public void MyOnMouseDown()
	{
		if(panel.bloqueado || panel.saliendo) return;
		
		// Pressed look scales x from initScale but fixes y at 0.9, e.g. initScale (2,1,1) becomes
		// (1.8,0.9,1); MyOnMouseExit restores initScale.
		transform.localScale = new Vector3(initScale.x * 0.9f,0.9f,1f);
		PlayerPrefs.SetString("nodoPulsado",gameObject.name);			
	}
	
	public bool SoyEspecial()
	{
		return exits || back;
	}
	
	public IEnumerator MyOnMouseUp()
	{
		if(moving) yield break;		
		print("LAST NODO PULSADO : "+PlayerPrefs.GetString("nodoPulsado")); 
		// An empty stored name still lets the release through; only another node's name blocks it.
		if(PlayerPrefs.GetString("nodoPulsado") != string.Empty && PlayerPrefs.GetString("nodoPulsado") != gameObject.name) yield break;
		if(panel.bloqueado || panel.saliendo) yield break;		
		
		gameObject.GetComponent<SpriteRenderer>().sprite = normalImage;				
		PlayerPrefs.SetString("nodoPulsado",string.Empty);			
		
		if(exits && panel)
		{
			StartCoroutine(panel.Close());	
			yield break;
		}
		else if(back && panel)
		{
			StartCoroutine(panel.Close());	
			yield break;		
		}		
		
		print("Abriendo nodo : "+talkerId+" nombre : "+gameObject.name+" ID "+id);
		// MustBeShown requires flag "1", so after this a normal node stops being shown.
		_Flags.SetConversationFlag(talkerId,id,2);
		if(talkerId == TalkerId.Pereza) _Flags.SetPerezaFlag(id);
		
		if(cuaderno.Length > 0) //Nodo lleva cuaderno
		{
			// Lanzar cuaderno y subida grafs de comportamiento
			StartCoroutine(GameObject.Find("imgCuaderno").GetComponent<imgCuaderno>().Show(cuaderno,imgHeader,talkerId,idsLibreta,platformDependant));
			// The panel swaps nodes half a second after the notebook starts.
			yield return new WaitForSeconds(0.5f);
					
			if(nodos.Length > 0 && panel) //Hay nodos hijos
			{
				if(panel) panel.SetNodos(nodos,talkerId);
			}
			else //No hay nodos hijos
			{
				StartCoroutine(ResetNodo());
				panel.CheckNoExitNodos(talkerId);
			}
			panel.GrafsUp();
		}
		else //Nodo no lleva cuaderno
		{
			if(nodos.Length > 0 && panel) //Hay nodos hijos
			{
				if(panel) panel.SetNodos(nodos,talkerId);
			}
			else //No hay nodos hijos
			{
				StartCoroutine(ResetNodo());
				panel.CheckNoExitNodos(talkerId);
			}
		}		
		// Runs after both branches, so a clicked node shrinks away once its children are handed
		// over.
		StartCoroutine(ResetNodo());		
	}
	
	public IEnumerator DebugSetConvFlag()
	{
		if(cuaderno.Length > 0) //Nodo lleva cuaderno
		{
			GameObject.Find("imgCuaderno").GetComponent<imgCuaderno>().debugSetConvPaths(cuaderno,imgHeader,talkerId,idsLibreta);
			yield return new WaitForSeconds(1f);
		}						
	}
	
	public void MyOnMouseExit()
	{
		if(panel.bloqueado || panel.saliendo) return;
		
		transform.localScale = initScale;			
		PlayerPrefs.SetString("nodoPulsado",string.Empty);			
	}
	
	public bool MustBeShown(TalkerId _tId)
	{
		if(panel.saliendo) return false;
		if(talkerId != TalkerId.Generico && talkerId != _tId) return false; 
		
		string l_Flag = _Flags.GetConversationFlag(_tId,id);
	
		// Exit and back nodes skip the flag check and are always eligible.
		if(l_Flag != "1" && !exits && !back) return false;		
		
		// An already visible node snaps back to initScale, clearing any pressed scale, instead of
		// replaying the grow tween.
		if(gameObject.renderer.enabled == true) //Ya esta siendo mostrado
		{
			transform.localScale = initScale;
			return true;
		}		
		
		gameObject.renderer.enabled = true;
		gameObject.collider2D.enabled = true;
		GetComponent<DTween>().Scale(new Vector3(0,0,0),initScale,0.5f,CurveType.linear);			
		return true;
	}
	
	public IEnumerator ResetNodo()
	{
		// Back nodes never hide themselves.
		if(back) yield break;
		
		gameObject.collider2D.enabled = false;
		GetComponent<DTween>().Scale(transform.localScale,new Vector3(0,0,0),0.3f,CurveType.linear);			
		yield return new WaitForSeconds(0.3f);	
		
		gameObject.renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);		
	}
	
	public IEnumerator ForceReset()
	{
		moving = true;
		
		gameObject.collider2D.enabled = false;
		GetComponent<DTween>().Scale(transform.localScale,new Vector3(0,0,0),0.3f,CurveType.linear);			
		yield return new WaitForSeconds(0.3f);	
		
		gameObject.renderer.enabled = false;
		// moving stays true for a second after hiding, so MyOnMouseUp drops releases in that
		// window.
		yield return new WaitForSeconds(1f);	
		
		moving = false;
	}
	
	public void SetPadres(talkNodo[] _tNodos)
	{
		nodosPadre = _tNodos;
	}
	
	public talkNodo[] GetPadres()
	{
		return nodosPadre;
	}
	
	public IEnumerator MoveToPosition(float newPosX,bool forced)
	{
		if(panel.saliendo) yield break;
		moving = true;
		// Wide nodes land 60 units left of the requested x.
		if(nodoAncho) newPosX -= 60;
		
		// Forced moves, or moves of a node already at full width, only slide; otherwise the node
		// slides while growing from zero to initScale.
		if(forced || transform.localScale.x == initScale.x)
			GetComponent<DTween>().LocalPositionX(transform.localPosition.x,newPosX,0.5f,CurveType.linear);					
		else
			GetComponent<DTween>().LocalPosXAndScale(transform.localPosition.x,newPosX,new Vector3(0,0,0),initScale,0.5f,CurveType.linear);		
		// Waits 0.2 s past the 0.5 s tween before clearing moving.
		yield return new WaitForSeconds(0.7f);
		
		moving = false;
	}
}
