/*
 * Plays the "toca" animation on the arm and the harp together with the melody, then stops both
 * after 2.5 s. playSong is a coroutine and must be started with StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class psi_arpa : MonoBehaviour
{
	public AudioClip melodia;
	public GameObject brazo;
	public GameObject arpa;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual IEnumerator playSong ()
	{
		brazo.SendMessage("Play","toca");
		arpa.SendMessage("Play","toca");
		fxPlayer.Play(melodia, transform);
		yield return new WaitForSeconds(2.5f);
		brazo.SendMessage("Stop",true);
		arpa.SendMessage("Stop",true);
	}

	public virtual void Main ()
	{
	}

}
