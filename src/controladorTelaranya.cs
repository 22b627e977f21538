/*
 * Runs a scene minigame that moves through mission states persisted as a number under the
 * "miniGameTela" flag: hit the nest, hide, throw sand while a wasp is stuck in the web, then solve
 * an eight-piece web puzzle against a clock. Hitting the nest starts a wasp cycle scheduled with
 * Invoke: SacarAvispa, then PegarAvispa, then ComerAvispa, which starts the next cycle. Esconderse
 * and SalirEsconderse toggle hiding, and EcharArena only advances while hidden and while a wasp is
 * stuck. EmpezarMiniJuego shows the puzzle, AddAcierto counts solved pieces, and UpdateTelaranya
 * or GoOut end it through DestruirJuego.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class controladorTelaranya : MonoBehaviour
{
	public virtual bool EstoyEscondida()
	{
		return missionStatus == MS_ESCONDIDA;
	}

	public virtual bool EnElEscondite()
	{
		return escTemp;
	}

	/// <summary>
	/// Acts only in the starting state. It plays the stone and nest effects, saves the nest state
	/// and starts the first wasp cycle with a 6-second delay from tiemposAvispas[0].
	/// </summary>
	public virtual IEnumerator AvisperoGolpeado()
	{
		if (missionStatus == MS_INICIO)
		{
			piedra0.SendMessage("FollowSpline");
			yield return new WaitForSeconds(0.3f);
			fxPlayer.Play(musicas[4]);
			piedra0.SetActive(false);
			pulsePanal.pulseActive = true;
			piedra1.StartShow();
			yield return new WaitForSeconds(0.3f);
			pulsePanal.pulseActive = false;
			yield return new WaitForSeconds(3f);
			print("Avispero golpeado");
			_Flags.SetConversationFlag(TalkerId.Pereza, 20, 3);
			missionStatus = MS_AVISPERO;
			SaveMissionStatus();
			avispasStatus = AV_ESPERANDO;
			StartCoroutine_Auto(ActivarAvispas());
			Invoke("SacarAvispa", tiemposAvispas[0]);
		}
	}

	/// <summary>
	/// Web collider is switched only while the "telaActiva" flag is "true", so a disabled web never
	/// gets turned on here.
	/// </summary>
	public virtual void CambiarColliderEsconderse(bool _activo)
	{
		for (int i = 0; i < collidersEsconderse.Length; i++)
		{
			collidersEsconderse[i].enabled = _activo;
		}
		if (_Flags.GetFlagValue("telaActiva") == "true")
		{
			colliderTelaranya.enabled = _activo;
		}
	}

	/// <summary>
	/// Must run before SalirEsconderse, which restores the position saved into usarRelojFuera here.
	/// The hidden state set here is not saved, so a reload never reads state 2.
	/// </summary>
	public virtual void Esconderse()
	{
		CambiarColliderEsconderse(false);
		if (usarRelojPos)
		{
			usarRelojFuera = usarRelojPos.position;
			usarRelojEscondido = GameObject.Find("Alice").transform.position;
			usarRelojPos.position = usarRelojEscondido;
			cogerRelojPos.position = usarRelojPos.position;
			Vector3 escala = cogerRelojPos.localScale;
			escala.x = 1f;
			cogerRelojPos.localScale = escala;
		}
		escondidoDummy.SetActive(true);
		escTemp = true;
		GameObject.Find("Alice").GetComponent<Alice>().BlockAnims(true);
		colliderEscondite.enabled = true;
		// Hiding only advances the mission from the nest state. In any other state the visuals
		// change but the status stays.
		if (missionStatus == MS_AVISPERO)
		{
			print("Alice escondida");
			missionStatus = MS_ESCONDIDA;
		}
	}

	public virtual void RestoreDummy()
	{
		escondidoDummy.SetActive(true);
	}

	/// <summary>
	/// Reverses Esconderse and saves a return from hidden to the nest state. Alice is unfrozen and
	/// the hide colliders are re-enabled only after the 2-second wait.
	/// </summary>
	public virtual IEnumerator SalirEsconderse(bool conAnim)
	{
		Alice _alice = GameObject.Find("Alice").GetComponent<Alice>();
		if (usarRelojPos)
		{
			usarRelojPos.position = usarRelojFuera;
			cogerRelojPos.position = usarRelojPos.position;
			Vector3 escala = cogerRelojPos.localScale;
			escala.x = -1f;
			cogerRelojPos.localScale = escala;
		}
		escTemp = false;
		escondidoDummy.SetActive(false);
		_alice.escondida = false;
		GameObject.Find("Alice").GetComponent<Alice>().BlockAnims(false);
		if (conAnim)
		{
			StartCoroutine_Auto(GameObject.Find("Alice").GetComponent<Alice>().BackToRelaxDesdePiedra());
		}
		if (missionStatus == MS_ESCONDIDA)
		{
			print("Alice no escondida");
			missionStatus = MS_AVISPERO;
			SaveMissionStatus();
		}
		yield return new WaitForSeconds(2f);
		_alice.UnFreeze();
		CambiarColliderEsconderse(true);
	}

	public virtual void SetDummy(bool _st)
	{
		escondidoDummy.SetActive(_st);
	}

	public virtual bool AteneaMirandoTela()
	{
		return avispasStatus == AV_PEGADA;
	}

	/// <summary>
	/// Succeeds only when Alice is hidden and a wasp is stuck. Otherwise Atenea switches to
	/// covering the clock, and the hide colliders stay as they were.
	/// </summary>
	public virtual bool EcharArena()
	{
		escondidoDummy.SetActive(false);
		GameObject.Find("Alice").GetComponent<Alice>().BlockAnims(false);
		bool result;
		if (missionStatus == MS_ESCONDIDA && avispasStatus == AV_PEGADA)
		{
			print("Arena echada");
			missionStatus = MS_ARENA;
			SaveMissionStatus();
			_Flags.SetConversationFlag(TalkerId.Pereza, 21, 3);
			_Flags.SetConversationFlag(TalkerId.Pereza, 19, 3);
			CambiarColliderEsconderse(true);
			result = true;
		}
		else
		{
			atenea.CambiarEstado(ateneaFSB.cubrirReloj);
			result = false;
		}
		return result;
	}

	/// <summary>
	/// While the puzzle runs, an expired clock wins over counting pieces, so GoOut runs instead of
	/// the completion check.
	/// </summary>
	public virtual void Update()
	{
		if (missionStatus == MS_EN_PUZZLE)
		{
			if (reloj != null && reloj.TimeEnded())
			{
				GoOut();
			}
			else
			{
				UpdateTelaranya();
			}
		}
		else if (fixDeTrapi)
		{
			UpdateTelaranya();
		}
	}

	/// <summary>
	/// Starts the three wasps on their splines with 1 s and then 1.5 s between them.
	/// </summary>
	public virtual IEnumerator ActivarAvispas()
	{
		avispa_0.SendMessage("FollowSpline");
		yield return new WaitForSeconds(1f);
		avispa_1.SendMessage("FollowSpline");
		yield return new WaitForSeconds(1.5f);
		avispa_2.SendMessage("FollowSpline");
	}

	/// <summary>
	/// The guard skips the call while a wasp is already moving. actAvispa starts true, so the first
	/// call flies wasp 1 and the next flies wasp 0, alternating after that. PegarAvispa follows
	/// after tiemposAvispas[1], 8 s.
	/// </summary>
	public virtual void SacarAvispa()
	{
		if (avispasStatus != AV_MOVIENDOSE)
		{
			fxPlayer.Play(musicas[5]);
			avispasStatus = AV_MOVIENDOSE;
			int indice = 0;
			if (actAvispa)
			{
				indice = 1;
			}
			actAvispa = !actAvispa;
			avispa_a_tela[indice].SendMessage("FollowSpline");
			Vector3 localScale = avispa_a_tela[indice].transform.localScale;
			localScale.x = 1f;
			avispa_a_tela[indice].transform.localScale = localScale;
			Invoke("PegarAvispa", tiemposAvispas[1]);
			print("Avispa moviendose");
		}
	}

	/// <summary>
	/// Sets the stuck state that AteneaMirandoTela and EcharArena check. It hides both flying wasps
	/// with x scale 0, shows the stuck wasp and schedules ComerAvispa after 6 s.
	/// </summary>
	public virtual void PegarAvispa()
	{
		if (avispasStatus != AV_PEGADA)
		{
			avispasStatus = AV_PEGADA;
			print("Avispa en tela");
			aracne.ComerAvispas(4f, 3f, 3f);
			atenea.CambiarEstado(ateneaFSB.aracne);
			Invoke("ComerAvispa", tiemposAvispas[2]);
			Vector3 escala0 = avispa_a_tela[0].transform.localScale;
			escala0.x = 0f;
			avispa_a_tela[0].transform.localScale = escala0;
			Vector3 escala1 = avispa_a_tela[1].transform.localScale;
			escala1.x = 0f;
			avispa_a_tela[1].transform.localScale = escala1;
			Vector3 escalaEnTela = avispa_en_tela.localScale;
			escalaEnTela.x = 1f;
			avispa_en_tela.localScale = escalaEnTela;
		}
	}

	/// <summary>
	/// While blocked, ComerAvispa does not send Atenea back. Unblocking sends her back at once.
	/// </summary>
	public virtual void BloquearAtenea()
	{
		ateneaBloqueada = true;
	}

	public virtual void DesbloquearAtenea()
	{
		ateneaBloqueada = false;
		atenea.CambiarEstado(ateneaFSB.volverAracne);
	}

	/// <summary>
	/// Hides the stuck wasp and restarts the cycle, so one full loop takes 6 + 8 + 6 = 20 seconds.
	/// Both SacarAvispa invokes fire together, and the moving-state guard lets only the first act.
	/// </summary>
	public virtual void ComerAvispa()
	{
		Vector3 localScale = avispa_en_tela.localScale;
		localScale.x = 0f;
		avispa_en_tela.localScale = localScale;
		print("Avispa muerta");
		avispasStatus = AV_ESPERANDO;
		StartCoroutine_Auto(ActivarAvispas());
		Invoke("SacarAvispa", tiemposAvispas[0]);
		if (!ateneaBloqueada)
		{
			atenea.CambiarEstado(ateneaFSB.volverAracne);
		}
		Invoke("SacarAvispa", tiemposAvispas[0]);
	}

	private void SaveMissionStatus()
	{
		_Flags.SetFlagValue("miniGameTela", missionStatus.ToString());
	}

	/// <summary>
	/// A missing or unparsable flag depends on parseInt. States with no branch here (2 and 4) leave
	/// the wasp state as the constructor set it. Every saved state after the nest hit restarts the
	/// wasp cycle, and the final state also disables the web.
	/// </summary>
	private void ReadMissionStatus()
	{
		missionStatus = UnityScript.Lang.UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameTela"));
		if (missionStatus == MS_INICIO)
		{
			avispasStatus = AV_QUIETA;
			return;
		}
		if (missionStatus == MS_AVISPERO)
		{
			avispasStatus = AV_ESPERANDO;
			StartCoroutine_Auto(ActivarAvispas());
			Invoke("SacarAvispa", tiemposAvispas[0]);
			return;
		}
		if (missionStatus == MS_ARENA)
		{
			avispasStatus = AV_ESPERANDO;
			StartCoroutine_Auto(ActivarAvispas());
			Invoke("SacarAvispa", tiemposAvispas[0]);
			return;
		}
		if (missionStatus == MS_FIN)
		{
			colliderTelaranya.enabled = false;
			avispasStatus = AV_ESPERANDO;
			StartCoroutine_Auto(ActivarAvispas());
			Invoke("SacarAvispa", tiemposAvispas[0]);
		}
	}

	/// <summary>
	/// Restores collider and character states before ReadMissionStatus. It then resets Pereza
	/// conversation flags 2, 19 and 20 to 1 on every scene start.
	/// </summary>
	public virtual void Start()
	{
		if (_Flags.GetFlagValue("libelulaAracne") == "0")
		{
			StartCoroutine_Auto(rotuloFondo.ShowRotulo(11f));
		}
		if (_Flags.GetFlagValue("telaActiva") == "true")
		{
			colliderTelaranya.enabled = true;
		}
		else
		{
			colliderTelaranya.enabled = false;
		}
		escondidoDummy.SetActive(false);
		StartCoroutine_Auto(aracne.CambiarEstado(aracneFSB.relax));
		atenea.CambiarEstado(ateneaFSB.quieto);
		ReadMissionStatus();
		_Flags.SetConversationFlag(TalkerId.Pereza, 2, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 19, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 20, 1);
	}

	/// <summary>
	/// Setting the count to -1 makes the completion run once, even though Update keeps calling this
	/// while the status is still the puzzle state.
	/// </summary>
	public virtual void UpdateTelaranya()
	{
		if (numeroDeAciertos == 0 && missionStatus == MS_EN_PUZZLE)
		{
			numeroDeAciertos = -1;
			if (!fixDeTrapi)
			{
				camera camera = GameObject.Find("camera").GetComponent<camera>();
				// HideAvisoMando is called until avisoShown is false, so more than one stacked
				// notice is cleared.
				while (camera.avisoShown)
				{
					camera.HideAvisoMando();
				}
				_Flags.SetConversationFlag(TalkerId.Pereza, 2, 3);
				_Flags.SetFlagValue("miniGameTelaTerminado", "true");
				GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(32);
				_Flags.GetAchievement(_Flags.ACH_TELA);
				Debug.Log(" JUEGO SUPERADO ");
				fxPlayer.Play(musicas[3]);
				reloj.GameSolved();
				colliderTelaranya.enabled = false;
				missionStatus = MS_FIN;
				SaveMissionStatus();
				GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour();
			}
			else
			{
				reloj.StopAll();
			}
			StartCoroutine_Auto(DestruirJuego());
		}
	}

	/// <summary>
	/// Exit on timeout or via the back button. The count is reset to 8 and the status drops back to
	/// the sand state, so the puzzle can be entered again.
	/// </summary>
	public virtual void GoOut()
	{
		camera camera = GameObject.Find("camera").GetComponent<camera>();
		while (camera.avisoShown)
		{
			camera.HideAvisoMando();
		}
		numeroDeAciertos = 8;
		Debug.Log(" SALIR JUEGO\t ");
		if (missionStatus == MS_EN_PUZZLE)
		{
			missionStatus = MS_ARENA;
		}
		StartCoroutine_Auto(DestruirJuego());
		_Flags.SetConversationFlag(TalkerId.Pereza, 22, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 21, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 36, 1);
	}

	/// <summary>
	/// Hides the puzzle instance with y scale 0 instead of destroying it, so EmpezarMiniJuego can
	/// reuse it. It cancels a pending GoOut left by a start from any state but sand.
	/// </summary>
	public virtual IEnumerator DestruirJuego()
	{
		GameObject o_musicPlayer = GameObject.Find("_musicPlayer");
		if (o_musicPlayer)
		{
			musicPlayer sMusicPlayer = o_musicPlayer.GetComponent<musicPlayer>();
			UnityScript.Lang.Array mezcla = new UnityScript.Lang.Array();
			mezcla.push(musicas[1]);
			sMusicPlayer.newMix(mezcla);
		}
		telaLoading.ShowLoading();
		yield return new WaitForSeconds(1f);
		CancelInvoke("GoOut");
		if (missionStatus == MS_EN_PUZZLE)
		{
			missionStatus = MS_ARENA;
			SaveMissionStatus();
		}
		reloj.EndTime();
		Vector3 localScale = minijuegoInstancia.transform.localScale;
		localScale.y = 0f;
		minijuegoInstancia.transform.localScale = localScale;
		foreach (GameObject pieza in GameObject.FindGameObjectsWithTag("Tela"))
		{
			pieza.SendMessage("SetStop", null, SendMessageOptions.DontRequireReceiver);
		}
		telaLoading.HideLoading();
		// Alice refuses only while the flag reads exactly "false". If the flag was never set, no
		// refusal plays.
		if (_Flags.GetFlagValue("miniGameTelaTerminado") == "false")
		{
			StartCoroutine_Auto(GameObject.Find("Alice").GetComponent<Alice>().SayNODelayed(0.5f));
		}
		yield return new WaitForSeconds(1f);
		if (_atril)
		{
			StartCoroutine_Auto(_atril.Show());
		}
	}

	/// <summary>
	/// Destroys every "Tela" piece and drops the instance reference, so the next EmpezarMiniJuego
	/// instantiates a fresh puzzle.
	/// </summary>
	private IEnumerator VaciarMemoria()
	{
		foreach (GameObject pieza in GameObject.FindGameObjectsWithTag("Tela"))
		{
			UnityEngine.Object.Destroy(pieza);
		}
		if (minijuegoInstancia != null)
		{
			minijuegoInstancia = null;
		}
		yield return new WaitForSeconds(3f);
		if (_atril)
		{
			StartCoroutine_Auto(_atril.Show());
		}
	}

	/// <summary>
	/// Only ids 0 to 7 count, each at most once. Eight distinct ids take numeroDeAciertos from 8 to
	/// 0, while a repeated id changes nothing.
	/// </summary>
	public virtual void AddAcierto(int id)
	{
		if (id >= 0 && id <= 7 && aciertosTela[id] == 0)
		{
			aciertosTela[id] = 1;
			numeroDeAciertos--;
		}
	}

	public virtual void SayNo()
	{
		fxPlayer.Play(musicas[2]);
	}

	/// <summary>
	/// Resets the count and hit table before the puzzle appears. The puzzle only counts from the
	/// sand state. From any other state the clock starts with false, and GoOut and SayNo fire after
	/// 5 s.
	/// </summary>
	public virtual IEnumerator EmpezarMiniJuego()
	{
		GameObject o_musicPlayer = GameObject.Find("_musicPlayer");
		if (o_musicPlayer)
		{
			musicPlayer sMusicPlayer = o_musicPlayer.GetComponent<musicPlayer>();
			UnityScript.Lang.Array mezcla = new UnityScript.Lang.Array();
			mezcla.push(musicas[0]);
			sMusicPlayer.newMix(mezcla);
		}
		numeroDeAciertos = 8;
		aciertosTela = new int[8];
		telaLoading.ShowLoading();
		GameObject.Find("camera").GetComponent<camera>().ShowAvisoMando();
		yield return new WaitForSeconds(1f);
		GameObject.Find("Alice").GetComponent<Alice>().MirarNorte();
		// The first entry instantiates the prefab and looks up the back button and clock. Later
		// entries restore y scale 1 and wait 0.1 s before sending Restart to the pieces.
		if (minijuegoInstancia == null)
		{
			minijuegoInstancia = (GameObject)UnityEngine.Object.Instantiate(minijuego);
			GameObject.Find("atras").GetComponent<minigameBackButton>().minigameManager = transform;
			reloj = GameObject.Find("Reloj").GetComponent<reloj>();
		}
		else
		{
			Vector3 localScale = minijuegoInstancia.transform.localScale;
			localScale.y = 1f;
			minijuegoInstancia.transform.localScale = localScale;
			yield return new WaitForSeconds(0.1f);
			foreach (GameObject pieza in GameObject.FindGameObjectsWithTag("Tela"))
			{
				pieza.SendMessage("Restart", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (missionStatus == MS_ARENA)
		{
			missionStatus = MS_EN_PUZZLE;
			reloj.StartReloj(true);
		}
		else
		{
			reloj.StartReloj(false);
			Invoke("GoOut", 5f);
			Invoke("SayNo", 5f);
		}
		telaLoading.HideLoading();
		yield return new WaitForSeconds(1f);
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Indices in use: 0 puzzle music, 1 music after leaving, 2 refusal, 3 win, 4 nest hit, 5 wasp
	/// leaving. At least six clips are needed.
	/// </summary>
	public AudioClip[] musicas;

	/// <summary>
	/// Mission state values 0 to 5, stored as text through SaveMissionStatus. The constructor
	/// reassigns them with the same numbers.
	/// </summary>
	private int MS_INICIO = 0;

	private int MS_AVISPERO = 1;

	private int MS_ESCONDIDA = 2;

	private int MS_ARENA = 3;

	private int MS_EN_PUZZLE = 4;

	private int MS_FIN = 5;

	private int missionStatus;

	public Collider2D colliderEscondite;

	public GameObject escondidoDummy;

	public GameObject piedra0;

	public piedra piedra1;

	public Pulse pulsePanal;

	private bool escTemp;

	private Vector3 usarRelojFuera;

	private Vector3 usarRelojEscondido;

	public Transform usarRelojPos;

	public Transform cogerRelojPos;

	public Collider2D[] collidersEsconderse;

	private reloj reloj;

	/// <summary>
	/// Wasp cycle states. AV_QUIETA is not reassigned in the constructor, so it keeps its
	/// initializer 0.
	/// </summary>
	private int AV_QUIETA = 0;

	private int AV_ESPERANDO = 1;

	private int AV_MOVIENDOSE = 2;

	private int AV_PEGADA = 3;

	/// <summary>
	/// Delays in seconds: [0] before a wasp leaves, [1] flying before it sticks, [2] stuck before
	/// it is eaten.
	/// </summary>
	private float[] tiemposAvispas = new float[3] { 6f, 8f, 6f };

	private int avispasStatus;

	public Aracne aracne;

	public Atenea atenea;

	private bool actAvispa;

	private bool ateneaBloqueada;

	public GameObject avispa_0;

	public GameObject avispa_1;

	public GameObject avispa_2;

	public Transform avispa_en_tela;

	public GameObject[] avispa_a_tela;

	private Vector3 abejaPos;

	public rotulo rotuloFondo;

	/// <summary>
	/// Puzzle pieces still unsolved. A value of -1 marks that completion has already been handled.
	/// </summary>
	public int numeroDeAciertos = 8;

	public bool juegoSuperado;

	public GameObject minijuego;

	public GameObject minijuegoInstancia;

	public Collider2D colliderTelaranya;

	public loadingTela telaLoading;

	private bool fixDeTrapi;

	private int oldMissionStatus;

	public atril _atril;

	/// <summary>
	/// One slot per piece id, 1 once that piece has been counted.
	/// </summary>
	private int[] aciertosTela;

	public controladorTelaranya()
	{
		MS_INICIO = 0;
		MS_AVISPERO = 1;
		MS_ESCONDIDA = 2;
		MS_ARENA = 3;
		MS_EN_PUZZLE = 4;
		MS_FIN = 5;
		missionStatus = MS_INICIO;
		AV_ESPERANDO = 1;
		AV_MOVIENDOSE = 2;
		AV_PEGADA = 3;
		tiemposAvispas = new float[3] { 6f, 8f, 6f };
		avispasStatus = AV_QUIETA;
		actAvispa = true;
		abejaPos = new Vector3(190f, -50f);
		numeroDeAciertos = 8;
		aciertosTela = new int[8];
	}
}
