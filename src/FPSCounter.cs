/*
 * Each frame, rewrites the attached TextMesh with the time and percentage values that
 * _Flags.GetConfigStatus returns for keys gameTime0 to gameTime3 and progreso0 to progreso3,
 * labelling the last pair ACTUAL. The object survives scene loads.
 */
using System;
using UnityEngine;

public class fpsCounter : MonoBehaviour
{
	private TextMesh _tMesh;

	private int count;

	private float acc;

	public fpsCounter()
	{
	}

	public void Start()
	{
		// Update uses this reference without a check, so the object needs a TextMesh component.
		_tMesh = GetComponent<TextMesh>();
		count = 0;
		DontDestroyOnLoad(transform.gameObject);
	}

	public void Update()
	{
		_tMesh.text = " 1 :: TIME : " + _Flags.GetConfigStatus("gameTime0") + " % : " + _Flags.GetConfigStatus("progreso0") + " //  2 :: TIME : " + _Flags.GetConfigStatus("gameTime1") + " % : " + _Flags.GetConfigStatus("progreso1") + " //  3 :: TIME : " + _Flags.GetConfigStatus("gameTime2") + " % : " + _Flags.GetConfigStatus("progreso2") + " //  ACTUAL :: TIME : " + _Flags.GetConfigStatus("gameTime3") + " % : " + _Flags.GetConfigStatus("progreso3");
	}

	public void Main()
	{
	}
}
