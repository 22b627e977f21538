/*
 * Drives the character's general animations as a small state machine. CambiarEstado maps each
 * aliceFSB state to an index in animations, then either plays a clip on that entry directly or
 * runs one of its AnimationSecuence sequences as a coroutine. Each change first hides what was
 * showing, so one entry shows at a time. The extern state parks the index at -1 and hands the
 * display to another component. escondida and AnimsBlocked() on the Alice component can veto
 * changes. Update offers a one-shot inspector test and a check that logs overlapping animations.
 */
using UnityEngine;

/// <summary>
/// Several states share one animations entry and differ only by clip or sequence number.
/// </summary>
public enum aliceFSB{@extern,relax,wait,walkN,walkNE_NO,walkE_O,walkSE_SO,walkS,relaxN,relaxNE_NO,relaxE_O,relaxSE_SO,relaxS,negar,accionar,accionarManivela,colocaObj,colocaObjLargo,sacaColoca,entega_recibe,entregar,volverDeEntregar,recoger_1,recoger_2,recoger_3,levantar,levanta,usarMando,comprobarObjeto,colganteLibelula,colganteLibelula2,colganteLibelula3,colganteLibelulaFrente,colganteLibelulaFrenteArriba,mirarLibelulaArriba,mirarLibelulaAbajo,vueltaCabeza,mirarNorte,mirarAtril};
[System.Serializable]
public class AliceGenAnims : MonoBehaviour
{
	public GameObject dummy;

	/// <summary>
	/// Holds -1 for extern and -2 after InitiAnims, otherwise a real index into animations; until
	/// InitiAnims runs it is the int default 0.
	/// </summary>
	private int actualAnimation;
	public animation[] animations;
	/// <summary>
	/// Last accepted state; CambiarEstado skips any request equal to it.
	/// </summary>
	aliceFSB estado;
	int GO_EXTERN_ANIM;

	//GENERALES
	int GO_RELAX;
	int GO_MOVE_N;
	int GO_MOVE_NE_NO;
	int GO_MOVE_E_O;
	int GO_MOVE_SE_SO;
	int GO_MOVE_S;
	int GO_RELAX_N;
	int GO_RELAX_NE_NO;
	int GO_RELAX_E_O;
	int GO_RELAX_SE_SO;
	int GO_RELAX_S;
	int GO_WAIT;
	int GO_DENY;
	int GO_ACTIVATE;
	int GO_FIREFLY;
	int GO_FIREFLY2;
	int GO_FIREFLY3;
	int GO_COLOCAOBJ;
	int GO_GIVE_TAKE;
	int GO_GIVE_OBJ;
	int GO_PICK1;
	int GO_PICK2;
	int GO_MANDO;
	int GO_MANIVELA;
	int GO_PICK3;
	int GO_TURN_HEAD;
	int GO_MIRAR_ATRIL;
	int GO_MIRAR_NORTE;

	public SpriteRenderer exceptionalDummie;

	public bool debugPlay;
	public aliceFSB debugAnim;
	public bool checkDoubleAnims;

	/// <summary>
	/// GO_RELAX is never assigned, so it stays 0. Walk and relax directions share entries 1 to 5,
	/// using clip 0 to walk and clip 1 to stand. GO_MANDO, GO_MANIVELA and GO_PICK3 all point at
	/// entry 14.
	/// </summary>
	public AliceGenAnims() {
		estado = aliceFSB.wait;
		GO_EXTERN_ANIM = -1;

		GO_MOVE_N = 1;
		GO_MOVE_NE_NO = 2;
		GO_MOVE_E_O = 3;
		GO_MOVE_SE_SO = 4;
		GO_MOVE_S = 5;
		GO_RELAX_N = 1;
		GO_RELAX_NE_NO = 2;
		GO_RELAX_E_O = 3;
		GO_RELAX_SE_SO = 4;
		GO_RELAX_S = 5;
		GO_WAIT = 6;
		GO_DENY = 7;
		GO_ACTIVATE = 8;
		GO_FIREFLY = 9;
		GO_FIREFLY2 = 16;
		GO_FIREFLY3 = 17;
		GO_COLOCAOBJ = 10;
		GO_GIVE_TAKE = 11;
		GO_GIVE_OBJ = 18;
		GO_PICK1 = 12;
		GO_PICK2 = 13;
		GO_MANDO = 14;
		GO_MANIVELA = 14;
		GO_PICK3 = 14;
		GO_TURN_HEAD = 15;
		// These reuse the NE_NO and N entries and play clip 2 there.
		GO_MIRAR_ATRIL = 2;
		GO_MIRAR_NORTE = 1;
	}

	public void  Awake ()   {
		dummy.SetActive(false);
		// CambiarEstado cancels this pending call, so a state set within the first 0.1 s is not
		// undone by the -2 reset.
		Invoke("InitiAnims",0.1f);	
	}

	public virtual void   InitiAnims () {
		// -2 is neither a valid index nor GO_EXTERN_ANIM. The next CambiarEstado therefore runs
		// DelayedSetup but skips stopping a current entry.
		actualAnimation = -2;
	}

	public virtual void   DelayedSetup () {
		// Because GO_RELAX is 0, every entry is stopped and hidden, which clears leftovers from
		// states that share an index.
		for (var i = GO_RELAX; i < animations.Length; i++) {
			animations[i].StopAndHide(true);
		}
	}

	public virtual void   ResetWalkAnim () {
		// Only the remembered state changes; nothing is stopped or played. A repeated request for
		// the previous walk state now passes the equality check, while a relax request is skipped.
		estado = aliceFSB.relax;
	}

	public virtual void   StopFromWalking () {
		// Walk entries also hold the standing clip 1, so this stops the character on the same
		// direction entry. estado stays on the walk state.
		if (actualAnimation == GO_MOVE_N || actualAnimation == GO_MOVE_NE_NO || actualAnimation == GO_MOVE_E_O || actualAnimation == GO_MOVE_SE_SO || actualAnimation == GO_MOVE_S) {
			animations[actualAnimation].Play(1);
		}
	}

	public virtual void CambiarEstado(aliceFSB _nuevoEstado) {
		CancelInvoke("InitiAnims");
		// While escondida is set, only extern gets through. AnimsBlocked() blocks every state,
		// extern included.
		if (gameObject.GetComponent<Alice>().escondida && _nuevoEstado != aliceFSB.@extern) {
			return;
		}
		if (gameObject.GetComponent<Alice>().AnimsBlocked()) {
			return;
		}
		if (estado == _nuevoEstado) {
			return;
		}
		// Coming from a shown entry, everything is hidden first. Coming from extern, a wait
		// request is dropped, so idle handling cannot take the display back from an external
		// animation.
		if (actualAnimation != GO_EXTERN_ANIM) {
			DelayedSetup();
		} else {
			if (_nuevoEstado == aliceFSB.wait) {
				return;
			}
		}
		estado = _nuevoEstado;
		exceptionalDummie.enabled = false;
		// Negative values have no entry to stop.
		if (actualAnimation >= 0) {
			animations[actualAnimation].StopAndHide(true);
		}
		switch (_nuevoEstado) {
		case aliceFSB.@extern:
			if (animations.Length > actualAnimation && actualAnimation >= 0) {
				animations[actualAnimation].StopAndHide(true);
			}
			// With -1 stored, the next change skips DelayedSetup and the stop of a current entry,
			// and it ignores wait.
			actualAnimation = GO_EXTERN_ANIM;
			break;		
		case aliceFSB.relax:
			actualAnimation = GO_RELAX;
			exceptionalDummie.enabled = true;
			// Sequences run without repositioning (repos false). Only relax and wait turn the
			// dummy renderer back on.
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;
		case aliceFSB.walkN:
			actualAnimation = GO_MOVE_N;
			// Walk states play clip 0 directly, with no sequence.
			animations[actualAnimation].Play(0);
			break;
		case aliceFSB.walkNE_NO:
			actualAnimation = GO_MOVE_NE_NO;
			animations[actualAnimation].Play(0);
			break;
		case aliceFSB.walkE_O:
			actualAnimation = GO_MOVE_E_O;
			animations[actualAnimation].Play(0);
			break;
		case aliceFSB.walkSE_SO:
			actualAnimation = GO_MOVE_SE_SO;
			animations[actualAnimation].Play(0);
			break;
		case aliceFSB.walkS:
			actualAnimation = GO_MOVE_S;
			animations[actualAnimation].Play(0);
			break;
		case aliceFSB.relaxN:
			actualAnimation = GO_RELAX_N;
			animations[actualAnimation].Play(1);
			break;
		case aliceFSB.relaxNE_NO:
			actualAnimation = GO_RELAX_NE_NO;
			animations[actualAnimation].Play(1);
			break;
		case aliceFSB.relaxE_O:
			actualAnimation = GO_RELAX_E_O;
			animations[actualAnimation].Play(1);
			break;
		case aliceFSB.relaxSE_SO:
			actualAnimation = GO_RELAX_SE_SO;
			animations[actualAnimation].Play(1);
			break;
		case aliceFSB.relaxS:
			actualAnimation = GO_RELAX_S;
			animations[actualAnimation].Play(1);
			break;		
		case aliceFSB.wait:
			actualAnimation = GO_WAIT;
			exceptionalDummie.enabled = true;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;	
		case aliceFSB.negar:
			actualAnimation = GO_DENY;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.accionar:
			actualAnimation = GO_ACTIVATE;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.colganteLibelula:
			actualAnimation = GO_FIREFLY;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.colganteLibelula2:
			actualAnimation = GO_FIREFLY2;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.mirarLibelulaArriba:
			// Entry 16 carries several sequences: 0 for colganteLibelula2, 1 for
			// mirarLibelulaArriba, 2 for mirarLibelulaAbajo, and 3 and 4 for the Frente variants.
			actualAnimation = GO_FIREFLY2;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;	
		case aliceFSB.mirarLibelulaAbajo:
			actualAnimation = GO_FIREFLY2;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(2, false));	
			break;	
		case aliceFSB.colganteLibelula3:
			actualAnimation = GO_FIREFLY3;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.colganteLibelulaFrente:
			actualAnimation = GO_FIREFLY2;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(3, false));	
			break;	
		case aliceFSB.colganteLibelulaFrenteArriba:
			actualAnimation = GO_FIREFLY2;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(4, false));	
			break;	
		case aliceFSB.colocaObj:
			actualAnimation = GO_COLOCAOBJ;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.sacaColoca:
			actualAnimation = GO_GIVE_TAKE;
			// sacaColoca and entega_recibe share entry 11, using sequences 2 and 0.
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(2, false));	
			break;
		case aliceFSB.colocaObjLargo:
			actualAnimation = GO_COLOCAOBJ;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;	
		case aliceFSB.entega_recibe:
			actualAnimation = GO_GIVE_TAKE;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.entregar:
			actualAnimation = GO_GIVE_OBJ;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;
		case aliceFSB.volverDeEntregar:
			actualAnimation = GO_GIVE_OBJ;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(2, false));	
			break;			
		case aliceFSB.recoger_1:
			actualAnimation = GO_PICK1;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.recoger_2:
			actualAnimation = GO_PICK2;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;	
		case aliceFSB.levantar:
			actualAnimation = GO_PICK2;
			// levantar and levanta both run sequence 1 of entry 13.
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;
		case aliceFSB.accionarManivela:
			actualAnimation = GO_MANIVELA;
			// accionarManivela and usarMando both run sequence 1 of entry 14.
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;
		case aliceFSB.levanta:
			actualAnimation = GO_PICK2;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;
		case aliceFSB.recoger_3:
			actualAnimation = GO_PICK3;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;
		case aliceFSB.vueltaCabeza:
			actualAnimation = GO_TURN_HEAD;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));	
			break;
		case aliceFSB.mirarNorte:
			actualAnimation = GO_MIRAR_NORTE;
			animations[actualAnimation].Play(2);
			break;
		case aliceFSB.mirarAtril:
			actualAnimation = GO_MIRAR_ATRIL;
			animations[actualAnimation].Play(2);
			break;
		case aliceFSB.usarMando:
			actualAnimation = GO_MANDO;
			StartCoroutine(animations[actualAnimation].GetComponent<AnimationSecuence>().PlayAnimSecuence(1, false));	
			break;
		}
	}

	public virtual float GetSecuenceTime () {
		// Always measures sequence 0 of the current entry. At -1 or -2 the index is out of range,
		// so a state with an entry must be set first.
		return(animations[actualAnimation].GetComponent<AnimationSecuence>().GetSecuenceTime(0));
	}

	public void Update ()
	{
		if (checkDoubleAnims) {
			CheckPlayingAnims();
		}

		// debugPlay is cleared before debugAnim is applied, so each time it is set the state is
		// requested once.
		if (!debugPlay)
			return;

		debugPlay = false;
		CambiarEstado(debugAnim);
	}

	public virtual void   CheckPlayingAnims () {
		string animatorPlaying = string.Empty;
		bool hasDoubleAnim = false;
		// Starts at 1, so entry 0 (relax) is never counted.
		for (var i = 1; i < animations.Length; i++) {
			if (animations[i].IsPlaying())
			{
				if (animatorPlaying == string.Empty)
				{
					animatorPlaying = animations[i].transform.parent.name;
				}
				else
				{
					animatorPlaying = animatorPlaying + " ------- " + animations[i].transform.parent.name;
					hasDoubleAnim = true;
				}
			}
		}
		// Logs the joined parent names only when two or more entries play at once.
		if (hasDoubleAnim ) {
			print("CURRENT ANIMATIONS : " + animatorPlaying);
		}
	}
}
