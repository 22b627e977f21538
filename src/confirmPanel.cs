/*
 * A clickable text button for confirmation dialogs. Pressing it tints its TextMesh blue, and
 * leaving restores white. Releasing plays a sound and then runs the action picked by beh: reset
 * the active slot and start recording, reload the level, close the delete panel, or answer a quit
 * prompt. Scene objects are looked up by name on each release.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each value selects one branch of MyOnMouseUp, so each button sets its own value.
/// </summary>
public enum YesNo{yes,no,yesreset,yesborrar,noborrar,yesQuit,noQuit};

[System.Serializable]
public class confirmPanel : MonoBehaviour
{
  public YesNo beh;
    public AudioClip sonidosFX;
    private fxPlayer _fxPlayer;


    public virtual void Start()
    {

        this._fxPlayer = GameObject.Find("_fxPlayer").GetComponent<fxPlayer>();
    }

    public virtual void MyOnMouseDown()
    {
        GetComponent<TextMesh>().color = Color.blue;
    }

    public virtual void MyOnMouseExit()
    {
        GetComponent<TextMesh>().color = Color.white;
    }

    /// <summary>
    /// This returns an IEnumerator so the yesreset branch can pause before reloading the level.
    /// </summary>
    public virtual IEnumerator MyOnMouseUp()
    {
        fxPlayer.Play(this.sonidosFX);
        switch (this.beh)
        {
            case YesNo.yes:
                GetComponent<TextMesh>().color = Color.white;
                // The active slot id is kept as a string config value. A non-numeric value makes
                // int.Parse throw before anything is reset.
                int slotId = int.Parse(_Flags.GetConfigStatus("actSlot"));
                GameObject.Find("StatsManager").GetComponent<statsManager>().ResetSlot(slotId);
                StartCoroutine(GameObject.Find("Controller").GetComponent<controladorDormitorio>().QuitarMenu());
                GameObject.Find("StatsManager").GetComponent<statsManager>().StartRecording();
                _Flags.SaveConfig();
                // Here beh is yes, so this passes true. The no branch passes false.
                GameObject.Find("SlotController").GetComponent<slotManager>().HideConfirmPannel(this.beh == YesNo.yes);
                break;
            case YesNo.no:
                GameObject.Find("SlotController").GetComponent<slotManager>().HideConfirmPannel(this.beh == YesNo.yes);
                break;
                
            case YesNo.yesreset:
                GetComponent<TextMesh>().color = Color.white;
                StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
                // The one-second wait lets the loading screen appear before the level reloads.
                yield return new WaitForSeconds(1f);
                //do the actual restart

                Application.LoadLevel(Application.loadedLevelName);
                GameObject.Find("SlotController").GetComponent<slotManager>().HideConfirmPannel(this.beh == YesNo.yes);
                break;
                
           case YesNo.yesborrar:
                // The flag is true for yesborrar and false for noborrar.
                StartCoroutine(GameObject.Find("SlotController").GetComponent<slotManager>().HideDeletePannel(this.beh == YesNo.yesborrar));
                GameObject.Find("camera").GetComponent<camera>().ShowAviso(LangManager.gameDeleted, -1);
                break;
                
           case YesNo.noborrar:
                 StartCoroutine(GameObject.Find("SlotController").GetComponent<slotManager>().HideDeletePannel(this.beh == YesNo.yesborrar));
                break;

            case YesNo.yesQuit:
                StartCoroutine(GameObject.Find("actionTravelSalir").GetComponent<actionSalir>().SiSalir());
               
                break;
            case YesNo.noQuit:
                GameObject.Find("actionTravelSalir").GetComponent<actionSalir>().NoSalir();
              
                break;

        }
        // Every branch reaches this line, so the text ends white whatever the choice.
        GetComponent<TextMesh>().color = Color.white;
    }

    public virtual void Main()
    {
    }
}
