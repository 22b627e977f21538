/*
 * Maps keys to the inventory box, notebook and pause watch each frame, looking each object up by
 * name and skipping it when absent. While Alice is frozen or in a mini game, only Return closing a
 * visible notebook is handled, and the method returns before the other shortcuts.
 */
using UnityEngine;

[System.Serializable]
public class keyControllers : MonoBehaviour {
	
	private Alice sAlice;
	
	public void Start () {
		sAlice = GameObject.Find("Alice").GetComponent<Alice>();
	}
	
	public void Update () {
		// For an Escape pressed in a mini game, the early return below also keeps the same press
		// from reaching the pause check.
		if (sAlice.inMiniGame && Input.GetKeyDown(KeyCode.Escape))
			ExitMiniGames();
	
		// The open notebook holds Alice in a mini game, so Return closes it here.
		if (sAlice.freeze || sAlice.inMiniGame) {
			GameObject libreta = GameObject.Find("libreta");
			if (Input.GetKeyDown(KeyCode.Return) && libreta && libreta.GetComponent<libretaController>().IsVisible())
				StartCoroutine(libreta.GetComponent<libretaController>().HideMe(true));
			return;
		}
		
		// Caja
		if (Input.GetKeyDown(KeyCode.Space)) {
			GameObject caja = GameObject.Find("box");
			
			// The box answers only at unit scale, so Space does nothing while the box is at any
			// other scale.
			if (caja && caja.transform.localScale == new Vector3(1,1,1)) {
				if (caja.GetComponent<inventory>().IsOpen())
					caja.GetComponent<inventory>().Close();
				else
					caja.GetComponent<inventory>().MyOnMouseUp();
			}
		}
		
		// Libreta
		if (Input.GetKeyDown(KeyCode.Return)) {
			GameObject libreta = GameObject.Find("libreta");
			
			if (libreta) {
				if (libreta.GetComponent<libretaController>().IsVisible())
					StartCoroutine(libreta.GetComponent<libretaController>().HideMe(true));
				else
					libreta.GetComponent<libretaController>().ShowMe();
			}
		}
		
		// Pausa
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GameObject pauseWatch = GameObject.Find("watch");
			
			// Like the box, the watch is used only at unit scale.
			if (pauseWatch && pauseWatch.transform.localScale == new Vector3(1,1,1)) {
				pauseWatch.GetComponent<openPause>().MyOnMouseDown();
			}
		}
	}
	
	public void ExitMiniGames() {
		string level = Application.loadedLevelName;
	
		if (level == "oficina") {
		}
		
		if (level == "atalayaInterior") {
		}
		
		if (level == "atalayaAzotea") {
		}
		
		if (level == "precipicio") {
		}
		
		if (level == "barranco") {
		}
		
		if (level == "salaDeMaquinas") {
		}
		
		if (level == "playa") {
		}
		
		if (level == "gigante") {
		}
		
		if (level == "cueva") {
		}
	}
	
}
