/*
 * Plays and times clip sequences for one animation object. Each entry of secuences is a
 * comma-separated list of clip indices for animController.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimationSecuence : MonoBehaviour
{
	public string[] secuences;
	public animation animController;
	public Alice alice;
	Vector3 aliceOffset;

	public AnimationSecuence() {
		aliceOffset = new Vector3(-250, 404, 0);
	}

	public void Start ()   {
		if (animController == null) {
			animController = gameObject.GetComponent<animation>();
		}
		if (animController == null) {
			print("CONTROLADOR DE ANIMACION NO ENCONTRADO ");
		}
	}

	public virtual float GetSecuenceTime ( int secId ) {
		float totalTime = 0;
		if (secId < secuences.Length) {
			// For "3,4" the total is the duration of clip 3 plus that of clip 4. An out-of-range
			// secId gives 0, and a non-numeric item makes Int32.Parse throw.
			string[] secSplit = secuences[secId].Split(new char[]{","[0]});
			for (int i = 0; i < secSplit.Length; i++) {
				totalTime += animController.GetAnimationDuration(System.Int32.Parse(secSplit[i]));
			}
		}
		return(totalTime);
	}

	public virtual IEnumerator PlayAnimSecuence ( int secId, bool repos )
	{
		if (secId < secuences.Length)
		{
			string[] secuence = secuences[secId].Split(new char[]{","[0]});
			int i = 0;
			while (i < secuence.Length)
			{
				if (repos) 
					transform.position = alice.transform.position + aliceOffset;
				animController.Play(System.Int32.Parse(secuence[i]));
				// Waits the length animController reports for the clip just started.
				yield return new WaitForSeconds(animController.GetAnimationDuration());
				i++;
			}
			yield break;
		}
		print("ERROR : SECUENCIA NO ENCONTRADA");
	}

}
