/*
 * Tints this object's material with newColor at start when the forceRoomColor flag reads "true".
 */
using UnityEngine;
 
[System.Serializable]
public class forceColor : MonoBehaviour
{
public Color newColor;

public virtual void  Start ()
{
	if(_Flags.GetFlagValue("forceRoomColor") == "true") ForceColor();
}

public virtual void  ForceColor ()
{
	renderer.material.color = newColor;
}
}
