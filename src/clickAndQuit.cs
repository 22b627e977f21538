/*
 * Ends the application when MyOnMouseUp is called; Start and Update do nothing.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class clickAndQuit : MonoBehaviour
{
	public virtual void Start () //UnityScript lifecycle function
    {

    }
	
	public virtual void Update ()
    {
        
    }
	
	public virtual void MyOnMouseUp()
	{
		Application.Quit();
	}
	


	public virtual void Main()
	{
	}

}
