/// <summary>
/// A save-slot button whose click acts on the integer PlayerPrefs key "newGameMode": 1 starts a new
/// game in this slot, or asks the slot manager for confirmation if the slot is occupied; 0 loads
/// this slot and sends Alice travelling to the stored location; 2 saves into the slot.
/// _Flags.saveSlot is set to this slot's id before any branch runs, so the _Flags calls that follow
/// act on it. UpdateData runs at Start and after a save. It reads the slot status to pick the
/// preview sprite and the stats text, and it sets isNew, which the click handler and mainMenu's
/// delete button both check.
/// </summary>
[System.Serializable]
public class gameSlot : UnityEngine.MonoBehaviour{
	public int slotId;
	public UnityEngine.SpriteRenderer image;
	public bool isNew = true;
	public UnityEngine.AudioClip sonidosFX;
	private fxPlayer _fxPlayer;
	/// <summary>
	/// Modes other than 0, 1 and 2 only play the sound and set saveSlot.
	/// </summary>
	public virtual System.Collections.IEnumerator MyOnMouseUp(){
		fxPlayer.Play(sonidosFX);
		_Flags.saveSlot = slotId;
		int nGame = UnityEngine.PlayerPrefs.GetInt("newGameMode");
		if(nGame == 1){
			// An occupied slot is not overwritten here; the confirm panel receives the slot id and
			// decides.
			if(!isNew){
				_Flags.SetFlagValueNoSave("newGame","true");
				_Flags.SetConfigStatus("actSlot",(string.Empty + slotId));
				UnityEngine.GameObject.Find("SlotController").GetComponent<slotManager>().ShowConfirmPannel(slotId);
			}
			else{
				_Flags.SetFlagValueNoSave("newGame","true");
				_Flags.NewGame();
				StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<controladorDormitorio>().QuitarMenu());
				_Flags.SetConfigStatus("actSlot",(string.Empty + slotId));
				UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().StartRecording();
				_Flags.SaveConfig();
			}
		}
		else if(nGame == 0){
			// An empty slot has nothing to load, so the coroutine ends after the sound and
			// saveSlot.
			if(isNew){
				UnityEngine.MonoBehaviour.print("NADA PARA CARGAR");
				yield break;
			}
			_Flags.SetFlagValue("gameEnded","false");
			_Flags.SetFlagValueNoSave("newGame","false");
			// Load runs before location and entry are read below, so the travel message uses the
			// loaded values.
			_Flags.Load();
			UnityEngine.GameObject Alice = UnityEngine.GameObject.Find("Alice");
			yield return new UnityEngine.WaitForSeconds(0.125f);
			UnityEngine.Vector3 to = (Alice.transform.position + new UnityEngine.Vector3(10,0,0));
			// The message is "location/entry/fromX/fromY/toX/toY/", with the target 10 units to
			// Alice's right; Alice at (2,-1) gives ".../2/-1/12/-1/".
			Alice.SendMessage("MSGTravel",(_Flags.GetFlagValue("location") +
			"/" + _Flags.GetFlagValue("entry") + "/" +
			((Alice.transform.position.x))+ "/" +
			(Alice.transform.position.y) + "/" +
			(to.x) + "/" +
			(to.y) + "/")
			);
			UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().StartRecording();
			_Flags.SetConfigStatus("actSlot",(string.Empty + slotId));
			_Flags.SaveConfig();
		}
		//SAVE
		else if(nGame == 2){
			// A click while the slot manager reports a save in progress is ignored.
			if(UnityEngine.GameObject.Find("SlotController").GetComponent<slotManager>().Saving()) yield break;
			_Flags.SaveSlot(slotId);
			_Flags.SaveConfig();
			// After a one-second pause the slot is refreshed, so it shows the new sprite and stats
			// before the slot screen closes.
			yield return new UnityEngine.WaitForSeconds(1f);
			UpdateData();
			StartCoroutine_Auto(UnityEngine.GameObject.Find("SlotController").GetComponent<slotManager>().BackFromSlots());
			UnityEngine.GameObject.Find("camera").GetComponent<camera>().ShowAviso(LangManager.gameSaved,-1);
		}
	}
	public virtual void Start(){
		_fxPlayer = UnityEngine.GameObject.Find("_fxPlayer").GetComponent<fxPlayer>();
		UpdateData();
	}
	public virtual void UpdateData(){
		string slotStatus = _Flags.GetSlotStatus(slotId);
		UnityEngine.MonoBehaviour.print("SLOT " + slotId + " STATUS : " + slotStatus);
		// An empty status and "dormitorio" both count as an empty slot: it shows the noSave sprite
		// and zeroed progress and time.
		if(slotStatus == string.Empty || slotStatus == "dormitorio"){
			image.sprite = (UnityEngine.Sprite)UnityEngine.Resources.Load("Savedata/noSave",typeof(UnityEngine.Sprite));
			isNew = true;
			// The text objects are found by slot id, so slot 2 uses "progreso_2" and
			// "tiempoJuego_2".
			UnityEngine.GameObject.Find("progreso_" + slotId).GetComponent<UnityEngine.TextMesh>().text = "00%";
			UnityEngine.GameObject.Find("tiempoJuego_" + slotId).GetComponent<UnityEngine.TextMesh>().text = "00:00:00";
		}
		else{
			isNew = false;
			// Any other status is used as the sprite name under Savedata/.
			image.sprite = (UnityEngine.Sprite)UnityEngine.Resources.Load("Savedata/" + slotStatus,typeof(UnityEngine.Sprite));
			UnityEngine.GameObject.Find("progreso_" + slotId).GetComponent<statButton>().UpdateStats();
			UnityEngine.GameObject.Find("tiempoJuego_" + slotId).GetComponent<statButton>().UpdateStats();
		}
	}
}
