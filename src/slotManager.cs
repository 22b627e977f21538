/*
 * Drives the save-slot menu. ShowSlots stores the mode (1 new, 0 load, 2 save) in PlayerPrefs and
 * swaps the main panel for the slots panel. BackFromSlots reverses the swap and clears the saving
 * flag. Panels are hidden by setting their x scale to 0 and shown by setting it back. The confirm
 * and delete panels share tempSlot, so the slot chosen in a Show call is the one acted on by the
 * matching Hide call.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class slotManager : MonoBehaviour
{
    public DTween mainPannel;
    public DTween slotsPannel;
    private float posUp = 1200f;
    private float posCenter = -375f;
    private float posDown = -1950f;
    public TextMesh _slotText;
    /// <summary>
    /// Main panel height before ShowSlots moved it, so BackFromSlots can slide it back to the same
    /// place.
    /// </summary>
    private float tPosMainPannel;
    public Transform confirmPanel;
    /// <summary>
    /// Slot picked in the last ShowConfirmPannel or ShowDeletePannel call.
    /// </summary>
    private int tempSlot;
    public Transform deletePanel;
    /// <summary>
    /// Set by Saving and cleared by BackFromSlots.
    /// </summary>
    private bool saving;
    public AudioClip[] fx;

    public virtual IEnumerator ShowSlots(int newGame)
    {
        // Any other value keeps the previous mode and title but still runs the slide below.
        if (newGame == 1)
        {
            PlayerPrefs.SetInt("newGameMode", 1);
            _slotText.text = LangManager.nueva;
        }
        else if (newGame == 0)
        {
            PlayerPrefs.SetInt("newGameMode", 0);
            _slotText.text = LangManager.cargar;
        }
        else if (newGame == 2)
        {
            PlayerPrefs.SetInt("newGameMode", 2);
            _slotText.text = LangManager.guardar;
        }
        Vector3 slotsScale = slotsPannel.transform.localScale;
        slotsScale.x = 1f;
        slotsPannel.transform.localScale = slotsScale;
        tPosMainPannel = mainPannel.transform.position.y;
        mainPannel.PositionY(tPosMainPannel, posUp, 1f, CurveType.smoother);
        slotsPannel.PositionY(posDown, posCenter, 1f, CurveType.smoother);
        // The main panel is collapsed only after its 1 s slide ends, so it stays visible while it
        // moves.
        yield return new WaitForSeconds(1f);
        Vector3 mainScale = mainPannel.transform.localScale;
        mainScale.x = 0;
        mainPannel.transform.localScale = mainScale;
    }
    public virtual IEnumerator BackFromSlots()
    {
        // Restores the main panel width: 1.5 in the "dormitorio" level, 1 elsewhere.
        if (Application.loadedLevelName == "dormitorio")
        {
            Vector3 mainScale = mainPannel.transform.localScale;
            mainScale.x = 1.5f;
            mainPannel.transform.localScale = mainScale;
        }
        else
        {
            Vector3 mainScale = mainPannel.transform.localScale;
            mainScale.x = 1f;
            mainPannel.transform.localScale = mainScale;
        }
        slotsPannel.PositionY(posCenter, posDown, 1f, CurveType.smoother);
        mainPannel.PositionY(posUp, tPosMainPannel, 1f, CurveType.smoother);
        yield return new WaitForSeconds(1f);
        Vector3 slotsScale = slotsPannel.transform.localScale;
        slotsScale.x = 0;
        slotsPannel.transform.localScale = slotsScale;
        saving = false;
    }
    public virtual void ShowConfirmPannel(int _tSlot)
    {
        Vector3 scale = confirmPanel.localScale;
        scale.x = 0.8f;
        confirmPanel.localScale = scale;
        tempSlot = _tSlot;
    }
    public virtual void HideConfirmPannel(bool accepted)
    {
        Vector3 scale = confirmPanel.localScale;
        scale.x = 0;
        confirmPanel.localScale = scale;
        if (accepted)
        {
            // Accepting starts a new game in tempSlot: it flags the new game, closes the menu,
            // saves the slot number as config, then resets that slot's stats and starts recording
            // time.
            _Flags.SetFlagValueNoSave("newGame", "true");
            StartCoroutine(GameObject.Find("Controller").GetComponent<controladorDormitorio>().QuitarMenu());
            // Stores the slot number as text, such as "2" for slot 2.
            _Flags.SetConfigStatus("actSlot", RuntimeServices.op_Addition(string.Empty, tempSlot));
            _Flags.SaveConfig();
            GameObject.Find("StatsManager").GetComponent<statsManager>().ResetSlot(tempSlot);
            GameObject.Find("StatsManager").GetComponent<statsManager>().StartRecording();
        }
    }
    public virtual void ShowDeletePannel(int _tSlot)
    {
        Vector3 scale = deletePanel.localScale;
        scale.x = 0.8f;
        deletePanel.localScale = scale;
        tempSlot = _tSlot;
    }
    public virtual IEnumerator HideDeletePannel(bool accepted)
    {
        if (accepted)
        {
            // The 1.5 s wait gives the delete coroutine time to run before the button is
            // refreshed; slot 0 maps to the object named "btn_slot_1".
            StartCoroutine(_Flags.DeleteSaveGame(tempSlot));
            yield return new WaitForSeconds(1.5f);
            GameObject.Find(RuntimeServices.op_Addition("btn_slot_", tempSlot + 1)).GetComponent<gameSlot>().UpdateData();
        }
        Vector3 scale = deletePanel.localScale;
        scale.x = 0;
        deletePanel.localScale = scale;
    }
    /// <summary>
    /// Test-and-set: the first call returns false and sets the flag, and later calls return true
    /// until BackFromSlots clears it.
    /// </summary>
    public virtual bool Saving()
    {
        bool result;
        if (saving)
        {
            result = true;
        }
        else
        {
            saving = true;
            result = false;
        }
        return result;
    }
    public virtual void PlayFX(int n)
    {
        // n must be a valid index into fx.
        audio.clip = fx[n];
        audio.Play();
    }
    public virtual IEnumerator PlayFX(int n, float t)
    {
        yield return new WaitForSeconds(t);
        audio.clip = fx[n];
        audio.Play();
    }
    public virtual void Main()
    {
    }
}
