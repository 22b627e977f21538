/*
 * Drives an inventory item's pulsing glow and its click response. Start hides the glow, moves it
 * to z -5 and tints it blue one channel at a time, while Update fades its alpha each frame. The
 * MyOnMouseDown coroutine passes the item's name to the cursor, flattens the item, closes the
 * panel and restores its width a second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class inventoryObject : MonoBehaviour
{
    public GameObject panel;
    public GameObject glow;

    private float ang;

    // Use this for initialization
    public virtual void Start()
    {
        // The renderer stays off here, yet Update keeps setting alpha every frame.
        glow.renderer.enabled = false;

        Vector3 glowPosition = glow.transform.localPosition;
        glowPosition.z = -5;
        glow.transform.localPosition = glowPosition;
        Color color = glow.renderer.material.color;
        color.r = 0;
        glow.renderer.material.color = color;
        color = glow.renderer.material.color;
        color.g = 0.4f;
        glow.renderer.material.color = color;
        color = glow.renderer.material.color;
        color.b = 1f;
        glow.renderer.material.color = color;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // At t=1s ang is 180, cos is -1, so alpha is 0.
        ang += 180f * Time.deltaTime;
        // The glow alpha sweeps 0..1 at 180 degrees per second, so one full fade cycle takes two
        // seconds.
        float alpha = 0.5f + (Mathf.Cos(Mathf.Deg2Rad * ang) * 0.5f);
        Color color = glow.renderer.material.color;
        color.a = alpha;
        glow.renderer.material.color = color;
    }

    public virtual IEnumerator MyOnMouseDown()
    {
        GameObject cursorObject = GameObject.FindGameObjectWithTag("cursorPointer");
        cursorPointer sCursorPointer = cursorObject.GetComponent<cursorPointer>();
        sCursorPointer.SetCursor(transform.name);
        Vector3 scale = transform.localScale;
        // Zero width hides the item; it is later reset to 1, not its earlier value.
        scale.x = 0;
        transform.localScale = scale;
        panel.SendMessage("Close");
        yield return new WaitForSeconds(1f);
        scale = transform.localScale;
        scale.x = 1;
        transform.localScale = scale;
    }

    public virtual void Main() { }
}
