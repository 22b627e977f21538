/*
 * Slides a pause panel vertically between a shown and a hidden height with DTween, playing a sound
 * on each move. Open acts as a toggle: when the panel is already showing it calls Close. Close
 * tweens from the current height, while Open always starts from the hidden height.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class panel_pause : MonoBehaviour
{
    public GameObject bg;
    private float init_y;
    private bool open = true;
    public AudioClip sonidosSacarMenu;
    private fxPlayer _fxPlayer;
    /// <summary>
    /// Target y values: -375 is shown and 1200 is hidden above.
    /// </summary>
    private float showPosY = -375f;
    private float hidePosY = 1200f;
    private float hideTime = 0.200f;
    public bool showing;
    public bool visible = true;

    public virtual void Start()
    {
        // The object must be named "_fxPlayer", or this lookup throws on start; without an fxPlayer
        // component _fxPlayer stays null.
        _fxPlayer = GameObject.Find("_fxPlayer").GetComponent<fxPlayer>();
        init_y = transform.position.y;
        Vector3 localPos = transform.localPosition;
        localPos.x = 0;
        transform.localPosition = localPos;
    }
    public virtual void Update()
    {
    }
    public virtual void Close()
    {
        showing = false;
        open = false;
        fxPlayer.Play(sonidosSacarMenu);
        // Closing takes 0.2 s from wherever the panel is, so a close during an opening tween
        // starts from the panel's current height.
        GetComponent<DTween>().PositionY(transform.position.y, hidePosY, hideTime, CurveType.quad);
    }
    public virtual void Open()
    {
        if (showing)
        {
            Close();
        }
        else
        {
            fxPlayer.Play(sonidosSacarMenu);
            showing = true;
            // Opening takes twice the hide time (0.4 s) from the hidden height.
            GetComponent<DTween>().PositionY(hidePosY, showPosY, 2 * hideTime, CurveType.smooth);
        }
    }
    public virtual bool IsVisible()
    {
        return showing;
    }
    public virtual void Main()
    {
    }
}
