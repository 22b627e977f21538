/*
 * Plays one-off and looping animations on separate animation objects, switching the general
 * animations to extern first. PlayEspecificAnimation freezes Alice, runs a sequence placed at
 * Alice's position plus an offset, and after the given time hides it and unfreezes her.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AliceLocalAnims : MonoBehaviour
{
	public animation[] animations;
	public AliceGenAnims aliceAnims;
	Vector3 aliceOffset;

	public AliceLocalAnims() {
		// The same offset AnimationSecuence uses when repositioning.
		aliceOffset = new Vector3(-250, 404, 0);
	}

	public void  Start ()   {
		Invoke("Initialize",0.1f);	
	}

	public virtual void   Initialize () {
		for (int i = 0, count = animations.Length; i < count; i++) {
			animations[i].StopAndHide(true);
		}
	}

	public virtual float GetAnimationTime(int animId, int secuenceId) {
		// The sum of the sequence's clip durations, fit to pass as time to PlayEspecificAnimation.
		float time = animations[animId].GetComponent<AnimationSecuence>().GetSecuenceTime(secuenceId);
		return time;
	}

	public virtual void   PlayEspecificAnimation(int animId, int secuenceId, float time) {
		aliceAnims.GetComponent<Alice>().Freeze();
		StartCoroutine(PlayEspecificAnimation(animId, secuenceId, time, true));
	}

	public virtual IEnumerator PlayEspecificAnimation(int animId, int secuenceId, float time, bool repos)
	{        
		aliceAnims.CambiarEstado(aliceFSB.@extern);
		AnimationSecuence _animSecuence = animations[animId].GetComponent<AnimationSecuence>();
		StartCoroutine(_animSecuence.PlayAnimSecuence(secuenceId, repos));
		yield return new WaitForSeconds(time);
		animations[animId].StopAndHide(true);
		aliceAnims.GetComponent<Alice>().UnFreeze();
		yield break;
	}

	public virtual void   PlayLoopAnimation(int animId, string animName, bool repos) {
		// Repositions only when repos is set. Nothing freezes Alice here, and the clip keeps
		// running until StopAll or StopLoop.
		if (repos) 
			animations[animId].transform.position = aliceAnims.transform.position + aliceOffset;
		aliceAnims.CambiarEstado(aliceFSB.@extern);
		animations[animId].Play(animName);
	}

	public virtual void   StopAll () {
		for (int i = 0; i < animations.Length; i++) {
			animations[i].StopAndHide(true);
		}
	}

	public virtual void   StopLoop () {
		Initialize();
	}
}
