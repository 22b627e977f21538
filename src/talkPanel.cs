/*
 * Shows a row of dialogue choices for the current speaker and steps through a tree of talkNodo
 * levels. nodos holds the current level, and CheckNodos filters it by speaker into nodosActivos.
 * ColocarBotones lays out those choices and ColocarFondo sizes the three background pieces to fit
 * them. SetNodos descends a level, and ReloadNodos or ResetNodos climbs back through GetPadres.
 * Close resets the conversation flags for lastTalker, and the saliendo flag blocks reopening and
 * layout while it runs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;

public enum TalkerId{Pereza,Arpa,Atenea,NinyoPlaya,NinyoBarranco,Mentira,Generico};

[Serializable]
public class talkPanel : MonoBehaviour
{
	public bool visible;
	private cursorPointer sCursorPointer;
	public bool saliendo;
	public talkNodo[] nodos;
	public talkNodo[] nodosActivos;
	public talkNodo[] nodosIniciales;
	public Transform fondoI;
	public Transform fondoD;
	public Transform fondoC;
	public bool bloqueado;
	public string[] codigosConversaciones;
	private TalkerId lastTalker;
	private talkNodo nodoVolver;
	public int counter;
	private float transitionTime;
	private CurveType transCurve;

	public talkPanel()
	{
		lastTalker = TalkerId.Generico;
		transitionTime = 0.5f;
		transCurve = CurveType.smooth;
	}

	/// <summary>
	/// Starts hidden: the y-scale is zero, the collider is off and the root level of nodes is
	/// loaded.
	/// </summary>
	public virtual void Start()
	{
		saliendo = false;
		StartCoroutine_Auto(DesaparecerPanel());
		visible = false;
		Vector3 newScale = transform.localScale;
		newScale.y = 0;
		transform.localScale = newScale;
		transform.collider2D.enabled = false;
		nodos = nodosIniciales;
		sCursorPointer = GameObject.FindGameObjectWithTag("cursorPointer").GetComponent<cursorPointer>();
	}

	public virtual void SetLastTalker(TalkerId _lt)
	{
		lastTalker = _lt;
	}

	public virtual bool IsVisible()
	{
		return visible;
	}

	public virtual TalkerId GetLastTalker()
	{
		return lastTalker;
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Does nothing while a close is in progress or while the notebook, inventory or pause panel is
	/// visible. The collider is enabled 0.25 s before the panel appears, and it is laid out with
	/// forced set so the backgrounds snap into place.
	/// </summary>
	public virtual IEnumerator Open(TalkerId _tId)
	{
		if (saliendo)
			yield break;

		if (GameObject.Find("libreta").GetComponent<libretaController>().IsVisible() || GameObject.Find("panel").GetComponent<inventoryPanel>().IsVisible() || GameObject.Find("panel_pause").GetComponent<panel_pause>().IsVisible())
			yield break;

		saliendo = false;
		lastTalker = _tId;
		sCursorPointer.ResetCursor();
		transform.collider2D.enabled = true;
		yield return new WaitForSeconds(0.25f);
		visible = true;
		Vector3 newScale = transform.localScale;
		newScale.y = 1;
		transform.localScale = newScale;
		CheckNodos(_tId, true);
		AparecerPanel();
	}

	/// <summary>
	/// The new nodes record the current level as their parents so the panel can climb back later.
	/// The new list keeps the non-special nodes from both levels in order.
	/// </summary>
	public virtual void SetNodos(talkNodo[] _inNodos, TalkerId _tId)
	{
		lastTalker = _tId;
		foreach (talkNodo nodo in _inNodos)
		{
			nodo.SetPadres(nodos);
		}
		talkNodo[] nuevaLista = new talkNodo[_inNodos.Length + nodos.Length];
		int counterLista = 0;
		foreach (talkNodo nodo in nodos)
		{
			if (nodo && !nodo.SoyEspecial())
			{
				nuevaLista[counterLista] = nodo;
				counterLista++;
			}
		}
		foreach (talkNodo nodo in _inNodos)
		{
			if (nodo && !nodo.SoyEspecial())
			{
				nuevaLista[counterLista] = nodo;
				counterLista++;
			}
		}
		// The last active node is carried over to the end whether or not it is special, so every
		// level keeps that final node.
		nuevaLista[counterLista] = nodosActivos[nodosActivos.Length - 1];
		nodos = nuevaLista;
		CheckNodos(_tId, false);
	}

	/// <summary>
	/// Resets every node on the current level, then returns to the parent level taken from the
	/// first node. An empty level closes the panel instead.
	/// </summary>
	public virtual void ReloadNodos()
	{
		foreach (talkNodo nodo in nodos)
		{
			StartCoroutine_Auto(nodo.ResetNodo());
		}
		if (nodos.Length == 0)
		{
			saliendo = true;
			StartCoroutine_Auto(Close());
		}
		else
		{
			nodos = nodos[0].GetPadres();
			CheckNodos(lastTalker, false);
		}
	}

	public virtual void ResetNodos()
	{
		foreach (talkNodo nodo in nodos)
		{
			StartCoroutine_Auto(nodo.ResetNodo());
		}
		if (nodos.Length == 0)
		{
			saliendo = true;
			StartCoroutine_Auto(Close());
		}
		else
		{
			nodos = nodos[0].GetPadres();
			CheckNodos(lastTalker, false);
		}
	}

	/// <summary>
	/// A level with one visible node or fewer closes the whole conversation, so a level needs at
	/// least two visible choices to stay open.
	/// </summary>
	public virtual void CheckNodos(TalkerId _tId, bool forced)
	{
		talkNodo[] actives = new talkNodo[nodos.Length];
		counter = 0;
		foreach (talkNodo nodo in nodos)
		{
			if (nodo != null && nodo.MustBeShown(_tId))
			{
				actives[counter] = nodo;
				counter++;
			}
		}
		nodosActivos = new talkNodo[counter];
		for (int i = 0; i < counter; i++)
			nodosActivos[i] = actives[i];
		counter = nodosActivos.Length;
		if (nodosActivos.Length <= 1)
		{
			StartCoroutine_Auto(Close());
			saliendo = true;
		}
		else
		{
			if (counter <= 0)
				return;
			StartCoroutine_Auto(ColocarFondo(forced));
			ColocarBotones();
		}
	}

	/// <summary>
	/// Filters the same way as CheckNodos, but with too few choices it only fades the panel. It
	/// skips Close, so no flags are reset and nodos is not rolled back.
	/// </summary>
	public virtual void CheckNoExitNodos(TalkerId _tId)
	{
		talkNodo[] actives = new talkNodo[nodos.Length];
		counter = 0;
		foreach (talkNodo nodo in nodos)
		{
			if (nodo != null && nodo.MustBeShown(_tId))
			{
				actives[counter] = nodo;
				counter++;
			}
		}
		nodosActivos = new talkNodo[counter];
		for (int i = 0; i < counter; i++)
			nodosActivos[i] = actives[i];
		counter = nodosActivos.Length;
		if (counter <= 1)
		{
			counter = 0;
			StartCoroutine_Auto(DesaparecerPanel());
		}
		else
		{
			StartCoroutine_Auto(ColocarFondo(false));
			ColocarBotones();
		}
	}

	/// <summary>
	/// Fades the backgrounds and force-resets every talkNodo in the scene. After the fade it
	/// collapses the centre piece to zero width.
	/// </summary>
	public virtual IEnumerator DesaparecerPanel()
	{
		if (nodosActivos.Length > 0)
		{
			StartCoroutine_Auto(nodosActivos[0].ResetNodo());
		}
		fondoC.GetComponent<DTween>().Alpha(1f, 0f, transitionTime, transCurve);
		fondoI.GetComponent<DTween>().Alpha(1f, 0f, transitionTime, transCurve);
		fondoD.GetComponent<DTween>().Alpha(1f, 0f, transitionTime, transCurve);
		talkNodo[] nodsClose = UnityEngine.Object.FindObjectsOfType(typeof(talkNodo)) as talkNodo[];
		foreach (talkNodo nodo in nodsClose)
		{
			StartCoroutine_Auto(nodo.ForceReset());
		}
		yield return new WaitForSeconds(transitionTime);
		Vector3 newScale = fondoC.transform.localScale;
		newScale.x = 0;
		fondoC.transform.localScale = newScale;
	}

	public virtual void AparecerPanel()
	{
		if (saliendo)
			return;
		fondoC.GetComponent<DTween>().Alpha(0f, 1f, transitionTime, transCurve);
		fondoI.GetComponent<DTween>().Alpha(0f, 1f, transitionTime, transCurve);
		fondoD.GetComponent<DTween>().Alpha(0f, 1f, transitionTime, transCurve);
	}

	/// <summary>
	/// Spaces nodes 120 units apart around the centre, and a wide node takes two slots. Each wide
	/// node at or before an index shifts that node one slot right. Two plain nodes: counter 2,
	/// offsets -1 and 0, giving -60 and 60. Three plain nodes: offsets -1, 0 and 1, giving -120, 0
	/// and 120.
	/// </summary>
	public virtual void ColocarBotones()
	{
		if (saliendo)
			return;
		counter = nodosActivos.Length;
		foreach (talkNodo nodo in nodosActivos)
		{
			if (nodo.nodoAncho)
			{
				counter++;
			}
		}
		int nodeIndex;
		int slotOffset;

		if (counter % 2 == 0)
		{
			nodeIndex = 0;
			while (nodeIndex < nodosActivos.Length)
			{
				slotOffset = (nodeIndex - (counter / 2));
				int atOrBefore = 0;
				while (atOrBefore <= nodeIndex)
				{
					if (nodosActivos[atOrBefore].nodoAncho)
					{
						slotOffset++;
					}
					atOrBefore++;
				}
				if (slotOffset < 0)
				{
					StartCoroutine_Auto(nodosActivos[nodeIndex].MoveToPosition((slotOffset + 1) * 120 - 60, false));
				}
				else
				{
					StartCoroutine_Auto(nodosActivos[nodeIndex].MoveToPosition(slotOffset * 120 + 60, false));
				}
				nodeIndex++;
			}
		}
		else
		{
			nodeIndex = 0;
			while (nodeIndex < nodosActivos.Length)
			{
				slotOffset = (nodeIndex - (counter / 2));
				int atOrBefore = 0;
				while (atOrBefore <= nodeIndex)
				{
					if (nodosActivos[atOrBefore].nodoAncho)
					{
						slotOffset++;
					}
					atOrBefore++;
				}
				StartCoroutine_Auto(nodosActivos[nodeIndex].MoveToPosition(120 * slotOffset, false));
				nodeIndex++;
			}
		}
	}

	/// <summary>
	/// The centre piece is one unit wider than the slot count, wide nodes included. The end caps
	/// shrink as 0.5 divided by the node count.
	/// </summary>
	public virtual IEnumerator ColocarFondo(bool forced)
	{
		if (saliendo)
			yield break;
		Vector3 wantedScaleC = fondoC.localScale;
		Vector3 wantedScaleI = fondoI.localScale;
		Vector3 wantedScaleD = fondoD.localScale;
		int startNodCtd = nodosActivos.Length;
		foreach (talkNodo nodo in nodosActivos)
		{
			if (nodo.nodoAncho)
				startNodCtd++;
		}
		wantedScaleC.x = startNodCtd + 1;
		wantedScaleI.x = 0.5f / nodosActivos.Length;
		wantedScaleD.x = 0.5f / nodosActivos.Length;
		// A forced layout snaps straight to size. Otherwise it tweens, and bloqueado stays true
		// until the tween has finished plus 0.1 s.
		if (forced)
		{
			fondoC.localScale = wantedScaleC;
			fondoI.localScale = wantedScaleI;
			fondoD.localScale = wantedScaleD;
			yield break;
		}
		bloqueado = true;
		fondoC.GetComponent<DTween>().Scale(fondoC.transform.localScale, wantedScaleC, transitionTime, transCurve);
		fondoI.GetComponent<DTween>().Scale(fondoI.transform.localScale, wantedScaleI, transitionTime, transCurve);
		fondoD.GetComponent<DTween>().Scale(fondoD.transform.localScale, wantedScaleD, transitionTime, transCurve);
		yield return new WaitForSeconds(transitionTime + 0.1f);
		bloqueado = false;
	}

	/// <summary>
	/// Builds the flag prefix "conversaciones_" plus the speaker's index. A generic speaker gets
	/// just "0".
	/// </summary>
	public virtual IEnumerator Close()
	{
		saliendo = true;
		string tempCodigo = "conversaciones_";
		if (lastTalker == TalkerId.Pereza)
		{
			tempCodigo = tempCodigo + "0";
			GetComponent<desbloquearConversaciones>().CheckConvPereza();
		}
		else if (lastTalker == TalkerId.Arpa)
			tempCodigo = tempCodigo + "1";
		else if (lastTalker == TalkerId.Atenea)
			tempCodigo = tempCodigo + "2";
		else if (lastTalker == TalkerId.NinyoPlaya)
			tempCodigo = tempCodigo + "3";
		else if (lastTalker == TalkerId.NinyoBarranco)
			tempCodigo = tempCodigo + "4";
		else if (lastTalker == TalkerId.Mentira)
			tempCodigo = tempCodigo + "5";
		else
			tempCodigo = "0";

		visible = false;
		transform.collider2D.enabled = false;
		nodos = nodosIniciales;
		StartCoroutine_Auto(DesaparecerPanel());
		// Only the first Pereza conversation shows the path tutorial and grants its achievement,
		// because the flag is then set to "true".
		if (lastTalker == TalkerId.Pereza && _Flags.GetFlagValue("tutoCaminos") == "false")
		{
			_Flags.GetAchievement(_Flags.ACH_TUTO);
			yield return new WaitForSeconds(2f);
			StartCoroutine_Auto(GameObject.Find("tuto_7").GetComponent<TutoText>().ShowTuto());
			_Flags.SetFlagValue("tutoCaminos", "true");
			_Flags.SetFlagValue("newGame", "false");
		}
		if (lastTalker == TalkerId.Mentira)
		{
			yield return new WaitForSeconds(2f);
			GameObject.Find("Controller").GetComponent<controladorEspejos>().ActivarOjos();
		}
		GameObject nino = GameObject.Find("psi_ninoBarranco");
		if (nino)
		{
			StartCoroutine_Auto(nino.GetComponent<NinoBarranco>().CambiarEstado(ninoBarrancoFSB.volverMirarAlice));
		}
		nino = GameObject.Find("psi_ninyo_playa");
		if (nino)
		{
			StartCoroutine_Auto(nino.GetComponent<NinoPlaya>().CambiarEstado(ninoPlayaFSB.volver));
		}
		_Flags.ResetConversationFlags(tempCodigo);
		// saliendo stays true for one more second, so Open ignores clicks while the panel is still
		// fading.
		yield return new WaitForSeconds(1f);
		saliendo = false;
	}

	public int lastCounter;

	/// <summary>
	/// Greys the active choices. It records counter so that GrafsDown restores white only if there
	/// were choices when they were greyed.
	/// </summary>
	public virtual void GrafsUp()
	{
		if (counter > 0)
		{
			for (int i = 0; i < nodosActivos.Length; i++)
			{
				nodosActivos[i].GetComponent<SpriteRenderer>().color = UnityEngine.Color.grey;
			}
		}
		lastCounter = counter;
	}

	public virtual void GrafsDown()
	{
		if (lastCounter > 0)
		{
			for (int i = 0; i < nodosActivos.Length; i++)
			{
				nodosActivos[i].GetComponent<SpriteRenderer>().color = UnityEngine.Color.white;
			}
		}
	}

	public DTween[] grafElements;

	public virtual void Main()
	{
	}
}
