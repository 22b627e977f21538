/*
 * Runs the shell minigame. Each wave clears all placed shells and, while the game is active, lays
 * ten shells on random free sand zones. Clicking a shell hangs its type on the next hook; after
 * five picks the sequence must read 0 to 4 in order, or a wave resets the round. Success records
 * progress, sets flags and shows the finished necklace. Without the collar item on Alice the game
 * stays inactive and waves simply roll in every eight seconds.
 */
using UnityEngine;
using System.Collections;

public class conchasManager : MonoBehaviour {
public AudioClip[] fx;
public GameObject conchaArena;
public GameObject conchaCuerda;
public GameObject[] zona;
public GameObject[] gancho;
public GameObject arenaMojada;
public GameObject arena;
public GameObject agua;
public GameObject botonAtras;
private int[] secuencia = new int[5];
private int secuenciaPos = 0;
private int[] zonasLibres = new int[10];
/// <summary>
/// Holds every shell this manager creates, on the sand and on the string alike, so each wave can
/// destroy them all.
/// </summary>
private UnityScript.Lang.Array conchas = new UnityScript.Lang.Array();
private Alice sAlice;
private bool _active = true;
private float arenaMojadaAlpha = 0;
private float tiempoOlas;
private bool goingOut;
IEnumerator Start () {
	arenaMojada.renderer.enabled = false;
	arena.renderer.enabled = false;
	Color color = arenaMojada.GetComponent<SpriteRenderer>().color;
	color.a = arenaMojadaAlpha;
	arenaMojada.GetComponent<SpriteRenderer>().color = color;
	if(_Flags.GetObjectLocation("collar_conchas") != "Alice")_active = false;
	GameObject alice = GameObject.FindWithTag("Alice");
	if(alice)sAlice = alice.GetComponent<Alice>();
	yield return new WaitForSeconds(2);
	agua.SendMessage("Ola",false);
	GameObject.Find("camera").GetComponent<camera>().ShowAvisoMando();
}
void Update(){
	
	if(!_active){
		tiempoOlas += Time.deltaTime;
		if(tiempoOlas > 8){
			tiempoOlas = 0;
			agua.SendMessage("Ola",false);
		}
	}
	
	// Each wave sets the wet sand fully opaque; it then fades over eight seconds at 0.125 per
	// second.
	if (arenaMojadaAlpha > 0){
		arenaMojadaAlpha -= 0.125f * Time.deltaTime;
		Color color = arenaMojada.GetComponent<SpriteRenderer>().color;
		color.a = arenaMojadaAlpha;
		arenaMojada.GetComponent<SpriteRenderer>().color = color;
	}
}
public void QuitaConchas(){
	for(int i = 0; i < conchas.length; i++) Destroy(conchas[i] as GameObject);
	conchas.Clear();
	arena.renderer.enabled = true;
	arenaMojada.renderer.enabled = true;
	botonAtras.renderer.enabled = true;
	secuenciaPos = 0;
	// New arrays clear the zone marks and the picked sequence for the next round.
	zonasLibres = new int[10];
	secuencia = new int[5];
}
public void PonConchas(){
	arenaMojadaAlpha = 1;
	if(!_active)return;
	sAlice.FreezeMiniGame();
	int r;
	GameObject go;
	concha c;
	// The first pass lays types 0 to 4 and the second 5 to 9 (vuelta adds 5), so ten shells fill
	// exactly the ten zones. The retry loop ends because each zone is marked once.
	for(int i = 0; i < 5; i++){
		while (true){
			r = Random.Range(0,10);
			if(zonasLibres[r] == 0) break;
		}
		zonasLibres[r] = 1;
		go = Instantiate(conchaArena);
		go.transform.position = zona[r].transform.position;
		go.transform.parent = zona[r].transform;
		
		c = go.GetComponent<concha>();
		
		c.SetTipo(i);
		conchas.Add(go);
	}
	int vuelta = 1;
	for(int i = 0; i < 5; i++){
		while(true){
			r = Random.Range(0,10);
			if(zonasLibres[r] == 0) break;
		}
		zonasLibres[r] = 1;
		go = Instantiate(conchaArena);
		go.transform.position = zona[r].transform.position;
		go.transform.parent = zona[r].transform;
		c = go.GetComponent<concha>();
		c.SetTipo(i + vuelta * 5);
		conchas.Add(go);
	}
}
public void PonConchaEnCuerda(int t){
	// Picks beyond the number of hooks are ignored.
	if(secuenciaPos < gancho.Length){
		GameObject go;
		concha c;
	
		go = Instantiate(conchaCuerda);
		go.transform.position = gancho[secuenciaPos].transform.position;
		go.transform.parent = gancho[secuenciaPos].transform;
		c = go.GetComponent<concha>();
		conchas.Add(go);
		c.SetTipo(t);
		secuencia[secuenciaPos] = t;
		
		secuenciaPos ++;
		
		if(secuenciaPos == 5){
			bool fallo = false;
			// The round is correct only if pick i has type i, as in 0,1,2,3,4. An order such as
			// 1,0,2,3,4 plays the error sound and starts a wave that clears the string.
			for(int i =0; i <5;i++) if(secuencia[i]!= i) fallo = true;
			if(fallo){
				print("MAL!");
				fxPlayer.Play(fx[1]);
				// Once goingOut is set, a failed round starts no extra wave.
				if(!goingOut)agua.SendMessage("Ola",false);
			}else StartCoroutine(GameSolved());
		}	
	}
}
/// <summary>
/// Freezes Alice and waits two seconds, then saves progress and sends a wave with eliminar true,
/// which hides the sand and back button at its crest. Alice is unfrozen three seconds later, and
/// the parent object is destroyed eight seconds after that.
/// </summary>
public IEnumerator GameSolved(){
	goingOut = true;
	GameObject.Find("camera").GetComponent<camera>().HideAvisoMando();
	sAlice.Freeze();
	fxPlayer.Play(fx[0]);
	yield return new WaitForSeconds(2);
	print("Correcto");
	GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(27);
	_Flags.GetAchievement(_Flags.ACH_CONCHAS);
	_Flags.SetObjectLocation("collar_conchas", "");
	_Flags.SetFlagValue("miniGameConchasTerminado", "true");
	agua.SendMessage("Ola",true);
	yield return new WaitForSeconds(3);
	StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
	StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("collar_conchas_completo"));
	sAlice.UnFreeze();
	sAlice.UnFreezeMiniGame();
	yield return new WaitForSeconds(8);
	Destroy(transform.parent.gameObject);
	
}
public IEnumerator GoOut(){
	// goingOut makes this run once and keeps it from overlapping GameSolved.
	if(goingOut) yield break;
	sAlice.UnFreezeMiniGame();
	goingOut = true;
	
	GameObject.Find("camera").GetComponent<camera>().HideAvisoMando();
	
	agua.SendMessage("Ola",true);
	yield return new WaitForSeconds(4);
	Destroy(transform.parent.gameObject);
}
public void EliminaTodo(){
	arena.renderer.enabled = false;
	botonAtras.renderer.enabled = false;
}
}
