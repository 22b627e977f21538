using UnityEngine;
using System.Collections;

/// <summary>
/// A character the player moves: what it does when told to talk, use an item, refuse or go
/// through a mirror.
/// </summary>
[System.Serializable]
public abstract class characterInGame : MonoBehaviour
{
	public abstract IEnumerator ParseTalk();
	public abstract void TalkIt();
	public abstract IEnumerator ParseUse();
	public abstract IEnumerator useIt();
	public abstract IEnumerator SayNO();
	public abstract IEnumerator SayNODelayed(float _inTime);
	public abstract IEnumerator ParseEspejo();
}
