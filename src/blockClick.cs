/*
 * On release, turns this collider off for one second so repeated clicks are ignored, then
 * RestoreCollider turns it back on.
 */
using UnityEngine;

public class blockClick : MonoBehaviour {
public Collider2D _collider;
public bool clicekd = false;
 
public void Start () {
	_collider = GetComponent<Collider2D>();
}
 
public void MyOnMouseUp (){
	if (_collider != null && clicekd == false) {
		_collider.enabled = false;
		clicekd = true;
		Invoke("RestoreCollider", 1.0f);
	}
}
 
public void  RestoreCollider (){
	if(clicekd){
		clicekd = false;
		_collider.enabled = true;
	}
}
}
