/*
 * Handles one shell, which comes in two variants. With a CircleCollider2D it is a clickable shell
 * on the sand: when released, it hands its type to conchasManager and destroys itself. Without one
 * it hangs on the string, plays its sound on start and wobbles with a decaying swing.
 */
using UnityEngine;

public class concha : MonoBehaviour {
public AudioClip[] sounds;
public GameObject[] tipoImg;
public int tipo;
public GameObject manager;
public GameObject fx;
private float ang;
private float rotacion;
private float impulso;
private Vector3 dest;
private GameObject glow;

void Start(){
	rotacion = 3600;
	impulso = 10;
	dest = transform.position;
	if(!transform.GetComponent("CircleCollider2D"))audio.Play();
}
void Update () {
	if(!transform.GetComponent("CircleCollider2D")){
		// rotacion starts at 3600 and drops by a shrinking impulso (floor about 0.10) each frame,
		// so the cosine tilt of up to 4 degrees swings fast, then slowly.
		if(rotacion > 0) rotacion -= impulso;
		if(impulso > 0.10f) impulso -= Time.deltaTime * 2;
		Vector3 euler = transform.eulerAngles;
		euler.z = Mathf.Cos(rotacion * Mathf.Deg2Rad) * 4;
		transform.eulerAngles = euler;
	}
}
/// <summary>
/// Keeps only the image at index t and destroys the others; index 9 becomes type 9 or 10 with even
/// odds. Clickable shells also get a hidden blue-tinted copy of their image, parented to it.
/// </summary>
public void SetTipo(int t){
	for(int i = 0; i < tipoImg.Length; i ++){
		if(t == i){
			if(t==9){
				if(Random.Range(0,100) < 50) tipo = 9;
				else tipo = 10;
			}else tipo = t;
			
			if(transform.GetComponent("CircleCollider2D")){
				glow = Instantiate(tipoImg[i]);
				glow.transform.parent = tipoImg[i].transform;
				glow.transform.localPosition = new Vector3(0,0,-5);
				Color c = glow.renderer.material.color;
				c.r = 0;
				glow.renderer.material.color = c;
				c = glow.renderer.material.color;
				c.g = 0.4f;
				glow.renderer.material.color = c;
				c = glow.renderer.material.color;
				c.b = 1;
				glow.renderer.material.color = c;
				glow.renderer.enabled = false;
			}
		}else Destroy(tipoImg[i]);
	}
}
public void MyOnMouseEnter(){
	fx.SendMessage("ShowEffect");
}
public void MyOnMouseExit(){
	
}
public void MyOnMouseDown(){
	fxPlayer.Play(sounds[0]);
}
/// <summary>
/// The manager hangs a matching shell on the string and checks the order before this object goes
/// away.
/// </summary>
public void MyOnMouseUp(){
	fxPlayer.Play(sounds[1]);
	conchasManager c = manager.GetComponent<conchasManager>();
	c.PonConchaEnCuerda(tipo);
	Destroy(gameObject);
}
}
