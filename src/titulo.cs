/*
 * Chooses the title texture and subtitle sprite from the language's index in langStrings, then
 * passes the texture to TextAppear.
 */
using UnityEngine;

[System.Serializable]
public class titulo : MonoBehaviour {
private string[] langStrings = {"EN", "ES", "FR", "DE", "IT", "PT", "EU"};
public Texture[] textures;
public SpriteRenderer subtitulo;
public Sprite[] subSprites;

	public void Start () {
		
		// An unmatched language falls back to index 0. textures and subSprites must follow
		// langStrings order.
		int idTxt=0;
		int i=0;
		string currentLanguage = _Flags.GetConfigStatus("language");
		foreach (string lang in langStrings) 
		{
			if (lang == currentLanguage) 
			idTxt=i;
			i++;
		}
		print(" TITULO LANG : " + currentLanguage + " ID : " + idTxt);
		GetComponent<Renderer>().material.mainTexture = textures[idTxt];
		subtitulo.sprite = subSprites[idTxt];
		// This must run after the texture is assigned, because SetTempTexture reads it and its
		// size.
		GetComponent<TextAppear>().SetTempTexture();
	}

}
