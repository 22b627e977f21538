/*
 * Sets up the tree scene for a new or a continued game, and later reveals the stick. Start marks
 * the game as continuable; for a new game it defers DelayedStart by one second, and otherwise it
 * fades the camera in at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArbolController : MonoBehaviour {
	
	
	
	public Transform optBox;
	public Transform invBox;
	public GameObject btnSavegame;
	public GameObject btnSavegame_B;
	
	bool palitoHaSalido=false;
	public Transform palitoDestino;
	public DTween palito;
	public GameObject flecha;
	
	public TutoText tutoPereza;
	
	
	public void Start(){
		
		
		_Flags.SetConfigStatus("gameToContinue", "true");
		if(_Flags.GetFlagValue("newGame") == "true"){
			btnSavegame.SetActive(false);
			Invoke("DelayedStart",1f);
			print("juego nuevo");
		}else{
			btnSavegame_B.SetActive(false);
			GameObject.Find("camera").GetComponent<camera>().FadeIn();
			print("juego NO nuevo");
		}
	}
	
	public void DelayedStart(){
		
		Vector3 newPosition = invBox.localPosition;
		// Setting y to 100000 moves the inventory box far out of view for the new-game start.
		newPosition.y = 100000;
		invBox.localPosition = newPosition;
		
		StartCoroutine(GameObject.Find("Alice").GetComponent<Alice>().StartNewGame());
		
		GameObject.Find("camera").GetComponent<camera>().FadeIn();
		
		
	}
	public IEnumerator ShowPalito(){
		// The flag makes every later call return at once, so the tutorial and the stick tween run
		// only the first time.
		if(palitoHaSalido==true) yield break;
		StartCoroutine(tutoPereza.ShowTuto());
		
		palitoHaSalido=true;
		palito.Position(palito.transform.position,palitoDestino.position,16,CurveType.sin);
		yield return new WaitForSeconds(15);
		
		QuitarFlecha();
		
		palito.gameObject.GetComponent<Collider2D>().enabled=true;
	}

	public void QuitarFlecha(){
	
		flecha.GetComponent<DTween>().Alpha(1,0,2,CurveType.linear);
	}
	
	

	
}
