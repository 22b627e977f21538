/*
 * Keeps the maze run state in static fields so it survives loading each maze scene; the candle
 * reads the timer and total from here. On every maze scene load, Start resets everything when the
 * scene is laberinto1, then scores the exit just taken and sets the music volume from the streak
 * of correct screens.
 */
using UnityEngine;

using System;



[Serializable]
public class laberintoManager : MonoBehaviour {
    [NonSerialized]
    public static float laberintoCandleTime = 0.0f;
    [NonSerialized]
    public static float laberintoCandleTotalTime = 90.0f;
    [NonSerialized]
    public static int laberintoTotalPantallas = 10;
    [NonSerialized]
    public static string laberintoEntrada = "laberinto1";
    [NonSerialized]
    public static string laberintoSalidaCorrecta = "laberinto3";
    [NonSerialized]
    public static int laberintoPantallasMal = 0;
    [NonSerialized]
    public static int laberintoPantallasBien = 0;
    [NonSerialized]
    public static int laberintoSalidaErronea = 0;

    public virtual void Start() {
        transform.position = new Vector3(0, 0, 0);
        if (Application.loadedLevelName == "laberinto1") Reset();
        // -1 marks a wrong exit: the streak drops to 0 and the miss count grows. +1 extends the
        // streak, and 0 changes nothing.
        if (laberintoSalidaErronea == -1) {
            laberintoPantallasBien = 0;
            laberintoPantallasMal += 1;
            print("Salida erronea");
        }
        if (laberintoSalidaErronea == +1) {
            laberintoPantallasBien += 1;
            print("Salida correcta");
        }
        print("Bien " + laberintoPantallasBien);
        print("Mal " + laberintoPantallasMal);
        // Volume doubles with each correct screen in a row, from 0.06 up to 1.0 at four; at five
        // or more the volume is left as it was.
        if (laberintoPantallasBien == 0) audio.volume = 0.06f;
        else if (laberintoPantallasBien == 1) audio.volume = 0.12f;
        else if (laberintoPantallasBien == 2) audio.volume = 0.24f;
        else if (laberintoPantallasBien == 3) audio.volume = 0.48f;
        else if (laberintoPantallasBien == 4) audio.volume = 1.00f;
        audio.Play();
    }

    public static void Reset() {
        laberintoCandleTotalTime = 90.0f;
        laberintoCandleTime = 0.0f;
        laberintoPantallasMal = 0;
        laberintoPantallasBien = 0;
        laberintoTotalPantallas = 10;
        laberintoEntrada = "laberinto1";
        laberintoSalidaCorrecta = "laberinto3";
        laberintoSalidaErronea = 0;
    }
}
