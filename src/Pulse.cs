using UnityEngine;
using System.Collections;

/// <summary>
/// Makes its object beat up and down around where it stands while pulseActive is set (the last
/// pressed tile, the struck wasp nest). The beat is added on top of the position, so whatever else
/// moves the object keeps moving it; when pulseActive is cleared the offset is taken back.
/// </summary>
[System.Serializable]
public class Pulse : MonoBehaviour
{
	public bool pulseActive;
	public float amplitude = 3f;
	public float speed = 12f;

	private float timer;
	private float offset;

	public virtual void Start()
	{
		Initialize();
	}

	/// <summary>
	/// Restarts the beat from the object's current position, e.g. once a tile has finished rising.
	/// </summary>
	public virtual void Initialize()
	{
		timer = 0;
		offset = 0;
	}

	public virtual void Update()
	{
		float newOffset = 0;
		if (pulseActive)
		{
			timer += Time.deltaTime;
			newOffset = Mathf.Sin(timer * speed) * amplitude;
		}
		else
			timer = 0;
		if (newOffset == offset)
			return;
		Vector3 position = transform.position;
		position.y += newOffset - offset;
		transform.position = position;
		offset = newOffset;
	}
}
