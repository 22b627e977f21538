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
        // The glow starts hidden even though Update keeps pulsing its alpha.
        glow.renderer.enabled = false;

        int num = -5;
        Vector3 vector = glow.transform.localPosition;
        float num2;
        float single = vector.z = num2 = num;
        // Writing the copy back is required, because localPosition returns a struct copy.
        Vector3 vector1 = glow.transform.localPosition = vector;
        int num1 = 0;
        Color color = glow.renderer.material.color;
        float single1 = color.r = (float) num1;
        glow.renderer.material.color = color;
        float single2 = 0.4f;
        Color color1 = glow.renderer.material.color;
        float single3 = color1.g = single2;
        glow.renderer.material.color = color1;
        float single4 = 1f;
        Color color2 = glow.renderer.material.color;
        float single5 = color2.b = single4;
        glow.renderer.material.color = color2;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        ang += 180f * Time.deltaTime;
        // The glow alpha sweeps 0..1 at 180 degrees per second, so one full fade cycle takes two
        // seconds; 0.0174532924 converts degrees to radians.
        float single = 0.5f + (Mathf.Cos(0.0174532924f * ang) * 0.5f);
        Color color = glow.renderer.material.color;
        float single1 = color.a = single;
        glow.renderer.material.color = color;
    }

    /// <summary>
    /// Must be started as a coroutine; a plain call only creates the iterator and runs none of it.
    /// </summary>
    public virtual IEnumerator MyOnMouseDown()
    {
        GameObject gameObject = GameObject.FindGameObjectWithTag("cursorPointer");
        cursorPointer script = gameObject.GetComponent("cursorPointer") as cursorPointer;
        script.SetCursor(transform.name);
        int num = 0;
        Vector3 vector = transform.localScale;
        // Hiding by zeroing x scale keeps the object active, so this coroutine can still finish
        // and restore it.
        float single = vector.x = (float)num;
        Vector3 vector1 = transform.localScale = vector;
        panel.SendMessage("Close");
        yield return new WaitForSeconds(1f);
        int num1 = 1;
        Vector3 vector2 = transform.localScale;
        float single1 = vector2.x = (float) num1;
        Vector3 vector3 = transform.localScale = vector2;
    }

    public virtual void Main() { }
}
