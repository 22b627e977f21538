/*
 * Press handler for a sprite button: MyOnMouseUp plays its sound, lowers the sprite 8 units, greys
 * it to half alpha and starts BotonPulsado(btnId) on the telefonoJuego of the object named
 * Telefono; RestoreScale undoes this 0.5 s later.
 */
using UnityEngine;

public class BotonTelefono : MonoBehaviour
{
    private float initPosY;
    public string btnId = "0";
    public AudioClip sound;
    private bool canbeClicked = true;
    private telefonoJuego telJuego;

	// Use this for initialization
    public virtual void Start ()
    {
        initPosY = transform.localPosition.y;
        telJuego = GameObject.Find("Telefono").GetComponent<telefonoJuego>();
    }

    public virtual void MyOnMouseUp()
    {
        // Presses are rejected until RestoreScale reopens the flag, so btnId is sent at most once
        // per 0.5 s.
        if (!canbeClicked) return;
        canbeClicked = false;
        fxPlayer.Play(sound);
        Invoke("RestoreScale", 0.5f);
        
        var pos = transform.localPosition;
        pos.y -= 8;
        transform.localPosition = pos;
        GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        
        StartCoroutine(telJuego.BotonPulsado(btnId));
    }
    
    public virtual void RestoreScale()
    {
        canbeClicked = true;
        var pos = transform.localPosition;
        pos.y = initPosY;
        transform.localPosition = pos;
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }
}
