/*
 * Plays random animations on ani through SendMessage, rerolling the clip after each timer runs
 * out.
 */
using UnityEngine;

[System.Serializable]
public class buitre_atrezo : MonoBehaviour {
public Transform ani;
private animation sani;
public float time;
public float timeDuration;
	public void Start () {
		// The int overload gives a whole number of seconds from 1 to 9.
		timeDuration = Random.Range(1,10);
		SetAnim();
	}
	
	public void Update () {
		if (time < timeDuration)
			time+=Time.deltaTime;
		else
		{
			// Later waits are whole seconds from 2 to 5, and "aleteo" has a 25% chance.
			timeDuration = Random.Range(2,6);
			time=0;
			if(Random.Range(0,100)<25)
				{ani.SendMessage("Play","aleteo");}
			else
				{ani.SendMessage("Play","espera");}
		}
	}
	public void SetAnim ()
	{
		// At start there is a 75% chance of "stop". Otherwise it picks "aleteo" at 25% or
		// "espera".
		if(Random.Range(0,100)<25)
		{
			if(Random.Range(0,100)<25)
				{ani.SendMessage("Play","aleteo");}
			else
				{ani.SendMessage("Play","espera");}
		}
		else
		{
			ani.SendMessage("Play","stop");
		}
	}
}
