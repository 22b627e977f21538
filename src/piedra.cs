/*
 * Once StartShow turns it on and shows its sprite, a rock spins by zRotationSpeed degrees per
 * second. It moves in fixed steps each frame, falling, bouncing at groundLevel and rising until
 * its vertical speed runs out.
 */
using UnityEngine;

[System.Serializable]
public class piedra : MonoBehaviour
{

	public bool startShow;
	public float gravity;
	public float maxSpeed;
	public bool goesDown;
	public float hSpeed;
	public float hSpeedModif;
	public float vSpeed;
	public float groundLevel;
	public int maxRebotes;
	public float zRotationSpeed;

	public piedra()
	{
		gravity = 75f;
		maxSpeed = 75f;
		goesDown = true;
		hSpeed = -4f;
		hSpeedModif = 5f;
		groundLevel = -680f;
		maxRebotes = 2;
		zRotationSpeed = 360;
	}

	public virtual void StartShow()
	{
		startShow = true;
		GetComponent<SpriteRenderer>().enabled = true;
	}

	public virtual void Update()
	{
		if (startShow)
		{
			Quaternion rot = transform.localRotation;
			Vector3 euler = rot.eulerAngles;
			euler.z = transform.localRotation.eulerAngles.z + zRotationSpeed * Time.deltaTime;
			rot.eulerAngles = euler;
			transform.localRotation = rot;

			if (goesDown)
			{
				// vSpeed grows by gravity per second, held between 0 and maxSpeed, and is taken
				// off y each frame. Taking off hSpeed of -4 moves the rock 4 right.
				vSpeed += gravity * Time.deltaTime;
				vSpeed = Mathf.Clamp(vSpeed, 0, maxSpeed);
				if (transform.position.y >= groundLevel)
					transform.position = transform.position - new Vector3(hSpeed, vSpeed, 0);
				else
				{
					// On landing, the rock snaps to groundLevel and rises with vSpeed/2.5 (75
					// becomes 30). With the default of 2 bounces, it is destroyed on its second
					// landing.
					goesDown = false;
					Vector3 pos = transform.position;
					pos.y = groundLevel;
					transform.position = pos;
					vSpeed /= 2.5f;
					hSpeed = hSpeedModif;

					maxRebotes--;

					if (maxRebotes == 0)
						Destroy(gameObject);
				}

			}
			else
			{
				// While rising, vSpeed drains by gravity. When it turns negative, the rock falls
				// again with hSpeed raised by hSpeedModif (5 becomes 10, pushing it further left).
				vSpeed -= gravity * Time.deltaTime;
				if (vSpeed < 0)
				{
					goesDown = true;
					hSpeed += hSpeedModif;
				}
				else

					transform.position = transform.position + new Vector3(-hSpeed, vSpeed, 0);
			}
		}
	}

	public virtual void Main()
	{
	}

}
