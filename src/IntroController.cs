/*
 * Startup component that reads saved config, picks the text language, then leaves for the next
 * scene. A language already stored in config is reused; otherwise the system language is mapped to
 * a two-letter code and saved back, so later runs skip the mapping. The chetoMode flag decides
 * which scene follows.
 */
using UnityEngine;

[System.Serializable]
public class IntroController : MonoBehaviour
{
	/// <summary>
	/// True, the default, sends NextScene to "loader"; false sets entry flags and opens
	/// "dormitorio".
	/// </summary>
	public bool chetoMode = true;
    
	public virtual void  Start (){
		// Positions are written into messages as text and read back by parseFloat, which takes ".".
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		_Flags.DoBackup();
		_Flags.ReadConfig();
		_Flags.InitVibration();
		LangManager.PreloadTexts();
		
		print("SYSTEM LANG : "+Application.systemLanguage);
		var	tempLang = _Flags.GetConfigStatus("language");
		print("DEFAULT LANG : "+tempLang);
		// An empty value means no language is stored yet; unlisted system languages, such as
		// Japanese, fall through to "EN".
		if(tempLang==string.Empty){
			var l = Application.systemLanguage;
			if(l == SystemLanguage.Basque){
			 	LangManager.LoadTexts("EU");
				_Flags.SetConfigStatus("language","EU");
			}
			else if(l == SystemLanguage.English){
			 	LangManager.LoadTexts("EN");
				_Flags.SetConfigStatus("language","EN");
			}
			else if(l == SystemLanguage.Spanish){
			 	LangManager.LoadTexts("ES");
				_Flags.SetConfigStatus("language","ES");
			}
			else if(l == SystemLanguage.French){
			 	LangManager.LoadTexts("FR");
				_Flags.SetConfigStatus("language","FR");
			}
			else if(l == SystemLanguage.Italian){
			 	LangManager.LoadTexts("IT");
				_Flags.SetConfigStatus("language","IT");
			}
			else if(l == SystemLanguage.German){
			 	LangManager.LoadTexts("DE");
				_Flags.SetConfigStatus("language","DE");
			}
			else if(l == SystemLanguage.Portuguese){
			 	LangManager.LoadTexts("PT");
				_Flags.SetConfigStatus("language","PT");
			}
			else{
			 	LangManager.LoadTexts("EN");
				_Flags.SetConfigStatus("language","EN");
			}
		}
		else{
			LangManager.LoadTexts(tempLang);
			_Flags.SetConfigStatus("language",tempLang);
		}
		
		this.NextScene();
		_Flags.wiimoteEnabled = false;
		// -1 is SleepTimeout.NeverSleep, so the screen never dims.
		Screen.sleepTimeout = -1;
	}
	
	public virtual void  NextScene (){
		if(chetoMode) Application.LoadLevel("loader");
		else{
			// Keys and values are paired by position in the comma lists: entry=puerta,
			// location=dormitorio.
			_Flags.SetFlagValue("entry,location", "puerta,dormitorio");
			Application.LoadLevel("dormitorio");
			PlayerPrefs.SetInt("DormitorioOrigen", 0);
		}
	}
	
	public virtual void  Main (){}
}
