/*
 * Runs a bedroom scene that works both as the main menu and as the place where Alice wakes or
 * falls asleep. Start reads the PlayerPrefs value "DormitorioOrigen" into isNight. Zero takes the
 * day path: the named events fire by Invoke and open the door and wardrobe, then the menu appears.
 * Any nonzero value takes the wake-up path through DespiertaAlice. A new game chains QuitarMenu,
 * FadeOut, PrepareNewScene and StartNewScene, which ends in the dragonfly sequence or
 * StartNewGame. On the night path, CanContinue gates Update so that a tap starts DuermeAlice.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class controladorDormitorio : MonoBehaviour {

	public AudioClip[] fx;
	public AudioClip[] mix;

	/// <summary>
	/// Each entry names a method of this component that Invoke looks up by string, so every name
	/// must match a method here exactly.
	/// </summary>
	public eventSecuence[] events;
	/// <summary>
	/// Zero means the day entry. In DuermeAlice, values 1, 2 and 3 pick the destination; any other
	/// nonzero value wakes Alice without travelling anywhere.
	/// </summary>
	private int isNight;
	public GameObject continueBtn;
	public animation puerta;
	public animation armario;
	public Transform opciones;
	public Transform bg;
	public TutoText tutoDedo;
	public float tiempoDelay = 2f;
	public GameObject aliceCama;
	public GameObject aliceBrazo;
	public Transform objDia;
	public Transform objNoche;
	public GameObject[] libsFake;
	public ParticleSystem[] libsParts;
	public Vector3[] posicionesDispersion;
	public Vector3[] posicionesDispersionCollar;
	public Vector3 posicionesDispersionCollarFin;
	public animation collar_1;
	public animation collar_2;
	public DTween[] cartelesIntro;
	public DTween padreCartelesIntro;
	public AnimationSecuence AliceNoche;
	public AnimationSecuence AliceBrazoNoche;
	/// <summary>
	/// Set only once the wake animations finish and cleared first thing in DuermeAlice, so a second
	/// tap during the sleep animation cannot start it again.
	/// </summary>
	private bool CanContinue;
	public TutoText tutoTocar;

	public void Start () {

		// Scaling to zero hides the jukebox while leaving it active; config values are compared as
		// strings.
		if(_Flags.GetConfigStatus("anysongunlocked")=="false")
			GameObject.Find("object_jukebox").transform.localScale = new Vector3(0,0,0);


		// With no saved game, the continue button is hidden and the options panel is placed at
		// world y -366.
		if(_Flags.GetConfigStatus("gameToContinue") == "false"){
			continueBtn.SetActive(false);
			Vector3 posOpciones = opciones.transform.position;
			posOpciones.y = -366;
			opciones.transform.position = posOpciones;
		}

		// The signs start invisible so that SecuenciaCarteles can fade them in later.
		for(int i=0;i<cartelesIntro.Length;i++)
			cartelesIntro[i].Alpha(0.1f, 0, 0.1f, CurveType.linear);

		isNight = PlayerPrefs.GetInt("DormitorioOrigen");

		// Night path: both collars and the day objects are collapsed so only the night props show.
		if(isNight>0)
		{
			collar_1.transform.parent.localScale = new Vector3(0,0,0);
			collar_2.transform.parent.localScale = new Vector3(0,0,0);
			Vector3 escalaDia = objDia.localScale;
			escalaDia.x = 0;
			objDia.localScale = escalaDia;
			StartCoroutine(DespiertaAlice());
			GameObject.Find("Alice").GetComponent<Alice>().BackToRelax();
		}
		else
		{
			// Day path: the sleeping-Alice sprites and the night objects are hidden, and Alice
			// stays frozen until SacarTutoDedo unfreezes her.
			Invoke("DelayedStart", tiempoDelay);
			aliceCama.renderer.enabled = false;
			aliceBrazo.renderer.enabled = false;
			Vector3 escalaNoche = objNoche.localScale;
			escalaNoche.x = 0;
			objNoche.localScale = escalaNoche;
			GameObject.Find("Alice").GetComponent<Alice>().Freeze();

		}
		// QuitarMenu resets gameEnded to false once a new game begins.
		if(_Flags.GetFlagValue("gameEnded")=="true")
			_Flags.UnlockSong(13);


	}



	/// <summary>
	/// Times count from when this runs, not from Start. For example, tiempoDelay 2 and an event
	/// time of 3 fire 5 s after Start.
	/// </summary>
	public void DelayedStart(){
		for(int i=0;i<events.Length;i++)
			Invoke(events[i].@event, events[i].time);
	}

	public void AbrirPuerta(){
		puerta.Play("abrir");
		PlayFX(0);
	}

	public void CerrarPuerta(){
		puerta.Play("cerrar");
		// Clip indices used in fx: door open 0, door close 1, wardrobe open 2, wardrobe close 3,
		// collar 4, wake-up 6.
		Vector3 posPuerta = puerta.transform.position;
		posPuerta.z = 0;
		puerta.transform.position = posPuerta;
		PlayFX(1);
	}

	public void SacarTutoDedo(){
		if(_Flags.GetConfigStatus("gameToContinue") == "false")
			StartCoroutine(tutoDedo.ShowTuto());
		GameObject.Find("Alice").GetComponent<Alice>().UnFreeze();
	}

	public void AbrirArmario(){
		armario.Play("abrir");
		// The menu appears 1 s after the wardrobe starts opening.
		Invoke("SacarMenu",1f);
		PlayFX(2);
	}

	public void CerrarArmario(){
		armario.Play("cerrar");
		PlayFX(3);
	}

	/// <summary>
	/// QuitarMenu collapses bg back to x 0.
	/// </summary>
	public void SacarMenu(){
		Vector3 escalaOpciones = opciones.transform.localScale;
		escalaOpciones.x = 1.5f;
		opciones.transform.localScale = escalaOpciones;
		Vector3 escalaBg = bg.localScale;
		escalaBg.x = 100f;
		bg.localScale = escalaBg;
	}

	/// <summary>
	/// Slides menuMain to y 1200 over 1 s, collapses the slots and background, and closes the
	/// wardrobe after 1 s. After 2 s it walks Alice off and starts the fade.
	/// </summary>
	public IEnumerator QuitarMenu(){
		GameObject.Find("menuMain").GetComponent<DTween>().PositionY(GameObject.Find("menuMain").transform.position.y, 1200, 1, CurveType.smoother);
		Vector3 escalaSlots = GameObject.Find("SlotsPanel").transform.localScale;
		escalaSlots.x = 0;
		GameObject.Find("SlotsPanel").transform.localScale = escalaSlots;
		Vector3 escalaBg = bg.localScale;
		escalaBg.x = 0;
		bg.localScale = escalaBg;
		Invoke("CerrarArmario",1f);

		GameObject.Find("StatsManager").GetComponent<statsManager>().StartNewGame();

		yield return new WaitForSeconds(2);

		GameObject.Find("Alice").GetComponent<Alice>().WalkTo(new Vector3(775,-635,-85),false);
		StartCoroutine(FadeOut());

		_Flags.SetFlagValue("gameEnded", "false");

	}

	/// <summary>
	/// Restores saved flags, then waits 0.125 s and sends a slash-separated travel string of
	/// location/entry/fromX/fromY/toX/toY/. For example, Alice at (100,-50) sends
	/// ".../100/-50/110/-50/".
	/// </summary>
	public IEnumerator Continuar(){
		_Flags.Continue();
		GameObject.Find("StatsManager").GetComponent<statsManager>().StartRecording();
		GameObject Alice = GameObject.Find("Alice");
		yield return new WaitForSeconds(0.125f);
		Vector3 to = Alice.transform.position + new Vector3(10,0,0);
		Alice.SendMessage("MSGTravel", _Flags.GetFlagValue("location") + "/" + _Flags.GetFlagValue("entry") + "/" + Alice.transform.position.x + "/" + Alice.transform.position.y + "/" + to.x + "/" + to.y + "/");
	}

	/// <summary>
	/// The 2 s wait covers the camera fade, so PrepareNewScene rearranges the room while the screen
	/// is dark.
	/// </summary>
	public IEnumerator FadeOut(){
		StartCoroutine(GameObject.Find("camera").GetComponent<camera>().FadeOut());
		yield return new WaitForSeconds(2);
		StartCoroutine(PrepareNewScene());
	}

	public void FadeIn(){
		GameObject.Find("camera").GetComponent<camera>().FadeIn();
	}

	/// <summary>
	/// Swaps the room to night with Alice moved to x 0 and the bed sprites shown, then fades in and
	/// after 2 s calls StartNewScene.
	/// </summary>
	public IEnumerator PrepareNewScene(){
		GameObject.Find("ActionsWheel").GetComponent<actionsWheel>().Close();
		GameObject.Find("Alice").GetComponent<Alice>().Freeze();
		Vector3 posAlice = GameObject.Find("Alice").transform.position;
		posAlice.x = 0;
		GameObject.Find("Alice").transform.position = posAlice;
		aliceCama.renderer.enabled = true;
		aliceBrazo.renderer.enabled = true;
		Vector3 escalaDia = objDia.localScale;
		escalaDia.x = 0;
		objDia.localScale = escalaDia;
		Vector3 escalaNoche = objNoche.localScale;
		escalaNoche.x = 1;
		objNoche.localScale = escalaNoche;
		FadeIn();
		yield return new WaitForSeconds(2);
		StartCoroutine(StartNewScene());
	}

	/// <summary>
	/// Plays bed sequence 2 twice, 1 s apart, then sequence 0 on the bed and arm. After 6 s it runs
	/// the dragonfly intro when isNight is 0, and otherwise starts the game directly.
	/// </summary>
	public IEnumerator StartNewScene(){
		InitMusicManager();
		StartCoroutine(aliceCama.GetComponent<AnimationSecuence>().PlayAnimSecuence(2,false));
		yield return new WaitForSeconds(1);
		StartCoroutine(aliceCama.GetComponent<AnimationSecuence>().PlayAnimSecuence(2,false));
		yield return new WaitForSeconds(1);
		StartCoroutine(aliceCama.GetComponent<AnimationSecuence>().PlayAnimSecuence(0,false));
		StartCoroutine(aliceBrazo.GetComponent<AnimationSecuence>().PlayAnimSecuence(0,false));
		yield return new WaitForSeconds(6);
		if(isNight==0)
			StartCoroutine(SecuenciaLibelulas());
		else
			StartNewGame();
	}

	/// <summary>
	/// The clips are copied into a UnityScript array for newMix; nothing happens if _musicPlayer is
	/// not found.
	/// </summary>
	public void InitMusicManager(){
		GameObject go = GameObject.Find("_musicPlayer");
        if(go)
        {
        	musicPlayer mp = go.GetComponent<musicPlayer>();
        	UnityScript.Lang.Array MiArray = new UnityScript.Lang.Array();
	        for(int i=0;i<mix.Length;i++)
	        	MiArray.push(mix[i]);
        	mp.newMix(MiArray);
        }
	}

	/// <summary>
	/// The backup is restored before newGame and randomId are set, so those two flags survive the
	/// restore. Random.Range with int bounds excludes the maximum, so the id runs from 1000 to
	/// 9998.
	/// </summary>
	public void StartNewGame(){
		print("COMIENZO EL JUEGO ");
		_Flags.RestoreBackup();

		_Flags.SetFlagValue("newGame","true");
		int nRandom = Random.Range(1000,9999);
		print(" .- ID UNICA DE LA PARTIDA : " + nRandom +" -.");
		_Flags.SetFlagValue("randomId", "" + nRandom);


		GameObject.Find("Alice").GetComponent<Alice>().UnFreeze();
		StartCoroutine(_Flags.Travel("cama","arbol"));
	}

	/// <summary>
	/// Each sign slides its parent down 20 units over 2 s while fading in, holds for 4 s, then
	/// reverses and pauses 1.5 s. Each sign takes 5.5 s in all.
	/// </summary>
	public IEnumerator SecuenciaCarteles(){

		float tposY = padreCartelesIntro.transform.position.y;

		for(int i=0;i<cartelesIntro.Length;i++){
			print(">>>>>>>>>>>>>>>>>>>>>>>>>>  Saco cartel "+i);
			padreCartelesIntro.PositionY(tposY,tposY-20,2,CurveType.smoother);
			cartelesIntro[i].Alpha(0, 1, 1, CurveType.smoother);
			yield return new WaitForSeconds(4);
			padreCartelesIntro.PositionY(tposY-20,tposY,2,CurveType.smoother);
			cartelesIntro[i].Alpha(1, 0, 1, CurveType.smoother);
			yield return new WaitForSeconds(1.5f);

		}

	}


	/// <summary>
	/// Plays collar_1 clips 0, 1, 6, 2, 3 and 4, each waited out by its duration, while the signs
	/// run in parallel.
	/// </summary>
	public IEnumerator SecuenciaLibelulas(){

		collar_2.transform.parent.localScale = new Vector3(0,0,0);

		print("SALEN LAS LIBELULAS");
		collar_1.Play(0);

		yield return new WaitForSeconds(collar_1.GetAnimationDuration());

		StartCoroutine(SecuenciaCarteles());

		yield return new WaitForSeconds(15);

		collar_1.Play(1);

		yield return new WaitForSeconds(collar_1.GetAnimationDuration());

		collar_1.Play(6);

		yield return new WaitForSeconds(collar_1.GetAnimationDuration());
		PlayFX(4);
		collar_1.Play(2);

		yield return new WaitForSeconds(collar_1.GetAnimationDuration());

		collar_1.Play(3);

		yield return new WaitForSeconds(collar_1.GetAnimationDuration());

		collar_1.Play(4);

		yield return new WaitForSeconds(collar_1.GetAnimationDuration());
		collar_1.Play(0);
		// libsParts is indexed by libsFake's length, so it needs at least as many entries.
		for(int i=0;i<libsFake.Length;i++)
		{
			libsFake[i].SendMessage("FollowSpline");
			libsParts[i].Play();
		}

		yield return new WaitForSeconds(9);


		// The dragonflies are reparented under collar_2 so they move with it. They are hidden
		// after its first clip.
		collar_1.transform.parent.localScale = new Vector3(0,0,0);
		collar_2.transform.parent.localScale = new Vector3(1,1,1);
		for(int i=0;i<libsFake.Length;i++)
			libsFake[i].transform.parent = collar_2.transform.parent;

		collar_2.Play(0);

		yield return new WaitForSeconds(collar_2.GetAnimationDuration());

		collar_2.Play(1);


		for(int i=0;i<libsFake.Length;i++)
			libsFake[i].renderer.enabled = false;

		yield return new WaitForSeconds(collar_2.GetAnimationDuration());

		collar_2.Play(2);

		yield return new WaitForSeconds(collar_2.GetAnimationDuration());

		// The collar drifts to posicionesDispersionCollarFin over 5 s while clips 3 and 4 play;
		// StartNewGame follows 2 s after the last clip.
		collar_2.transform.parent.gameObject.GetComponent<DTween>().Position(collar_2.transform.parent.position,posicionesDispersionCollarFin,5f,CurveType.smooth);

		collar_2.Play(3);

		yield return new WaitForSeconds(collar_2.GetAnimationDuration());

		collar_2.Play(4);

		yield return new WaitForSeconds(collar_2.GetAnimationDuration());

		yield return new WaitForSeconds(2);
		StartNewGame();
	}

	/// <summary>
	/// Waits 1 s, fades in, then after 4 s plays the wake sound and sequence 1 on Alice and her
	/// arm. Taps are accepted 2 s later.
	/// </summary>
	public IEnumerator DespiertaAlice(){
		GameObject.Find("Alice").GetComponent<Alice>().FreezeMiniGame();
		yield return new WaitForSeconds(1);
		FadeIn();
		yield return new WaitForSeconds(4);
		fxPlayer.Play(fx[6]);
		StartCoroutine(AliceNoche.PlayAnimSecuence(1,false));
		StartCoroutine(AliceBrazoNoche.PlayAnimSecuence(1,false));
		yield return new WaitForSeconds(2);
		CanContinue = true;
		StartCoroutine(tutoTocar.ShowTuto());
	}

	public IEnumerator DuermeAlice(){
		CanContinue = false;
		tutoTocar.HideTuto();
		StartCoroutine(AliceNoche.PlayAnimSecuence(0,false));
		StartCoroutine(AliceBrazoNoche.PlayAnimSecuence(0,false));
		yield return new WaitForSeconds(5);

           // 1 also sets caidaPrecipicio and goes to atalayaAzotea/precipicio, 2 goes to
           // cueva/laberintoEntrada, and 3 goes to playa/espejos.
           if(isNight==1){
           	_Flags.SetFlagValue("caidaPrecipicio","true");
           	StartCoroutine(_Flags.Travel("atalayaAzotea","precipicio"));

           }
           else if(isNight==2)
           	StartCoroutine(_Flags.Travel("cueva","laberintoEntrada"));
           else if(isNight==3)
           	StartCoroutine(_Flags.Travel("playa","espejos"));


           // This runs right after Travel starts, without waiting for it to finish.
           GameObject.Find("Alice").GetComponent<Alice>().UnFreezeMiniGame();
	}

	public void Update () {
		// && binds tighter than ||, so this means a Fire1 release with a pad or a left-click
		// release without one.
		if(_Flags.PadEnabled() && Input.GetButtonUp("Fire1") ||
		!_Flags.PadEnabled() && Input.GetMouseButtonUp(0))
			if(CanContinue)
				StartCoroutine(DuermeAlice());
	}

	public IEnumerator ShowJuke(){
		// The loading screen gets 1 s to appear before the level loads.
		StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
		yield return new WaitForSeconds(1);
		Application.LoadLevel("musicPlayer");
	}

	public IEnumerator ShowSlide(){
		StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
		yield return new WaitForSeconds(1);
		Application.LoadLevel("slideshow");
	}

	public void PlayFX(int n){
		fxPlayer.Play(fx[n]);
	}

	/// <summary>
	/// The delayed overload must be started with StartCoroutine, or it never plays.
	/// </summary>
	public IEnumerator PlayFX(int n, float t){
		yield return new WaitForSeconds(t);
		fxPlayer.Play(fx[n]);
	}

}
