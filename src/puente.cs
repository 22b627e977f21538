/*
 * Fades this object's material alpha every frame by a tenth of the remaining gap: toward 0 in
 * "off", toward 1 in "on" and "power". Power() gives a brief flash that falls back to "off" once
 * alpha passes 0.95, and "off" moves to "on" when miniGameFloresTerminado becomes "true"; nothing
 * here leaves "on".
 */
using UnityEngine;

public class puente : MonoBehaviour
{
    private string state = "off";

    // Use this for initialization
    public virtual void Start()
    {
        if (_Flags.GetFlagValue("miniGameFloresTerminado") == "true") state = "on";
        else
        {
            // Starts at alpha 0, so the object is seen only during Power flashes until the flag is
            // set.
            Color tmp = renderer.material.color;
		    tmp.a = 0;
		    renderer.material.color = tmp;
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
        float tmpAlpha;
        Color tmp;
        switch (state)
        {
            case "off":
                // Example: alpha 0.5 becomes 0.45, then 0.405; it nears 0 without reaching it.
                tmpAlpha = renderer.material.color.a + (0 - renderer.material.color.a)/10;
                tmp = renderer.material.color; 
                tmp.a = tmpAlpha;
                renderer.material.color = tmp;
                if (_Flags.GetFlagValue("miniGameFloresTerminado") == "true") state = "on";
                break;
            
            case "on":
                tmpAlpha = renderer.material.color.a + (1 - renderer.material.color.a)/10;
                tmp = renderer.material.color; 
                tmp.a = tmpAlpha;
                renderer.material.color = tmp;
                break;
            
            case "power":
                tmpAlpha = renderer.material.color.a + (1 - renderer.material.color.a)/10;
                tmp = renderer.material.color; 
                tmp.a = tmpAlpha;
                renderer.material.color = tmp;
                if (renderer.material.color.a > 0.95f) state = "off";
                break;
        }
    }

    public virtual void Power()
    {
        state = "power";
    }
}
