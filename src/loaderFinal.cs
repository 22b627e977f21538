/*
 * Start sets two conversation flags, makes the overlay transparent and keeps it across scene
 * loads. final_manager calls Hide when the final scene starts; Show fades in, waits two seconds,
 * then loads the final scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
[Serializable]
public class loaderFinal : MonoBehaviour
{
	public virtual void Start()
	{
		_Flags.SetConversationFlag(TalkerId.Pereza, 7, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 39, 1);
		GetComponent<DTween>().Alpha(1f, 0f, 0f, CurveType.smooth);
		DontDestroyOnLoad(gameObject);
	}

	public virtual IEnumerator Show()
	{
		GetComponent<DTween>().Alpha(0f, 1f, 1f, CurveType.smooth);
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("final");
	}

	public virtual void Hide()
	{
		GetComponent<DTween>().Alpha(1f, 0f, 0.1f, CurveType.smooth);
	}

	public virtual void Main()
	{
	}
}
