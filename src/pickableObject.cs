using UnityEngine;
using System.Collections;

/// <summary>
/// The animated props of objects that are taken and left (AnimsObjetos, the mirrors): one animation
/// per index, each with a clip for taking it (animCoger) and one for leaving it (animDejar). The
/// status is the index of the prop that was last left or selected, -1 when none is out.
/// </summary>
[System.Serializable]
public class pickableObject : MonoBehaviour
{
	public animation[] objetos;
	public string animCoger = "coger";
	public string animDejar = "dejar";

	private int status = -1;

	/// <summary>
	/// Plays prop n's take clip at once; the prop is no longer out.
	/// </summary>
	public virtual void Take(int n)
	{
		objetos[n].Play(animCoger);
		if (status == n)
			status = -1;
	}

	/// <summary>
	/// Hides prop n straight away.
	/// </summary>
	public virtual void Hide(int n)
	{
		objetos[n].StopAndHide(true);
		if (status == n)
			status = -1;
	}

	/// <summary>
	/// Shows prop n alone on its first clip and hides the others; -1 hides them all.
	/// </summary>
	public virtual void Select(int n)
	{
		for (int i = 0; i < objetos.Length; i++)
		{
			if (i == n)
				objetos[i].Play(0);
			else
				objetos[i].StopAndHide(true);
		}
		status = n;
	}

	public virtual int GetStatus()
	{
		return status;
	}

	/// <summary>
	/// Plays prop n's leave clip; once it has played the prop stays out on its last frame.
	/// </summary>
	public virtual IEnumerator Leave(int n)
	{
		objetos[n].Play(animDejar);
		yield return new WaitForSeconds(objetos[n].GetAnimationDuration());
		status = n;
	}

	/// <summary>
	/// The take that waits: plays prop n's take clip to its end and then hides the prop.
	/// </summary>
	public virtual IEnumerator OldTake(int n)
	{
		if (status == n)
			status = -1;
		objetos[n].Play(animCoger);
		yield return new WaitForSeconds(objetos[n].GetAnimationDuration());
		objetos[n].StopAndHide(true);
	}

	/// <summary>
	/// Plays the clip anim on prop n whatever its state and stops it after time seconds, leaving
	/// its last frame on screen.
	/// </summary>
	public virtual IEnumerator ForcePlayAnim(int n, string anim, float time)
	{
		objetos[n].Play(anim);
		yield return new WaitForSeconds(time);
		objetos[n].Stop(true);
	}
}
