/*
 * Keeps an object across scene loads that maps an inspector speed setting to Time.timeScale, so
 * time can be frozen, slowed or sped up while the game runs. It also has a debug helper that
 * starts the conversation-flag coroutine on every talkNodo and then prints the conversations.
 */
using UnityEngine;

public enum timeSpeed{normal,quieto,muy_lento,lento,rapido,muy_rapido,velocidad_absurda};

[System.Serializable]
public class magicTimer : MonoBehaviour {
	
	public timeSpeed speed = timeSpeed.normal;

	private timeSpeed lastSpeed = timeSpeed.normal;
	
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);

	}
	
	
	void Update () {
		
		// The speed is applied only when it changes, so a timeScale set elsewhere is not
		// overwritten every frame.
		if(speed != lastSpeed){
			lastSpeed = speed;
			switch (speed){
				
				case timeSpeed.quieto:
					// Zero stops scaled-time waits such as WaitForSeconds and any motion based on
					// deltaTime.
					Time.timeScale = 0;
					break;
				case timeSpeed.muy_lento:
					Time.timeScale = 0.2f;
					break;
				case timeSpeed.lento:
					Time.timeScale = 0.5f;
					break;
				case timeSpeed.normal:
					Time.timeScale = 1;
					break;
				case timeSpeed.rapido:
					Time.timeScale = 1.5f;
					break;
				case timeSpeed.muy_rapido:
					Time.timeScale = 2;
					break;
				case timeSpeed.velocidad_absurda:
					Time.timeScale = 10;
					break;
			}
		}
	}
	
	void  debugSetConvPaths () {
		talkNodo[] nodos= FindObjectsOfType(typeof(talkNodo)) as talkNodo[];
		foreach (talkNodo nodo in nodos){
			// Each node's coroutine runs on this component. The print below happens before those
			// coroutines finish anything past their first yield.
			StartCoroutine(nodo.DebugSetConvFlag());
		}	
		_Flags.PrintConversations();
	}
	
	void  Main () {
	}
}
