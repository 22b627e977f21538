/*
 * Animates a wave that rises and sweeps across the scene over three seconds (60 degrees per second
 * up to 180). At its crest it tells the manager to clear the shells and then either lay new ones
 * or hide everything. After the crest, the foam fades out.
 */
using UnityEngine;

public class agua : MonoBehaviour {
public GameObject manager;
public GameObject espuma;
private float ang;
private Vector3 pos;
private bool ola = false;
private bool quitado = false;
private bool eliminar = false;
public GameObject arena;

void Start(){
	pos = transform.position;
}
void Update () {
	if(ola){
	if (ang < 180){
		ang += 60 * Time.deltaTime;
		// Past 90 degrees, the crest, the manager is messaged once per wave; quitado blocks
		// repeats until Ola resets it.
		if(ang > 90 && !quitado){
			quitado = true;
			manager.SendMessage("QuitaConchas");
			if(eliminar) manager.SendMessage("EliminaTodo");
			else manager.SendMessage("PonConchas");
		}
		// At 0 degrees the wave sits at start height, 200 units left; at 90 it is 2000 units up at
		// the start x; at 180 it is back down, 200 units right.
		float alturaOla = Mathf.Sin(ang * Mathf.Deg2Rad) * 2000;
		float desplazamientoX = Mathf.Cos(ang * Mathf.Deg2Rad) * 200;
		Vector3 p = transform.position;
		p.y = pos.y + alturaOla;
		transform.position = p;
		p = transform.position;
		p.x = pos.x - desplazamientoX;
		transform.position = p;
		if(ang>90){
			Color c = espuma.renderer.material.color;
			c.a -= 0.125f * Time.deltaTime;
			espuma.renderer.material.color = c;
		}
	}else ola = false;
	}
}
/// <summary>
/// Restarts the wave from 0 degrees with fully opaque foam; _eliminar picks which message the crest
/// sends.
/// </summary>
public void Ola(bool _eliminar){
	fxPlayer.Play(audio.clip);
	ang = 0;
	ola = true;
	quitado = false;
	eliminar = _eliminar;
	Color c = espuma.renderer.material.color;
	c.a = 1;
	espuma.renderer.material.color = c;
}
}
