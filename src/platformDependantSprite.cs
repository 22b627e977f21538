/*
 * Chooses the sprite on start. Only pcSprite is applied, and only when assigned; otherwise the
 * SpriteRenderer keeps its own sprite.
 */
using UnityEngine;

[System.Serializable]
public class platformDependantSprite : MonoBehaviour {
	
	public Sprite wiiUSprite;
	public Sprite wiiMote;
	public Sprite pcSprite;
	public Sprite androidSprite;
	public Sprite iOsSprite;
	
	// Use this for initialization
	void  Start () {
		
			if(pcSprite!= null)
			GetComponent<SpriteRenderer>().sprite = pcSprite;
			
	}
	
	void  Main () {
	}
}
