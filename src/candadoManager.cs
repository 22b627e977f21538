/*
 * Runs a four-symbol combination lock. Start gives each simbolo a random position from 0 to 3
 * other than its key value in clave. Comprueba is called by name from simbolo after each release.
 * When all four positions match their keys, it freezes Alice, plays two sounds two seconds apart,
 * sets progress and conversation flags, and destroys the parent object.
 */
using UnityEngine;
using System.Collections;

public class candadoManager : MonoBehaviour {
	public AudioClip[] fx;
	public GameObject[] simbolos;
	private simbolo[] sSimbolo=new simbolo[4];
	private int[] clave=new int[] {3,2,0,4};
	private Alice sAlice;
	private int[] tablero=new int[] {3,3,3,3,4,
									4,4,4,0,0,
									0,0,1,1,1,
									1,2,2,2,2};
							
	// Use this for initialization
	void Start () {
		for(int i=0;i<simbolos.Length;i++) {
			int pos=clave[i];
			while(true) {
				// Random.Range with int bounds excludes 4, so a symbol never starts in slot 4.
				pos=Random.Range(0,4);	
				if(pos!=clave[i]) break;
			}
			sSimbolo[i]=simbolos[i].GetComponent<simbolo>();
			sSimbolo[i].SetInitPosition(pos);
		}
		GameObject aliceObject=GameObject.FindWithTag("Alice");
		if(aliceObject) sAlice=aliceObject.GetComponent<Alice>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator Comprueba() {
		int correctas=0;
		for(int n=0;n<simbolos.Length;n++)
			if(clave[n]==sSimbolo[n].pos) correctas++;
		if(correctas==4) {
			sAlice.Freeze();
			fxPlayer.Play(fx[0]);
			yield return new WaitForSeconds(2);
			fxPlayer.Play(fx[1]);
			yield return new WaitForSeconds(2);
			print("CORRECTO!");
			GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(26);
			_Flags.GetAchievement(_Flags.ACH_CANDADO);
			_Flags.SetFlagValue("miniGameCandadoTerminado","true");
			_Flags.SetConversationFlag(TalkerId.Pereza,37,3);
			_Flags.SetConversationFlag(TalkerId.Pereza,6,3);
			sAlice.UnFreeze();
			GoOut();
		}
		else
			print("MAL!"+correctas);				
	}

	void GoOut(){
		// off stuff
		Destroy(transform.parent.gameObject);
	}
}
