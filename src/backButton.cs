/*
 * On release, slides the minigame down at 800 units per second until it is below y -800, and
 * destroys it two seconds later.
 */
using UnityEngine;
using System.Collections;

public class backButton : MonoBehaviour {
public Transform minigame;

private bool @out;

public void Update () {
if(@out == true){
	if(minigame.position.y > -800){
		float pos = minigame.position.y -(800*Time.deltaTime);
		var tempPos = minigame.position;
		tempPos.y = pos;
		minigame.position = tempPos;
	}	
}
}

public IEnumerator MyOnMouseUp () {
@out = true;
yield return new WaitForSeconds(2);
UnityEngine.Object.Destroy(minigame.gameObject);
}
}
