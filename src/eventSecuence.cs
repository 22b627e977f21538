/*
 * Serializable pair of an event name, empty by default, and a time, 1.0 by default.
 */
using UnityEngine;


[System.Serializable]
public class eventSecuence {
 
    public string @event ="";
    public float time =1.0f;
 
}
