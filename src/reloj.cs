/*
 * Runs a sprite countdown with particles. StartReloj picks 60 s in timed mode or 6 s otherwise,
 * and resets the sprites. In timed mode it schedules EndTime at the full time and the first
 * StartFadingSprite after startDelayTime; each fade step then schedules the next. EndTime,
 * GameSolved, StopAll and SetStop cancel those pending Invoke calls in different combinations.
 * TimeEnded reports whether EndTime has run.
 */
using UnityEngine;

[System.Serializable]
public class reloj : MonoBehaviour
{
	
	public SpriteRenderer[] spritesUp;
	public SpriteRenderer[] spritesDown;
	private float time;
	public float startDelayTime;
	public int actSprite;
	private float realTime;
	
	public ParticleSystem[] particleSystems;
	
	private bool timeMode;
	private bool ended;
	private bool stopped;
	
	public reloj()
	{
		time = 10f;
		startDelayTime = 2;
	}
	
	public virtual void StartReloj(bool mode)
	{
		stopped = false;

		if (mode)
			time = 60f;
		else
			time = 6f;

		print("RELOJ CON TIEMPO : " + time);
		timeMode = mode;
		InitSprites(mode);
		// This is set after InitSprites, so the first fade step lands on index 0 whatever
		// InitSprites left in actSprite.
		actSprite = -1;
		// The fade steps share the time left after the delay. With 60 s, a delay of 2 and five
		// upper sprites, each step lasts 58 / 5 = 11.6 s.
		realTime = time - startDelayTime;
		ended = false;
		if (mode)
		{
			Invoke("EndTime", time);
			Invoke("StartFadingSprite", startDelayTime);
		}
		
		foreach (ParticleSystem part in particleSystems)
		{
			part.Play();
		}
	}
	
	public virtual void EndTime()
	{
		//Reached end of the time
		print("END TIME ");
		
		foreach (ParticleSystem part in particleSystems)
		{
			part.Stop();
			part.Clear();
		}
		// Stops any fade step still queued once time is up.
		CancelInvoke("StartFadingSprite");
		ended = true;
	}
	
	public virtual bool TimeEnded()
	{
		return ended;
	}
	
	public virtual void InitSprites(bool mode)
	{
		print("INIT SPRITES : " + mode);
		
		foreach (SpriteRenderer renderer in spritesDown)
		{
			renderer.GetComponent<DTween>().Alpha(0, 0, 0.1f, CurveType.linear);
		}
		
		if (!mode)
		{
			foreach (SpriteRenderer renderer in spritesUp)
			{
				renderer.GetComponent<DTween>().Alpha(0, 0, 0.1f, CurveType.linear);
			}
			// StartReloj overwrites this value with -1 right after the call, so it holds only when
			// InitSprites is called alone.
			actSprite = spritesUp.Length;
			spritesUp[spritesUp.Length - 1].GetComponent<DTween>().Alpha(0, 1, 0.1f, CurveType.linear);
		}
		else
		{
			foreach (SpriteRenderer renderer in spritesUp)
			{
				renderer.GetComponent<DTween>().Alpha(0, 1, 0.1f, CurveType.linear);
			}
			spritesUp[0].GetComponent<DTween>().Alpha(0, 1, 0.1f, CurveType.linear);
			actSprite = 0;
		}
		
		spritesDown[0].GetComponent<DTween>().Alpha(0, 0, 0.1f, CurveType.linear);
	}
	
	
	/// <summary>
	/// Ends the round early: EndTime stops and clears the particles and marks ended. The pending
	/// EndTime is then dropped so it does not fire later.
	/// </summary>
	public virtual void GameSolved()
	{
		EndTime();
		CancelInvoke("EndTime");
	}
	
	public virtual void StopAll()
	{
		CancelInvoke("EndTime");
		CancelInvoke("StartFadingSprite");
	}
	
	
	public virtual void StartFadingSprite()
	{
		if (stopped)
			return;
		
		float realSpriteTime = realTime / spritesUp.Length;
		
		// Hides the previous upper sprite at once before advancing. A value of -1 means no sprite
		// has been shown yet.
		if (actSprite >= 0)
			spritesUp[actSprite].GetComponent<DTween>().Alpha(0, 0, 0.1f, CurveType.linear);
		
		actSprite++;
		
		if (actSprite < spritesUp.Length)
		{
			print("FADING SPRITES WITH ID : " + actSprite);
			// The current upper sprite fades out while the lower sprite with the same index fades
			// in over one step. spritesDown therefore needs at least as many entries as spritesUp.
			spritesUp[actSprite].GetComponent<DTween>().Alpha(1, 0, realSpriteTime, CurveType.linear);
			spritesDown[actSprite].GetComponent<DTween>().Alpha(0, 1, realSpriteTime, CurveType.linear);
			
			// Only timed mode chains steps. After the last index nothing more is scheduled.
			if (timeMode)
				Invoke("StartFadingSprite", realSpriteTime);
		}
	}
	
	public virtual void SetStop()
	{
		// The stopped flag makes any step already queued return at once. Unlike EndTime, this
		// stops particles without clearing them and leaves ended unchanged.
		stopped = true;
		StopAll();
		foreach (ParticleSystem part in particleSystems)
		{
			part.Stop();
		}
	}
	
	public virtual void Main()
	{
	}
	
}
