/*
 * Loads this object's sprite from Resources/Sprites by its name, renaming fondoAncianoVivo to
 * fondoAncianoMuerto when hojaRota is "true".
 */
using UnityEngine;

public class fondoLibro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		print(name);
		if(name == "fondoAncianoVivo"){
			if(_Flags.GetFlagValue("hojaRota") == "true")
				name = "fondoAncianoMuerto";
			else
				name = "fondoAncianoVivo";
		}
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = Resources.Load<Sprite>("Sprites/" + name);
	}
}
