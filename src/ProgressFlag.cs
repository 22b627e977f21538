/*
 * Sets progress flag progId on the StatsManager object's statsManager once, when the component
 * starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ProgressFlag : MonoBehaviour
{
	public int progId;

	public void Start ()
	{
		GameObject.Find ("StatsManager").GetComponent<statsManager>().SetProgressFlag(this.progId);
	}
}
