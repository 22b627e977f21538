
/// <summary>
/// A single menu-button component whose comportamiento value decides what a click does. It can
/// toggle wiimote or pad control, cycle the language, open or close the slot screens, delete a
/// save, continue or start a game, swap the in-game main and options panels, or exit to the
/// dormitorio scene. Start sets the label of the control and language buttons from saved config.
/// MyOnMouseUp plays the click sound and then runs the one matching branch. The panel and exit
/// branches wait for tweens or the loading screen before their later steps.
/// </summary>
public enum behaviourButton{control,language,deleteGame,continueGame,startNewGame,saveGame,newGame,loadGame,backFromSlots,inGameOptions,backFromIngameOptions,exit};
[System.Serializable]
public class mainMenu : UnityEngine.MonoBehaviour{
	public behaviourButton comportamiento;
	/// <summary>
	/// This array and langStringsComplete are parallel: index i gives the config code and its
	/// display name, so both must keep the same order and length.
	/// </summary>
	private string[] langStrings = new string[]{"EN","ES","FR","DE","IT","PT","EU"};
	private string[] langStringsComplete = new string[]{"English","Castellano","Français","Deutsch","Italiano","Português","Euskara"};
	private int langId = 0;
	public UnityEngine.AudioClip sonidosFX;
	public UnityEngine.AudioClip sonidosSacarMenu;
	private fxPlayer _fxPlayer;
	public int delGameId;
	public DTween iGOptPannel;
	public DTween iGMainPannel;
	public UnityEngine.Transform confirmPanel;
	/// <summary>
	/// These are the Y positions that panels tween between; the visible panel sits at posCenter.
	/// </summary>
	private float posUp = 1200;
	private float posCenter = -375;
	private float posDown = -1950;
	public virtual void Start(){
		
		//CONTROL
		if(comportamiento == behaviourButton.control){
			// The label reads "no" when control is "pad" and "si" for any other value.
			if(_Flags.GetConfigStatus("control") == "pad") gameObject.GetComponentInChildren<UnityEngine.TextMesh>().text = "Wiimote " + LangManager.no;
			else gameObject.GetComponentInChildren<UnityEngine.TextMesh>().text = "Wiimote " + LangManager.si;
		}
		//CAMBIAR IDIOMA
		else if(comportamiento == behaviourButton.language){
			string compareLang = _Flags.GetConfigStatus("language");
			// An unknown language code leaves langId at 0, so the label shows English.
			for(int i = 0; i < langStrings.Length; i++){
				if(langStrings[i] == compareLang) langId = i;
			}
			gameObject.GetComponentInChildren<UnityEngine.TextMesh>().text = langStringsComplete[langId];
		}
		_fxPlayer = UnityEngine.GameObject.Find("_fxPlayer").GetComponent<fxPlayer>();
	}
	public virtual System.Collections.IEnumerator MyOnMouseUp(){
		fxPlayer.Play(sonidosFX);
		
		//ELIMINAR PARTIDA
		if(comportamiento == behaviourButton.deleteGame){
			// delGameId is zero-based, while slot objects are numbered from 1, so 0 checks
			// "btn_slot_1"; the delete panel opens only for an occupied slot.
			if(!UnityEngine.GameObject.Find("btn_slot_" + (delGameId + 1)).GetComponent<gameSlot>().isNew) UnityEngine.GameObject.Find("SlotController").GetComponent<slotManager>().ShowDeletePannel(delGameId);
		}
		//CONTINUAR
		else if(comportamiento == behaviourButton.continueGame){
			StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<controladorDormitorio>().Continuar());
		}
		//NUEVA PARTIDA
		else if(comportamiento == behaviourButton.startNewGame){
			UnityEngine.GameObject.Find("Alice").GetComponent<Alice>().Freeze();
			UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().StartNewGame();
			UnityEngine.GameObject.Find("Controller").GetComponent<controladorDormitorio>().StartNewGame();
			fxPlayer.Play(sonidosSacarMenu);
		}
		//GUARDA PARTIDA
		else if(comportamiento == behaviourButton.saveGame){
			// The argument 2 here and 0 in the load branch are the same numbers gameSlot uses for
			// its save and load modes.
			StartCoroutine_Auto(UnityEngine.GameObject.Find("SlotController").GetComponent<slotManager>().ShowSlots(2));
			fxPlayer.Play(sonidosSacarMenu);
			
		}
		//START NEW GAME FROM NEW GAME ON PAUSE
		else if(comportamiento == behaviourButton.newGame){
			StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<controladorDormitorio>().QuitarMenu());
			fxPlayer.Play(sonidosSacarMenu);
		}
		//CARGAR PARTIDA
		else if(comportamiento == behaviourButton.loadGame){
			StartCoroutine_Auto(UnityEngine.GameObject.Find("SlotController").GetComponent<slotManager>().ShowSlots(0));
			fxPlayer.Play(sonidosSacarMenu);
		}
		//ATRÁS DE CARGAR PARTIDA
		else if(comportamiento == behaviourButton.backFromSlots){
			StartCoroutine_Auto(UnityEngine.GameObject.Find("SlotController").GetComponent<slotManager>().BackFromSlots());
			fxPlayer.Play(sonidosSacarMenu);
		}
		//CONTROL
		else if(comportamiento == behaviourButton.control){
			// Any value other than "pad" is treated as wiimote and switches back to pad.
			if(_Flags.GetConfigStatus("control") == "pad"){
				gameObject.GetComponentInChildren<UnityEngine.TextMesh>().text = "Wiimote " + LangManager.si;
				_Flags.SetConfigStatus("control","wiimote");
				_Flags.wiimoteEnabled = true;
			}
			else{
				 gameObject.GetComponentInChildren<UnityEngine.TextMesh>().text = "Wiimote " + LangManager.no;
				 _Flags.SetConfigStatus("control","pad");
				 _Flags.wiimoteEnabled = false;
			}
			_Flags.SaveConfig();
			// confirmPanel is optional; when it is assigned, its x scale is restored to 1.
			if(confirmPanel){
				UnityEngine.Vector3 panelScale = confirmPanel.localScale;
				panelScale.x = 1;
				confirmPanel.localScale = panelScale;
			}
		}
		//CAMBIAR IDIOMA
		else if(comportamiento == behaviourButton.language){
			// The index wraps, so a click on Euskara (index 6) returns to English (index 0).
			langId++;
			if(langId >= langStrings.Length) langId = 0;
			gameObject.GetComponentInChildren<UnityEngine.TextMesh>().text = langStringsComplete[langId];
			// The new code is stored, the texts are reloaded in that language, and then the config
			// is saved.
			_Flags.SetConfigStatus("language",langStrings[langId]);
			print("Set Config lang : " + langStrings[langId]);
			LangManager.LoadTexts(langStrings[langId]);
			_Flags.SaveConfig();
		}
		//CAMBIAR AL MENU DE OPCIONES
		else if(comportamiento == behaviourButton.inGameOptions){
			// The options panel is widened before it slides from posDown to centre while the main
			// panel slides up to posUp. After the one-second tween the main panel is collapsed to
			// x scale 0.
			UnityEngine.Vector3 optScale = iGOptPannel.transform.localScale;
			optScale.x = 1;
			iGOptPannel.transform.localScale = optScale;
			iGMainPannel.PositionY(posCenter,posUp,1f,CurveType.smoother);
			iGOptPannel.PositionY(posDown,posCenter,1f,CurveType.smoother);
			yield return new UnityEngine.WaitForSeconds(1);
			UnityEngine.Vector3 mainScale = iGMainPannel.transform.localScale;
			mainScale.x = 0;
			iGMainPannel.transform.localScale = mainScale;
			fxPlayer.Play(sonidosSacarMenu);
		}
		//VUELVE DEL MENU DE OPCIONES
		else if(comportamiento == behaviourButton.backFromIngameOptions){
			// This mirrors the branch above: the main panel is widened first, the two panels swap
			// places, and the options panel is collapsed after the tween.
			UnityEngine.Vector3 mainScale = iGMainPannel.transform.localScale;
			mainScale.x = 1;
			iGMainPannel.transform.localScale = mainScale;
			iGOptPannel.PositionY(posCenter,posDown,1f,CurveType.smoother);
			iGMainPannel.PositionY(posUp,posCenter,1f,CurveType.smoother);
			yield return new UnityEngine.WaitForSeconds(1);
			UnityEngine.Vector3 optScale = iGOptPannel.transform.localScale;
			optScale.x = 0;
			iGOptPannel.transform.localScale = optScale;
			fxPlayer.Play(sonidosSacarMenu);
		}
		//SALIR
		else if(comportamiento == behaviourButton.exit){
			UnityEngine.GameObject.Find("Alice").GetComponent<Alice>().Freeze();
			iGMainPannel.SendMessage("Close");
			UnityEngine.PlayerPrefs.SetInt("DormitorioOrigen",0);
			yield return new UnityEngine.WaitForSeconds(1);
			// The sequence waits one second for the menu to close, starts the loading screen, and
			// waits two more seconds. Only then are location and entry set and the dormitorio
			// scene loaded.
			StartCoroutine_Auto(UnityEngine.GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
			yield return new UnityEngine.WaitForSeconds(2);
			_Flags.SetFlagValueNoSave("location","dormitorio");
			_Flags.SetFlagValueNoSave("entry","puerta");
			UnityEngine.Application.LoadLevel("dormitorio");
		}
	}
}
