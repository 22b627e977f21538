/*
 * Coroutines on Alice for scripted moments. One keeps the character frozen for one animation's
 * length. The other stops the mini-game timer, plays effect 1 and turns the character to 180 over
 * four seconds.
 */
using UnityEngine;
using System.Collections;

public partial class Alice : characterInGame
{
	public virtual IEnumerator superFreezeWithAnim ( float _seconds ) { 
		Freeze();
		// The wait equals the time reported for animation 1, sequence 0, so UnFreeze comes as that
		// playback ends.
		float animTime = especificAnimationManager.GetAnimationTime(1, 0);
		especificAnimationManager.PlayEspecificAnimation(1, 0, animTime);
		yield return new WaitForSeconds(animTime);
		UnFreeze();
		yield break;
	}

	public virtual IEnumerator superFreezeMiniGame ( float _seconds ) { 
		SetStopTimer(0);
		MSGStop();
		FreezeMiniGame();
		yield return new WaitForSeconds(1);
		PlayFX(1);
		yield return new WaitForSeconds(2);
		ForceOrientacion(180);
		yield return new WaitForSeconds(1);
		yield break;
	}
}
