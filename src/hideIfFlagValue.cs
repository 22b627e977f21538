/*
 * Hides its object by setting y to 1000000 and shows it by restoring the y it had at Start. Each
 * frame, Update compares flags read through _Flags.GetFlagValue with comma-separated inspector
 * values. In igual mode the object is hidden only while every named flag equals its value; the
 * other modes compare only the first pair, as integers.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public enum CompareType{igual,mayor,menor,no_igual};

[Serializable]
public class hideIfFlagValue : MonoBehaviour
{
    /// <summary>
    /// Paired by position with flagValue after splitting on commas, e.g. "a,b" with "1,2". Igual
    /// mode needs at least as many values as names.
    /// </summary>
    public string flagName;
    public string flagValue;
    private float yPos;
    private string[] names;
    private string[] values;
    public CompareType  compareType = CompareType.igual;
    /// <summary>
    /// Set to 1 while shown, so later shown frames return without rewriting the position. It starts
    /// at 0, so the first shown frame restores yPos.
    /// </summary>
    private float aLaVista;
    public virtual void Start () //UnityScript lifecycle function
    {
        yPos = transform.position.y;
        names = flagName.Split(',');
        values = flagValue.Split(',');
    }
	
	public virtual void Update () //UnityScript lifecycle function
    {
      
        if (compareType == CompareType.igual) {
            for (int i = 0; i < names.Length; i++) {
                if (_Flags.GetFlagValue(names[i]) != values[i]) {
                    
                    if(aLaVista==1) return;
                    aLaVista=1;
                    transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
                    return;
                }
               
            }
        } else {
            int vInt = UnityBuiltins.parseInt(values[0]); int fInt = UnityBuiltins.parseInt(_Flags.GetFlagValue(names[0]));
            if(compareType == CompareType.mayor) {
                // Shown while the flag is at most the value, hidden once it is greater; with value
                // 3, a flag of 4 hides the object.
                if(fInt <= vInt) {
                    if(aLaVista==1) return;
                    aLaVista=1;
                    transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
                    return;
                }
            }  else if(compareType == CompareType.menor) {
                if(fInt >= vInt) {
                    if(aLaVista==1) return;
                    aLaVista=1;
                    transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
                    return;
                }
            }  else if(compareType == CompareType.no_igual) {
                if(fInt == vInt) { 
                    if(aLaVista==1) return;
                    aLaVista=1;
                    transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
                    return;
                }
            }
        }
        aLaVista=0;
        transform.position = new Vector3(transform.position.x, 1000000, transform.position.z);
    }


	public virtual void Main()
	{
	}

}
