/*
 * Follows sAlice with an eased camera clamped to scroll bounds. First it makes the fade texture
 * transparent and creates a music manager only when none tagged MusicManager exists yet. Following
 * runs only after Start has set state and while follow is true.
 */
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class fakedCamera : MonoBehaviour
{
	public GameObject fadeTex;
	private float fade = 1f;
	public float fadevel = 25f;
	public GameObject inventory;
	public Vector2 scrollMin;
	public Vector2 scrollMax;
	public float scrollVel = 100f;
	public GameObject sAlice;
	public bool follow = true;
	public Camera tvCamera;
	public GameObject musicManager;
	
	private bool state;
	
	public virtual void Start()
	{
		GameObject existingMusicManager = GameObject.FindGameObjectWithTag("MusicManager");
		Color fadeColor = fadeTex.renderer.material.color;
		fadeColor.a = 0f;
		fadeTex.renderer.material.color = fadeColor;
		// A new music manager is created only when the search finds none.
		if (existingMusicManager == null)
		{
			UnityEngine.Object.Instantiate(musicManager);
		}
		fadeTex.renderer.enabled = true;
		FadeIn();
		state = true;
	}
	
	public virtual void Update()
	{
		if (state)
		{
			if (follow)
			{
				if (sAlice)
				{
					float targetX = sAlice.transform.position.x;
					float targetY = sAlice.transform.position.y + 200f;
					float clampedX = Mathf.Clamp(targetX, scrollMin.x, scrollMax.x);
					float clampedY = Mathf.Clamp(targetY, scrollMin.y, scrollMax.y);
					// Each frame moves 1/scrollVel of the remaining distance. With scrollVel 100
					// and a target 200 units away the camera moves 2 units, so it eases in without
					// ever quite arriving. The target sits 200 units above sAlice and is clamped
					// to scrollMin and scrollMax first.
					float newX = transform.position.x + ((clampedX - transform.position.x) / scrollVel);
					Vector3 position = transform.position;
					position.x = newX;
					transform.position = position;
					float newY = transform.position.y + ((clampedY - transform.position.y) / scrollVel);
					position = transform.position;
					position.y = newY;
					transform.position = position;
				}
			}
		}
	}
	
	public virtual void FadeIn()
	{
		fade = 0f;
	}
	
	public virtual void FadeOut()
	{
		fade = 1f;
	}
	
	public virtual void Main()
	{
	}
}
