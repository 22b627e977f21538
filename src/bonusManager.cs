using UnityEngine;
using System.Collections;

[System.Serializable]
public class bonusManager : MonoBehaviour{

   private Alice alice;

   public Transform danceCenter;

   private bool running = false;

   public bool debugOpt = false;
   
   public AudioClip musicaBonus;

//LUZ
   public DTween bolaDisco;
   public Transform luces;
   public float lucesSpeed = 10f;
   public SpriteRenderer[] spritesAOscurecer;


//MONOS
   public animation[] animMonos;
   public animation[] animPuertas;

   public animation aliceLanza;
   public animation aliceAnda;
   private float tiempoCambiaAlice = 12f;
   private Vector3 andarPositions = new Vector3(-500f, 0f, 500f);
   private float aliceAndarOffset = 522f;
   private float aliceYPos;

   private float timeMonos = 10f;

   private bool bonusRunning;

   private static void SetScaleX(Component target, float x){
   	Vector3 scale = target.transform.localScale;
   	scale.x = x;
   	target.transform.localScale = scale;
   }

   private static void SetPositionY(Component target, float y){
   	Vector3 position = target.transform.position;
   	position.y = y;
   	target.transform.position = position;
   }

   public void Start(){
   	alice =  GameObject.Find("Alice").GetComponent<Alice>();
   	// A scale X of 0 is how these sprites are hidden until the bonus shows them.
   	SetScaleX(bolaDisco, 0);
   	SetScaleX(aliceAnda, 0);
   	SetScaleX(aliceLanza, 0);
   }


   public void Update(){
   	if(debugOpt){
   		// The flag is cleared so the debug toggle starts only one bonus.
   		debugOpt = false;
	  	StartCoroutine(StartBonus());
   	}


	if(running){

		luces.Rotate(0,0,(lucesSpeed)*Time.deltaTime);

		// Only one input source counts, depending on the pad flag. CancelBonus clears running at
		// once, so a single release starts it only once.
		if(_Flags.PadEnabled() && Input.GetButtonUp("Fire1") || !_Flags.PadEnabled() && Input.GetMouseButtonUp(0)) StartCoroutine(CancelBonus());
	
	}
   }



   public IEnumerator StartBonus(){
   	GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(15);
   	_Flags.GetAchievement(_Flags.ACH_BONUS_DISCO);

   	bonusRunning = true;
	alice.FreezeMiniGame();

	//cambiamos todas las fichas al color oscuro
		for(int i=0;i<81;i++)	GameObject.Find("Casilla_"+i).GetComponent<baldosa>().Restore(false);

	//caminamos alice al centro de la sala
		alice.WalkTo(danceCenter.position, false);


	yield return new WaitForSeconds(5f);
	//oscurecemos el escenario
		for(int i=0;i<spritesAOscurecer.Length;i++) spritesAOscurecer[i].color = Color.grey;

   	//hacemos aparecer la bola de la luz y la posicionamos encima de alice y la escalamos en x a 1
   		bolaDisco.PositionY(bolaDisco.transform.position.y, -130f, 8f, CurveType.smoother);
   		SetScaleX(bolaDisco, 1);
    //escalamos las luces en x a 4
   		SetScaleX(luces, 4);


   	//mueve la camara a modo bonus
   		GameObject.Find("camera").GetComponent<camera>().Travel("danceCenter");
   	//sonido de baile
		fxPlayer.PlayLoop(musicaBonus);

	//lanza el loop de darle a las maquinas secuenciales
		StartCoroutine(UpdateMonos());

	//ponemos las casillas del color de distanciar
		for(int i=0;i<81;i++)	GameObject.Find("Casilla_"+i).GetComponent<baldosa>().ChangeColor();


   	//espera 8 segundos y habilita running para empezar a girar las luces
	yield return new WaitForSeconds(8f);

   	// Clicks are ignored until here, 13 s after the start, because Update only checks input while
   	// running is true.
   	running = true;

   	StartCoroutine(DanceAlice());

   }




   public IEnumerator DanceAlice(){

   	aliceYPos = alice.transform.position.y;
   	// The character is moved far off-screen rather than disabled, and its Y is saved first so
   	// CancelBonus can put it back at the same height.
   	SetPositionY(alice, 1000000f);
   	SetScaleX(aliceLanza, 1);

   	while(bonusRunning){



		   	//espera tiempoCambiaAlice segundos para empezar a bailar
				yield return new WaitForSeconds(tiempoCambiaAlice);

				// Cancelling can happen during any wait, so the flag is checked after each one.
				// Without these checks, sprites would reappear after CancelBonus has restored the
				// scene.
				if(!bonusRunning) break;

			//alice empieza a bailar
				SetScaleX(aliceLanza, 0);
				SetScaleX(aliceAnda, 1);

				// The X, Y and Z of andarPositions are used as three X targets: Y (0) is the
				// centre, X (-500) the left and Z (500) the right. One cycle is centre to left in
				// 4 s (12/3), left to right in 8 s, right to left in 8 s, then left to centre in 4
				// s.
				aliceAnda.GetComponent<DTween>().LocalPositionX(andarPositions.y,andarPositions.x,tiempoCambiaAlice/3f, CurveType.smooth);

			//espera y camina hacia la derecha
				yield return new WaitForSeconds(tiempoCambiaAlice/3f);

				if(!bonusRunning) break;

				// A scale X of -1 mirrors the walking sprite to face the other way. The start X
				// gets aliceAndarOffset (522) added, which shifts it to match the flipped sprite.
				SetScaleX(aliceAnda, -1);
				aliceAnda.GetComponent<DTween>().LocalPositionX(andarPositions.x+aliceAndarOffset,andarPositions.z+aliceAndarOffset,2f*tiempoCambiaAlice/3f, CurveType.smooth);

				yield return new WaitForSeconds(2f*tiempoCambiaAlice/3f);

				if(!bonusRunning) break;

				SetScaleX(aliceAnda, 1);
				aliceAnda.GetComponent<DTween>().LocalPositionX(andarPositions.z,andarPositions.x,2f*tiempoCambiaAlice/3f, CurveType.smooth);
				yield return new WaitForSeconds(2f*tiempoCambiaAlice/3f);
			//vuelve hacia la izquierda y para de andar




				if(!bonusRunning) break;

				SetScaleX(aliceAnda, -1);
				aliceAnda.GetComponent<DTween>().LocalPositionX(andarPositions.x+aliceAndarOffset,andarPositions.y+aliceAndarOffset,tiempoCambiaAlice/3f, CurveType.smooth);

				yield return new WaitForSeconds(tiempoCambiaAlice/3f);

				if(!bonusRunning) break;

				SetScaleX(aliceLanza, 1);
				SetScaleX(aliceAnda, 0);



			//vuelve a bailar 

	}


   }


   public IEnumerator UpdateMonos(){

   		// animMonos and animPuertas must hold at least four entries.
   		animMonos[0].Play("toca");
   		animMonos[1].Play("toca");
   		animMonos[2].Play("toca");
   		animMonos[3].Play("toca");

   		while(bonusRunning){

   			// Doors 0 and 2 alternate with doors 1 and 3 every timeMonos seconds.
   			animPuertas[0].Play("abrir");
   			animPuertas[2].Play("abrir");

   			yield return new WaitForSeconds(timeMonos);

   			if(!bonusRunning) break;

   			animPuertas[0].Play("cerrar");
   			animPuertas[2].Play("cerrar");
   			animPuertas[1].Play("abrir");
   			animPuertas[3].Play("abrir");

   			yield return new WaitForSeconds(timeMonos);	

   			if(!bonusRunning) break;

   			animPuertas[1].Play("cerrar");
   			animPuertas[3].Play("cerrar");
   		}

   }



   public IEnumerator CancelBonus(){


   	bonusRunning=false;
   	running = false;

   	fxPlayer.StopAll();
   	//cerramos puertas
   		for(int i = 0; i< 4;i++){
   			// Only doors that are opening or open are closed, so closed doors don't replay the
   			// closing animation.
   			if(animPuertas[i].GetAniName()=="abrir" || animPuertas[i].GetAniName()=="abierta" )animPuertas[i].Play("cerrar");
   			animMonos[i].Play("reposo");
   		}
   	//restauramos el color de los sprites

		for(int i=0;i<spritesAOscurecer.Length;i++) spritesAOscurecer[i].color = Color.white;

		for(int i=0;i<81;i++)	GameObject.Find("Casilla_"+i).GetComponent<baldosa>().ResetColor();


   	//apagamos las luces


   		SetScaleX(luces, 0);
   	//apagamos la bola de la luz

   		bolaDisco.PositionY(bolaDisco.transform.position.y, 834.0746f, 3f, CurveType.smoother);
   		SetScaleX(aliceLanza, 0);


   	// A scale X other than 0 means the walking sprite is visible. It is slid back to the centre
   	// over 4 s before being hidden.
   	if(aliceAnda.transform.localScale.x != 0){
   		aliceAnda.GetComponent<DTween>().LocalPositionX(aliceAnda.transform.localPosition.x, 0f, tiempoCambiaAlice/3f, CurveType.smooth);
   		yield return new WaitForSeconds(tiempoCambiaAlice/3f);
   		SetScaleX(aliceAnda, 0);
   	}


   	SetPositionY(alice, aliceYPos);
   	StartCoroutine(GameObject.Find("Controller").GetComponent<controladorMonos>().ResetGame());

   	GameObject.Find("camera").GetComponent<camera>().RestoreCamera();


   	// This wait matches the 3 s rise of the ball, so it is hidden only after it leaves the screen.
   	yield return new WaitForSeconds(3f);

   	SetScaleX(bolaDisco, 0);
   	SetScaleX(aliceAnda, 0);


	alice.UnFreezeMiniGame();

   }
}
