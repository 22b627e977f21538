/*
 * Keeps play time and progress for four save slots, loaded from config at start and kept across
 * scene loads. Slot 3 is the active slot: StartNewGame and StartRecording select it, and Update
 * adds frame time to it while recording. Progress comes from a string of '0'/'1' flags stored per
 * slot, each weighted by position and summed to a percentage.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class statsManager : MonoBehaviour
{
    public float[] gameTime;
    public bool recording = false;
    public float[] progreso;
    public int actualSlot = 3;

    public virtual void Start()
    {
        DontDestroyOnLoad(gameObject);
        gameTime = new float[4];
        progreso = new float[4];
        
        // Keys are "gameTime0" to "gameTime3" and "progreso0" to "progreso3".
        for (int i = 0; i < 4; i++)
        {
            gameTime[i] = UnityBuiltins.parseFloat(_Flags.GetConfigStatus(RuntimeServices.op_Addition("gameTime", i)));
            progreso[i] = UnityBuiltins.parseFloat(_Flags.GetConfigStatus(RuntimeServices.op_Addition("progreso", i)));
        }
    }
    public virtual void Update()
    {
        if (recording)
        {
            gameTime[actualSlot] = gameTime[actualSlot] + Time.deltaTime;
        }
    }
    public virtual void StartNewGame()
    {
        recording = false;
        _Flags.StartNewGame();
        ResetSlot(3);
        actualSlot = 3;
        recording = true;
    }
    public virtual void ResetSlot(int slot)
    {
        gameTime[slot] = 0;
        progreso[slot] = 0;
    }
    public virtual void StartRecording()
    {
        actualSlot = 3;
        recording = true;
    }
    public virtual void StopRecording()
    {
        recording = false;
    }
    public virtual void AnyadirProgreso(float _val)
    {
        progreso[actualSlot] = progreso[actualSlot] + _val;
        progreso[actualSlot] = Mathf.Clamp(progreso[actualSlot], 0, 100);
    }
    public virtual string GetTiempoJuego(int _id)
    {
        // Example: 3725 s gives 1 hour, 125 % 60... that is 3725 % 3600 = 125, 125 / 60 floored is
        // 2, 125 % 60 is 5, so "01:02:05".
        string horas = Mathf.Floor(gameTime[_id] / 3600).ToString("00");
        string minutos = Mathf.Floor(gameTime[_id] % 3600 / 60).ToString("00");
        string segundos = Mathf.Floor(gameTime[_id] % 3600 % 60).ToString("00");
        return horas + ":" + minutos + ":" + segundos;
    }
    public virtual string GetProgreso(int _id)
    {
        // Whole-number percent with at least two digits, such as "07%" or "100%".
        return progreso[_id].ToString("00") + "%";
    }
    public virtual void SetStats(int _slot, float _time, float _prog)
    {
        gameTime[_slot] = _time;
        progreso[_slot] = _prog;
    }
    public virtual void SaveAll(int _slot)
    {
        _Flags.SetConfigStatus(RuntimeServices.op_Addition("gameTime", _slot), RuntimeServices.op_Addition(string.Empty, gameTime[_slot]));
        _Flags.SetConfigStatus(RuntimeServices.op_Addition("progreso", _slot), RuntimeServices.op_Addition(string.Empty, progreso[_slot]));
        // Progress is recomputed from the flags right after saving, which overwrites the value
        // stored on the line above.
        RecalcProgress(_slot);
    }
    public virtual void SetProgressFlag(int _id)
    {
        string flags = _Flags.GetConfigStatus(RuntimeServices.op_Addition("flagsProgreso", actualSlot));
        if (flags == null || flags == string.Empty)
        {
            // Default of 38 zero flags; _id must lie within the string.
            flags = "00000000000000000000000000000000000000";
        }
        // Remove then Insert replaces the character at _id with '1'.
        flags = flags.Remove(_id, 1);
        flags = flags.Insert(_id, "1");
        _Flags.SetConfigStatus(RuntimeServices.op_Addition("flagsProgreso", actualSlot), flags);
        // The score is recomputed for slot 3.
        RecalcProgress(3);
    }
    public virtual void RecalcProgress(int _slot)
    {
        string flags = _Flags.GetConfigStatus(RuntimeServices.op_Addition("flagsProgreso", _slot));
        int total = 0;
        if (flags != null && flags != string.Empty)
        {
            for (int i = 0; i < flags.Length; i++)
            {
                if (i < 15)
                {
                    // Subtracting 48, the code of '0', turns '0' and '1' into 0 and 1.
                    total += 1 * (UnityBuiltins.parseInt((int) flags[i]) - 48);
                }
                else if (i < 17)
                {
                    total += 1 * (UnityBuiltins.parseInt((int) flags[i]) - 48);
                }
                else if (i < 22)
                {
                    total += 1 * (UnityBuiltins.parseInt((int) flags[i]) - 48);
                }
                else if (i < 25)
                {
                    // Weights: flags 0-21 count 1 each, 22-24 count 6 and 25 on count 5, so a full
                    // 38-flag string sums to 22 + 18 + 65 = 105.
                    total += 6 * (UnityBuiltins.parseInt((int) flags[i]) - 48);
                }
                else
                {
                    total += 5 * (UnityBuiltins.parseInt((int) flags[i]) - 48);
                }
            }
        }
        // The clamp caps that 105 at 100.
        total = (int) Mathf.Clamp(total, 0, 100f);
        progreso[_slot] = total;
        _Flags.SetConfigStatus(RuntimeServices.op_Addition("progreso", _slot), RuntimeServices.op_Addition(string.Empty, progreso[_slot]));
    }
    public virtual void Main()
    {
    }
}
