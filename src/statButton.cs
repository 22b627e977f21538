/*
 * Fills this object's TextMesh with either the play time or the progress of save slot id, read
 * from the StatsManager object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public enum _tipo{tiempo,progreso};

[Serializable]
public class statButton : MonoBehaviour
{
    public int id;
    public _tipo tipo;
    public statsManager statsM;

    public virtual void Start()
    {
        statsM = GameObject.Find("StatsManager").GetComponent<statsManager>();
        UpdateStats();
    }
    public virtual void UpdateStats()
    {
        // Repeats the lookup until a statsManager is found.
        while (statsM == null)
        {
            statsM = GameObject.Find("StatsManager").GetComponent<statsManager>();
        }
        if (tipo == _tipo.tiempo)
        {
            GetComponent<TextMesh>().text = statsM.GetTiempoJuego(id);
        }
        else if (tipo == _tipo.progreso)
        {
            GetComponent<TextMesh>().text = statsM.GetProgreso(id);
        }
    }
    public virtual void Main()
    {
    }
}
