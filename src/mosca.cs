/*
 * Every 45 seconds, and with no end, sends FollowSpline to this object's components so the fly
 * runs its route. The first send comes after 45 seconds.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class mosca : MonoBehaviour
{
public GameObject route;

public virtual void  Start ()
{
	StartCoroutine (FollowPath());
}

public virtual IEnumerator  FollowPath ()
{
	while(true)
	{
		print (" ************************** 1");
		yield return new WaitForSeconds(45);
		gameObject.SendMessage ("FollowSpline");
		print (" ************************** 2");
	}
}
}
