using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Follows sAlice with easing, keeping the camera inside the scroll bounds.
/// </summary>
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
		GameObject gameObject = GameObject.FindGameObjectWithTag("MusicManager");
		Color val = fadeTex.renderer.material.color;
		float v = 0f;
		Color val2 = val;
		float val3 = v;
		val2.a = val3;
		Color val4 = fadeTex.renderer.material.color = val2;
		// Creates a music manager only when none tagged MusicManager exists, so music carries
		// across scenes without duplicates.
		if (gameObject == null)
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
					float num = sAlice.transform.position.x;
					// Targets a point 200 units above the character, so the character sits below
					// screen center.
					float num2 = sAlice.transform.position.y + 200f;
					float num3 = Mathf.Clamp(num, scrollMin.x, scrollMax.x);
					float num4 = Mathf.Clamp(num2, scrollMin.y, scrollMax.y);
					// Each frame moves 1/scrollVel of the remaining distance. With 100, a 500-unit
					// gap closes by 5 units this frame. A scrollVel of zero would divide by zero.
					float num5 = base.transform.position.x + ((num3 - base.transform.position.x) / scrollVel);
					Vector3 el = base.transform.position;
					float val = num5;
					el.x = val;
					Vector3 _ = this.transform.position = el;
					float num6 = base.transform.position.y + ((num4 - base.transform.position.y) / scrollVel);
					Vector3 el2 = base.transform.position;
					float val2 = num6;
					el2.y = val2;
					Vector3 _2 = this.transform.position = el2;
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
