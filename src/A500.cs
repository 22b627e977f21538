/*
 * Runs a small side-scrolling jump minigame on an in-world screen, driven by a string state
 * machine in Update that moves from start to loading, menu, gameplay and gameover, then back to
 * menu. Elements are hidden by pushing their local z to 1000000 and shown by pulling it to a small
 * value. Enciende must run first: it sets estado to start only when the disquetteMetido flag reads
 * "true", and otherwise shows the disk prompt for two seconds. StopMiniGame hides everything, sets
 * estado to off and restarts the music manager. Sounds are picked by index into musica through
 * PlayFX.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class a500 : MonoBehaviour {

	public AudioClip[] musica;
	/// <summary>
	/// Handle of the looping clip now playing, or -1 when none is playing.
	/// </summary>
	public int musicaLoop=-1;

	public float vel=40f;

	public GameObject disco;
	public GameObject amigaDos;
	public GameObject portada;
	public GameObject gameover;
	
	public Transform afro;
	public Transform carro;
	
	public Transform sombra;
	public Transform suelo;
	public Transform scroll;


	public GameObject puntos;

	private bool saltando=false;
	private float afroVelSalto=0.0f;
	/// <summary>
	/// Any value without a case in Update, such as pausa or off, leaves the minigame idle.
	/// </summary>
	public string estado="pausa";
	private int _puntos=0;
	private bool puntuado;
	
	public exitMinigameButton exitArrow;
	private float loadTimer;

	/// <summary>
	/// Vector3 is a struct, so the position is copied, changed and assigned back. Setting the
	/// transform's component directly would not compile.
	/// </summary>
	private static void SetLocalX(Transform t, float x){
		Vector3 p=t.localPosition;
		p.x=x;
		t.localPosition=p;
	}

	private static void SetLocalY(Transform t, float y){
		Vector3 p=t.localPosition;
		p.y=y;
		t.localPosition=p;
	}

	private static void SetLocalZ(Transform t, float z){
		Vector3 p=t.localPosition;
		p.z=z;
		t.localPosition=p;
	}

	// Use this for initialization
	public void Start () {
	
		SetLocalZ(disco.transform, 1000000);
		SetLocalZ(portada.transform, 1000000);
		SetLocalZ(gameover.transform, 1000000);
		
		SetLocalZ(afro.transform, 1000000);
		SetLocalZ(carro.transform, 1000000);
		SetLocalZ(suelo.transform, 1000000);
		SetLocalZ(scroll.transform, 1000000);
		
		SetLocalZ(amigaDos.transform, 1000000);

		SetLocalZ(puntos.transform, 1000000);
	}
	
	
	public IEnumerator Enciende(){
		if(_Flags.GetFlagValue("disquetteMetido")=="true"){
		 	PlayFX(0, false);
		 	estado="start";
		 	GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(14);
		 	_Flags.GetAchievement(_Flags.ACH_BONUS_KINITO);
		 	SetLocalZ(afro.transform, 6);
		 	SetLocalZ(carro.transform, 5);
		 	SetLocalZ(suelo.transform, 6);
		 	SetLocalZ(scroll.transform, 10);
		 	SetLocalZ(amigaDos.transform, 1);
		 	SetLocalZ(puntos.transform, 2);
		 	exitArrow.ShowMe();
		}else{
			SetLocalZ(disco.transform, 1);
			yield return new WaitForSeconds(2);
			SetLocalZ(disco.transform, 1000000);
		}
	
	}
	
	public IEnumerator StopMiniGame(){
		// escondemos todo
		SetLocalZ(portada.transform, 1000000);
	 	SetLocalZ(gameover.transform, 1000000);
	 	SetLocalZ(afro.transform, 1000000);
	 	SetLocalZ(carro.transform, 1000000);
	 	SetLocalZ(suelo.transform, 1000000);
	 	SetLocalZ(scroll.transform, 1000000);
	 	SetLocalZ(amigaDos.transform, 1000000);
	 	SetLocalZ(puntos.transform, 1000000);
	 	
	 	estado="off";
	 	StopMusic();
	 	
	 	SetLocalZ(disco.transform, 1);
		
		yield return new WaitForSeconds(2);
		SetLocalZ(disco.transform, 1000000);
	 	
	 	StartCoroutine(GameObject.Find("MusicManager").GetComponent<_Music>().InitMusicManager());

	}
	
	// Update is called once per frame
	public void Update () {

		switch(estado){
			case "start":

				// Moves on at once, so this branch runs only once per call to Enciende.
				estado="loading";
				var musicObject=GameObject.Find("_musicPlayer");
				if(musicObject){
					musicPlayer player= musicObject.GetComponent<musicPlayer>();
					//cambiar la musica
					var mix = new UnityScript.Lang.Array();
					player.newMix(mix);
				}
				
				
			break;
			
			case "loading":
				UpdateLoading();
			break;

			case "menu":
				UpdateMenu();
			break;

			case "gameplay":
				UpdateGamePlay();
				
			break;
			
			case "gameover":
				UpdateGameOver();
			break;
	
			}
	}



	public void UpdateLoading(){
		loadTimer+=Time.deltaTime;

		// loadTimer accumulates frame time, so the menu appears about 19 seconds after loading
		// begins.
		if(loadTimer>19){
			estado="menu";
			SetLocalZ(amigaDos.transform, 1000000);
			SetLocalZ(portada.transform, 1);
			PlayFX(1,true);
		}

	}
	
	public void UpdateMenu(){


		if((_Flags.PadEnabled()==true &&Input.GetButtonDown("Fire1")) || (_Flags.PadEnabled()==false &&(Input.GetMouseButtonDown(0)))){
			estado="gameplay";
			PlayFX(2,true);
			SetLocalZ(portada.transform, 1000000);
		}

	}
	
	public void UpdateGamePlay(){
		

		if((_Flags.PadEnabled()==true &&Input.GetButtonDown("Fire1")) || (_Flags.PadEnabled()==false &&(Input.GetMouseButtonDown(0)))){
		    if(!saltando){
		     	saltando=true;
		     	// With an upward speed of 60 and gravity of 120 per second, a jump peaks 3600/240
		     	// = 15 units above the floor and lands after about one second.
		     	afroVelSalto=60;
		     }

		}
		
		afroVelSalto-=2*60*Time.deltaTime;
		
		SetLocalY(afro, afro.localPosition.y+afroVelSalto*Time.deltaTime);
	
	
		// y = -35 is the floor. Landing clamps to it and allows another jump.
		if(afro.localPosition.y<-35){
			SetLocalY(afro, -35);
			saltando=false;
		}
		SetLocalX(scroll, scroll.localPosition.x-1*vel*Time.deltaTime);
		// Wrapping at -64 back to 0 keeps the strip scrolling without end. suelo moves at twice
		// this speed.
		if(scroll.localPosition.x<-64){
		    	SetLocalX(scroll, 0);
		}


		SetLocalX(suelo, suelo.localPosition.x-2*vel*Time.deltaTime);
		if(suelo.localPosition.x<-64){
		    	SetLocalX(suelo, 0);
		}		

		SetLocalX(carro, carro.localPosition.x-2*vel*Time.deltaTime);
		if(carro.localPosition.x<-10){
			// The cart respawns off to the right. The integer overload of Random.Range gives 70 to
			// 99. Clearing puntuado lets the next pass score.
			SetLocalX(carro, UnityEngine.Random.Range(70,100));
			puntuado=false;
		}

		// The player loses if the cart is between x 10 and 30 while afro is less than 8 units
		// above the floor. At 2*vel = 80 units a second, the cart crosses that zone in 0.25 s.
		if(carro.localPosition.x<30){
			if(carro.localPosition.x>10){
				if(afro.localPosition.y<-27){  // Game over
					estado="gameover";
					PlayFX(3, false);
					SetLocalZ(gameover.transform, 3);
				}
			}
		}
		
		// Passing x 10 without a collision scores one point per cart pass.
		if(carro.localPosition.x<10){
			//puntuamos
			if(!puntuado){
				puntuado=true;
				_puntos++;
				TextMesh puntosText=puntos.GetComponent<TextMesh>();
				puntosText.text=""+_puntos;
			}
		}
		SetLocalX(sombra, sombra.localPosition.x-5*vel*Time.deltaTime);
		if(sombra.localPosition.x<-50){
			SetLocalX(sombra, 100);
		}
		
	}
	
	public void UpdateGameOver(){
		if((_Flags.PadEnabled()==true &&Input.GetButtonDown("Fire1")) || (_Flags.PadEnabled()==false &&(Input.GetMouseButtonDown(0)))){
			estado="menu";
			SetLocalZ(portada.transform, 1);
			SetLocalZ(gameover.transform, 1000000);
			// Puts the cart and shadow back to the right and the player on the floor, and zeroes
			// the score before the menu shows again.
			SetLocalX(carro, 125);
			SetLocalX(sombra, 100);
			_puntos=0;
			SetLocalY(afro, -35);
			TextMesh puntosText=puntos.GetComponent<TextMesh>();
			puntosText.text=""+_puntos;
			PlayFX(1,true);
		}
	}
		
	public void StopMusic(){
		if(musicaLoop!=-1){
			fxPlayer.StopLoop(musicaLoop);
			musicaLoop=-1;
		}

	}
	
	/// <summary>
	/// A looping clip first stops the previous loop, so only one loop is tracked at a time. A
	/// one-shot clip leaves musicaLoop untouched.
	/// </summary>
	public void PlayFX(int n, bool loop){
		// play sound
		if(loop==true){
			StopMusic();
			musicaLoop=	fxPlayer.PlayLoop(this.musica[n]);
		}else{
			fxPlayer.Play(this.musica[n]);
		}
	
	}
	
}
